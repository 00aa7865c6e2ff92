/*
 * Defines a small bubble enemy that spawns 800 units right of the camera and spins. Once far
 * enough in, it bounces off the camera edges until its 15-second LifeTime runs out and it bursts.
 * Player shots and beams hurt it, and a kill credits the owner with 250 points.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
namespace PaperSky
{
	public class TinyBubble : Enemy
	{
		public static Texture2D Texture;
		public bool Bounce;
		public float LifeTime;

		public TinyBubble()
		{
		}
		public override void Initialize()
		{
			if (!(IsAlive))
			{
				Behaviors.Clear();
				Speed = 3.0f;
				Position = new Vector2(Camera.Position.X + 800, Global.GlobalRandom.Next(Global.ScreenHeight) - Global.ScreenHeight / 2);
				CollideDamage = 1;
				HitPoints = 1;
				Scale = 1.5f;
				LifeTime = 15.0f;
				Bounce = false;
				projectiles.Clear();
				base.Initialize();
			}
			else
			{
				return;
			}
		}
		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);
			if (Rotation > 260)
			{
				Rotation = 0;
			}
			else
			{
				Rotation += 0.1F;
			}
			// Bounce switches on once the right edge comes within 630 of the camera's X and stays
			// on until Initialize resets it, so edge reflection starts only after the bubble has
			// moved that far in.
			if (Position.X + Texture.Width / 2 < Camera.Position.X + 630)
			{
				Bounce = true;
			}
			if (Bounce)
			{
				if (Position.X - Texture.Width / 2 < Camera.Position.X - 638 || Position.X + Texture.Width / 2 > Camera.Position.X + 638)
				{
					// Each bounce reverses the direction and multiplies it by 1.5, tilting it toward
					// this axis; Enemy.Update normalises Direction, so the speed stays at Speed.
					Direction.X *= -1.5F;
				}
				// The same reflection is applied on Y, for edges more than 358 above or below the
				// camera.
				if (Position.Y - Texture.Height / 2 < Camera.Position.Y - 358 || Position.Y + Texture.Height / 2 > Camera.Position.Y + 358)
				{
					Direction.Y *= -1.5F;
				}
			}
			// LifeTime counts down in seconds, so after 15 seconds it expires and the bubble dies
			// with its burst rather than cleanup-only.
			LifeTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;
			if (LifeTime < 0.0f)
			{
				Die(this, false);
			}
		}
		public override void Draw(SpriteBatch spriteBatch)
		{
			this.Origin = new Vector2(Texture.Width / 2, Texture.Height / 2);
			CollisionBox = new Rectangle((int)this.Position.X - 7, (int)this.Position.Y - 7, 12, 13);
			// The tint uses an alpha of 200 out of 255, so the bubble is drawn partly transparent.
			spriteBatch.Draw(Texture, this.Position, null, new Color(Color, 200), this.Rotation, this.Origin, this.Scale, SpriteEffects.None, 0.41F);
		}
		public override void Die(GameObject source, bool cleanupOnly)
		{
			if (!(cleanupOnly))
			{
				ParticleEngine.Collection.Add(new BubbleExplosion(Position));
			}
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
							player.PlayerScore += 250;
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
			Texture = content.Load<Texture2D>(@"Projectiles\TinyBubble");
		}
		public static void UnloadContent()
		{
			Texture = null;
		}
	}
}
