using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PaperSky
{
    /// <summary>
    /// Shark enemy that drifts left and sprays random shots in bursts; its colour is picked at
    /// random when it is constructed.
    /// </summary>
    class FatAss : Enemy
    {
        //declares a texture to be used for enemy
        public static Texture2D Texture;

        public Color SharkColor;
        public float ShootDuration;
        public float ShootInterval;
        public float FrameInterval;
        public float FrameRate = .025f;
        public int FrameX;
        public int FrameY;
        public int SheetX;
        public int SheetY;
        public byte FrameCount = 2;

        public int FrameWidth = 110;
        public int FrameHeight = 132;

        /// <summary>
        /// This grabs a frame from the sprite sheet using FrameX and FrameY
        /// </summary>
        /// <returns></returns>
        public Rectangle GetFrameFromSheet()
        {
            // Each colour owns one row of the sheet. A colour other than these three keeps the
            // previous SheetY.
            if (SharkColor == Color.Red)
            {
                SheetY = 262;
            }

            if (SharkColor == Color.Black)
            {
                SheetY = 0;
            }

            if (SharkColor == Color.Green)
            {
                SheetY = 131;
            }

            SheetX = 0; // Always 0 since there is no padding.
            // For example, FrameX 1 gives SheetX 110, the second frame along the row.
            SheetX += (FrameX * FrameWidth);
            return new Rectangle(SheetX, SheetY, FrameWidth, FrameHeight);
        }

        public FatAss()
        {
            // Next(3) returns 0, 1 or 2, so each of the three colours is equally likely.
            var choice = (byte) Global.GlobalRandom.Next(3);

            if (choice == 0)
            {
                SharkColor = Color.Red;
            }
            else if (choice == 1)
            {
                SharkColor = Color.Black;
            }
            else
            {
                SharkColor = Color.Green;
            }
        }

        /// <summary>
        /// This initializes the FatAss object
        /// </summary>
        public override void Initialize()
        {
            // Only a dead object is reset, so calling this on a live shark leaves its state alone.
            if (!IsAlive)
            {
                //Clears the behaviors property of the enemy
                Behaviors.Clear();
                projectiles.Clear();

                //Sets the speed to 2f
                Speed = 2f;

                //Sets the direction for the enemy's travel
                //Will be applied with speed in update function of GameObject
                Direction = new Vector2(-1, 0);

                CollideDamage = 1;
                HitPoints = 2;

                //Calls the base initialize function. This performs other initializing steps
                base.Initialize();
            }
        }
                
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // Frames advance by elapsed seconds rather than by update count. At .025 seconds the
            // two frames alternate about twenty times a second.
            FrameInterval += (float) gameTime.ElapsedGameTime.TotalSeconds;

            if (FrameInterval > FrameRate)
            {
                FrameInterval = 0;
                FrameX++;
                // FrameCount is 2, so FrameX cycles 0, 1, 0 and never points past the last frame.
                if (FrameX > FrameCount - 1)
                {
                    FrameX = 0;
                }
            }

            // ShootDuration runs a four second cycle: quiet for the first two seconds, then a shot
            // about every 0.2 seconds until the cycle resets at four.
            ShootDuration += (float) gameTime.ElapsedGameTime.TotalSeconds;

            if (ShootDuration > 2)
            {
                ShootInterval += (float) gameTime.ElapsedGameTime.TotalSeconds;

                if(ShootInterval > 0.2f)
                {
                    ShootInterval = 0;
                    // The shot leaves 50 pixels above Position and takes a random direction.
                    var projectile = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, new Vector2(Position.X, Position.Y - 50), GetRandomDirection());
                    projectile.Initialize();
                    projectiles.Add(projectile);
                }

                // ShootInterval is reset too, so the next burst does not fire straight away.
                if (ShootDuration > 4)
                {
                    ShootDuration = 0;
                    ShootInterval = 0;
                }
            }


            //Removes the enemy if it has strayed too far from the camera
            if (Position.X + FrameWidth/2 < Camera.Position.X - 645)
            {
                // Passing true removes the shark without the explosion or any score.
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
            // Origin and collision box are rebuilt on every draw, so collisions use the box from
            // the last draw.
            this.Origin = new Vector2(this.FrameWidth/2, this.FrameHeight/2);
            this.CollisionBox = new Rectangle((int)Position.X + 12, (int)Position.Y - 47, 21, 91);
            spriteBatch.Draw(Texture, Position, GetFrameFromSheet(), Color.White, Rotation, Origin, Scale, spriteEffects, 0.40f);
        }

        public override void Die(GameObject source, bool cleanupOnly)
        {
            if (!cleanupOnly)
            {
                ParticleEngine.Collection.Add(new FatAssExplosion(Position));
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
            if(target.TypeOfObject == ObjectType.Projectile)
            {
                var projectile = target as Projectile;

                // Only player shots and the beam do damage. Every other projectile falls through
                // to the base Touch.
                if(projectile.TypeOfProjectile == Projectile.ProjectileType.PlayerProjectile || projectile.TypeOfProjectile == Projectile.ProjectileType.PlayerBeam)
                {
                    HitPoints = HitPoints - projectile.DamageAmount;

                    if (HitPoints <= 0)
                    {
                        
                        // Score and XP are given only when the owner is a PaperAirplane. A shot
                        // with any other owner still kills but gives nothing.
                        var player = projectile.Owner as PaperAirplane;
                        if (player != null)
                        {
                            player.PlayerScore += 150;

                            XpPoint newXp = new XpPoint(projectile.Owner, 4, Position);
                            newXp.Initialize();
                        }

                        // The killing shot is removed quietly so only the shark's explosion shows.
                        // A shot that does not kill dies with its own effect.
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
            Texture = content.Load<Texture2D>(@"Enemies\Shark");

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
