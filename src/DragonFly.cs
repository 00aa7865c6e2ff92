/*
 * Defines a flying enemy whose colour picks its sprite row and its hit points. Initialize respawns
 * it past the right side of the camera. Update animates it, fires three feathers every 1.5
 * seconds, prunes dead feathers and culls the enemy once it leaves the camera area. Touch applies
 * damage from player shots and awards score and an XpPoint on a kill.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
namespace PaperSky
{
	internal class DragonFly : Enemy
	{
		public static Texture2D Texture;
		public Color DragonColor;
		public float ShootInterval;
		public float FrameInterval;
		public float FrameRate = 1.0f / 40;
		public byte FrameCount = 2;
		public int FrameX;
		public int FrameY;
		public int FrameWidth = 158;
		public int FrameHeight = 94;
		public int SheetX;
		public int SheetY;
		public Rectangle GetFrameFromSheet()
		{
			// Each colour maps to a row of the sheet, and any other colour keeps the previous
			// SheetY. The column is FrameX times 158, so frame 1 starts at x = 158.
			if (DragonColor == Color.Red) SheetY = 0;
			if (DragonColor == Color.Black) SheetY = 186;
			if (DragonColor == Color.Green) SheetY = 93;
			SheetX = 0;
			SheetX += (FrameX * FrameWidth);
			return new Rectangle(SheetX, SheetY, FrameWidth, FrameHeight);
		}

		public DragonFly(Color dragonColor)
		{
			this.DragonColor = dragonColor;
		}
		public override void Initialize()
		{
			// Only a dead instance is reset, so calling Initialize on a live one changes nothing.
			// For a screen height H, the spawn Y is random in the range from -H/2 up to H/2 - 1.
			if (!(IsAlive))
			{
				Behaviors.Clear();
				Speed = 2.0f;
				Direction = new Vector2(-1.0f, 0.0f);
				Position = new Vector2(Camera.Position.X + 800, Global.GlobalRandom.Next(Global.ScreenHeight) - Global.ScreenHeight / 2);
				CollideDamage = 1;
				projectiles.Clear();
				if (DragonColor == Color.Red)
				{
					HitPoints = 1;
				}
				if (DragonColor == Color.Black)
				{
					HitPoints = 2;
				}
				if (DragonColor == Color.Green)
				{
					HitPoints = 3;
				}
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
			// A frame is advanced once more than 1/40 s has gathered, and with two frames the
			// index alternates 0, 1, 0. Resetting the timer to zero drops any leftover time.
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
			if (ShootInterval > 1.5F)
			{
				ShootInterval = 0;
				// One feather flies straight left from 50 units left of centre. The other two
				// leave from 70 units right of centre along (0.5, -0.2) and (0.5, 0.2).
				Vector2 featherPosition = new Vector2(this.Position.X - 50, this.Position.Y + 22);
				Vector2 direction = new Vector2(-1.0f, 0.0f);
				EnemyProjectile proj1 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, featherPosition, direction);
				proj1.Initialize();
				projectiles.Add(proj1);
				featherPosition = new Vector2(this.Position.X + 70, this.Position.Y + 22);
				direction = new Vector2(0.5f, -0.2f);
				EnemyProjectile proj2 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, featherPosition, direction);
				proj2.Initialize();
				projectiles.Add(proj2);
				direction = new Vector2(0.5f, 0.2f);
				EnemyProjectile proj3 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, featherPosition, direction);
				proj3.Initialize();
				projectiles.Add(proj3);
			}
			// Dead feathers are queued and removed after the loop, so no removal shifts the list
			// while it is being indexed.
			for (int I = 0; I < projectiles.Count; I++)
			{
				if (!(projectiles[I].IsAlive))
				{
					projectiles.QueuePendingRemoval(projectiles[I]);
				}
			}
			projectiles.ApplyPendingRemovals();
			// Leaving the area removes the enemy cleanup-only, with no explosion. That happens
			// when its right edge is more than 645 left of the camera, or when it is more than 500
			// above or below the camera.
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
			// The collision box is rebuilt on each Draw as a 149 by 28 strip that starts 74 left
			// of centre and 12 below it.
			CollisionBox = new Rectangle((int)this.Position.X - 74, (int)this.Position.Y + 12, 149, 28);
			spriteBatch.Draw(Texture, this.Position, GetFrameFromSheet(), Color.White, this.Rotation, this.Origin, this.Scale, this.spriteEffects, 0.4F);
		}
		public override void Die(GameObject source, bool cleanupOnly)
		{
			if (!(cleanupOnly))
			{
				ParticleEngine.Collection.Add(new DragonExplosion(Position));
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
					// Only player shots and beams hurt it. A killing hit removes the shot without
					// its effect and explodes the enemy. For example, a green dragonfly with 3 HP
					// hit by damage-1 shots survives two, each of which bursts, and dies on the
					// third.
					HitPoints -= proj.DamageAmount;
					if (this.HitPoints <= 0)
					{
						PaperAirplane player = proj.Owner as PaperAirplane;
						if (player != null)
						{
							player.PlayerScore += 150;
							XpPoint xp = new XpPoint(proj.Owner, 2, this.Position);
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
			Texture = content.Load<Texture2D>(@"Enemies\DragonFly");
		}
		public static void UnloadContent()
		{
			Texture = null;
		}
	}
}
