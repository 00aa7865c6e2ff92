/*
 * WaspBoss is a boss enemy that first slides in along a circular path and then, once close enough
 * to the camera, becomes damageable and starts attacking. Update runs in two phases keyed on
 * IsHarmful: the entry phase builds ten orbiting HoneyBee objects and moves the orbit centre left,
 * and the harmful phase moves the smoke emitters, times the hit flash, fires timed bullet spreads
 * and pulses the bee orbit radius. Every frame the boss is placed on a circle around OrbitOrigin
 * and each bee on a circle around the boss. Touch applies player damage, adds smoke as health
 * falls and handles death, while Draw refreshes the collision box. Initialize must run before
 * Update, because it creates the Bees list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PaperSky
{
    public class WaspBoss : Enemy
    {
        #region Fields

        /// <summary>
        /// Shared sprite sheet for every wasp boss, set by LoadContent and cleared by
        /// UnloadContent.
        /// </summary>
        public static Texture2D Texture;

        /// <summary>
        /// Seconds each animation frame stays on screen before FrameX advances.
        /// </summary>
        public float FrameRate = 0.025f;
        public byte FrameCount = 4;


        /// <summary>
        /// Seconds gathered since the last frame change; it is reset to zero rather than reduced,
        /// so leftover time is dropped.
        /// </summary>
        public float FrameInterval;
        public int FrameX;
        public int FrameY;
        /// <summary>
        /// Pixel offsets of the source rectangle; SheetX is rebuilt from FrameX on each
        /// GetFrameFromSheet call.
        /// </summary>
        public int SheetX;
        public int SheetY;

        public int FrameWidth = 240;
        public int FrameHeight = 340;

        /// <summary>
        /// ShootDuration times the whole attack cycle, and ShootInterval times the gap between
        /// volleys inside that cycle.
        /// </summary>
        public float ShootDuration;
        public float ShootInterval;

        /// <summary>
        /// Damage smoke emitters, created one by one in Touch as health drops below each quarter,
        /// and left null until then.
        /// </summary>
        public AirplaneSmoke Smoke0;
        public AirplaneSmoke Smoke1;
        public AirplaneSmoke Smoke2;

        /// <summary>
        /// Set by a damaging hit; Update tints the boss red until ShowHitInterval passes 0.1
        /// seconds.
        /// </summary>
        public bool GotHit;
        public float ShowHitInterval;

        /// <summary>
        /// False during the entry phase, when Touch ignores every projectile and the boss neither
        /// shoots nor pulses its bees.
        /// </summary>
        public bool IsHarmful;

        /// <summary>
        /// The boss circles OrbitOrigin at OrbitRadius; moving the origin moves the whole circle.
        /// </summary>
        public Vector2 OrbitOrigin;
        public float OrbitRadius;
        public float OrbitTheta;

        /// <summary>
        /// Direction flag for the bee radius pulse: false grows the radius toward 350, true shrinks
        /// it back to 175.
        /// </summary>
        public bool RetractBees;
        public float BeeOrbitRadius;
        /// <summary>
        /// Six angles, each advanced at its own rate, so the bees sharing them drift apart over
        /// time.
        /// </summary>
        public float BeeOrbitTheta;
        public float BeeOrbitTheta0;
        public float BeeOrbitTheta1;
        public float BeeOrbitTheta2;
        public float BeeOrbitTheta3;
        public float BeeOrbitTheta4;

        public float SpawnBeeInterval;

        List<HoneyBee> Bees;

        #endregion

        #region Constructors
        /// <summary>
        /// Two-player games get 850 hit points and single-player games 450; MaxHitPoints keeps the
        /// start value for the health ratio in Touch.
        /// </summary>
        public WaspBoss()
        {
            if (Global.IsTwoPlayers)
            {
                HitPoints = 850;
            }
            else
            {
                HitPoints = 450;
            }
            MaxHitPoints = HitPoints;

            IsBoss = true;

            // The emitters start null so each health threshold in Touch creates its smoke.
            Smoke0 = null;
            Smoke1 = null;
            Smoke2 = null;

            IsHarmful = false;
        }
        #endregion

        #region Methods

        public override void Initialize()
        {
            // The reset only runs when the boss is not alive, so calling Initialize on a live boss
            // changes nothing.
            if (!IsAlive)
            {
                Behaviors.Clear();

                Position = Vector2.Zero;
                CollideDamage = 100;
                Speed = 2f;
                GotHit = false;

                projectiles.Clear();

                OrbitOrigin = Vector2.Zero;
                OrbitRadius = 100;
                OrbitTheta = 0;

                RetractBees = false;
                BeeOrbitRadius = 175;
                BeeOrbitTheta = 0;
                BeeOrbitTheta0 = 0;
                BeeOrbitTheta1 = 0;
                BeeOrbitTheta2 = 0;
                BeeOrbitTheta3 = 0;
                BeeOrbitTheta4 = 0;

                // A new empty list; Update fills it with ten bees during the entry phase.
                Bees = new List<HoneyBee>();

                // Called after the fields are reset.
                base.Initialize();
            }
        }


        /// <summary>
        /// Picks a column by frame index, for example FrameX 2 gives x = 2 * 240 = 480 and a 240 by
        /// 340 rectangle at (480, SheetY).
        /// </summary>
        public Rectangle GetFrameFromSheet()
        {
            SheetX = 0;
            SheetX += FrameX * FrameWidth;

            return new Rectangle(SheetX, SheetY, FrameWidth, FrameHeight);
        }

        public override void Update(GameTime gameTime)
        {
            if (IsHarmful)
            {
                if (Smoke0 != null)
                {
                    // Each emitter is pinned to a fixed offset from the boss centre, so the smoke
                    // follows the orbit.
                    Smoke0.EmitterLocation = new Vector2(Position.X - 66, Position.Y - 67);
                }

                if (Smoke1 != null)
                {
                    Smoke1.EmitterLocation = new Vector2(Position.X - 74, Position.Y + 76);
                }

                if (Smoke2 != null)
                {
                    Smoke2.EmitterLocation = new Vector2(Position.X - 22, Position.Y + 34);
                }


                if (GotHit)
                {
                    Color = Color.Red;
                    ShowHitInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (ShowHitInterval > 0.1)
                    {
                        ShowHitInterval = 0;
                        Color = Microsoft.Xna.Framework.Color.White;
                        GotHit = false;
                    }
                }

                #region Shooting

                // Attack cycle: nothing for the first 5 seconds, then a volley each time
                // ShootInterval passes 1 second, then a reset once ShootDuration passes 10, which
                // gives about four or five volleys each cycle depending on frame timing.
                ShootDuration += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (ShootDuration > 5)
                {
                    ShootInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (ShootInterval > 1)
                    {
                        ShootInterval = 0;

                        // All eleven bullets leave the same point and head left, with vertical
                        // components from -1 to 1 in steps of 0.2, making a fan.
                        Vector2 bulletPosition = new Vector2(Position.X - 46, Position.Y + 168);
                        Vector2 bulletDirection = Vector2.Zero;

                        bulletDirection = new Vector2(-1f, 0);
                        EnemyProjectile projectile0 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, bulletPosition, bulletDirection);
                        projectile0.Initialize();
                        projectiles.Add(projectile0);

                        bulletDirection = new Vector2(-1f, -0.2f);
                        EnemyProjectile projectile1 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, bulletPosition, bulletDirection);
                        projectile1.Initialize();
                        projectiles.Add(projectile1);

                        bulletDirection = new Vector2(-1f, -0.4f);
                        EnemyProjectile projectile2 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, bulletPosition, bulletDirection);
                        projectile2.Initialize();
                        projectiles.Add(projectile2);

                        bulletDirection = new Vector2(-1f, -0.6f);
                        EnemyProjectile projectile3 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, bulletPosition, bulletDirection);
                        projectile3.Initialize();
                        projectiles.Add(projectile3);

                        bulletDirection = new Vector2(-1f, -0.8f);
                        EnemyProjectile projectile4 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, bulletPosition, bulletDirection);
                        projectile4.Initialize();
                        projectiles.Add(projectile4);

                        bulletDirection = new Vector2(-1f, -1f);
                        EnemyProjectile projectile5 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, bulletPosition, bulletDirection);
                        projectile5.Initialize();
                        projectiles.Add(projectile5);

                        bulletDirection = new Vector2(-1f, 0.2f);
                        EnemyProjectile projectile6 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, bulletPosition, bulletDirection);
                        projectile6.Initialize();
                        projectiles.Add(projectile6);

                        bulletDirection = new Vector2(-1f, 0.4f);
                        EnemyProjectile projectile7 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, bulletPosition, bulletDirection);
                        projectile7.Initialize();
                        projectiles.Add(projectile7);

                        bulletDirection = new Vector2(-1f, 0.6f);
                        EnemyProjectile projectile8 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, bulletPosition, bulletDirection);
                        projectile8.Initialize();
                        projectiles.Add(projectile8);

                        bulletDirection = new Vector2(-1f, 0.8f);
                        EnemyProjectile projectile9 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, bulletPosition, bulletDirection);
                        projectile9.Initialize();
                        projectiles.Add(projectile9);

                        bulletDirection = new Vector2(-1f, 1f);
                        EnemyProjectile projectile10 = new EnemyProjectile(Projectile.ProjectileType.EnemyProjectile, bulletPosition, bulletDirection);
                        projectile10.Initialize();
                        projectiles.Add(projectile10);
                    }

                    // Checked after firing, so a volley due in the same frame still fires before
                    // both timers restart at zero.
                    if (ShootDuration > 10)
                    {
                        ShootInterval = 0;
                        ShootDuration = 0;
                    }
                }

                #endregion

                // The radius changes by one unit per frame, not per second, so one sweep from 175
                // to 350 takes about 175 frames either way.
                if (!RetractBees)
                {
                    if (BeeOrbitRadius < 350)
                    {
                        BeeOrbitRadius++;
                    }
                    else
                    {
                        RetractBees = true;
                    }
                }
                else
                {
                    if (BeeOrbitRadius > 175)
                    {
                        BeeOrbitRadius--;
                    }
                    else
                    {
                        RetractBees = false;
                    }
                }
            }
            else
            {
                // Entry phase: the boss centre is Position.X plus half the 240 frame width; with
                // Camera.Position.X at 0 it keeps moving until Position.X + 120 is at most 450.
                if (Position.X + FrameWidth / 2 > Camera.Position.X + 450)
                {
                    // The list holds fewer than ten bees only before the first entry frame, so all
                    // ten are made at once on that frame and never again.
                    if (Bees.Count < 10)
                    {
                        for (int i = 0; i < 10; i++)
                        {
                            HoneyBee honeyBee = new HoneyBee(Color.Green);
                            honeyBee.Initialize();
                            // Behaviors cleared, Target nulled and Direction zeroed, which leaves
                            // the placement code below to decide where each bee is.
                            honeyBee.Behaviors.Clear();
                            honeyBee.Target = null;
                            honeyBee.Orientation = Orientation.Left;
                            honeyBee.Direction = Vector2.Zero;
                            honeyBee.HitPoints = 30;
                            honeyBee.CollideDamage = 100;
                            Bees.Add(honeyBee);
                        }
                    }
                    // Two units per frame shifts the orbit centre, and the boss with it, leftward.
                    OrbitOrigin.X -= 2;
                }
                else
                {
                    // Once the boss is close enough it stays harmful; nothing in this class sets
                    // the flag back to false.
                    IsHarmful = true;
                }
            }

            // At 0.025 radians per frame one full circle takes about 251 frames, and the boss is
            // always OrbitRadius away from OrbitOrigin.
            OrbitTheta += 0.025f;
            Position = new Vector2(OrbitOrigin.X + OrbitRadius * (float)Math.Cos(OrbitTheta),
                OrbitOrigin.Y + OrbitRadius * (float)Math.Sin(OrbitTheta));
            // All angles start at 0, so every bee starts at (boss.X + BeeOrbitRadius, boss.Y) and
            // the different rates then spread them out.
            BeeOrbitTheta += 0.05f;
            BeeOrbitTheta0 += 0.045f;
            BeeOrbitTheta1 += 0.04f;
            BeeOrbitTheta2 += 0.035f;
            BeeOrbitTheta4 += 0.03f;
            BeeOrbitTheta3 += 0.025f;

            // Each check guards the index against a short list, so an empty list puts no bees
            // anywhere.
            if (Bees.Count > 0)
            {
                Bees[0].Position = new Vector2(Position.X + BeeOrbitRadius * (float)Math.Cos(BeeOrbitTheta),
                       Position.Y + BeeOrbitRadius * (float)Math.Sin(BeeOrbitTheta));
            }

            if (Bees.Count > 1)
            {
                Bees[1].Position = new Vector2(Position.X + BeeOrbitRadius * (float)Math.Cos(BeeOrbitTheta0),
                       Position.Y + BeeOrbitRadius * (float)Math.Sin(BeeOrbitTheta0));
            }

            if (Bees.Count > 2)
            {
                // Bees share angles in pairs, one using +theta and the other -theta, so each pair
                // mirrors across the boss's horizontal line and circles in opposite directions.
                Bees[2].Position = new Vector2(Position.X + BeeOrbitRadius * (float)Math.Cos(-BeeOrbitTheta),
                       Position.Y + BeeOrbitRadius * (float)Math.Sin(-BeeOrbitTheta));
            }

            if (Bees.Count > 3)
            {
                Bees[3].Position = new Vector2(Position.X + BeeOrbitRadius * (float)Math.Cos(-BeeOrbitTheta0),
                       Position.Y + BeeOrbitRadius * (float)Math.Sin(-BeeOrbitTheta0));
            }

            if (Bees.Count > 4)
            {
                Bees[4].Position = new Vector2(Position.X + BeeOrbitRadius * (float)Math.Cos(-BeeOrbitTheta1),
                       Position.Y + BeeOrbitRadius * (float)Math.Sin(-BeeOrbitTheta1));
            }

            if (Bees.Count > 5)
            {
                Bees[5].Position = new Vector2(Position.X + BeeOrbitRadius * (float)Math.Cos(BeeOrbitTheta1),
                       Position.Y + BeeOrbitRadius * (float)Math.Sin(BeeOrbitTheta1));
            }

            if (Bees.Count > 6)
            {
                Bees[6].Position = new Vector2(Position.X + BeeOrbitRadius * (float)Math.Cos(-BeeOrbitTheta2),
                       Position.Y + BeeOrbitRadius * (float)Math.Sin(-BeeOrbitTheta2));
            }

            if (Bees.Count > 7)
            {
                Bees[7].Position = new Vector2(Position.X + BeeOrbitRadius * (float)Math.Cos(BeeOrbitTheta2),
                       Position.Y + BeeOrbitRadius * (float)Math.Sin(BeeOrbitTheta2));
            }

            if (Bees.Count > 8)
            {
                Bees[8].Position = new Vector2(Position.X + BeeOrbitRadius * (float)Math.Cos(-BeeOrbitTheta3),
                       Position.Y + BeeOrbitRadius * (float)Math.Sin(-BeeOrbitTheta3));
            }

            if (Bees.Count > 9)
            {
                Bees[9].Position = new Vector2(Position.X + BeeOrbitRadius * (float)Math.Cos(BeeOrbitTheta3),
                       Position.Y + BeeOrbitRadius * (float)Math.Sin(BeeOrbitTheta3));
            }

            if (Bees.Count > 10)
            {
                Bees[10].Position = new Vector2(Position.X + BeeOrbitRadius * (float)Math.Cos(BeeOrbitTheta4),
                       Position.Y + BeeOrbitRadius * (float)Math.Sin(BeeOrbitTheta4));
            }

            if (Bees.Count == 12)
            {
                Bees[11].Position = new Vector2(Position.X + BeeOrbitRadius * (float)Math.Cos(-BeeOrbitTheta4),
                       Position.Y + BeeOrbitRadius * (float)Math.Sin(-BeeOrbitTheta4));
            }

            // Frame timer: after more than 0.025 seconds FrameX steps forward and wraps from 3 to
            // 0 with the four-frame count.
            FrameInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (FrameInterval > FrameRate)
            {
                FrameInterval = 0f;
                if (++FrameX > FrameCount - 1)
                {
                    FrameX = 0;
                }
            }

            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Centring the origin on the 240 by 340 frame makes Position the sprite's centre,
            // which the orbit and emitter offsets rely on.
            Origin = new Vector2(FrameWidth / 2, FrameHeight / 2);
            // Rebuilt on each Draw from the current position, and narrower than the sprite: 81
            // wide from X-77 to X+4 and 210 tall from Y-90 to Y+120.
            CollisionBox = new Rectangle((int)Position.X - 77, (int)Position.Y - 90, 81, 210);
            // Drawn at layer depth 0.35 with scale 1, tinted with Color so the red hit flash
            // shows.
            spriteBatch.Draw(Texture, Position, GetFrameFromSheet(), Color, Rotation, Origin, 1f, spriteEffects, 0.35f);
        }

        public override bool Touch(GameObject target)
        {
            // Only projectiles count, and only after the entry phase; earlier hits are ignored and
            // the projectile is left alone.
            if (target.TypeOfObject == ObjectType.Projectile && IsHarmful)
            {
                Projectile projectile = target as Projectile;
                // Enemy and boss projectiles are excluded, so the boss cannot hurt itself with its
                // own spreads.
                if (projectile.TypeOfProjectile != Projectile.ProjectileType.EnemyProjectile
                   && projectile.TypeOfProjectile != Projectile.ProjectileType.BossProjectile)
                {
                    HitPoints -= projectile.DamageAmount;
                    GotHit = true;

                    if (HitPoints <= 0)
                    {
                        // The 2000-point bonus goes to the projectile's owner only when that owner
                        // is a PaperAirplane.
                        PaperAirplane player = projectile.Owner as PaperAirplane;
                        if (player != null)
                        {
                            player.PlayerScore += 2000;
                        }

                        // Seven explosions at random points inside the frame bounds; Random.Next
                        // leaves out its upper bound, so points lie from centre minus half size up
                        // to, but not at, centre plus half size.
                        for (int i = 0; i < 7; i++)
                        {
                            float explosionX = Global.GlobalRandom.Next((int)(Position.X - FrameWidth / 2),
                                                                  (int)(Position.X + FrameWidth / 2));
                            float explosionY = Global.GlobalRandom.Next((int)(Position.Y - FrameHeight / 2),
                                                                 (int)(Position.Y + FrameHeight / 2));

                            ParticleEngine.Collection.Add(new WaspExplosion(new Vector2(explosionX, explosionY)));
                        }

                        // target and projectile are the same object here, so this call and the one
                        // in the else branch both act on the hitting projectile, with different
                        // flags.
                        projectile.Die(target, true);
                        Die(this, false);

                        // Smoke emitters are released after the boss dies, so no smoke keeps
                        // trailing a dead boss.
                        ParticleEffect.Release(ref Smoke0);
                        ParticleEffect.Release(ref Smoke1);
                        ParticleEffect.Release(ref Smoke2);
                    }
                    else
                    {
                        projectile.Die(projectile, false);
                    }
                }

                // Skipped once the boss is no longer alive, so a killing hit adds no new smoke.
                if (IsAlive)
                {
                    // With 450 starting points, Smoke0 appears below 337.5, Smoke1 below 225 and
                    // Smoke2 below 112.5; one large hit can cross several thresholds and add
                    // several emitters in the same call.
                    double healthRatio = (double)HitPoints / MaxHitPoints;
                    if (healthRatio < 0.75 && Smoke0 == null)
                    {
                        // Created at the current position; the next harmful Update moves it to its
                        // fixed offset.
                        Smoke0 = new AirplaneSmoke(Position);
                        ParticleEngine.Collection.Add(Smoke0);
                    }

                    if (healthRatio < 0.5 && Smoke1 == null)
                    {
                        Smoke1 = new AirplaneSmoke(Position);
                        ParticleEngine.Collection.Add(Smoke1);
                    }

                    if (healthRatio < 0.25 && Smoke2 == null)
                    {
                        Smoke2 = new AirplaneSmoke(Position);
                        ParticleEngine.Collection.Add(Smoke2);
                    }
                }
            }

            // Always returns true, whatever the target was.
            return true;
        }

        public static new void LoadContent(ContentManager content)
        {
            // Loads the sheet from the content path Bosses\Wasp, and must be called before any
            // Draw.
            Texture = content.Load<Texture2D>(@"Bosses\Wasp");
        }

        public static new void UnloadContent()
        {
            Texture = null;
        }
        #endregion
    }
}
