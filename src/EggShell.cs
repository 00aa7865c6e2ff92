/*
 * Runs an egg-shaped enemy. It appears ahead of the camera, loops a four-frame animation and fires
 * two angled shots every four seconds while CanShoot is set. It dies when it leaves the view, when
 * its Target dies or when the level ends. Initialize rebuilds its state only while it is not
 * alive, and EggColor chooses its hit points and sprite-sheet row. Touch takes damage from player
 * shots and rewards the shooter on a kill. Die adds an explosion particle unless the death is
 * cleanup only.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PaperSky {
    class EggShell : Enemy {

        /// <summary>
        /// Shared by every egg. It is set by LoadContent and cleared by UnloadContent, so
        /// LoadContent must run before any Draw.
        /// </summary>
        public static Texture2D Texture;

        /// <summary>
        /// Only red, black and green are handled. Any other color keeps the last sheet row and
        /// frame size and leaves HitPoints as they were.
        /// </summary>
        public Color EggColor;
        /// <summary>
        /// Seconds since the last volley. It resets to 0 when the volley fires.
        /// </summary>
        public float ShootInterval;
        public bool CanShoot;
        /// <summary>
        /// When set, Speed rises by 2 every 4 seconds, counted in SpeedUpInterval. For example, a
        /// speed of 2 becomes 6 after about 8 seconds.
        /// </summary>
        public bool SpeedUp;
        public float SpeedUpInterval;
        /// <summary>
        /// If this is set and its object dies, the egg explodes on its next Update.
        /// </summary>
        public GameObject Target;

        public EggShell(Color eggColor) {
            EggColor = eggColor;
            CanShoot = true;
        }

        #region Animation
        public float FrameInterval;

        /// <summary>
        /// Seconds per frame, about 0.083, so the four frames loop roughly three times a second.
        /// </summary>
        public float FrameRate = 1.0f / 12.0f;
        public byte FrameCount = 4;

        public int FrameX;
        public int FrameY;

        public int FrameWidth = 145;
        public int FrameHeight = 97;

        public int SheetX;
        public int SheetY;

        /// <summary>
        /// Picks the row by color and the column by FrameX. It also rewrites FrameWidth and
        /// FrameHeight. For example, a black egg at FrameX 2 gives the rectangle (292, 191, 146,
        /// 97).
        /// </summary>
        public Rectangle GetFrameFromSheet() {
            if (EggColor == Color.Red) {
                SheetY = 0;
                FrameWidth = 145;
                FrameHeight = 97;
            }
            if (EggColor == Color.Black) {
                SheetY = 191;
                FrameWidth = 146;
                FrameHeight = 97;
            }
            if (EggColor == Color.Green) {
                SheetY = 97;
                FrameWidth = 146;
                FrameHeight = 96;
            }
            // Reset on each call so the column offset does not pile up across frames.
            SheetX = 0;

            SheetX += FrameX * FrameWidth;

            return new Rectangle(SheetX, SheetY, FrameWidth, FrameHeight);
        }

        #endregion

        #region Initiliazation of the Egg
        public override void Initialize() {
            if (IsAlive == false) {
                Behaviors.Clear();
                Speed = 2;
                Direction = GameObject.GetRandomDirection();
                // Spawns 800 units right of the camera. The Y value is Next(H) minus H/2, which
                // falls in [-H/2, H/2).
                Position = new Vector2(Camera.Position.X + 800, Global.GlobalRandom.Next(Global.ScreenHeight) - Global.ScreenHeight / 2);
                CollideDamage = 1;
                // Clears shots left over from an earlier life when the object is reused.
                projectiles.Clear();
                if (EggColor == Color.Red) {
                    HitPoints = 1;
                }
                if (EggColor == Color.Black) {
                    HitPoints = 2;
                }
                if (EggColor == Color.Green) {
                    HitPoints = 3;
                }

                base.Initialize();
            }
        }
        #endregion

        #region Updating the Egg enemy
        public override void Update(GameTime gameTime) {
            base.Update(gameTime);
            FrameInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (FrameInterval > FrameRate) {
                // Any leftover time is dropped instead of carried over. FrameX wraps from 3 back
                // to 0.
                FrameInterval = 0;
                if (++FrameX > FrameCount - 1) {
                    FrameX = 0;
                }
            }

            ShootInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Both shots start at the egg's position and head left, one tilted up (-0.2) and one
            // down (+0.2).
            if (ShootInterval > 4.0f && CanShoot == true) {
                ShootInterval = 0;
                Vector2 shotDirection = new Vector2(-1, -0.2f);
                EnemyProjectile upperShot = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, Position, shotDirection);
                upperShot.Initialize();
                projectiles.Add(upperShot);
                shotDirection = new Vector2(-1, 0.2f);
                EnemyProjectile lowerShot = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, Position, shotDirection);
                lowerShot.Initialize();
                projectiles.Add(lowerShot);
            }
            // Dead shots are queued and only removed after the loop, so the list is not changed
            // while it is indexed.
            for (int i = 0; i < projectiles.Count; i++) {
                if (projectiles[i].IsAlive == false) {
                    projectiles.QueuePendingRemoval(projectiles[i]);
                }
            }
            projectiles.ApplyPendingRemovals();

            // Leaving past the left edge or more than 500 units above or below the camera removes
            // the egg quietly, with no explosion.
            if (Position.X + FrameWidth / 2 < Camera.Position.X - 645) {
                this.Die(this, true);
            }
            if (Position.Y < Camera.Position.Y - 500) {
                this.Die(this, true);
            }
            if (Position.Y > Camera.Position.Y + 500) {
                this.Die(this, true);
            }
            if (SpeedUp == true) {
                SpeedUpInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (SpeedUpInterval > 4.0f) {
                    SpeedUpInterval = 0;
                    Speed += 2;
                }
            }
            // The egg explodes when its target has died or the level is over, unless it is
            // already gone.
            if (IsAlive && Target != null && Target.IsAlive == false) {
                this.Die(this, false);
            }
            if (IsAlive && Camera.LevelOver == true) {
                this.Die(this, false);
            }
        }
        #endregion

        #region Drawing the Egg
        public override void Draw(SpriteBatch spriteBatch) {
            // Origin uses the frame size from the previous GetFrameFromSheet call. The collision
            // box is a fixed 35 by 54 area around Position, rebuilt on each draw.
            Origin = new Vector2(FrameWidth / 2, FrameHeight / 2);
            CollisionBox = new Rectangle((int)Position.X - 16, (int)Position.Y - 22, 35, 54);
            spriteBatch.Draw(Texture, Position, GetFrameFromSheet(), Color.White, Rotation, Origin, Scale, spriteEffects, 0.4f);
        }
        #endregion

        #region Death
        /// <summary>
        /// A cleanupOnly value of true means silent removal. A value of false also adds an
        /// EggExplosion at the current position.
        /// </summary>
        public override void Die(GameObject source, bool cleanupOnly) {
            if (cleanupOnly == false) {
                ParticleEngine.Collection.Add(new EggExplosion(Position));
            }

            base.Die(source, cleanupOnly);
        }
        #endregion

        #region Collision with the target

        /// <summary>
        /// Only player projectiles and beams do damage. A lethal hit gives an owning PaperAirplane
        /// 150 points and an XP point, removes the projectile quietly and explodes the egg. A
        /// non-lethal hit only destroys the projectile. base.Touch runs in every case.
        /// </summary>
        public override bool Touch(GameObject target) {
            if (target.TypeOfObject == ObjectType.Projectile) {
                Projectile projectile = target as Projectile;
                if (projectile.TypeOfProjectile == Projectile.ProjectileType.PlayerProjectile || projectile.TypeOfProjectile == Projectile.ProjectileType.PlayerBeam) {
                    HitPoints -= projectile.DamageAmount;
                    if (HitPoints <= 0) {
                        // If the owner is not a PaperAirplane, the kill gives no score or XP.
                        PaperAirplane owner = projectile.Owner as PaperAirplane;
                        if (owner != null) {
                            owner.PlayerScore += 150;
                            XpPoint xp = new XpPoint(projectile.Owner, 1, this.Position);
                            xp.Initialize();
                        }
                        projectile.Die(target, true);
                        this.Die(this, false);
                    }
                    else {
                        projectile.Die(projectile, false);
                    }
                }
            }

            return base.Touch(target);
        }
        #endregion

        #region Loading the resources
        public static void LoadContent(ContentManager content) {
            Texture = content.Load<Texture2D>(@"Enemies\Eggshell");
        }

        public static void UnloadContent() {
            Texture = null;
        }
        #endregion
    }
}
