/*
 * Defines an ownerless boss projectile that moves in a straight line at twice its direction vector
 * per Update. It spins as it flies and leaves an egg explosion when it dies, unless the death is
 * cleanup-only.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
namespace PaperSky
{
	public class EggProjectile : Projectile
	{
		public static Texture2D Texture;
		public Vector2 Velocity;
		public EggProjectile(Vector2 position, Vector2 direction) : base(ObjectType.Projectile, ProjectileType.BossProjectile, null, position, 0.0f)
		{
			LifeTime = 10.0f;
			DamageAmount = 1;
			// With a unit direction such as (-1, 0), the egg moves 2 units per Update, because
			// Update adds Velocity without any time scaling.
			this.Velocity = 2.0f * direction;
			Scale = 1.0f;
		}
		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);
			Position += Velocity;
			// Rotation climbs by 0.1 per Update and is set back to 0 once it passes 260, which
			// keeps the value bounded.
			if (Rotation > 260)
			{
				Rotation = 0;
			}
			else
			{
				Rotation += 0.1F;
			}
		}
		public override void Draw(SpriteBatch spriteBatch)
		{
			this.Origin = new Vector2(Texture.Width / 2, Texture.Height / 2);
			CollisionBox = new Rectangle((int)this.Position.X - 10, (int)Position.Y - 9, 21, 17);
			spriteBatch.Draw(Texture, this.Position, null, Color, this.Rotation, this.Origin, this.Scale, SpriteEffects.None, 0.41F);
		}
		public override void Die(GameObject source, bool cleanupOnly)
		{
			if (!(cleanupOnly))
			{
				ParticleEngine.Collection.Add(new EggExplosion(Position));
			}
			base.Die(source, cleanupOnly);
		}
		public static void LoadContent(ContentManager content)
		{
			Texture = content.Load<Texture2D>(@"Projectiles\EggBullet");
		}
		public static void UnloadContent()
		{
			Texture = null;
		}
	}
}
