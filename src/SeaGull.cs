/*
 * Defines a gull enemy with one of three random colours, each a row on its sprite sheet.
 * Initialize resets a dead gull's stats. Update cycles a four-frame animation, fires a three-shot
 * fan every 2.5 seconds and culls the gull outside the camera area. Touch takes damage from player
 * shots and gives score and an XpPoint on a kill.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
namespace PaperSky
{
	internal class SeaGull : Enemy
	{
		public static Texture2D Texture;
		public Color SeaGullColor;
		public float ShootInterval;
		public float FrameInterval;
		public float FrameRate = 1.0f / 12;
		public byte FrameCount = 4;
		public int FrameX;
		public int FrameY;
		public int FrameWidth = 158;
		public int FrameHeight = 130;
		public int SheetX;
		public int SheetY;
		public Rectangle GetFrameFromSheet()
		{
			// Black is row 0, red is row 129 and turquoise is row 258. Frame n starts at x = 158n,
			// so frame 3 begins at 474.
			if (SeaGullColor == Color.Red) SheetY = 129;
			if (SeaGullColor == Color.Black) SheetY = 0;
			if (SeaGullColor == Color.Turquoise) SheetY = 258;
			SheetX = 0;
			SheetX += (FrameX * FrameWidth);
			return new Rectangle(SheetX, SheetY, FrameWidth, FrameHeight);
		}
		public SeaGull()
		{
			// Next(3) yields 0, 1 or 2 with equal chance, which gives red, black or turquoise.
			byte colorRoll = (byte)Global.GlobalRandom.Next(3);
			if (colorRoll == 0)
			{
				SeaGullColor = Color.Red;
			}
			else
			{
				if (colorRoll == 1)
				{
					SeaGullColor = Color.Black;
				}
				else
				{
					SeaGullColor = Color.Turquoise;
				}
			}
		}
		public override void Initialize()
		{
			// A live gull is left unchanged, while a dead one is reset to 2 hit points and speed
			// 2, heading left.
			if (!(IsAlive))
			{
				Behaviors.Clear();
				this.projectiles.Clear();
				Speed = 2.0f;
				Direction = new Vector2(-1.0f, 0.0f);
				CollideDamage = 1;
				this.HitPoints = 2;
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
			FrameInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
			// At 12 frames per second the index runs 0, 1, 2, 3 and then wraps to 0. Any time left
			// over past the threshold is dropped.
			if (FrameInterval > FrameRate)
			{
				FrameInterval = 0;
				FrameX++;
				if (FrameX > FrameCount - 1)
				{
					FrameX = 0;
				}
			}
			ShootInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
			if (ShootInterval > 2.5F)
			{
				ShootInterval = 0;
				// Vector2 is a struct, so each constructor gets a copy. As Y changes by -0.2 and
				// then by +0.4, the shots leave the centre along (-1, 0), (-1, -0.2) and (-1,
				// 0.2).
				Vector2 shotDirection = new Vector2(-1.0F, 0.0F);
				EnemyProjectile proj1 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, this.Position, shotDirection);
				proj1.Initialize();
				projectiles.Add(proj1);
				shotDirection.Y -= 0.2F;
				EnemyProjectile proj2 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, this.Position, shotDirection);
				proj2.Initialize();
				projectiles.Add(proj2);
				shotDirection.Y += 0.4F;
				EnemyProjectile proj3 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, this.Position, shotDirection);
				proj3.Initialize();
				projectiles.Add(proj3);
			}
			// The gull is removed cleanup-only once its right edge is more than 645 left of the
			// camera, or once it is more than 500 above or below the camera.
			if (Position.X + FrameWidth / 2 < Camera.Position.X - 645.0f)
			{
				Die(this, true);
			}
			if (Position.Y < Camera.Position.Y - 500.0f)
			{
				Die(this, true);
			}
			if (Position.Y > Camera.Position.Y + 500.0f)
			{
				Die(this, true);
			}
		}
		public override void Draw(SpriteBatch spriteBatch)
		{
			this.Origin = new Vector2(FrameWidth / 2, FrameHeight / 2);
			CollisionBox = new Rectangle((int)this.Position.X - 36, (int)this.Position.Y - 9, 52, 38);
			spriteBatch.Draw(Texture, Position, GetFrameFromSheet(), Color.White, Rotation, Origin, Scale, spriteEffects, 0.4F);
		}
		public override void Die(GameObject source, bool cleanupOnly)
		{
			if (!(cleanupOnly))
			{
				ParticleEngine.Collection.Add(new SeaGullExplosion(Position));
			}
			base.Die(source, cleanupOnly);
		}
		public override bool Touch(GameObject target)
		{
			if (target.TypeOfObject == ObjectType.Projectile)
			{
				Projectile proj = target as Projectile;
				if (proj.TypeOfProjectile == Projectile.ProjectileType.PlayerProjectile || proj.TypeOfProjectile == Projectile.ProjectileType.PlayerBeam)
				{
					// A kill credits the owning airplane with 150 points and an XpPoint built with
					// 4, removes the shot without its effect and explodes the gull. A hit the gull
					// survives lets the shot die with its effect.
					HitPoints -= proj.DamageAmount;
					if (this.HitPoints <= 0)
					{
						PaperAirplane player = proj.Owner as PaperAirplane;
						if (player != null)
						{
							player.PlayerScore += 150;
							XpPoint xp = new XpPoint(proj.Owner, 4, this.Position);
							xp.Initialize();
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
			Texture = content.Load<Texture2D>(@"Enemies\Gull");
		}
		public static void UnloadContent()
		{
			Texture = null;
		}
	}
}
