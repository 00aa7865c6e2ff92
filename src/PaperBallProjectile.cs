/*
 * A spinning paper-ball shot that grows in while flying straight at a fixed per-update velocity,
 * and leaves a recoil particle when it dies by the non-cleanup path.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PaperSky
{
    public class PaperBallProjectile : Projectile
    {
        public static Texture2D PaperBallTexture;
        public Vector2 Velocity;
       

        public PaperBallProjectile(ProjectileType type, GameObject owner, Vector2 position, Vector2 direction,
            float speed)
            : base(ObjectType.Projectile, type, owner, position, speed)
        {
            this.LifeTime = 10;
            this.DamageAmount = 1;
            // Fixed here as Speed times the given direction, so a direction of length 2 doubles
            // each step; it is added once per update, not scaled by elapsed time.
            this.Velocity = this.Speed * direction;
            this.Scale = 0;
            // Origin is set only if LoadContent ran before construction.
            if (PaperBallTexture != null)
            {
                this.Origin = new Vector2(PaperBallTexture.Width / 2, PaperBallTexture.Height / 2);
            }
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Scale starts at 0 and rises 0.05 per update, reaching full size after about 20
            // updates.
            if (this.Scale < 1.0f)
            {
                this.Scale += 0.05f;
            }
            if(this.Rotation > 260)
            {
                this.Rotation = 0;
            }
            else
            {
                this.Rotation += 0.05f;
            }
            this.Position += this.Velocity;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Refreshed only in Draw, centred on Position at full texture size, whatever the
            // Scale.
            this.CollisionBox = new Rectangle((int)this.Position.X - PaperBallTexture.Width / 2, (int)this.Position.Y - 
                PaperBallTexture.Height / 2, PaperBallTexture.Width, PaperBallTexture.Height);
            spriteBatch.Draw(PaperBallTexture, this.Position, null, this.Color, this.Rotation, this.Origin, this.Scale,
                SpriteEffects.None, 0.3f);
        }

        public override void Die(GameObject source, bool cleanupOnly)
        {
            if (cleanupOnly == false)
            {
                ParticleEngine.Collection.Add(new PaperBallRecoil(this.Position));
            }
            base.Die(source, cleanupOnly);
        }

        public static void LoadContent(Microsoft.Xna.Framework.Content.ContentManager content)
        {
            PaperBallTexture = content.Load<Texture2D>("Projectiles\\paper bullet");
        }
        public static void UnloadContent()
        {
            PaperBallTexture = null;
        }
    }
}
