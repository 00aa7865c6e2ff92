/*
 * A boss-owned projectile that travels in a straight line and spins as it goes, adding a leaf
 * explosion when it dies unless the death is only a cleanup. Its texture is one static shared by
 * every instance, so LoadContent must run before any instance is drawn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace PaperSky
{
    public class DeadlyLeafProjectile : Projectile
    {
        public static Texture2D Texture;
        public Vector2 Velocity;


        public DeadlyLeafProjectile(Vector2 position, Vector2 direction) : base(ObjectType.Projectile, ProjectileType.BossProjectile, null, position, 0.0f)
        {
            LifeTime = 10.0f;
            DamageAmount = 1;
            // The direction is not normalized here, so speed is twice its length; a unit direction
            // (0, 1) moves the leaf 2 units down on every Update, whatever the frame time.
            Velocity = 2.0f * direction;
            Scale = 1.0f;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Moves the bullets in the shooting direction
            Position += Velocity;

            // rotation
            if (Rotation > 260)
                Rotation = 0;
            else
                Rotation += 0.1f;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            Origin = new Vector2(Texture.Width / 2, Texture.Height / 2);

            // The collision box is rebuilt only in Draw, as a 15 by 15 square around Position, so
            // it matches Position as of the last Draw call.
            CollisionBox = new Rectangle((int)(Position.X) - 8, (int)(Position.Y) - 8, 15, 15);

            spriteBatch.Draw(Texture, Position, null, Color, Rotation, Origin, Scale, SpriteEffects.None, 0.41f);
        }

        public override void Die(GameObject source, bool cleanupOnly)
        {
            if (!cleanupOnly)
            {
                ParticleEngine.Collection.Add(new LeafExplosion(this.Position));
            }
            base.Die(source, cleanupOnly);
        }

        public new static void LoadContent(ContentManager content)
        {
            Texture = content.Load<Texture2D>("Projectiles\\DeadlyLeaf");
        }

        public new static void UnloadContent()
        {
            Texture = null;
        }

    }
}
