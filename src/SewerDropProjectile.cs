/*
 * A boss drop that falls slowly while above y -345 and stalls about a second once past that line.
 * It then accelerates hard, and past y 275 it is removed with a sewer explosion. Gravity keeps its
 * value between the two phases. A real death spawns a separate, drop-sized explosion instead.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace PaperSky
{
    /// <summary>
    /// Sewer Bug Drops!
    /// </summary>
    public class SewerDropProjectile : Projectile
    {
        public static Texture2D Texture;
        public Vector2 Velocity;
        public float Gravity;
        public float StallInterval;

        public SewerDropProjectile(Vector2 position)
            : base(ObjectType.Projectile, Projectile.ProjectileType.BossProjectile, null, position, 0.0f)
        {
            LifeTime = 10;
            DamageAmount = 1;
            Scale = 1.0f;
            // Removal when out of view is turned off, because this drop is removed by the y 275
            // check in Update instead.
            DieOutOfView = false;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Below -345, the stall timer adds up real seconds. After more than one second, each
            // update adds 0.7 to Gravity, so starting from zero gravity the drop moves 0.7, 1.4,
            // 2.1, 2.8 and so on pixels per update.
            if(Position.Y > -345)
            {
                StallInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if(StallInterval > 1)
                {
                    Gravity += .7f;
                    Position.Y += Gravity;
                }
            }
            else if(Position.Y < -345)
            {
                Gravity += .01f;
                Position.Y += Gravity;
            }
            // Removal here is cleanup-only, so Die skips its SewerDropExplosion and a
            // SewerExplosion is added instead. The return ends the update.
            if(Position.Y > 275)
            {
                Die(this, true);
                ParticleEngine.Collection.Add(new SewerExplosion(Position));
                return;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            Origin = new Vector2(Texture.Width / 2, Texture.Height / 2);
            // The hit box is 11 by 17 pixels and is rebuilt on each draw.
            CollisionBox = new Rectangle((int)Position.X - 5, (int)Position.Y - 3, 11, 17);
            spriteBatch.Draw(Texture, Position, null, Color, Rotation, Origin, Scale, SpriteEffects.None, 0.41f);
        }

        public override void Die(GameObject source, bool cleanupOnly)
        {
            if (!cleanupOnly)
            {
                ParticleEngine.Collection.Add(new SewerDropExplosion(Position));
            }

            base.Die(source, cleanupOnly);
        }

        public static void LoadContent(ContentManager content)
        {
            Texture = content.Load<Texture2D>(@"Projectiles\SewerProjectile");
        }

        public static void UnloadContent()
        {
            Texture = null;
        }
    }
}
