/*
 * Defines a colored vulture enemy that enters from beyond the right side of the camera view, flaps
 * through a three-frame sprite animation, fires a three-way spread of bullets every three seconds
 * and removes itself once it leaves the view. Its color picks the sprite sheet row and its
 * starting hit points; player bullets and beams wear those down, and the kill rewards the shooting
 * player with score and experience. Movement itself comes from the Enemy base update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;


namespace PaperSky
{
    class Vulture : Enemy
    {
        public static Texture2D Texture; //The Texture2D CONTAINS the WIDTH AND HEIGHT
        public Color VultureColor;

        public float ShootInterval=0;

        public float FrameInterval = 0;
        public float FrameRate = 1f / 12;
        public byte FrameCount = 3;
        public int FrameWidth = 145;
        public int FrameHeight = 97;
        public int FrameX = 0;
        public int FrameY = 0;
        public int SheetX;
        public int SheetY;

        //Use this if you want to modify the above properties...
        public Rectangle GetFrameFromSheet()
        {
            // Each color maps to one row of the sheet (red at y 0, green at 79, black at 158) with
            // 102 by 80 frames; any other color keeps the current size and row.
            if (VultureColor == Color.Red)
            {
                SheetY = 0;
                FrameWidth = 102;
                FrameHeight = 80;
            }
            if (VultureColor == Color.Black)
            {
                SheetY = 158;
                FrameWidth = 102;
                FrameHeight = 80;
            }
            if (VultureColor == Color.Green)
            {
                SheetY = 79;
                FrameWidth = 102;
                FrameHeight = 80;
            }

            SheetX = 0;
            // The column comes from the animation frame, for example FrameX 2 gives x = 2 * 102 =
            // 204.
            SheetX += FrameX * FrameWidth;

            return new Rectangle(SheetX, SheetY, FrameWidth, FrameHeight);
        }

        public Vulture(Color vultureColor)
            : base()
        {
            VultureColor = vultureColor;
        }

        public override void Initialize()
        {
            if (IsAlive == false)
            {
                Behaviors.Clear();
                Speed = 2;

                // Spawns 800 units to the right of the camera position, at a random Y from minus
                // half to just under plus half the screen height.
                Position = new Vector2(Camera.Position.X + 800,
                                   Global.GlobalRandom.Next(Global.ScreenHeight) - Global.ScreenHeight / 2);

                CollideDamage = 1;

                projectiles.Clear();

                // Tougher colors take more hits: red 1, black 2, green 3.
                if (VultureColor == Color.Red)
                    HitPoints = 1;
                if (VultureColor == Color.Black)
                    HitPoints = 2;
                if (VultureColor == Color.Green)
                    HitPoints = 3;

                // Base initialization runs only for a vulture that is not alive, so Initialize on
                // a live one changes nothing.
                base.Initialize();
            }
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            FrameInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
            // At a FrameRate of 1/12 the frame advances about 12 times a second, cycling FrameX
            // through 0, 1 and 2.
            if (FrameInterval > FrameRate)
            {
                FrameInterval = 0;
                if (++FrameX > FrameCount - 1)
                {
                    FrameX = 0;
                }
            }

            //Let me add the shooting here...
            ShootInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Three bullets leave from the vulture's position every three seconds: straight left
            // and tilted 0.2 up and down.
            if (ShootInterval > 3f)
            {
                ShootInterval = 0;

                EnemyProjectile bullet = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile,
                                            this.Position, new Vector2(-1.0f, 0.0f));
                bullet.Initialize();
                projectiles.Add(bullet);

                EnemyProjectile upperBullet = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile,
                                            this.Position, new Vector2(-1.0f, -0.2f));
                upperBullet.Initialize();
                projectiles.Add(upperBullet);

                EnemyProjectile lowerBullet = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile,
                                            this.Position, new Vector2(-1.0f, 0.2f));
                lowerBullet.Initialize();
                projectiles.Add(lowerBullet);
            }

            for (int i = 0; i < projectiles.Count; i++)
            {
                // Dead bullets are queued and removed after the loop so the list is not changed
                // while it is being walked.
                if (projectiles[i].IsAlive == false)
                    projectiles.QueuePendingRemoval(projectiles[i]);
            }
            projectiles.ApplyPendingRemovals();

            //Just delete it for good,  The plane could have been destroyed by the player,
            //so it would leave a huge vacuum when we delete it...Kind of ugly ...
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

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (Orientation == Orientation.Left)
            {
                spriteEffects = SpriteEffects.FlipHorizontally;

                // Both orientations use the same 27 by 47 box placed 10 left of and 17 above the
                // position.
                CollisionBox = new Rectangle((int)Position.X - 10, (int)Position.Y - 17, 27, 47);
            }
            else
            {
                spriteEffects = SpriteEffects.None;
                
                CollisionBox = new Rectangle((int)Position.X - 10, (int)Position.Y - 17, 27, 47);
            }

            Origin = new Vector2(FrameWidth / 2, FrameHeight / 2);

            spriteBatch.Draw(Texture, Position, GetFrameFromSheet(), Color.White, Rotation, Origin, 
                                                                        Scale, spriteEffects, 0.40f);
        }

        //Vulture Dies
        public override void Die(GameObject source, bool cleanupOnly)
        {
            if (!cleanupOnly)
            {
                // Only a real death spawns the explosion; off-screen cleanup removes the vulture
                // silently.
                ParticleEngine.Collection.Add(new VultureExplosion(Position));
            }

            base.Die(source, cleanupOnly);
        }

        //If Airplane gets hit by projectile, then die.  Die could be deferred until upper/lower screen of ending level
        public override bool Touch(GameObject target)
        {
            if (target.TypeOfObject == ObjectType.Projectile)
            {
                Projectile projectile = target as Projectile;

                //This is so that the player's projectiles collide with the enemy, and the enemy's projectiles
                //don't collide against themselves...
                if ((projectile.TypeOfProjectile == Projectile.ProjectileType.PlayerProjectile) ||
                         (projectile.TypeOfProjectile == Projectile.ProjectileType.PlayerBeam))
                {
                    // Each player hit subtracts the projectile's damage; a kill credits 150 score
                    // and a 2-point XpPoint to the owning player, if the owner is a PaperAirplane.
                    HitPoints -= projectile.DamageAmount;

                    if (HitPoints <= 0)
                    {
                        PaperAirplane player = projectile.Owner as PaperAirplane;
                        if (player != null)
                        {
                            player.PlayerScore += 150;

                            XpPoint xp = new XpPoint(projectile.Owner, 2, Position);
                            xp.Initialize();
                        }
                        
                        // The killing projectile is removed as cleanup only, while a non-lethal
                        // hit destroys it normally.
                        projectile.Die(target, true);
                        Die(this, false);
                    }
                    else
                    {

                        projectile.Die(projectile, false);
                    }
                }
            }

            // Every touch still falls through to the base handler, whose result is returned.
            return base.Touch(target);
        }

        public static void LoadContent(ContentManager content)
        {
            // The single sheet holds all three color rows and is shared by every vulture.
            Texture = content.Load<Texture2D>("Enemies\\Vulture");
        }

        public static void UnloadContent()
        {
            Texture = null;
        }
    }
}
