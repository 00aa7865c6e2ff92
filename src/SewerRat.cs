/*
 * Runs a colour-tiered rat enemy that works like the bat, without shooting or loops. Initialize
 * resets its behaviours, places it and picks a target airplane to seek. Update runs the base
 * movement, then animates, repoints its member avoid, removes it past the camera bounds and sends
 * it straight left once its target dies. Draw refreshes the collision box, and Touch applies
 * player damage, paying 150 points and 2 XP on a kill. Texture is static and shared, so
 * LoadContent must run before any rat is drawn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PaperSky
{
    /// <summary>
    /// Sewer rat that enters from the right and rushes one living player. Its colour picks its
    /// sheet row and hit points: red 1, black 2, green 3.
    /// </summary>
    class SewerRat : Enemy
    {
        public static Texture2D Texture;
        public BehaviorAvoid AvoidMembers;
        public Color RatColor;
        public GameObject Target;

        #region Animation
        public float FrameInterval;
        /// <summary>
        /// Each frame lasts 1/12 s, so the four frames loop about three times a second.
        /// </summary>
        public float FrameRate = 1.0f / 12.0f;
        public byte FrameCount = 4;
        public int FrameX;
        public int FrameWidth = 96;
        public int FrameHeight = 48;
        public int SheetX;
        public int SheetY;

        /// <summary>
        /// One row per colour; frames run left to right.
        /// </summary>
        public Rectangle GetFrameFromSheet()
        {
            // Green is row 0, red row 48 and black row 96, each 48 px tall. FrameX 3 of a black
            // rat reads x 288, y 96.
            if (RatColor == Color.Green) SheetY = 0;
            if (RatColor == Color.Red) SheetY = 48;
            if (RatColor == Color.Black) SheetY = 96;
            SheetX = FrameX * FrameWidth;
            return new Rectangle(SheetX, SheetY, FrameWidth, FrameHeight);
        }
        #endregion

        public SewerRat(Color ratColor)
        {
            // The centred origin (48, 24) makes Position the sprite's centre, which the collision
            // box in Draw assumes.
            Origin = new Vector2(FrameWidth / 2, FrameHeight / 2);
            // The avoid target starts null and is filled in by Update.
            AvoidMembers = new BehaviorAvoid(null, 2.5f, 50f);
            RatColor = ratColor;
        }

        /// <summary>
        /// Places the rat 800 right of the camera at a random height from -360 to 359.
        /// </summary>
        public override void Initialize()
        {
            if (!IsAlive)
            {
                // Clearing first keeps a recycled rat from carrying behaviours over from its last
                // life.
                Behaviors.Clear();
                Speed = 2.5f;
                Direction = GetRandomDirection();
                Position = new Vector2(Camera.Position.X + 800, Global.GlobalRandom.Next(Global.ScreenHeight) - Global.ScreenHeight / 2);
                CollideDamage = 1;
                Behaviors.Add(AvoidMembers);

                // A colour other than red, black or green leaves HitPoints as it was.
                if (RatColor == Color.Red) HitPoints = 1;
                if (RatColor == Color.Black) HitPoints = 2;
                if (RatColor == Color.Green) HitPoints = 3;

                // Player two is picked when player one is dead, or on a coin flip when both live.
                Target = Global.Players[0].PaperAirPlane;
                if (Global.IsTwoPlayers && Global.Players[1].PaperAirPlane.IsAlive
                    && (!Target.IsAlive || Global.GlobalRandom.Next(2) == 1))
                    Target = Global.Players[1].PaperAirPlane;
                // Unlike the bat, only the member avoid and a seek are added, with no avoid aimed
                // at the target.
                Behaviors.Add(new BehaviorSeek(0.05f, Target));

                base.Initialize();
            }
        }

        public override void Update(GameTime gameTime)
        {
            // base.Update runs first, so a Direction change made below applies from the next
            // Update call.
            base.Update(gameTime);

            FrameInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (FrameInterval > FrameRate)
            {
                FrameInterval = 0;
                if (++FrameX > FrameCount - 1) FrameX = 0;
            }

            // The loop leaves AvoidMembers aimed at the last other enemy in GameObjects, which can
            // differ from frame to frame as the list changes.
            for (int i = 0; i < GameObjects.Count; ++i)
            {
                if (GameObjects[i].TypeOfObject == ObjectType.Enemy && GameObjects[i] != this)
                    AvoidMembers.Target = GameObjects[i];
            }

            // The rat is removed once its right edge, Position.X + 48, is 645 behind the camera,
            // or once it is 500 above or below it. cleanupOnly means no explosion.
            if (Position.X + FrameWidth / 2 < Camera.Position.X - 645)
                Die(this, true);
            if (Position.Y < Camera.Position.Y - 500)
                Die(this, true);
            if (Position.Y > Camera.Position.Y + 500)
                Die(this, true);

            // With its target dead the rat runs straight left off screen.
            if (!Target.IsAlive)
            {
                // Behaviours are cleared, and Target is chosen only in Initialize. The rat keeps
                // running left even if the target is alive again later.
                Behaviors.Clear();
                Orientation = Orientation.Left;
                Direction = new Vector2(-1, 0);
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteEffects = Orientation == Orientation.Right ? SpriteEffects.None : SpriteEffects.FlipHorizontally;
            // A 72 by 32 box centred on Position, trimmed from the 96 by 48 frame.
            CollisionBox = new Rectangle((int)Position.X - 36, (int)Position.Y - 16, 72, 32);
            spriteBatch.Draw(Texture, Position, GetFrameFromSheet(), Color.White, Rotation, Origin, Scale, spriteEffects, 0.4f);
        }

        public override void Die(GameObject source, bool cleanupOnly)
        {
            if (!cleanupOnly)
                ParticleEngine.Collection.Add(new SewerRatExplosion(Position));
            base.Die(source, cleanupOnly);
        }

        public override bool Touch(GameObject target)
        {
            if (target.TypeOfObject == ObjectType.Projectile)
            {
                Projectile proj = target as Projectile;
                if (proj.TypeOfProjectile == Projectile.ProjectileType.PlayerProjectile || proj.TypeOfProjectile == Projectile.ProjectileType.PlayerBeam)
                {
                    // Damage comes straight from DamageAmount, so a green rat needs three 1-damage
                    // shots.
                    HitPoints -= proj.DamageAmount;

                    if (HitPoints <= 0)
                    {
                        PaperAirplane player = proj.Owner as PaperAirplane;
                        if (player != null)
                        {
                            player.PlayerScore += 150;
                            XpPoint xp = new XpPoint(proj.Owner, 2, Position);
                            xp.Initialize();
                        }
                        // The killing shot is removed with cleanupOnly true, while a shot that
                        // only wounds is passed false below.
                        proj.Die(target, true);
                        Die(this, false);
                    }
                    else
                    {
                        proj.Die(proj, false);
                    }
                }
            }
            return base.Touch(target);
        }

        public static void LoadContent(ContentManager content)
        {
            Texture = content.Load<Texture2D>(@"Enemies\Rat");
        }

        public static void UnloadContent()
        {
            Texture = null;
        }
    }
}
