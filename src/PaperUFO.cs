/*
 * An enemy that spawns ahead of the camera at a random height, with speed 2 toward the left, and
 * loops a four-frame animation. Update steps the frame clock and removes the UFO silently once it
 * is 700 units behind the camera. Draw takes the current frame from one row of the sheet and
 * rebuilds an inset collision box. Touch takes player-shot damage from its single hit point; a
 * kill gives 50 points and 1 XP, and Die adds a purple explosion.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PaperSky
{
    class PaperUFO : Enemy
    {
        /// <summary>
        /// Frames are 130×50 and sit side by side in one row of the sheet.
        /// </summary>
        public byte FrameCount = 4;
        public int FrameWidth = 130;
        public int FrameHeight = 50;
        public static Texture2D Texture;

        public BehaviorAvoid AvoidMembers;
        /// <summary>
        /// Seconds since the last frame change. At 0.025 s per frame, one four-frame loop lasts
        /// about 0.1 s.
        /// </summary>
        public float FrameInterval;
        public float FrameRate = 0.025f;
        public int FrameX, FrameY, SheetX, SheetY;

        /// <summary>
        /// The frame's X offset is FrameX × FrameWidth, so FrameX 3 gives x 390. SheetY is not
        /// assigned in this class, so it keeps its default of 0 unless set elsewhere.
        /// </summary>
        public Rectangle GetFrameFromSheet()
        {
            SheetX = 0;                   
            SheetX += FrameX * FrameWidth;

            return new Rectangle(SheetX, SheetY, FrameWidth, FrameHeight);
        }

        public PaperUFO()
        {
            // The origin is the frame center, (65, 25), so Position marks the middle of the
            // sprite.
            Origin = new Vector2(FrameWidth / 2, FrameHeight / 2);

            AvoidMembers = new BehaviorAvoid(null, 3.5f, 200f);
        }
  
        public override void Initialize()
        {
            // Only a dead UFO is reset.
            if (!IsAlive)
            {
                Behaviors.Clear();

                Speed = 2f;
                Direction = new Vector2(-1, 0);
                // Next(520) gives 0 to 519, so subtracting 260 puts the spawn height between −260
                // and 259.
                Position = new Vector2(Camera.Position.X + 800, Global.GlobalRandom.Next(520) - 260);
                HitPoints = 1;
                CollideDamage = 1;

                projectiles.Clear();

                base.Initialize();
            }
        }

        public override void Update(GameTime gameTime)
        {
            FrameInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;

            // More than 700 units left of the camera, the UFO dies as a cleanup with no explosion.
            if (Position.X < Camera.Position.X - 700)
                Die(this, true);

            if (FrameInterval > FrameRate)
            {
                // Resetting to zero drops the leftover time, and ++FrameX wraps from 3 back to 0.
                FrameInterval = 0;

                if (++FrameX > FrameCount - 1)
                    FrameX = 0;
            }

            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The box is inset 10 units on each side, so it covers 110×30 of the 130×50 frame.
            CollisionBox = new Rectangle((int)Position.X + 10 - FrameWidth / 2, (int)Position.Y + 10 - FrameHeight / 2, FrameWidth - 20, FrameHeight - 20);

            spriteBatch.Draw(Texture, Position, GetFrameFromSheet(), Color.White, Rotation, Origin, Scale, spriteEffects, .400f);
        }

        public override void Die(GameObject source, bool cleanupOnly)
        {
            if (!cleanupOnly)
            {
                // The explosion appears only for a kill, not for an off-screen cleanup.
                ParticleEngine.Collection.Add(new PurpleExplosion(Position));
            }

            base.Die(source, cleanupOnly);
        }

        public override bool Touch(GameObject target)
        {
            if (target.TypeOfObject == ObjectType.Projectile)
            {
                Projectile projectile = target as Projectile;

                // Only PlayerProjectile and PlayerBeam shots do damage. Any other projectile just falls through to
                // base.Touch.
                if (projectile.TypeOfProjectile == Projectile.ProjectileType.PlayerProjectile ||
                    projectile.TypeOfProjectile == Projectile.ProjectileType.PlayerBeam)
                {
                    HitPoints -= projectile.DamageAmount;

                    // On a kill, 50 points and 1 XP go to the owner only if it is a PaperAirplane.
                    // The killing shot is removed as a cleanup, while a shot that does not kill
                    // dies normally.
                    if (HitPoints <= 0)
                    {
                        PaperAirplane player = projectile.Owner as PaperAirplane;

                        if (player != null)
                        {
                            player.PlayerScore += 50;
                            XpPoint xp = new XpPoint(projectile.Owner, 1, Position);
                            xp.Initialize();
                        }

                        projectile.Die(target, true);
                        Die(this, false);

                    }
                    else
                    {
                        projectile.Die(projectile, false);
                    }
                }
            }

            return base.Touch(target);
        }



        public static void LoadContent(ContentManager content)
        {
            Texture = content.Load<Texture2D>("Enemies\\UFO");
        }

        public static void UnloadContent()
        {
            Texture = null;
        }
    }
}
