/*
 * An enemy initialised with zero speed that fires eight-way volleys on a timed cycle, flashes red
 * when player shots hit it and explodes when its hit points run out. Initialize resets it only
 * while it is dead. Update runs the firing cycle, prunes dead shots and clears the flash. Draw
 * refreshes its small body collision box, and Touch applies damage, score and death. It is removed
 * without an explosion once it scrolls off the camera's left side.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PaperSky
{
    class Spider : Enemy
    {
        public static Texture2D Texture;
        public Color SpiderColor;
        public float ShootDuration;
        public float ShootInterval;
        public Rectangle SpiderRect;
        public bool GotHit;
        public float ShowHitInterval;

        /// <summary>
        /// The colour picks a 106 by 374 column of the shared texture: red at x 105, black at x
        /// 210, and anything else at x 0. The origin is that column's centre.
        /// </summary>
        public Spider(Color spiderColor)
        {
            this.SpiderColor = spiderColor;
            if (this.SpiderColor == Color.Red)
            {
                this.SpiderRect = new Rectangle(105, 0, 106, 374);
            }
            else if (this.SpiderColor == Color.Black)
            {
                this.SpiderRect = new Rectangle(210, 0, 106, 374);
            }
            else
            {
                this.SpiderRect = new Rectangle(0, 0, 106, 374);
            }

            this.Origin = new Vector2(this.SpiderRect.Width / 2, this.SpiderRect.Height / 2);
        }

        public override void Initialize()
        {
            // Reset only while dead, so calling Initialize on a live spider leaves it untouched.
            if (this.IsAlive == false)
            {
                this.Behaviors.Clear();
                this.projectiles.Clear();
                this.Speed = 0;
                this.Direction = Vector2.Zero;
                this.GotHit = false;
                this.Position = new Vector2(Camera.Position.X + 700, -100);
                // Starting above the 5 s threshold opens the first firing window at once, lasting
                // until the timer passes 10, about 4 s.
                this.ShootDuration = 6.0f;
                this.CollideDamage = 1;

                // Any colour other than these three leaves HitPoints as it was.
                if (this.SpiderColor == Color.Red)
                {
                    this.HitPoints = 4;
                }

                if (this.SpiderColor == Color.Black)
                {
                    this.HitPoints = 6;
                }

                if (this.SpiderColor == Color.Purple)
                {
                    this.HitPoints = 8;
                }

                base.Initialize();
            }
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // Position plus 53 px is the right edge, because the origin is centred. Once that edge
            // is 645 px left of the camera, a cleanup-only death removes the spider without
            // spawning an explosion.
            if(this.Position.X + this.SpiderRect.Width / 2 < Camera.Position.X - 645f)
            {
                this.Die(this, true);
            }
            
            // One cycle lasts 10 s. The spider is quiet until ShootDuration passes 5, then fires a
            // volley each time ShootInterval passes 0.5 s, and both timers reset after 10.
            this.ShootDuration += (float)gameTime.ElapsedGameTime.TotalSeconds;
            if(this.ShootDuration > 5.0f)
            {
                this.ShootInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (this.ShootInterval > 0.5f)
                {
                    this.ShootInterval = 0;
                    // All eight shots leave from 145 px below the centre, near the collision box
                    // set in Draw. The diagonals use (±1, ±0.5), which are shallower than 45
                    // degrees.
                    Vector2 pos = new Vector2(this.Position.X, this.Position.Y + 145);
                    Vector2 direction = new Vector2(-1f, 0);
                    EnemyProjectile p0 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, pos, direction);
                    p0.Initialize();
                    this.projectiles.Add(p0);
                    direction = new Vector2(-1f, -0.5f);
                    EnemyProjectile p1 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, pos, direction);
                    p1.Initialize();
                    this.projectiles.Add(p1);
                    direction = new Vector2(0f, -1f); 
                    EnemyProjectile p2 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, pos, direction);
                    p2.Initialize();
                    this.projectiles.Add(p2);
                    direction = new Vector2(1f, -0.5f); 
                    EnemyProjectile p3 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, pos, direction);
                    p3.Initialize();
                    this.projectiles.Add(p3);
                    direction = new Vector2(1f, 0f); 
                    EnemyProjectile p4 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, pos, direction);
                    p4.Initialize();
                    this.projectiles.Add(p4);
                    direction = new Vector2(1f, 0.5f); 
                    EnemyProjectile p5 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, pos, direction);
                    p5.Initialize();
                    this.projectiles.Add(p5);
                    direction = new Vector2(0f, 1f); 
                    EnemyProjectile p6 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, pos, direction);
                    p6.Initialize();
                    this.projectiles.Add(p6);
                    direction = new Vector2(-1f, 0.5f); 
                    EnemyProjectile p7 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, pos, direction);
                    p7.Initialize();
                    this.projectiles.Add(p7);
                }
                if (this.ShootDuration > 10.0f)
                {
                    this.ShootDuration = 0;
                    this.ShootInterval = 0;
                }
            }

            // Dead shots are queued and removed after the loop, so the list is not altered while
            // it is being indexed.
            for (int i = 0; i < this.projectiles.Count; i++)
            {
                if (this.projectiles[i].IsAlive == false)
                {
                    this.projectiles.QueuePendingRemoval(this.projectiles[i]);
                }
            }

            this.projectiles.ApplyPendingRemovals();

            // Touch sets GotHit, and the sprite stays red until more than 0.1 s has passed, then
            // returns to white. A new hit during the flash does not restart the timer.
            if (this.GotHit == true)
            {
                this.Color = Color.Red;
                this.ShowHitInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (this.ShowHitInterval > 0.1)
                {
                    this.ShowHitInterval = 0;
                    this.Color = Color.White;
                    this.GotHit = false;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // A 25 by 55 box starting 12 px left of centre and 125 px below it, covering the body
            // near the bottom of the 374 px sprite instead of the full frame.
            this.CollisionBox = new Rectangle((int)this.Position.X - 12, (int)this.Position.Y + 125, 25, 55);
            spriteBatch.Draw(Texture, this.Position, this.SpiderRect,
            this.Color, this.Rotation, this.Origin, this.Scale, this.spriteEffects, 0.4f);
        }

        public override void Die(GameObject source, bool cleanupOnly)
        {
            if (cleanupOnly == false)
            {
                ParticleEngine.Collection.Add(new SpiderExplosion(new Vector2(this.Position.X, this.Position.Y + 145)));
            }
            base.Die(source, cleanupOnly);
        }

        public override bool Touch(GameObject target)
        {
            if (target.TypeOfObject == ObjectType.Projectile)
            {
                Projectile projectile = target as Projectile;
                // Only player shots and beams hurt the spider; other projectiles go straight to
                // base.Touch.
                if (projectile.TypeOfProjectile == Projectile.ProjectileType.PlayerProjectile || projectile.TypeOfProjectile == 
                           Projectile.ProjectileType.PlayerBeam)
                {
                    this.HitPoints -= projectile.DamageAmount;
                    this.GotHit = true;
                    if (this.HitPoints <= 0)
                    {
                        // Score and an XpPoint are granted only when the shot's owner is a
                        // PaperAirplane.
                        PaperAirplane player = projectile.Owner as PaperAirplane;
                        if (player != null)
                        {
                            player.PlayerScore += 500;
                            XpPoint xp = new XpPoint(projectile.Owner, 3, this.Position);
                            xp.Initialize();
                        }
                        // On a kill, the shot takes the cleanup path without its own effect, while
                        // the spider takes the non-cleanup path that spawns its explosion. A
                        // non-lethal hit kills the shot normally, so a paper ball then leaves its
                        // recoil particle.
                        projectile.Die(target, true);
                        this.Die(this, false);
                    }
                    else
                    {
                        projectile.Die(projectile, false);
                    }
                }
            }
            // base.Touch runs for every target, whatever happened above.
            return base.Touch(target);
        }

        public static void LoadContent(Microsoft.Xna.Framework.Content.ContentManager content)
        {
            Texture = content.Load<Texture2D>("Enemies\\Spider");
        }
        public static void UnloadContent()
        {
            Texture = null;
        }
    }
}
