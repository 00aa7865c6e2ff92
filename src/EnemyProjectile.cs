/*
 * An aimed enemy bullet that flies straight at three times its direction vector per Update, loops
 * a four-frame animation strip and is turned to face its direction of travel. Dying with
 * cleanupOnly false adds a bullet explosion particle effect before the base death runs.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace PaperSky
{
    public class EnemyProjectile : Projectile
    {
        public static Texture2D Texture;

        public Vector2 Velocity;

        public float FrameInterval;

        public float FrameRate = 0.0833333358f;
        public byte FrameCount = 4;

        public Int32 FrameX;
        public Int32 FrameY;

        public Int32 FrameWidth = 21;
        public Int32 FrameHeight = 37;

        public Int32 SheetX;
        public Int32 SheetY;

        public EnemyProjectile(ProjectileType type, Vector2 position, Vector2 direction)
            : base(ObjectType.Projectile, type, null, position, 0.0f)
        {
            LifeTime = 10.0f;
            DamageAmount = 1;
            Velocity = 3.0f * direction;
            Scale = 1.0f;

            // Atan2 gives the travel angle and a quarter turn is added; a direction of (0, 1)
            // gives π/2 + π/2 = π.
            Rotation = (float)(Math.Atan2(direction.Y, direction.X) + MathHelper.PiOver2);
        }

        /// <summary>
        /// Frames sit side by side in one row, so FrameX 2 selects the 21 by 37 rectangle starting
        /// at x 42 on row SheetY.
        /// </summary>
        public Rectangle GetFrameFromSheet()
        {
            SheetX = 0;
            SheetX += (FrameX * FrameWidth);
            return new Rectangle(SheetX, SheetY, FrameWidth, FrameHeight);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Moves the bullets in the shooting direction
            Position += Velocity;

            FrameInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Leftover time past FrameRate is dropped on reset, so each frame lasts at least about
            // 1/12 of a second, and FrameX wraps from 3 back to 0.
            if (FrameInterval > FrameRate)
            {
                FrameInterval = 0;

                if (++FrameX > FrameCount - 1)
                {
                    FrameX = 0;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Integer division puts the origin at (10, 18), so the frame rotates about its center.
            Origin = new Vector2(FrameWidth / 2, FrameHeight / 2);

            CollisionBox = new Rectangle((int)(Position.X) - 5, (int)(Position.Y) - 5, 10, 10);

            spriteBatch.Draw(Texture, Position, GetFrameFromSheet(), Color, Rotation, Origin, Scale, SpriteEffects.None, 0.41f);
        }

        public override void Die(GameObject source, bool cleanupOnly)
        {
            if (!cleanupOnly)
            {
                ParticleEngine.Collection.Add(new EnemyBulletExplosion(this.Position));
            }
            base.Die(source, cleanupOnly);
        }

        public new static void LoadContent(ContentManager content)
        {
            Texture = content.Load<Texture2D>("Projectiles\\EnemyBullet");
        }

        public new static void UnloadContent()
        {
            Texture = null;
        }
    }
}
