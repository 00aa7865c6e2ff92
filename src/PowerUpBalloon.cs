/*
 * Defines a balloon that drifts left by one unit per Update and is removed once it is 800 units
 * behind the camera. A player touching it just pops it, while a player projectile pops it and
 * drops one random power-up at its position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
namespace PaperSky
{
	public class PowerUpBalloon : PowerUp
	{
		private Rectangle SheetBox;

		public PowerUpBalloon(Vector2 position) : base(position)
		{
			Direction = new Vector2(-1.0f, 0.0f);
			// The balloon's frame is a 56 by 50 region of the shared PowerUp texture at x = 112.
			// Its origin is the centre of that region, which matches the collision box built in
			// Draw.
			this.SheetBox = new Rectangle(112, 0, 56, 50);
			this.Origin = new Vector2(SheetBox.Width / 2, SheetBox.Height / 2);
		}
		public override void Update(GameTime gameTime)
		{
			if (this.Position.X < Camera.Position.X - 800)
			{
				Die(this, true);
			}
			Position += Direction;
		}
		public override void Draw(SpriteBatch spriteBatch)
		{
			CollisionBox = new Rectangle((int)Position.X - SheetBox.Width / 2, (int)Position.Y - SheetBox.Height / 2, SheetBox.Width, SheetBox.Height);
			spriteBatch.Draw(PowerUp.Texture, this.Position, SheetBox, this.Color, this.Rotation, this.Origin, this.Scale, SpriteEffects.None, 0.45F);
		}
		public override bool Touch(GameObject target)
		{
			if (target.TypeOfObject == ObjectType.Player)
			{
				Die(this, false);
			}
			if (target.TypeOfObject == ObjectType.Projectile)
			{
				Projectile proj = target as Projectile;
				if (proj.TypeOfProjectile == Projectile.ProjectileType.PlayerProjectile)
				{
					// Next(100) gives 0 to 99, and the ranges cover that span without overlap, so
					// exactly one drop is made: 37% double shot, 36% triple shot, 16% buddy and
					// 11% life. Hits from PlayerBeam do not count.
					byte roll = (byte)Global.GlobalRandom.Next(100);
					if (roll <= 36)
					{
						DoubleShotPowerUp pu = new DoubleShotPowerUp(Position);
						pu.Initialize();
					}
					if (roll > 36 && roll <= 72)
					{
						TripleShotPowerUp pu = new TripleShotPowerUp(Position);
						pu.Initialize();
					}
					if (roll > 72 && roll <= 88)
					{
						BuddyPowerUp pu = new BuddyPowerUp(Position);
						pu.Initialize();
					}
					if (roll > 88 && roll <= 99)
					{
						LifePowerUp pu = new LifePowerUp(Position);
						pu.Initialize();
					}
					Die(this, false);
				}
			}
			return true;
		}
		public override void Die(GameObject source, bool cleanupOnly)
		{
			if (!(cleanupOnly))
			{
				SoundManager.PlayEnemyExplosion();
				ParticleEngine.Collection.Add(new BalloonExplosion(Position));
			}
			base.Die(source, cleanupOnly);
		}
	}
}
