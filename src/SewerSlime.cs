using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PaperSky
{
    /// <summary>
    /// Stationary cannon enemy that plays a three frame animation, then fires a five way spread to
    /// the left.
    /// </summary>
    public class SewerSlime : Enemy
    {
        //declares a texture to be used for enemy
        public static Texture2D Texture;

        public Color SlimeColor;
        public bool Shoot;
        public float ShootInterval;
        public bool GotHit;
        public float ShowHitInterval;
        public float FrameInterval;
        /// <summary>
        /// Three frames at about 1/9 second each make the firing animation last about one third of
        /// a second.
        /// </summary>
        public float FrameRate = .1111111111111111111f;
        public int FrameX;
        public int FrameY;
        public int SheetX;
        public int SheetY;
        public byte FrameCount = 3;

        public int FrameWidth = 61;
        public int FrameHeight = 59;

        public SewerSlime(Color slimeColor)
        {
            this.SlimeColor = slimeColor;
            IsCannon = true;

        }

        /// <summary>
        /// This grabs a frame from the sprite sheet using FrameX and FrameY
        /// </summary>
        /// <returns></returns>
        public Rectangle GetFrameFromSheet()
        {
            // Each colour owns one row of the sheet. Any other colour keeps the previous SheetY.
            if (this.SlimeColor == Color.Red)
            {
                SheetY = 117;
            }

            if (this.SlimeColor == Color.Purple)
            {
                SheetY = 59;

            }

            if (this.SlimeColor == Color.Green)
            {
                SheetY = 0;

            }

            SheetX = 0; // Always 0 since there is no padding.

            SheetX += (FrameX * FrameWidth);

            return new Rectangle(SheetX, SheetY, FrameWidth, FrameHeight);

        }

        /// <summary>
        /// this function causes the enemy to initialize itself. 
        /// </summary>
        public override void Initialize()
        {
            if (!IsAlive)
            {
                //Clears the behaviors property of the enemy
                Behaviors.Clear();

                // It spawns 800 pixels to the right of the camera at a random height from -360 to
                // 359.
                Position = new Vector2(Camera.Position.X + 800, Global.GlobalRandom.Next(Global.ScreenHeight) - Global.ScreenHeight / 2);
                CollideDamage = 100;

                projectiles.Clear();

                // All three colours get the same hit points.
                if (this.SlimeColor == Color.Red)
                {
                    HitPoints = 7;
                }

                if (this.SlimeColor == Color.Purple)
                {
                    HitPoints = 7;
                }

                if (this.SlimeColor == Color.Green)
                {
                    HitPoints = 7;
                }


                //Calls the base initialize function. This performs other initializing steps
                base.Initialize();
            }
        }

        /// <summary>
        /// This updates this enemy -- animating it, firing its projectiles and updating its position
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime)
        {
            // Animation, firing, hit flash and movement happen only on screen. The distance
            // removal checks below run every update.
            if (Camera.IsInView(this.Position))
            {
                if (this.Shoot)
                {
                    FrameInterval += (float) gameTime.ElapsedGameTime.TotalSeconds;

                    if (FrameInterval > FrameRate)
                    {
                        FrameInterval = 0;
                        FrameX++;
                        if (FrameX > FrameCount - 1)
                        {
                            // The spread fires when the animation wraps, so shots leave on the
                            // last frame. Clearing Shoot restarts the one second wait.
                            FrameX = 0;
                            Shoot = false;

                            // The directions are not normalised, so the diagonal shots may move
                            // faster than the straight one if the projectile does not normalise
                            // them.
                            Vector2 direction = new Vector2(-1, 0);
                            EnemyProjectile bullet = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, Position, direction);
                            bullet.Initialize();
                            projectiles.Add(bullet);

                            direction = new Vector2(-1, .5f);
                            EnemyProjectile bullet1 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, Position, direction);
                            bullet1.Initialize();
                            projectiles.Add(bullet1);

                            direction = new Vector2(-1, -.5f);
                            EnemyProjectile bullet2 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, Position, direction);
                            bullet2.Initialize();
                            projectiles.Add(bullet2);

                            direction = new Vector2(-1, -1);
                            EnemyProjectile bullet3 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, Position, direction);
                            bullet3.Initialize();
                            projectiles.Add(bullet3);

                            direction = new Vector2(-1, 1);
                            EnemyProjectile bullet4 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, Position, direction);
                            bullet4.Initialize();
                            projectiles.Add(bullet4);
                        }
                    }
                }

                if (!this.Shoot)
                {
                    // After about one second of waiting the firing animation starts again.
                    ShootInterval += (float) gameTime.ElapsedGameTime.TotalSeconds;

                    if (ShootInterval > 1)
                    {
                        ShootInterval = 0;
                        Shoot = true;

                    }

                    
                }


                // Dereference projectiles
                for (int i = 0; i < this.projectiles.Count; i++)
                {
                    if (!this.projectiles[i].IsAlive)
                    {
                        this.projectiles.QueuePendingRemoval(projectiles[i]);
                    }
                }

                this.projectiles.ApplyPendingRemovals();

                
                // The sprite is tinted red for about 0.1 seconds after a hit.
                if (GotHit)
                {
                    Color = Color.Red;
                    ShowHitInterval += (float) gameTime.ElapsedGameTime.TotalSeconds;
                    if (ShowHitInterval > .1)
                    {
                        ShowHitInterval = 0;
                        Color = Color.White;
                        GotHit = false;
                    }
                }

                //Calls the update function of the base class GameObject. This applies the speed property with the direction.
                base.Update(gameTime);
            }

            //Removes the enemy if it has strayed too far from the camera
            if (Position.X + FrameWidth / 2 < Camera.Position.X - 645)
            {
                Die(this, true);
            }


            if (Position.Y < Camera.Position.Y - 500)
            {
                Die(this, true);
            }


            if (Position.Y > Camera.Position.Y + 500)
            {
                Die(this, true);
            }


        }

        /// <summary>
        /// This handles the operations to draw the sprites to the screen
        /// </summary>
        /// <param name="spriteBatch"></param>
        public override void Draw(SpriteBatch spriteBatch)
        {
            this.Origin = new Vector2(this.FrameWidth / 2, this.FrameHeight / 2);
            // The collision box is much narrower than the 61 by 59 frame and lies right of its
            // centre.
            this.CollisionBox = new Rectangle((int)Position.X + 17, (int)Position.Y - 25, 13, 51);
            spriteBatch.Draw(Texture, Position, GetFrameFromSheet(), Color, Rotation, Origin, Scale, spriteEffects, 0.39f);
        }


        public override void Die(GameObject source, bool cleanupOnly)
        {
            if (!cleanupOnly)
            {
                ParticleEngine.Collection.Add(new SewerSlimeExplosion(Position));
            }
            base.Die(source, cleanupOnly);
        }




        /// <summary>
        /// This function handles collisions between this enemy and other game objects
        /// </summary>
        /// <param name="target">Game object that this entity will test with for collision</param>
        /// <returns></returns>
        public override bool Touch(GameObject target)
        {
            //Check to see what type of object this enemy is colliding with.
            //If a player projectile, take damage and die when out of hit points.
            if (target.TypeOfObject == ObjectType.Projectile)
            {
                var projectile = target as Projectile;

                // The beam counts as a player hit here. With damage 1 it would take seven touches
                // to kill a slime.
                if (projectile.TypeOfProjectile == Projectile.ProjectileType.PlayerProjectile || projectile.TypeOfProjectile == Projectile.ProjectileType.PlayerBeam)
                {
                    HitPoints = HitPoints - projectile.DamageAmount;
                    GotHit = true;

                    if (HitPoints <= 0)
                    {

                        var player = projectile.Owner as PaperAirplane;
                        if (player != null)
                        {
                            player.PlayerScore += 500;

                            XpPoint newXp = new XpPoint(projectile.Owner, 5, Position);
                            newXp.Initialize();

                        }

                        // The killing shot is removed quietly; a shot that does not kill dies with
                        // its own effect.
                        projectile.Die(target, true);
                        Die(this, false);
                    }
                    else
                    {
                        projectile.Die(projectile, false);
                    }
                }
            }
            return base.Touch(target);
        }

        /// <summary>
        /// This loads the sprite sheet of the enemy objects from the bin / directory
        /// Use the "Content" drop down on the project treeview to access the files
        /// </summary>
        /// <param name="content"></param>
        public static void LoadContent(Microsoft.Xna.Framework.Content.ContentManager content)
        {
            Texture = content.Load<Texture2D>(@"Enemies\Slime");

        }

        /// <summary>
        /// This unloads the texture from memory to release memory
        /// </summary>
        public static void UnloadContent()
        {
            Texture = null;
        }
    }
}
