/*
 * Draws one player's heads-up panel: the background, level, score, three proportional bars, an
 * ammo box and one icon per remaining life, all cut from one shared sprite sheet. Each Draw call
 * places the panel relative to the camera. A red owner gets the left-hand panel with red life
 * icons, and any other color gets the right-hand panel with black icons at slightly different
 * offsets. LoadContent must run before the first Draw, because HudTexture is null until then and
 * again after UnloadContent. Alpha and HudColor are static, so a fade set through them reaches
 * every HUD at once.
 */
#region Using Statements


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace PaperSky
{
    /// <summary>
    /// Holds the source regions within HudTexture and the on-screen anchor for a single owner; all
    /// drawing happens in Draw.
    /// </summary>
    public class PlayerHUD
    {
        /// <summary>
        /// Shared by every instance; each Rectangle field in this class is a source region inside
        /// this texture.
        /// </summary>
        public static Texture2D HudTexture;

        /// <summary>
        /// Draw reads level, score, hit, experience and SP points, lives and weapon from this each
        /// frame, and the constructor dereferences it, so it must not be null.
        /// </summary>
        public PaperAirplane Owner;

        /// <summary>
        /// Center of the panel background in the coordinates the sprite batch draws in; Draw
        /// overwrites it every call, so the constructor's value lasts only until the first draw.
        /// </summary>
        public Vector2 Position;
        /// <summary>
        /// Pivot of the background sprite, so Position names the panel's center; every other piece
        /// is drawn with a zero origin at an offset from that center.
        /// </summary>
        public Vector2 Origin;
        /// <summary>
        /// Full panel backgrounds for the two colors; BlackHUD is one pixel taller, yet both are
        /// drawn around the Origin computed from RedHUD.
        /// </summary>
        public Rectangle RedHUD,
                         BlackHUD;

        /// <summary>
        /// Full-length bar regions; Draw keeps X, Y and Height and only shortens the width to show
        /// how full each bar is.
        /// </summary>
        public Rectangle SpBar,
                         XpBar,
                         HpBar;

        /// <summary>
        /// One life icon per color, each 38 by 20, repeated across the panel once per remaining
        /// life.
        /// </summary>
        public Rectangle RedLife,
                         BlackLife;

        /// <summary>
        /// Backing strip behind the ammo text, drawn only for special weapons.
        /// </summary>
        public Rectangle AmmoHUD;

        /// <summary>
        /// Last SP fill width in pixels, kept on the instance, whereas the HP and XP widths are
        /// locals inside Draw.
        /// </summary>
        public int SpWidth;

        public static Rectangle XpRect = new Rectangle(84, 173, 12, 12);
        public static Rectangle SpRect = new Rectangle(97, 173, 12, 12);
        /// <summary>
        /// Copied into HudColor.A at the start of every Draw and used for the black shadow text;
        /// 255 is fully opaque, and because the field is static, lowering it fades all HUDs
        /// together.
        /// </summary>
        public static byte Alpha = 255;
        public float ShowBeamStatusInterval;
        /// <summary>
        /// Static tint used for the background, bars, icons and main text; it is shared, so any
        /// instance's change shows on all of them.
        /// </summary>
        public static Color HudColor;

        /// <summary>
        /// Picks the starting anchor from the owner's color and fixes the source regions in the
        /// sprite sheet.
        /// </summary>
        public PlayerHUD(PaperAirplane owner)
        {
            Owner = owner;
            // Resets the shared tint to opaque white for every existing HUD, not just this one.
            HudColor = Color.White;

            // Starting anchor only; Draw replaces it with a camera-relative point before anything
            // is drawn.
            if (Owner.AirPlaneColor == PaperAirplane.ShipColor.Red)
                Position = Camera.GetScreenPostion(new Vector2(100, 60));
            else
                Position = Camera.GetScreenPostion(new Vector2(350, 60));

            RedHUD = new Rectangle(0, 0, 317, 82);
            BlackHUD = new Rectangle(0, 81, 317, 83);

            AmmoHUD = new Rectangle(1, 202, 217, 28);

            SpBar = new Rectangle(0, 164, 151, 8);
            XpBar = new Rectangle(152, 164, 151, 8);
            HpBar = new Rectangle(111, 173, 63, 4);


            RedLife = new Rectangle(0, 172, 38, 20);
            BlackLife = new Rectangle(41, 172, 38, 20);

            // Integer division gives 317 / 2 = 158 and 82 / 2 = 41, so the pivot is (158, 41).
            Origin = new Vector2(RedHUD.Width / 2, RedHUD.Height / 2);
        }

        public void Update(GameTime gameTime)
        {

        }

        /// <summary>
        /// Must be called between Begin and End on the batch; the layer depths 0.89 to 0.91 order
        /// the overlapping pieces when the batch sorts by depth.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            // Applies the current fade first, so every piece drawn in this call shares the same
            // alpha.
            HudColor.A = Alpha;
            if (Owner.AirPlaneColor == PaperAirplane.ShipColor.Red)
            {
                // Anchors the left-hand panel 410 pixels left of and 270 pixels above the camera
                // position, which keeps it fixed on screen as the camera moves.
                Position = new Vector2(Camera.Position.X - 410, Camera.Position.Y - 270);

                spriteBatch.Draw(HudTexture, Position, RedHUD, HudColor, 0, Origin, 1, SpriteEffects.None, 0.9f);

                spriteBatch.DrawString(FontManager.ComicSansMS_20pt_Bold, Owner.PlayerLevel.ToString(), new Vector2(Position.X - 72, Position.Y - 45), HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                // Score drop shadow: black text one pixel up and left at depth 0.90, with the
                // tinted copy drawn next at 0.91.
                spriteBatch.DrawString(FontManager.ComicSansMS_20pt_Bold, Owner.PlayerScore.ToString(), new Vector2(Position.X - 131, Position.Y - 71), new Color(Color.Black, Alpha), 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0.90f);
                spriteBatch.DrawString(FontManager.ComicSansMS_20pt_Bold, Owner.PlayerScore.ToString(), new Vector2(Position.X - 130, Position.Y - 70), HudColor, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0.91f);
                // The cast to double stops integer division from rounding every partial value down
                // to 0; for example, 30 of 60 hit points gives 63 × 0.5 = 31.5, truncated to a
                // 31-pixel crop.
                int fillWidth = (int)(HpBar.Width * ((double)Owner.HitPoints / Owner.MaxHitPoints));
                spriteBatch.Draw(HudTexture, new Vector2(Position.X - 131, Position.Y + 34),
                    new Rectangle(HpBar.X, HpBar.Y, fillWidth, HpBar.Height),
                    HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);

                // Same proportional crop over the 151-pixel XP bar; for example, 50 of 200 points
                // gives 151 × 0.25 = 37.75, drawn as 37 pixels.
                fillWidth = (int)(XpBar.Width * ((double)Owner.ExpPoints / Owner.ExpPointsNeeded));
                spriteBatch.Draw(HudTexture, new Vector2(Position.X - 7, Position.Y + 1),
                    new Rectangle(XpBar.X, XpBar.Y, fillWidth, XpBar.Height),
                    HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);


                // SP bar uses the same rule, but the result is kept in SpWidth; for example, 75 of
                // 100 gives 113 pixels.
                SpWidth = (int)(SpBar.Width * ((double)Owner.SpPoints / Owner.MaxSpPoints));
                spriteBatch.Draw(HudTexture, new Vector2(Position.X - 7, Position.Y - 26),
                    new Rectangle(SpBar.X, SpBar.Y, SpWidth, SpBar.Height),
                    HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);

                // The null check comes first, so an owner with no weapon skips the ammo box
                // instead of failing, and a Normal weapon shows no ammo count.
                if (Owner.weapon != null && Owner.weapon.weaponType != Weapon.WeaponType.Normal)
                {
                    // Given depth 0.89, the lowest of any HUD piece, so depth sorting orders it
                    // apart from the background at 0.9 and the text at 0.9 and 0.91.
                    spriteBatch.Draw(HudTexture, new Vector2(Position.X - 60, Position.Y + 42), AmmoHUD, HudColor,
                        0, Vector2.Zero, 1, SpriteEffects.None, 0.89f);
                    // Same one-pixel black shadow under the ammo text as under the score.
                    spriteBatch.DrawString(FontManager.ComicSansMS_20pt_Bold, "AMMO: " + Owner.weapon.AmmoCapacity,
                        new Vector2(Position.X - 51, Position.Y + 41),
                        new Color(Color.Black, Alpha), 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0.9f);
                    spriteBatch.DrawString(FontManager.ComicSansMS_20pt_Bold, "AMMO: " + Owner.weapon.AmmoCapacity,
                        new Vector2(Position.X - 50, Position.Y + 40),
                        new Color(Color.White, Alpha), 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0.91f);
                }


                // Draws one red icon per life, 42 pixels apart starting 52 left of center; 0
                // lives, negative counts or more than 5 draw no icons at all.
                switch (Owner.PlayerLives)
                {
                    case 1:
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X - 52, Position.Y + 16),
                            RedLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        break;
                    case 2:
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X - 52, Position.Y + 16),
                           RedLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X - 10, Position.Y + 16),
                           RedLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        break;
                    case 3:
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X - 52, Position.Y + 16),
                           RedLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X - 10, Position.Y + 16),
                           RedLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X + 32, Position.Y + 16),
                           RedLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        break;
                    case 4:
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X - 52, Position.Y + 16),
                           RedLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X - 10, Position.Y + 16),
                           RedLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X + 32, Position.Y + 16),
                           RedLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X + 74, Position.Y + 16),
                           RedLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        break;
                    case 5:
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X - 52, Position.Y + 16),
                           RedLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X - 10, Position.Y + 16),
                           RedLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X + 32, Position.Y + 16),
                           RedLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X + 74, Position.Y + 16),
                           RedLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X + 116, Position.Y + 16),
                           RedLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        break;
                }

            }
            else
            {
                // Anchors the right-hand panel 60 pixels left of and 270 pixels above the camera,
                // 350 pixels to the right of the red panel.
                Position = new Vector2(Camera.Position.X - 60, Camera.Position.Y - 270);

                // Uses the same Origin as the red panel, so both backgrounds pivot on (158, 41).
                spriteBatch.Draw(HudTexture, Position, BlackHUD, HudColor, 0, Origin, 1, SpriteEffects.None, 0.9f);

                spriteBatch.DrawString(FontManager.ComicSansMS_20pt_Bold, Owner.PlayerLevel.ToString(), new Vector2(Position.X - 72, Position.Y - 45), HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                spriteBatch.DrawString(FontManager.ComicSansMS_20pt_Bold, Owner.PlayerScore.ToString(), new Vector2(Position.X - 131, Position.Y - 71), new Color(Color.Black, Alpha), 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0.90f);
                spriteBatch.DrawString(FontManager.ComicSansMS_20pt_Bold, Owner.PlayerScore.ToString(), new Vector2(Position.X - 130, Position.Y - 70), HudColor, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0.91f);
                int fillWidth = (int)(HpBar.Width * ((double)Owner.HitPoints / Owner.MaxHitPoints));
                // Matches the red HP bar except that it sits one pixel lower.
                spriteBatch.Draw(HudTexture, new Vector2(Position.X - 131, Position.Y + 35),
                    new Rectangle(HpBar.X, HpBar.Y, fillWidth, HpBar.Height),
                    HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);

                fillWidth = (int)(XpBar.Width * ((double)Owner.ExpPoints / Owner.ExpPointsNeeded));
                // The XP and SP bars here sit 3 pixels further left than on the red panel.
                spriteBatch.Draw(HudTexture, new Vector2(Position.X - 10, Position.Y + 1),
                    new Rectangle(XpBar.X, XpBar.Y, fillWidth, XpBar.Height),
                    HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);

                SpWidth = (int)(SpBar.Width * ((double)Owner.SpPoints / Owner.MaxSpPoints));
                spriteBatch.Draw(HudTexture, new Vector2(Position.X - 10, Position.Y - 26),
                    new Rectangle(SpBar.X, SpBar.Y, SpWidth, SpBar.Height),
                    HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);

                if (Owner.weapon != null && Owner.weapon.weaponType != Weapon.WeaponType.Normal)
                {
                    spriteBatch.Draw(HudTexture, new Vector2(Position.X - 60, Position.Y + 42), AmmoHUD, HudColor,
                        0, Vector2.Zero, 1, SpriteEffects.None, 0.89f);
                    spriteBatch.DrawString(FontManager.ComicSansMS_20pt_Bold, "AMMO: " + Owner.weapon.AmmoCapacity,
                        new Vector2(Position.X - 51, Position.Y + 41),
                        new Color(Color.Black, Alpha), 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0.9f);
                    // The ammo text is tinted with HudColor here, where the red panel builds an
                    // opaque white color from Alpha; both look the same while HudColor stays
                    // white.
                    spriteBatch.DrawString(FontManager.ComicSansMS_20pt_Bold, "AMMO: " + Owner.weapon.AmmoCapacity,
                        new Vector2(Position.X - 50, Position.Y + 40),
                        HudColor, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0.91f);
                }


                // Black icons are also spaced 42 pixels apart, but start 54 left of center, 2
                // pixels left of the red row; other life counts draw none.
                switch (Owner.PlayerLives)
                {
                    case 1:
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X - 54, Position.Y + 16),
                            BlackLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        break;
                    case 2:
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X - 54, Position.Y + 16),
                           BlackLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X - 12, Position.Y + 16),
                           BlackLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        break;
                    case 3:
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X - 54, Position.Y + 16),
                           BlackLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X - 12, Position.Y + 16),
                           BlackLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X + 30, Position.Y + 16),
                           BlackLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        break;
                    case 4:
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X - 54, Position.Y + 16),
                           BlackLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X - 12, Position.Y + 16),
                           BlackLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X + 30, Position.Y + 16),
                           BlackLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X + 72, Position.Y + 16),
                           BlackLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        break;
                    case 5:
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X - 54, Position.Y + 16),
                           BlackLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X - 12, Position.Y + 16),
                           BlackLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X + 30, Position.Y + 16),
                           BlackLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X + 72, Position.Y + 16),
                           BlackLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        spriteBatch.Draw(HudTexture, new Vector2(Position.X + 114, Position.Y + 16),
                           BlackLife, HudColor, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                        break;
                }


            }
        }

        /// <summary>
        /// Loads the shared sprite sheet once for all instances; it has to run before any Draw
        /// call.
        /// </summary>
        public static void LoadContent(ContentManager content)
        {
            HudTexture = content.Load<Texture2D>("Misc\\PlayerHUD");

        }

        /// <summary>
        /// Releases only the static reference; Draw needs LoadContent to run again before it can
        /// draw.
        /// </summary>
        public static void UnloadContent() { HudTexture = null; }
    }
}
