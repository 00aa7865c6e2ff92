/*
 * Defines an enemy helicopter with three hit points that spawns right of the camera, seeks one
 * living player and fires a three-shot spread every three seconds. Initialize resets only a
 * helicopter that is not alive, choosing the target before the base setup runs. Each Update
 * animates a four-frame sprite, points the shared avoidance behavior at another enemy and prunes
 * dead projectiles. It turns the helicopter away once its target dies and removes it when the
 * level ends or it leaves the camera's bounds. Draw refreshes the collision box every frame, and
 * Touch applies player damage and rewards the kill.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace PaperSky
{
    class PaperHelicopter : Enemy
    {
        /// <summary>
        /// Shared by every helicopter; it must be loaded through LoadContent before any Draw call.
        /// </summary>
        public static Texture2D Texture;
        /// <summary>
        /// Built once in the constructor with a null target and a wider 150 setting than the
        /// plane's; Update retargets it every tick.
        /// </summary>
        public BehaviorAvoid AvoidMembers;

        /// <summary>
        /// Seconds since the last volley, reset when a volley fires after three seconds.
        /// </summary>
        public float ShootInterval;
        /// <summary>
        /// Cleared when the target dies, which ends shooting for this life.
        /// </summary>
        public bool CanShoot;
        private byte playerNumber;
        /// <summary>
        /// Chosen in Initialize; it aims two-player volleys and is checked each tick for death.
        /// </summary>
        public GameObject Target;

        /// <summary>
        /// Sprite Animation
        /// </summary>
        public float FrameInterval;
        /// <summary>
        /// Current sprite column, cycling 0 to 3.
        /// </summary>
        public int FrameX;
        public int FrameY;
        public int SheetX;
        public int SheetY;

        public float FrameRate = 0.025f; // 40 frames per second
        public byte FrameCount = 4; // number of frames in spritesheet
        /// <summary>
        /// Frame size used for the source rectangle, origin, collision box and left-edge cull.
        /// </summary>
        public int FrameWidth = 188;
        public int FrameHeight = 82;

        /// <summary>
        /// Column offset is FrameX × 188, so frame 3 starts at x 564. SheetY is never assigned in
        /// this class, so it keeps its default of 0 and every frame comes from the top row.
        /// </summary>
        public Rectangle GetFrameFromSheet()
        {
            // Reset before adding so the offset does not build up across calls.
            SheetX = 0;
            SheetX += FrameX * FrameWidth;

            return new Rectangle(SheetX, SheetY, FrameWidth, FrameHeight);
        }

        public PaperHelicopter()
        {
            // Centers the origin on the frame: (94, 41).
            Origin = new Vector2(FrameWidth / 2, FrameHeight / 2);
            AvoidMembers = new BehaviorAvoid(null, 3.5f, 150f);
            CanShoot = true;
        }
        /// <summary>
        /// Resets all default values of object
        /// </summary>
        public override void Initialize()
        {
            // Does nothing for a helicopter that is still alive.
            if (IsAlive != true)
            {
                // Clearing first drops the seek and avoid behaviors of a previous life.
                Behaviors.Clear();

                Speed = 2.0f;
                Direction = GetRandomDirection();

                // Spawns 800 units right of the camera at a random height centered on zero,
                // spanning one screen height.
                Position = new Vector2((Camera.Position.X + 800), Global.GlobalRandom.Next(Global.ScreenHeight) - Global.ScreenHeight / 2);
                CollideDamage = 1;
                Behaviors.Add(AvoidMembers);

                // Every helicopter starts with 3 hit points.
                HitPoints = 3;

                if (Global.IsTwoPlayers == true)
                {
                    // With both players alive the target is random; otherwise it is player 0 if
                    // alive, and player 1 in every other case.
                    if (Global.Players[0].PaperAirPlane.IsAlive == true && Global.Players[1].PaperAirPlane.IsAlive == true)
                    {
                        playerNumber = (byte)Global.GlobalRandom.Next(2);

                        if (playerNumber == 0 && Global.Players[0].PaperAirPlane.IsAlive == true)
                        {
                            Behaviors.Add(new BehaviorSeek(0.05f, Global.Players[0].PaperAirPlane));
                            Behaviors.Add(new BehaviorAvoid(Global.Players[0].PaperAirPlane, 3.5f, 100f));
                            Target = Global.Players[0].PaperAirPlane;

                        }
                        else
                        {
                            Behaviors.Add(new BehaviorSeek(0.05f, Global.Players[1].PaperAirPlane));
                            Behaviors.Add(new BehaviorAvoid(Global.Players[1].PaperAirPlane, 3.5f, 100f));
                            Target = Global.Players[1].PaperAirPlane;
                        }
                    }
                    else if (Global.Players[0].PaperAirPlane.IsAlive == true)
                    {
                        Behaviors.Add(new BehaviorSeek(0.05f, Global.Players[0].PaperAirPlane));
                        Behaviors.Add(new BehaviorAvoid(Global.Players[0].PaperAirPlane, 3.5f, 100f));
                        Target = Global.Players[0].PaperAirPlane;
                    }
                    else
                    {
                        Behaviors.Add(new BehaviorSeek(0.05f, Global.Players[1].PaperAirPlane));
                        Behaviors.Add(new BehaviorAvoid(Global.Players[1].PaperAirPlane, 3.5f, 100f));
                        Target = Global.Players[1].PaperAirPlane;
                    }
                }
                else
                {
                    // In single player the target is always player 0.
                    Behaviors.Add(new BehaviorSeek(0.05f, Global.Players[0].PaperAirPlane));
                    Behaviors.Add(new BehaviorAvoid(Global.Players[0].PaperAirPlane, 3.5f, 100f));
                    Target = Global.Players[0].PaperAirPlane;
                }

                // Drops projectiles left over from an earlier life before the base setup runs.
                projectiles.Clear();

                base.Initialize();
            }
        }

        /// <summary>
        /// Updates every Game Tick
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Base update runs before animation, shooting and culling.
            base.Update(gameTime);

            /// <summary>
            /// Sets current frame for sprite animation
            /// </summary>
            FrameInterval += (float)gameTime.ElapsedGameTime.TotalSeconds; // time that has passed since last call of update method


            // Steps one frame after more than 0.025 seconds; the leftover time is dropped.
            if (FrameInterval > FrameRate)
            {
                FrameInterval = 0.0f;

                // From frame 3 the value 4 exceeds FrameCount - 1 = 3 and wraps to 0.
                if ((FrameX = FrameX + 1) > FrameCount - 1)
                    FrameX = 0;
            }
            // Makes enemies seperate
            for (int child = 0; child < GameObjects.Count; ++child)
            {
                
                 // After the loop the avoidance target is the last other enemy found in
                 // GameObjects.
                 if (GameObjects[child].TypeOfObject == ObjectType.Enemy && GameObjects[child] != this)
                     AvoidMembers.Target = GameObjects[child];
            }

            // Shooting                 
            ShootInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Fires only after more than three seconds and while the target is alive.
            if (ShootInterval > 3.0f && CanShoot == true)
            {
                ShootInterval = 0.0f;

                if (Global.IsTwoPlayers == true)
                {
                    Vector2 direction;

                    // Two-player aim uses the chosen Target; the single-player branch aims at
                    // player 0, which Initialize also set as the target.
                    direction = Target.Position - this.Position;

                    direction.Normalize();

                    EnemyProjectile aimedShot = new EnemyProjectile
                        (Projectile.ProjectileType.EnemyProjectile, this.Position, direction);
                    aimedShot.Initialize();

                    projectiles.Add(aimedShot);

                    // Second shot tilted upward: an aim of (0, 1) becomes (0, 0.8), left
                    // unnormalized.
                    direction.Y -= 0.2f;

                    EnemyProjectile upperShot = new EnemyProjectile
                        (Projectile.ProjectileType.EnemyProjectile, this.Position, direction);
                    upperShot.Initialize();

                    projectiles.Add(upperShot);

                    // Adding 0.4 puts the third shot 0.2 below the aim, (0, 1.2) in the same
                    // example.
                    direction.Y += 0.4f;

                    EnemyProjectile lowerShot = new EnemyProjectile
                        (Projectile.ProjectileType.EnemyProjectile, this.Position, direction);
                    lowerShot.Initialize();

                    projectiles.Add(lowerShot);
                }
                else
                {
                    Vector2 direction;

                    direction = Global.Players[0].PaperAirPlane.Position - this.Position;

                    direction.Normalize();

                    EnemyProjectile aimedShot = new EnemyProjectile
                        (Projectile.ProjectileType.EnemyProjectile, this.Position, direction);
                    aimedShot.Initialize();

                    projectiles.Add(aimedShot);

                    direction.Y -= 0.2f;

                    EnemyProjectile upperShot = new EnemyProjectile
                        (Projectile.ProjectileType.EnemyProjectile, this.Position, direction);
                    upperShot.Initialize();

                    projectiles.Add(upperShot);

                    direction.Y += 0.4f;

                    EnemyProjectile lowerShot = new EnemyProjectile
                        (Projectile.ProjectileType.EnemyProjectile, this.Position, direction);
                    lowerShot.Initialize();

                    projectiles.Add(lowerShot);
                }
            }

            // All projectiles
            for (int child = 0; child < projectiles.Count; ++child)
            {
                // Dead shots are queued, then removed together after the loop.
                if (projectiles[child].IsAlive == false)
                {
                    projectiles.QueuePendingRemoval(projectiles[child]);

                }
            }
            projectiles.ApplyPendingRemovals();

            // With the target dead the helicopter stops steering and shooting and flies left until
            // a cull below removes it.
            if (Target.IsAlive == false)
            {
                Behaviors.Clear();
                this.Orientation = Orientation.Left;
                CanShoot = false;
                this.Direction = new Vector2(-1.0f, 0.0f);
            }


            // Level is over, remove him
            if (Camera.LevelOver == true)
            {
                // Level end kills with an explosion, unlike the cleanup-only culls that follow.
                Die(this, false);
            }

            // Removed once its right edge is more than 645 units left of the camera.
            if (Position.X + FrameWidth / 2 < Camera.Position.X - 645)
                Die(this, true);

            // Also removed when more than 500 units above or below the camera.
            if (Position.Y < Camera.Position.Y - 500)
                Die(this, true);

            if (Position.Y > Camera.Position.Y + 500)
                Die(this, true);
        }


        /// <summary>
        /// Render X and Y Relative to the players Postion
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Rebuilt on every draw. Both facings start at x - 54 and y - 11 and are 42 high;
            // facing right the box is 98 wide, while flipped it is 108 wide.
            if (this.Orientation == Orientation.Right)
            {
                spriteEffects = SpriteEffects.None;
                CollisionBox = new Rectangle(
                (int)Position.X + 40 - FrameWidth / 2, (int)Position.Y + 30 - FrameHeight / 2, FrameWidth - 90, FrameHeight - 40);
            }
            else
            {
                spriteEffects = SpriteEffects.FlipHorizontally;
                CollisionBox = new Rectangle(
                (int)Position.X + 40 - FrameWidth / 2, (int)Position.Y + 30 - FrameHeight / 2, FrameWidth - 80, FrameHeight - 40);
            }



            // Draws the current frame untinted at layer depth 0.4, centered on Position.
            spriteBatch.Draw(
                Texture,
                Position,
                GetFrameFromSheet(),// get from frame sheet
                Color.White,
                Rotation,
                Origin /*origin*/,
                Scale,
                spriteEffects,
                0.4f);


        }

        /// <summary>
        /// When enemy's lifes are 0 removes them
        /// </summary>
        public override void Die(GameObject source, bool cleanupOnly)
        {
            // Culls pass cleanupOnly as true and get no explosion; kills and level end do.
            if (!cleanupOnly)
            {
                // if hit points are 0, create the particle effect (not a cleanup operation)
                ParticleEngine.Collection.Add(new EnemyExplosion(Position));
            }
            base.Die(source, cleanupOnly);
        }

        /// <summary>
        /// Only player bullets and beams deal damage, and the base handler's result is always
        /// returned.
        /// </summary>
        public override bool Touch(GameObject target)
        {
            // Check if projectile hit
            if (target.TypeOfObject == ObjectType.Projectile)
            {
                Projectile projectile = target as Projectile;

                if (projectile.TypeOfProjectile == Projectile.ProjectileType.PlayerProjectile || projectile.TypeOfProjectile == Projectile.ProjectileType.PlayerBeam)
                {
                    // For example 3 hit points minus a shot dealing 1 leaves 2, and the shot dies
                    // without the cleanup flag.
                    HitPoints -= projectile.DamageAmount;

                    if (HitPoints <= 0)
                    {
                        // Only a PaperAirplane owner earns the 150 points and the XpPoint of 2
                        // spawned here.
                        PaperAirplane player = projectile.Owner as PaperAirplane;
                        if (player != null)
                        {
                            player.PlayerScore += 150;
                            XpPoint xp = new XpPoint(projectile.Owner, 2, this.Position);
                            xp.Initialize();
                        }

                        // On a kill the projectile is removed as cleanup and the helicopter
                        // explodes.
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
        /// Loads images which are used
        /// </summary>
        public static void LoadContent(ContentManager content)
        {
            // Loads the helicopter sheet whose top row holds the four frames.
            Texture = content.Load<Texture2D>("Enemies\\Helicopter");
        }

        /// <summary>
        /// Unloads images
        /// </summary>
        public static void UnloadContent()
        {
            Texture = null;
        }
    }
}
