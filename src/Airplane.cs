/*
 * Defines an enemy plane whose sprite row and hit points depend on its color. It spawns just right
 * of the camera and steers toward one living player through seek and avoid behaviors. Initialize
 * acts only on a plane that is not alive: it picks the target and resets state before the base
 * setup runs. Each Update advances the sprite frame, points the shared avoidance behavior at
 * another enemy, fires a three-shot spread every three seconds, prunes dead projectiles and culls
 * the plane once it leaves the camera's bounds. Draw rebuilds the collision box for the current
 * facing, and Touch applies player damage, rewarding the kill.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace PaperSky
{
    class Airplane : Enemy
    {
        /// <summary>
        /// Shared by every Airplane; LoadContent sets it and UnloadContent clears it, so it must be
        /// loaded before any Draw call.
        /// </summary>
        public static Texture2D Texture;
        /// <summary>
        /// Separation behavior created once in the constructor with no target; Update retargets it
        /// at another enemy every tick.
        /// </summary>
        public BehaviorAvoid AvoidMembers;
        public Color PlaneColor;

        /// <summary>
        /// Seconds accumulated since the last volley; Update fires and resets it once it passes
        /// three seconds.
        /// </summary>
        public float ShootInterval;
        /// <summary>
        /// Cleared for good once the target dies, which stops any further volleys.
        /// </summary>
        public bool CanShoot;
        /// <summary>
        /// Random pick of 0 or 1, used only while Initialize chooses between two living players.
        /// </summary>
        private byte PlayerNumber;
        /// <summary>
        /// Player airplane chosen in Initialize; it aims two-player volleys, and its death sends
        /// this plane flying left.
        /// </summary>
        public GameObject Target;

        /// <summary>
        /// Sprite Animation
        /// </summary>
        public float FrameInterval;
        /// <summary>
        /// Current column in the sprite sheet, cycling from 0 to FrameCount - 1.
        /// </summary>
        public int FrameX;
        public int FrameY;
        public int SheetX;
        public int SheetY;

        public float FrameRate = 0.025f; // 40 frames per second
        public byte FrameCount = 3; // number of frames in spritesheet
        /// <summary>
        /// Pixel size of one frame, used for the source rectangle, the draw origin and the
        /// left-edge cull test.
        /// </summary>
        public int FrameWidth = 121;
        public int FrameHeight = 73;

        /// <summary>
        /// Builds the source rectangle, taking the row from the color and the column from FrameX;
        /// with FrameX 2 the rectangle starts at x 242 (2 × 121). A color other than red, black or
        /// blue leaves SheetY at its previous value.
        /// </summary>
        public Rectangle GetFrameFromSheet()
        {
            if (PlaneColor == Color.Red)
            {
                SheetY = 0;
            }
            if (PlaneColor == Color.Black)
            {
                SheetY = 72;
            }
            if (PlaneColor == Color.Blue)
            {
                SheetY = 144;
            }

            // Reset before adding so the offset does not build up across calls.
            SheetX = 0;
            SheetX += FrameX * FrameWidth;

            return new Rectangle(SheetX, SheetY, FrameWidth, FrameHeight);
        }


        public Airplane(Color planeColor)
        {
            // Centers the origin on the frame, which gives (60, 36) through integer division of
            // 121 and 73.
            Origin = new Vector2(FrameWidth / 2, FrameHeight / 2);

            // Its target stays null until the first Update finds another enemy.
            AvoidMembers = new BehaviorAvoid(null, 2.5f, 50f);
            PlaneColor = planeColor;
            CanShoot = true;
        }

        /// <summary>
        /// Resets all default values of object
        /// </summary>
        public override void Initialize()
        {
            // Only a dead or not yet spawned plane is reset, so calling this on a live plane does
            // nothing.
            if (IsAlive != true)
            {
                // Clearing first drops the seek and avoid behaviors of a previous life before the
                // new ones are added.
                Behaviors.Clear();

                Speed = 2.0f;
                Direction = GetRandomDirection();

                // Spawns 800 units right of the camera at a random height from minus half the
                // screen height up to just under half; with a screen height of 720 that is -360 to
                // 359.
                Position = new Vector2((Camera.Position.X + 800), Global.GlobalRandom.Next(Global.ScreenHeight) - Global.ScreenHeight / 2);
                CollideDamage = 1;
                Behaviors.Add(AvoidMembers);

                // Drops any projectiles left over from an earlier life.
                projectiles.Clear();

                // Tougher colors need more hits: red gets 1 hit point, black 2 and blue 3.
                if (PlaneColor == Color.Red)
                {
                    HitPoints = 1;
                }
                if (PlaneColor == Color.Black)
                {
                    HitPoints = 2;
                }
                if (PlaneColor == Color.Blue)
                {
                    HitPoints = 3;
                }

                // If players are i the game add a behavior to follow them
                if (Global.IsTwoPlayers == true)
                {
                    // With both players alive the target is chosen at random; otherwise the plane
                    // goes after player 0 if alive, and after player 1 in every other case.
                    if (Global.Players[0].PaperAirPlane.IsAlive == true && Global.Players[1].PaperAirPlane.IsAlive == true)
                    {
                        // Next(2) returns 0 or 1.
                        PlayerNumber = (byte)Global.GlobalRandom.Next(2);

                        if (PlayerNumber == 0 && Global.Players[0].PaperAirPlane.IsAlive == true)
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

                // Runs only after the fields above are set.
                base.Initialize();
            }
        }

        /// <summary>
        /// Updates every Game Tick
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Base update runs before this plane's own animation, shooting and culling.
            base.Update(gameTime);

            /// <summary>
            /// Sets current frame for sprite animation
            /// </summary>
            FrameInterval += (float)gameTime.ElapsedGameTime.TotalSeconds; // time that has passed since last call of update method


            // Advances one frame each time more than 0.025 seconds have built up; the leftover
            // time is dropped, not carried over.
            if (FrameInterval > FrameRate)
            {
                FrameInterval = 0.0f;

                // Increments, then wraps: from frame 2 the new value 3 exceeds FrameCount - 1 = 2
                // and resets to 0.
                if ((FrameX = FrameX + 1) > FrameCount - 1)
                    FrameX = 0;
            }

            // Makes enemies seperate
            for (int child = 0; child < GameObjects.Count; ++child)
            {

                // Each other enemy overwrites the target in turn, so after the loop the avoidance
                // behavior points at the last other enemy in GameObjects.
                if (GameObjects[child].TypeOfObject == ObjectType.Enemy && GameObjects[child] != this)
                    AvoidMembers.Target = GameObjects[child];
            }

            // Shooting                 
            ShootInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;

            // A volley fires only after more than three seconds and only while the target is
            // alive.
            if (ShootInterval > 3.0f && CanShoot == true)
            {
                ShootInterval = 0.0f;

                if (Global.IsTwoPlayers == true)
                {
                    Vector2 direction;

                    // Two-player aim uses the chosen Target; the single-player branch aims at
                    // player 0 directly, the same player Initialize picked.
                    direction = Target.Position - this.Position;

                    // Unit vector toward the player, shared by all three shots.
                    direction.Normalize();

                    EnemyProjectile aimedShot = new EnemyProjectile
                        (Projectile.ProjectileType.EnemyProjectile, this.Position, direction);
                    aimedShot.Initialize();

                    projectiles.Add(aimedShot);

                    // Tilts the second shot upward, so an aim of (1, 0) becomes (1, -0.2); the
                    // tilted vectors are not renormalized.
                    direction.Y -= 0.2f;

                    EnemyProjectile upperShot = new EnemyProjectile
                        (Projectile.ProjectileType.EnemyProjectile, this.Position, direction);
                    upperShot.Initialize();

                    projectiles.Add(upperShot);

                    // Adding 0.4 undoes the upward tilt and goes 0.2 below the aim, giving (1,
                    // 0.2) in the same example.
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
                // Dead shots are queued and removed after the loop, so the list is not changed
                // while it is being indexed.
                if (projectiles[child].IsAlive == false)
                {
                    projectiles.QueuePendingRemoval(projectiles[child]);

                }
            }
            projectiles.ApplyPendingRemovals();

            // Culls the plane once its right edge, half a frame width past its center, is more
            // than 645 units left of the camera; this is cleanup only, so no explosion appears.
            if( Position.X + FrameWidth / 2 < Camera.Position.X - 645)
                Die(this, true);

            // Also culled when more than 500 units above or below the camera.
            if (Position.Y < Camera.Position.Y - 500)
                Die(this, true);

            if (Position.Y > Camera.Position.Y + 500)
                Die(this, true);

            // Once the target dies the plane drops its behaviors, stops shooting and flies
            // straight left until culled.
            if (Target.IsAlive == false)
            {
                Behaviors.Clear();
                this.Orientation = Orientation.Left;
                CanShoot = false;
                this.Direction = new Vector2(-1.0f, 0.0f);
            }
        }


        /// <summary>
        /// Render X and Y Relative to the players Postion
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            
            
            // The collision box is rebuilt on every draw, so it follows the last drawn position
            // and facing. Facing right it spans x - 28 to x - 3; flipped it spans x + 4 to x + 29,
            // and both are 60 high from y - 31.
            if (this.Orientation == Orientation.Right)
            {
                spriteEffects = SpriteEffects.None;
            CollisionBox = new Rectangle(
                (int)Position.X - 28, (int)Position.Y - 31, 25, 60);
            }
            else
            {
                spriteEffects = SpriteEffects.FlipHorizontally;
                CollisionBox = new Rectangle(
                (int)Position.X + 4, (int)Position.Y - 31, 25, 60);
            }
            


            // Draws the current frame untinted at layer depth 0.4, centered on Position through
            // Origin.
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
            // Only a real kill spawns an explosion; culling passes cleanupOnly as true and skips
            // it.
            if (!cleanupOnly)
            {
                // if hit points are 0, create the particle effect (not a cleanup operation)
                ParticleEngine.Collection.Add(new EnemyExplosion(Position));
            }
            base.Die(source, cleanupOnly);
        }

        /// <summary>
        /// Only player bullets and beams hurt the plane; every touch still goes on to the base
        /// handler, whose result is returned.
        /// </summary>
        public override bool Touch(GameObject target)
        {
            // Check if projectile hit
            if (target.TypeOfObject == ObjectType.Projectile)
            {
                Projectile projectile = target as Projectile;

                if (projectile.TypeOfProjectile == Projectile.ProjectileType.PlayerProjectile || projectile.TypeOfProjectile == Projectile.ProjectileType.PlayerBeam)
                {
                    // A black plane with 2 hit points hit by a shot dealing 1 drops to 1 and
                    // survives.
                    HitPoints -= projectile.DamageAmount;

                    if (HitPoints <= 0)
                    {
                        // Score and experience go only to an owner that is a PaperAirplane: 150
                        // points, plus an XpPoint of 2 spawned at this plane's position.
                        PaperAirplane player = projectile.Owner as PaperAirplane;
                        if (player != null)
                        {
                            player.PlayerScore += 150;
                            XpPoint xp = new XpPoint(projectile.Owner, 2, this.Position);
                            xp.Initialize();
                        }
                            
                        // On a kill the projectile is removed as cleanup while the plane dies with
                        // an explosion; a shot that does not kill dies without the cleanup flag.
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
            // One sheet holds all three color variants, with rows at y 0, 72 and 144.
            Texture = content.Load<Texture2D>("Enemies\\Airplane");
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
