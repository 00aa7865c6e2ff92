/*
 * A boss bullet that flies in a straight line along its fired direction and turns its sprite to
 * face that path. When it dies for real, rather than being cleaned up, it spawns an ink explosion.
 * Every instance shares one static texture, so LoadContent must run before any of them is drawn.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace PaperSky
{
    /// <summary>
    /// Baby Octopus Default Bullet!
    /// </summary>
    public class BabyOctopusProjectile : Projectile
    {
        public static Texture2D Texture;
        public Vector2 Velocity;

        public BabyOctopusProjectile(Vector2 position, Vector2 direction)
            : base(ObjectType.Projectile, Projectile.ProjectileType.BossProjectile, null, position, 0.0f)
        {
            LifeTime = 10;
            DamageAmount = 1;
            // The speed scales with the length of the direction vector. A unit vector moves 3
            // pixels per update, and a longer vector moves faster.
            Velocity = 3f * direction;
            Scale = 1.0f;
            LayerDepth = 0.41f;
            // Atan2 gives the travel angle, and a quarter turn is added to it. For example,
            // direction (1,0) gives 0 + π/2, and direction (0,1) gives π/2 + π/2, a half turn.
            Rotation = (float)(Math.Atan2(direction.Y, direction.X) + MathHelper.PiOver2);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            Position += Velocity;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            Origin = new Vector2(Texture.Width / 2, Texture.Height / 2);
            // The hit box is rebuilt only when the bullet is drawn, so it tracks the position from
            // the last draw. It is 17 by 15 pixels, starting 9 pixels left of the position and 7
            // pixels above it.
            CollisionBox = new Rectangle((int)Position.X - 9, (int)Position.Y - 7, 17, 15);
            spriteBatch.Draw(Texture, Position, null, Color, Rotation, Origin, Scale, SpriteEffects.None, LayerDepth);
        }

        public override void Die(GameObject source, bool cleanupOnly)
        {
            if (!cleanupOnly)
            {
                ParticleEngine.Collection.Add(new InkExplosion(Position));
            }

            base.Die(source, cleanupOnly);
        }

        public static void LoadContent(ContentManager content)
        {
            Texture = content.Load<Texture2D>(@"Projectiles\SquidBullet");
        }

        public static void UnloadContent()
        {
            Texture = null;
        }
    }
}
