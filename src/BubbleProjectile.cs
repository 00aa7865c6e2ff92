using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
namespace PaperSky
{
	/// <summary>
	/// Bubble shot by the garden stream and the garden boss. The caller sets Position and Direction
	/// after Initialize; it flies straight and is removed once it leaves the view.
	/// </summary>
	public class BubbleProjectile : Enemy
	{
		public static Texture2D Texture;

		public BubbleProjectile()
		{
		}
		public override void Initialize()
		{
			if (!(IsAlive))
			{
				Behaviors.Clear();
				Speed = 4.0f;
				CollideDamage = 1;
				HitPoints = 1;
				projectiles.Clear();
				base.Initialize();
			}
		}
		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);
			// The right limit lies past the stream's spawn point (camera X + 700).
			if (Position.X < Camera.Position.X - 700 || Position.X > Camera.Position.X + 760
				|| Position.Y < Camera.Position.Y - 420 || Position.Y > Camera.Position.Y + 420)
			{
				Die(this, true);
			}
		}
		public override void Draw(SpriteBatch spriteBatch)
		{
			this.Origin = new Vector2(Texture.Width / 2, Texture.Height / 2);
			CollisionBox = new Rectangle((int)this.Position.X - 12, (int)this.Position.Y - 12, 24, 24);
			spriteBatch.Draw(Texture, this.Position, null, new Color(Color, 200), this.Rotation, this.Origin, this.Scale, SpriteEffects.None, 0.41F);
		}
		public override void Die(GameObject source, bool cleanupOnly)
		{
			if (!(cleanupOnly))
			{
				ParticleEngine.Collection.Add(new BubbleExplosion(Position));
			}
			// As TinyBubble: the burst stands in for the explosion sound.
			base.Die(source, true);
		}
		public override bool Touch(GameObject target)
		{
			if (target.TypeOfObject == ObjectType.Projectile)
			{
				Projectile proj = target as Projectile;
				if (proj.TypeOfProjectile == Projectile.ProjectileType.PlayerProjectile || proj.TypeOfProjectile == Projectile.ProjectileType.PlayerBeam)
				{
					HitPoints -= proj.DamageAmount;
					if (this.HitPoints <= 0)
					{
						PaperAirplane player = proj.Owner as PaperAirplane;
						if (player != null)
						{
							player.PlayerScore += 100;
						}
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
			Texture = content.Load<Texture2D>(@"Projectiles\Bubble");
		}
		public static void UnloadContent()
		{
			Texture = null;
		}
	}
}
