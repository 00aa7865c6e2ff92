/*
 * Animates a four-frame parachuting enemy that drifts down at Speed 1.5, removes itself once it
 * falls past the camera bounds, and handles player hits in Touch. Initialize resets its stats only
 * when the object is not alive, so calling it on a live parachuter does nothing. Draw rebuilds
 * CollisionBox from Position on every draw. Texture is static and shared by all instances, so
 * LoadContent must run before any Draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace PaperSky
{
    /// <summary>
    /// Paper trooper that floats straight down on a parachute, dies to one player hit, and gives
    /// 50 points and 1 XP. The level places it above the screen after Initialize.
    /// </summary>
    class PaperParachuter : Enemy
    {
        public byte FrameCount = 4;
        public int FrameWidth = 90;
        public int FrameHeight = 120;
        public static Texture2D Texture;

        public float FrameInterval;
        public float FrameRate = 0.1f;
        public int FrameX;

        /// <summary>
        /// Frames sit side by side on one row.
        /// </summary>
        public Rectangle GetFrameFromSheet()
        {
            // FrameX 2 gives the rectangle at x 180, y 0, 90 by 120.
            return new Rectangle(FrameX * FrameWidth, 0, FrameWidth, FrameHeight);
        }

        public PaperParachuter()
        {
            // Centring the origin on the 90 by 120 frame makes Position the sprite's centre, which
            // the collision box in Draw also assumes.
            Origin = new Vector2(FrameWidth / 2, FrameHeight / 2);
        }

        public override void Initialize()
        {
            if (!IsAlive)
            {
                Speed = 1.5f;
                Direction = new Vector2(0, 1);
                HitPoints = 1;
                CollideDamage = 1;

                base.Initialize();
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Once more than 0.1 s has built up, FrameX advances and wraps from 3 back to 0.
            // Leftover time is dropped on reset, so each frame lasts just over 0.1 s.
            FrameInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (FrameInterval > FrameRate)
            {
                FrameInterval = 0;

                if (++FrameX > FrameCount - 1)
                    FrameX = 0;
            }

            // Removed silently once 500 below the camera or 700 behind it.
            if (Position.Y > Camera.Position.Y + 500 || Position.X < Camera.Position.X - 700)
                Die(this, true);

            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The box is inset 10 px on each side. At Position (100, 50) it is x 65, y 0, 70 by
            // 100.
            CollisionBox = new Rectangle((int)Position.X + 10 - FrameWidth / 2, (int)Position.Y + 10 - FrameHeight / 2, FrameWidth - 20, FrameHeight - 20);

            spriteBatch.Draw(Texture, Position, GetFrameFromSheet(), Color.White, Rotation, Origin, Scale, spriteEffects, .400f);
        }

        public override void Die(GameObject source, bool cleanupOnly)
        {
            // The explosion appears only for a real kill. Removals from Update pass cleanupOnly
            // true and produce no effect.
            if (!cleanupOnly)
                ParticleEngine.Collection.Add(new EnemyExplosion(Position));

            base.Die(source, cleanupOnly);
        }

        public override bool Touch(GameObject target)
        {
            if (target.TypeOfObject == ObjectType.Projectile)
            {
                Projectile projectile = target as Projectile;

                // Only player shots and beams hurt it. Any other projectile falls straight through
                // to base.Touch.
                if (projectile.TypeOfProjectile == Projectile.ProjectileType.PlayerProjectile ||
                    projectile.TypeOfProjectile == Projectile.ProjectileType.PlayerBeam)
                {
                    HitPoints -= projectile.DamageAmount;

                    if (HitPoints <= 0)
                    {
                        // Score and XP are given only when the owner is a PaperAirplane, but the
                        // kill happens either way.
                        PaperAirplane player = projectile.Owner as PaperAirplane;

                        if (player != null)
                        {
                            player.PlayerScore += 50;
                            XpPoint xp = new XpPoint(projectile.Owner, 1, Position);
                            xp.Initialize();
                        }

                        // The killing projectile is removed with cleanupOnly true, while a shot
                        // that only wounds is passed false below.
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
            Texture = content.Load<Texture2D>(@"Enemies\Parachuter");
        }

        public static void UnloadContent()
        {
            Texture = null;
        }
    }
}
