using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PaperSky
{
    /// <summary>
    /// Boss bullet that flies in a straight line at a fixed velocity.
    /// </summary>
    public class RedEyeProjectile : Projectile
    {
        public static Texture2D Texture;

        public Vector2 Velocity;

        /// <summary>
        /// This overloaded constructor creates a simple enemy projectile to be fired from whatever direction with
        /// a default speed 7
        /// </summary>
        /// <param name="position"></param>
        /// <param name="direction"></param>
        public RedEyeProjectile(Vector2 position, Vector2 direction)
            : base(ObjectType.Projectile, ProjectileType.BossProjectile, null, position, 0)
        {

            this.LifeTime = 10f;

            this.DamageAmount = 1;

            // For example, a unit direction (1, 0) gives 7 pixels per update. A longer direction
            // gives a faster bullet.
            this.Velocity = 7f * direction;

            this.Scale = 1f;

            // Compute the angle in radians of the direction
            // and add a quarter turn so the sprite faces its travel

            this.Rotation = (float)(Math.Atan2(direction.Y, direction.X) + (Math.PI / 2));

        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // It moves by Velocity every update, so speed depends on frame rate, not elapsed time.
            Position += Velocity;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            this.Origin = new Vector2(Texture.Width / 2, Texture.Height / 2);

            // The hit box is a fixed 10 by 10 square around the centre, whatever the Scale.
            this.CollisionBox = new Rectangle((int)Position.X - 5, (int)Position.Y - 5, 10, 10);

            spriteBatch.Draw(Texture, Position, null, Color, Rotation, Origin, Scale, SpriteEffects.None, 0.41f);
        }

        public override void Die(GameObject source, bool cleanupOnly)
        {
            if (!cleanupOnly)
            {
                ParticleEngine.Collection.Add(new RedBulletExplosion(Position));
            }
            base.Die(source, cleanupOnly);
        }


        public static void LoadContent(Microsoft.Xna.Framework.Content.ContentManager content)
        {

            Texture = content.Load<Texture2D>(@"Projectiles\EyeBullet");
        }

        public static void UnloadContent()
        {
            Texture = null;

        }

    }
}
