/*
 * Enemy fish that bobs within ten units of where it first updates and fires an enemy bullet along
 * its heading about once a second. Once it strays well outside the camera's view, it is removed
 * without effects. A random pick at construction chooses one of three sprite cells. Player bullets
 * and beams wear down its single hit point. The killing shot awards its owner score and XP, and
 * the fish bursts into particles.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PaperSky
{
    class HangliderFish : Enemy
    {
        public static Texture2D Texture;
        public Color FishColor;
        public Rectangle FishRect;
        public float ShootInterval;

        public bool Rising;
        public bool GotBoundaries;
        public float TopY;
        public float BottomY;

        public HangliderFish()
        {
            // Next(3) yields 0, 1 or 2; 0 and 1 pick red and black, and 2 falls through to green.
            byte fishNumber = (byte)Global.GlobalRandom.Next(3);

            if (fishNumber == 0)
            {
                FishColor = Color.Red;
                FishRect = new Rectangle(164, 0, 83, 128);
            }
            else if (fishNumber == 1)
            {
                FishColor = Color.Black;
                FishRect = new Rectangle(0, 0, 83, 128);
            }
            else
            {
                FishColor = Color.Green;
                FishRect = new Rectangle(82, 0, 83, 128);
            }

            Origin = new Vector2(FishRect.Width / 2, FishRect.Height / 2);
        }

        public override void Initialize()
        {
            // Stats and lists are reset only for a fish that is not alive, so calling this on a
            // live fish changes nothing.
            if (!IsAlive)
            {
                Behaviors.Clear();
                projectiles.Clear();

                Speed = 2.0f;
                Direction = new Vector2(-1, 0);
                CollideDamage = 1;
                HitPoints = 1;
                Rotation = (float)(Math.Atan2(Direction.Y, Direction.X) + MathHelper.PiOver2);

                base.Initialize();
            }
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Bounds come from the position at the first Update, not the constructor, so they use
            // wherever the fish is by then.
            if (!GotBoundaries) 
            {
                TopY = Position.Y - 10;
                BottomY = Position.Y + 10;
                GotBoundaries = true;
            }

            // Direction.Y is pushed 0.03 per frame toward the far bound until Position.Y passes
            // it, then the push reverses; the heading swings and the rotation below follows it.
            if (!Rising)
            {
                Direction.Y += 0.03f;
                if (Position.Y > BottomY)
                    Rising = true;
            }
            else
            {
                Direction.Y -= 0.03f;
                if (Position.Y < TopY)
                    Rising = false;
            } 

            Rotation = (float)(Math.Atan2(Direction.Y, Direction.X) + MathHelper.PiOver2);

            ShootInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Seconds timer; once it exceeds 1.0 it resets and a bullet is spawned at the fish
            // along its current Direction and kept in projectiles.
            if (ShootInterval > 1.0f)
            {
                ShootInterval = 0.0f;
                var bullet = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, Position, Direction);
                bullet.Initialize();
                projectiles.Add(bullet);
            }

            // Removal without effects once its right edge is more than 645 left of the camera, or
            // it is more than 500 above or below it.
            if (Position.X + FishRect.Width / 2 < Camera.Position.X - 645)
                Die(this, true);

            if (Position.Y < Camera.Position.Y - 500)
                Die(this, true);

            if (Position.Y > Camera.Position.Y + 500)
                Die(this, true);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Fixed 25×28 box, not sized from FishRect.
            CollisionBox = new Rectangle((int)Position.X - 11, (int)Position.Y - 18, 25, 28);

            spriteBatch.Draw(Texture, Position, FishRect, Color.White, Rotation, Origin, Scale, spriteEffects, .4f);
        }

        public override void Die(GameObject source, bool cleanupOnly)
        {
            if (!cleanupOnly)
            {
                ParticleEngine.Collection.Add(new JumpingFishExplosion(Position));
            }

            base.Die(source, cleanupOnly);
        }

        public override bool Touch(GameObject target)
        {
            // Only player bullets and beams hurt it. Damage is subtracted before the check, so
            // with HitPoints 1 a shot of damage 1 reaches 0 and kills.
            if (target.TypeOfObject == ObjectType.Projectile)
            {
                Projectile projectile = target as Projectile;

                if (projectile.TypeOfProjectile == Projectile.ProjectileType.PlayerProjectile || projectile.TypeOfProjectile == Projectile.ProjectileType.PlayerBeam)
                {
                    HitPoints -= projectile.DamageAmount;

                    // The enemy is hit by a bullet or player beam
                    if (HitPoints <= 0)
                    {
                        //Make sure that the player shot the enemy
                        PaperAirplane owner = projectile.Owner as PaperAirplane;
                        if (owner != null)
                        {
                            owner.PlayerScore += 150;
                            XpPoint newXP = new XpPoint(projectile.Owner, 4, Position);
                            newXP.Initialize();
                        }

                        // Kill the bullet
                        projectile.Die(target, true);
                        // Kill the Enemy
                        Die(this, false);
                    }
                    else
                    {
                        // kill the bullet
                        projectile.Die(projectile, false);
                    }
                }
            }

            // Base Touch runs for every target, whatever happened above.
            return base.Touch(target);
        }

        /// <summary>
        /// The texture is static, so one load serves every fish.
        /// </summary>
        public static void LoadContent(ContentManager content)
        {
            Texture = content.Load<Texture2D>(@"Enemies\HanglideFish");
        }

        public static void UnloadContent()
        {
            Texture = null;
        }
    }
}
