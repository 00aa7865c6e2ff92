/*
 * A two-phase boss built from a fan sprite, a face drawn over it and an inhale effect, with its
 * own list of projectiles. While the face lives, Update opens the mouth on a timer, pulls living
 * player planes toward the boss and fires three-bullet spreads; once Touch has spent FaceHP and
 * destroyed the face, the pull grows stronger and the boss fires single aimed fan shots plus
 * periodic wide bursts. Touch takes damage from player projectiles, adds smoke emitters as
 * HitPoints fall, and on death releases them and sets the Camera flags that end the level. Most
 * Update work runs only while IsHarmful is set.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PaperSky
{
    public class FanBoss : Enemy
    {
        public static Texture2D Texture;
        public static Texture2D InhaleTexture;

        public float Face_FrameInterval;

        /// <summary>
        /// The face advances one frame every 0.125 s, but only while OpenMouth is true.
        /// </summary>
        public float Face_FrameRate = 0.125f;
        public byte Face_FrameCount = 3;

        public Int32 Face_FrameX;
        public Int32 Face_FrameY;

        public Int32 Face_FrameWidth = 286;
        public Int32 Face_FrameHeight = 384;

        public Int32 Face_SheetX;
        public Int32 Face_SheetY;

        public float Fan_FrameInterval;

        /// <summary>
        /// Fan blades change frame every 0.025 s, the fastest of the three animations.
        /// </summary>
        public float Fan_FrameRate = 0.025f;
        public byte Fan_FrameCount = 3;

        public Int32 Fan_FrameX;
        public Int32 Fan_FrameY;

        public Int32 Fan_FrameWidth = 317;
        public Int32 Fan_FrameHeight = 394;

        public Int32 Fan_SheetX;
        /// <summary>
        /// Face and fan frames come from the same Texture: the face row at y 0 and the fan row
        /// starting at y 383.
        /// </summary>
        public Int32 Fan_SheetY = 383;

        public float Inhale_FrameInterval;

        /// <summary>
        /// Inhale frames come from the separate InhaleTexture and change every 1/6 s.
        /// </summary>
        public float Inhale_FrameRate = 0.16666667f;
        public byte Inhale_FrameCount = 3;

        public Int32 Inhale_FrameX;
        public Int32 Inhale_FrameY;

        public Int32 Inhale_FrameWidth = 482;
        public Int32 Inhale_FrameHeight = 486;

        public Int32 Inhale_SheetX;
        public Int32 Inhale_SheetY = 0;

        /// <summary>
        /// Centers of one frame, set once in the constructor: (143, 192) for the face and (158,
        /// 197) for the fan; FaceOrigin is also used when drawing the inhale sprite.
        /// </summary>
        public Vector2 FaceOrigin;
        public Vector2 FanOrigin;

        // How often does the FanBoss fire
        public float ShootDuration;
        /// <summary>
        /// ShootInterval spaces single shots (0.4 s in the first phase, 0.8 s in the second);
        /// ShootDuration gives the second phase a 3 s pause followed by about 8 s of firing;
        /// BurstInterval times the wide bursts.
        /// </summary>
        public float ShootInterval;
        public float BurstInterval;

        // When open mouth reduce paperair plane pos
        // When not shoot single fast bullet one at a time
        public int FaceHP = 150;
        /// <summary>
        /// OpenMouth turns on after OpenMouthInterval passes 3 s and off once OpenMouthDuration
        /// passes 10 s; the duration grows only while the face is alive and the mouth is open.
        /// </summary>
        public bool OpenMouth;
        public float OpenMouthInterval;
        public float OpenMouthDuration;
        /// <summary>
        /// Set false by Touch when a hit lands after FaceHP has reached 0; this switches Update,
        /// Draw and the collision box to the second phase.
        /// </summary>
        public bool IsFaceAlive;

        /// <summary>
        /// Each emitter stays null until HitPoints fall below 75%, 50% and 25% of MaxHitPoints, and
        /// Update keeps each one placed relative to the boss.
        /// </summary>
        public AirplaneSmoke Smoke0;
        public AirplaneSmoke Smoke1;
        public AirplaneSmoke Smoke2;

        /// <summary>
        /// GotHit tints the boss red, and ShowHitInterval clears the tint after 0.1 s.
        /// </summary>
        public bool GotHit;
        public float ShowHitInterval;
        public byte Level;
        /// <summary>
        /// When false, timers, firing, pulling and smoke placement all pause; only hit feedback and
        /// the frame checks run.
        /// </summary>
        public bool IsHarmful;

        public FanBoss(byte level)
        {
            FaceOrigin = new Vector2(Face_FrameWidth / 2, Face_FrameHeight / 2);
            FanOrigin = new Vector2(Fan_FrameWidth / 2, Fan_FrameHeight / 2);

            Level = level;

            // Health for 2 full chargeups
            if (Global.IsTwoPlayers)
            {
                HitPoints = 300;
                FaceHP = 200;
            }
            else
            {
                HitPoints = 225;
                FaceHP = 150;
            }

            // MaxHitPoints keeps the starting value, so Touch can compute the health ratio that
            // triggers smoke.
            MaxHitPoints = HitPoints;
            IsBoss = true;

            Smoke0 = null;
            Smoke1 = null;
            Smoke2 = null;
        }

        /// <summary>
        /// Each GetFrameFromSheet method steps across one row by frame width; Face_FrameX 2 selects
        /// x 572 on row Face_SheetY.
        /// </summary>
        public Rectangle Face_GetFrameFromSheet()
        {
            Face_SheetX = 0;
            Face_SheetX += (Face_FrameX * Face_FrameWidth);
            return new Rectangle(Face_SheetX, Face_SheetY, Face_FrameWidth, Face_FrameHeight);
        }

        public Rectangle Fan_GetFrameFromSheet()
        {
            Fan_SheetX = 0;
            Fan_SheetX += (Fan_FrameX * Fan_FrameWidth);
            return new Rectangle(Fan_SheetX, Fan_SheetY, Fan_FrameWidth, Fan_FrameHeight);
        }

        /// <summary>
        /// Inhale_FrameX 1 selects the 482 by 486 rectangle at x 482 in InhaleTexture.
        /// </summary>
        public Rectangle Inhale_GetFrameFromSheet()
        {
            Inhale_SheetX = 0;
            Inhale_SheetX += (Inhale_FrameX * Inhale_FrameWidth);
            return new Rectangle(Inhale_SheetX, Inhale_SheetY, Inhale_FrameWidth, Inhale_FrameHeight);
        }

        /// <summary>
        /// Resets only when the boss is not alive, so calling it mid-fight changes nothing;
        /// behaviors and leftover projectiles are cleared before base.Initialize runs.
        /// </summary>
        public override void Initialize()
        {
            if (!IsAlive)
            {
                Behaviors.Clear();

                Position = Vector2.Zero;
                CollideDamage = 100;

                GotHit = false;

                // Face
                IsFaceAlive = true;

                projectiles.Clear();

                base.Initialize();
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Every timer below adds elapsed seconds only inside this block, so the frame checks
            // further down also advance only while IsHarmful.
            if (IsHarmful)
            {
                Face_FrameInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;

                // Fan animation
                Fan_FrameInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;


                // Inhale animation

                Inhale_FrameInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;


                ShootInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;

                ShootDuration += (float)gameTime.ElapsedGameTime.TotalSeconds;

                OpenMouthInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;

                // Once past 3 s this sets OpenMouth again on every Update until the reset below
                // zeroes the interval.
                if (OpenMouthInterval > 3.0f)
                {
                    OpenMouth = true;
                }

                // The close check runs before this Update's duration is added, so the mouth closes
                // on the Update after OpenMouthDuration passes 10 s; resetting Face_FrameX
                // restarts the opening animation for the next cycle. After the face dies the
                // duration stops growing, so the mouth stays open.
                if (OpenMouthDuration > 10.0f)
                {
                    OpenMouthInterval = 0.0f;
                    OpenMouthDuration = 0.0f;
                    Face_FrameX = 0;

                    OpenMouth = false;
                }

                // Open face mouth
                if (OpenMouth && IsFaceAlive)
                {
                    // Each living plane is moved 2.5 units per Update along the unit vector toward
                    // the boss center, whatever the frame time.
                    OpenMouthDuration += (float)gameTime.ElapsedGameTime.TotalSeconds;

                    if (Global.IsTwoPlayers)
                    {
                        if (Global.Players[0].PaperAirPlane.IsAlive)
                        {
                            Vector2 pullDirection = Position - Global.Players[0].PaperAirPlane.Position;
                            pullDirection.Normalize();
                            Global.Players[0].PaperAirPlane.Position += pullDirection * 2.5f;
                        }

                        if (Global.Players[1].PaperAirPlane.IsAlive)
                        {
                            Vector2 pullDirection = Position - Global.Players[1].PaperAirPlane.Position;
                            pullDirection.Normalize();
                            Global.Players[1].PaperAirPlane.Position += pullDirection * 2.5f;
                        }
                    }
                    else
                    {
                        if (Global.Players[0].PaperAirPlane.IsAlive)
                        {
                            Vector2 pullDirection = Position - Global.Players[0].PaperAirPlane.Position;
                            pullDirection.Normalize();
                            Global.Players[0].PaperAirPlane.Position += pullDirection * 2.5f;
                        }
                    }

                    // ShootInterval is reset whenever this block runs, even if no plane ends up
                    // targeted.
                    if (ShootInterval > 0.4f)
                    {
                        Vector2 shootPos = new Vector2(Position.X, Position.Y + 80);

                        ShootInterval = 0.0f;

                        // Next(2) gives 0 or 1: rand 0 targets player one if alive, otherwise
                        // player two is targeted if alive, so rand 1 with player two dead fires
                        // nothing.
                        if (Global.IsTwoPlayers)
                        {
                            byte rand = (byte)Global.GlobalRandom.Next(2);

                            if (rand == 0 && Global.Players[0].PaperAirPlane.IsAlive)
                            {
                                // The first bullet starts 80 units below the center at shootPos;
                                // the other two start at Position itself.
                                Vector2 direction = Global.Players[0].PaperAirPlane.Position - shootPos;
                                direction.Normalize();

                                EnemyProjectile ep1 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, shootPos, direction);
                                ep1.Initialize();
                                projectiles.Add(ep1);

                                // The side bullets reuse the aimed vector with Y shifted by -0.2
                                // and then +0.2 from the original, without renormalizing: aiming
                                // straight left (-1, 0) gives (-1, -0.2) and (-1, 0.2), each about
                                // 2% faster.
                                direction.Y -= .2f;
                                EnemyProjectile ep2 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, Position, direction);
                                ep2.Initialize();
                                projectiles.Add(ep2);

                                direction.Y += .4f;
                                EnemyProjectile ep3 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, Position, direction);
                                ep3.Initialize();
                                projectiles.Add(ep3);
                            }
                            else if (Global.Players[1].PaperAirPlane.IsAlive)
                            {
                                Vector2 direction2 = Global.Players[1].PaperAirPlane.Position - shootPos;
                                direction2.Normalize();

                                EnemyProjectile ep1 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, shootPos, direction2);
                                ep1.Initialize();
                                projectiles.Add(ep1);

                                direction2.Y -= .2f;
                                EnemyProjectile ep2 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, Position, direction2);
                                ep2.Initialize();
                                projectiles.Add(ep2);

                                direction2.Y += .4f;
                                EnemyProjectile ep3 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, Position, direction2);
                                ep3.Initialize();
                                projectiles.Add(ep3);
                            }
                        }
                        else
                        {
                            // With one player, every three-bullet volley aims at player one.
                            Vector2 direction3 = Global.Players[0].PaperAirPlane.Position - shootPos;
                            direction3.Normalize();

                            EnemyProjectile ep1 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, shootPos, direction3);
                            ep1.Initialize();
                            projectiles.Add(ep1);

                            direction3.Y -= .2f;
                            EnemyProjectile ep2 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, Position, direction3);
                            ep2.Initialize();
                            projectiles.Add(ep2);

                            direction3.Y += .4f;
                            EnemyProjectile ep3 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, Position, direction3);
                            ep3.Initialize();
                            projectiles.Add(ep3);
                        }
                    }
                }

                // Face destroyed
                if (!IsFaceAlive)
                {
                    // The second-phase pull is stronger: 2.8 units per Update.
                    BurstInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;

                    if (Global.IsTwoPlayers)
                    {
                        if (Global.Players[0].PaperAirPlane.IsAlive)
                        {
                            Vector2 pullDirection = Position - Global.Players[0].PaperAirPlane.Position;
                            pullDirection.Normalize();
                            Global.Players[0].PaperAirPlane.Position += pullDirection * 2.8f;
                        }

                        if (Global.Players[1].PaperAirPlane.IsAlive)
                        {
                            Vector2 pullDirection = Position - Global.Players[1].PaperAirPlane.Position;
                            pullDirection.Normalize();
                            Global.Players[1].PaperAirPlane.Position += pullDirection * 2.8f;
                        }
                    }
                    else
                    {
                        if (Global.Players[0].PaperAirPlane.IsAlive)
                        {
                            Vector2 pullDirection = Position - Global.Players[0].PaperAirPlane.Position;
                            pullDirection.Normalize();
                            Global.Players[0].PaperAirPlane.Position += pullDirection * 2.8f;
                        }
                    }

                    // Shoot single fast bullet

                    if(ShootDuration > 3.0f)
                    {
                        // Single aimed shots come every 0.8 s while ShootDuration is between 3 and
                        // 11 s; after that ShootDuration returns to 0 for another 3 s pause.
                        if (ShootInterval > 0.8f)
                        {
                            if (Global.IsTwoPlayers)
                            {
                                // rand 1 targets player two if alive, otherwise player one; unlike
                                // the first phase, ShootInterval resets only when a shot is made.
                                byte rand = (byte)Global.GlobalRandom.Next(2);

                                if (rand == 1 && Global.Players[1].PaperAirPlane.IsAlive)
                                {
                                    ShootInterval = 0.0f;

                                    Vector2 direction = Global.Players[1].PaperAirPlane.Position - Position;
                                    direction.Normalize();

                                    // Fan shots start at the boss center and aim straight at the
                                    // chosen plane.
                                    FanProjectile fn1 = new FanProjectile(Projectile.ProjectileType.BossProjectile, Position, direction);
                                    fn1.Initialize();
                                    projectiles.Add(fn1);
                                }
                                else if (Global.Players[0].PaperAirPlane.IsAlive)
                                {
                                    ShootInterval = 0.0f;

                                    Vector2 direction = Global.Players[0].PaperAirPlane.Position - Position;
                                    direction.Normalize();

                                    FanProjectile fn1 = new FanProjectile(Projectile.ProjectileType.BossProjectile, Position, direction);
                                    fn1.Initialize();
                                    projectiles.Add(fn1);
                                }
                            }
                            else
                            {
                                ShootInterval = 0.0f;

                                Vector2 direction = Global.Players[0].PaperAirPlane.Position - Position;
                                direction.Normalize();

                                FanProjectile fn1 = new FanProjectile(Projectile.ProjectileType.BossProjectile, Position, direction);
                                fn1.Initialize();
                                projectiles.Add(fn1);
                            }
                        }

                        // ShootDuration also grows during the first phase, so the first check in
                        // this phase can find it above 11 and reset it at once.
                        if(ShootDuration > 11.0f)
                        {
                            ShootDuration = 0.0f;
                        }
                    }

                    // Every 7 s, eleven fan shots leave the center, all with x -1 and y from 1
                    // down to -1.6, so they spread across the left side; each Velocity is scaled
                    // by 1.1 after Initialize.
                    if (BurstInterval > 7.0f)
                    {
                        BurstInterval = 0.0f;

                        // Shoot multiple bullet from fan
                        FanProjectile shot0 = new FanProjectile(Projectile.ProjectileType.BossProjectile, Position, new Vector2(-1f, 0.4f));
                        shot0.Initialize();
                        shot0.Velocity *= 1.1f;
                        projectiles.Add(shot0);

                        FanProjectile shot1 = new FanProjectile(Projectile.ProjectileType.BossProjectile, Position, new Vector2(-1f, 0.2f));
                        shot1.Initialize();
                        shot1.Velocity *= 1.1f;
                        projectiles.Add(shot1);

                        FanProjectile shot2 = new FanProjectile(Projectile.ProjectileType.BossProjectile, Position, new Vector2(-1f, 1f));
                        shot2.Initialize();
                        shot2.Velocity *= 1.1f;
                        projectiles.Add(shot2);

                        FanProjectile shot3 = new FanProjectile(Projectile.ProjectileType.BossProjectile, Position, new Vector2(-1f, -0.2f));
                        shot3.Initialize();
                        shot3.Velocity *= 1.1f;
                        projectiles.Add(shot3);

                        FanProjectile shot4 = new FanProjectile(Projectile.ProjectileType.BossProjectile, Position, new Vector2(-1f, -0.4f));
                        shot4.Initialize();
                        shot4.Velocity *= 1.1f;
                        projectiles.Add(shot4);

                        FanProjectile shot5 = new FanProjectile(Projectile.ProjectileType.BossProjectile, Position, new Vector2(-1f, -0.6f));
                        shot5.Initialize();
                        shot5.Velocity *= 1.1f;
                        projectiles.Add(shot5);

                        FanProjectile shot6 = new FanProjectile(Projectile.ProjectileType.BossProjectile, Position, new Vector2(-1f, -0.8f));
                        shot6.Initialize();
                        shot6.Velocity *= 1.1f;
                        projectiles.Add(shot6);

                        FanProjectile shot7 = new FanProjectile(Projectile.ProjectileType.BossProjectile, Position, new Vector2(-1f, -1f));
                        shot7.Initialize();
                        shot7.Velocity *= 1.1f;
                        projectiles.Add(shot7);

                        FanProjectile shot8 = new FanProjectile(Projectile.ProjectileType.BossProjectile, Position, new Vector2(-1f, -1.2f));
                        shot8.Initialize();
                        shot8.Velocity *= 1.1f;
                        projectiles.Add(shot8);

                        FanProjectile shot9 = new FanProjectile(Projectile.ProjectileType.BossProjectile, Position, new Vector2(-1f, -1.4f));
                        shot9.Initialize();
                        shot9.Velocity *= 1.1f;
                        projectiles.Add(shot9);

                        FanProjectile shot10 = new FanProjectile(Projectile.ProjectileType.BossProjectile, Position, new Vector2(-1f, -1.6f));
                        shot10.Initialize();
                        shot10.Velocity *= 1.1f;
                        projectiles.Add(shot10);
                    }
                }

                // Smoke regions

                if (Smoke0 != null)
                {
                    // Smoke is repositioned only here, so while IsHarmful is false the emitters
                    // stay where they were.
                    Smoke0.EmitterLocation = new Vector2(Position.X - 100f, Position.Y + 40f);
                }

                if (Smoke1 != null)
                {
                    Smoke1.EmitterLocation = new Vector2(Position.X + 100f, Position.Y);
                }

                if (Smoke2 != null)
                {
                    Smoke2.EmitterLocation = new Vector2(Position.X, Position.Y + 20f);
                }

                // Dead projectiles are queued and removed after the loop, so the list is not
                // changed while it is being indexed.
                for (int i = 0; i < projectiles.Count; i++)
                {
                    if (!projectiles[i].IsAlive)
                    {
                        projectiles.QueuePendingRemoval(projectiles[i]);
                    }
                }

                projectiles.ApplyPendingRemovals();
            }

            // Hit feedback
            if (GotHit)
            {
                // Red is reapplied on every Update while GotHit is set, and after 0.1 s of elapsed
                // time the tint returns to white. A new hit during that time sets GotHit again but
                // does not reset ShowHitInterval.
                Color = Color.Red;
                ShowHitInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;

                if (ShowHitInterval > 0.1)
                {
                    ShowHitInterval = 0;
                    Color = Color.White;
                    GotHit = false;
                }
            }

            // Close and open mouth
            if (OpenMouth && Face_FrameInterval > Face_FrameRate)
            {
                // The face animation plays once and holds on its last frame (2) instead of
                // wrapping; closing the mouth sets it back to 0.
                Face_FrameInterval = 0;

                if (++Face_FrameX > Face_FrameCount - 1)
                {
                    Face_FrameX = Face_FrameCount - 1;
                }
            }

            // FanBoss Fan
            if (Fan_FrameInterval > Fan_FrameRate)
            {
                // The fan loops its three frames without stopping.
                Fan_FrameInterval = 0;

                if (++Fan_FrameX > Fan_FrameCount - 1)
                {
                    Fan_FrameX = 0;
                }
            }

            // Inhale Effect
            if (Inhale_FrameInterval > Inhale_FrameRate)
            {
                Inhale_FrameInterval = 0;

                if (++Inhale_FrameX > Inhale_FrameCount - 1)
                {
                    Inhale_FrameX = 0;
                }
            }

            // Runs even when IsHarmful is false.
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The collision box is built in Draw. With the face, it spans from 20 left of center
            // to 247 right, and from 147 above to 167 below (267 by 314); once the face is gone it
            // shrinks to a 50 by 50 box whose bottom-right corner is 5 units past the center.
            if (IsFaceAlive)
            {
                CollisionBox = new Rectangle((int)Position.X - 20, (int)Position.Y - ((Fan_FrameHeight / 2) - 50), Fan_FrameWidth - 50, Fan_FrameHeight - 80);
            }
            else
            {
                CollisionBox = new Rectangle((int)Position.X - 45, (int)Position.Y - 45, 50, 50);
            }

            // The fan is drawn at layer depth 0.24 and the face at 0.25, offset 13 left and 5
            // down, both from the same Texture.
            spriteBatch.Draw(Texture, Position, Fan_GetFrameFromSheet(), Color, Rotation, FanOrigin, 1.0f, spriteEffects, 0.24f);

            if (IsFaceAlive)
            {
                spriteBatch.Draw(Texture, new Vector2(Position.X - 13, Position.Y + 5), Face_GetFrameFromSheet(), Color, Rotation, FaceOrigin, 1.0f, spriteEffects, 0.25f);
            }

            // Inhale effect
            if (OpenMouth || !IsFaceAlive)
            {
                // The inhale sprite shows while the mouth is open and for the whole second phase,
                // drawn 550 left of and 100 above the center with FaceOrigin as its origin.
                spriteBatch.Draw(InhaleTexture, new Vector2(Position.X - 550, Position.Y - 100), Inhale_GetFrameFromSheet(), Color, Rotation, FaceOrigin, 1.0f, spriteEffects, 0.8f);
            }
        }

        /// <summary>
        /// Handles only projectile targets, and enemy and boss projectiles pass through. Always
        /// returns true.
        /// </summary>
        public override bool Touch(GameObject target)
        {
            if (target.TypeOfObject == ObjectType.Projectile)
            {
                Projectile p = (Projectile)target;

                if (p.TypeOfProjectile != Projectile.ProjectileType.EnemyProjectile && p.TypeOfProjectile != Projectile.ProjectileType.BossProjectile)
                {
                    // Hits drain FaceHP first, and the boss's HitPoints are untouched while FaceHP
                    // is above 0. FaceHP can go below 0 if DamageAmount exceeds what remains.
                    if (FaceHP > 0)
                    {
                        FaceHP -= p.DamageAmount;

                        GotHit = true;

                        p.Die(p, false);
                    }
                    else
                    {
                        // The first hit after FaceHP reaches 0 destroys the face: with one player
                        // and DamageAmount 1, hits 1 to 150 empty FaceHP and hit 151 destroys the
                        // face.
                        if (IsFaceAlive)
                        {
                            GotHit = true;

                            p.Die(p, false);
                            IsFaceAlive = false;

                            ParticleEngine.Collection.Add(new PurpleExplosion(Position));
                            ParticleEngine.Collection.Add(new PurpleExplosion(new Vector2(Position.X - 30f, Position.Y - 30f)));
                            ParticleEngine.Collection.Add(new PurpleExplosion(new Vector2(Position.X - 120f, Position.Y - 120f)));
                            ParticleEngine.Collection.Add(new PurpleExplosion(new Vector2(Position.X - 60f, Position.Y - 60f)));
                            ParticleEngine.Collection.Add(new PurpleExplosion(new Vector2(Position.X - 90f, Position.Y - 90f)));
                            ParticleEngine.Collection.Add(new PurpleExplosion(new Vector2(Position.X + 90f, Position.Y + 90f)));
                            ParticleEngine.Collection.Add(new PurpleExplosion(new Vector2(Position.X + 30f, Position.Y + 30f)));
                        }
                    }

                    // This check follows the face block, so the hit that destroys the face also
                    // lowers HitPoints in the same call.
                    if (!IsFaceAlive)
                    {
                        HitPoints -= p.DamageAmount;

                        GotHit = true;

                        if (HitPoints <= 0)
                        {
                            // Only a projectile whose Owner is a PaperAirplane earns the
                            // 2000-point reward.
                            PaperAirplane pa = p.Owner as PaperAirplane;
                            if (pa != null)
                            {
                                pa.PlayerScore += 2000;
                            }

                            ParticleEngine.Collection.Add(new PurpleExplosion(Position));
                            ParticleEngine.Collection.Add(new PurpleExplosion(new Vector2(Position.X - 30f, Position.Y - 30f)));
                            ParticleEngine.Collection.Add(new PurpleExplosion(new Vector2(Position.X - 120f, Position.Y - 120f)));
                            ParticleEngine.Collection.Add(new PurpleExplosion(new Vector2(Position.X - 60f, Position.Y - 60f)));
                            ParticleEngine.Collection.Add(new PurpleExplosion(new Vector2(Position.X - 90f, Position.Y - 90f)));
                            ParticleEngine.Collection.Add(new PurpleExplosion(new Vector2(Position.X + 90f, Position.Y + 90f)));
                            ParticleEngine.Collection.Add(new PurpleExplosion(new Vector2(Position.X + 30f, Position.Y + 30f)));

                            // The killing projectile is removed with cleanupOnly true; the boss
                            // then dies, its smoke emitters are released and the Camera fight
                            // flags are cleared, with LevelOver set.
                            p.Die(target, true);

                            Die(this, false);

                            ParticleEffect.Release(ref Smoke0);
                            ParticleEffect.Release(ref Smoke1);
                            ParticleEffect.Release(ref Smoke2);

                            Camera.StopEnemies = false;
                            Camera.BossFight = false;
                            Camera.IsLocked = false;
                            Camera.EventActive = false;
                            Camera.EventReady = false;
                            Camera.LevelOver = true;
                            Camera.Position.X += 1.0f;
                        }
                        else
                        {
                            p.Die(p, false);
                        }
                    }
                }

                // Check for smoke activation
                if (IsAlive)
                {
                    // Runs after every player hit, including face hits, but only changes to
                    // HitPoints move the ratio. With one player (MaxHitPoints 225), smoke 0
                    // appears at 168 HP, smoke 1 at 112 and smoke 2 at 56; the null checks keep
                    // each from being added twice.
                    float ratio = (float)HitPoints / (float)MaxHitPoints;

                    if (ratio < 0.75f && Smoke0 == null)
                    {
                        // Each emitter starts at Position, and Update moves it to its own offset.
                        Smoke0 = new AirplaneSmoke(Position);
                        ParticleEngine.Collection.Add(Smoke0);
                    }
                    if (ratio < 0.5f && Smoke1 == null)
                    {
                        Smoke1 = new AirplaneSmoke(Position);
                        ParticleEngine.Collection.Add(Smoke1);
                    }
                    if (ratio < 0.25f && Smoke2 == null)
                    {
                        Smoke2 = new AirplaneSmoke(Position);
                        ParticleEngine.Collection.Add(Smoke2);
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Both textures must be loaded before the boss is drawn, since Draw uses them without
        /// checks.
        /// </summary>
        public static void LoadContent(ContentManager content)
        {
            Texture = content.Load<Texture2D>("Bosses\\FanBoss");
            InhaleTexture = content.Load<Texture2D>("Bosses\\Inhale");
        }

        public static void UnloadContent()
        {
            Texture = null;
            InhaleTexture = null;
        }
    }
}
