/*
 * Boss bullet that moves in a straight line by twice its direction vector each frame and cycles a
 * three-frame animation from the boss texture. It bursts into an explosion when the level ends or
 * when it is destroyed. Its collision box is recomputed on each Draw and is narrower than the
 * frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PaperSky
{
    public class FanProjectile : Projectile
    {
        public Vector2 Velocity;
        public float FrameInterval;
        public int FrameX;
        public int FrameY;
        public int SheetX;
        public float FrameRate = 0.025f;
        public byte FrameCount = 3;
        public int FrameWidth = 79;
        public int FrameHeight = 82;

        public int SheetY = 776;

        public FanProjectile(ProjectileType type, Vector2 position, Vector2 direction) 
            : base(ObjectType.Projectile, type, null, position, 0)
        {
            LifeTime = 10;
            DamageAmount = 1;
            Velocity = 2.0f * direction;
            Scale = 1.0f;
            // Heading angle plus a quarter turn; direction (1,0) gives atan2 of 0, so rotation is
            // π/2.
            Rotation = (float)(System.Math.Atan2(direction.Y, direction.X) + MathHelper.PiOver2);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            Position += Velocity;

            FrameInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
            // A frame advances once more than 0.025 s has built up. Resetting to zero drops the
            // overshoot, and FrameX wraps 0, 1, 2, 0.
            if (FrameInterval > FrameRate)
            {
                FrameInterval = 0;
                if (++FrameX > (FrameCount - 1))
                    FrameX = 0;
            }

            if (Camera.LevelOver)
                Die(this, false);
        }

        public Rectangle GetFrameFromSheet()
        {
            SheetX = 0;
            // Column offset: frame 2 starts at 2×79 = 158, on the row at y 776.
            SheetX += FrameX * FrameWidth;

            return new Rectangle(SheetX, SheetY, FrameWidth, FrameHeight);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            Origin = new Vector2(FrameWidth / 2, FrameHeight / 2);
            // Trimmed by 30 each way: left edge at Position.X−24 (39−15), top at Position.Y−25,
            // size 49×52.
            CollisionBox = new Rectangle((int)Position.X - (FrameWidth / 2 - 15), (int)Position.Y - 25, FrameWidth - 30, FrameHeight - 30);
            spriteBatch.Draw(FanBoss.Texture, Position, GetFrameFromSheet(), Color, Rotation, Origin, Scale, SpriteEffects.None, 0.41f);
        }

        public override void Die(GameObject source, bool cleanupOnly)
        {
            if (!cleanupOnly)
            {
                ParticleEngine.Collection.Add(new EnemyBulletExplosion(Position));
            }

            base.Die(source, cleanupOnly);
        }
    }
}
