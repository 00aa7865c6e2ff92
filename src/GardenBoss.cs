/*
 * Runs a boss enemy that, once marked harmful, spits pairs of bubble projectiles, spawns green
 * honey bees off the camera's sides and cycles through three sprite poses. Initialize creates ten
 * water-spout emitters. Each Draw moves those emitters and the collision box to match the current
 * pose, so the point Update spits bubbles from comes from the box set by the last Draw. Touch
 * takes damage from projectiles, adds smoke trails as health falls past quarter marks, and on
 * death scores the killer, scatters explosions, stops its emitters and releases the camera so the
 * level ends.
 */
#region Using Statements
using Microsoft.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
#endregion

namespace PaperSky
{
    public class GardenBoss : Enemy
    {
        #region Fields

        /// <summary>
        /// Shared sprite sheet for every instance; set by LoadContent and cleared by UnloadContent,
        /// so it must be loaded before any instance draws.
        /// </summary>
        public static Texture2D Texture;
        /// <summary>
        /// Source rectangles for the three poses, all 466 by 392; Pose_0 starts at x 0, Pose_2 at
        /// 465 and Pose_1 at 930, so the order on the sheet differs from the pose numbers.
        /// </summary>
        public Rectangle Pose_0;
        public Rectangle Pose_1;
        public Rectangle Pose_2;

        /// <summary>
        /// Smoke trails created in Touch as health drops below 75, 50 and 25 percent; null until
        /// then, and released on death.
        /// </summary>
        public AirplaneSmoke Smoke0;
        public AirplaneSmoke Smoke1;
        public AirplaneSmoke Smoke2;

        /// <summary>
        /// Set by Touch on damage; Update tints the boss red until ShowHitInterval passes 0.1
        /// seconds, then clears both.
        /// </summary>
        public bool GotHit = false;
        public float ShowHitInterval = 0;

        /// <summary>
        /// Seconds since the last pose change; every 5 seconds CurrentPose advances through 0, 1, 2
        /// and wraps.
        /// </summary>
        public float MoveInterval;
        /// <summary>
        /// Selects the pose Draw uses; any value other than 0 or 1 draws Pose_2.
        /// </summary>
        public byte CurrentPose = 0;

        /// <summary>
        /// Gates all attack behaviour in Update and all damage in Touch; false from construction.
        /// </summary>
        public bool IsHarmful = false;

        /// <summary>
        /// Seconds since the last bubble burst; it also measures the pause that decides when
        /// BubbleCount resets.
        /// </summary>
        public float SpitBubbleInterval = 0;
        /// <summary>
        /// Bursts since the last reset; spitting stops once this reaches MaxBubbleCount, which
        /// Initialize sets to 5 or 10.
        /// </summary>
        public int BubbleCount = 0;
        public int MaxBubbleCount = 0;

        /// <summary>
        /// Accumulates seconds, and a bee spawns each time it passes BeeSpawnRate (3 seconds with
        /// two players, 4 with one).
        /// </summary>
        public float BeeSpawnInterval = 0;
        public float BeeSpawnRate = 0;

        /// <summary>
        /// Ten particle emitters created in Initialize, moved per pose in Draw, and stopped and
        /// nulled on death.
        /// </summary>
        public SmallWaterSpout Spout0;
        public SmallWaterSpout Spout1;
        public SmallWaterSpout Spout2;
        public SmallWaterSpout Spout3;
        public SmallWaterSpout Spout4;
        public SmallWaterSpout Spout5;
        public SmallWaterSpout Spout6;
        public SmallWaterSpout Spout7;
        public SmallWaterSpout Spout8;
        public SmallWaterSpout Spout9;

        #endregion Fields

        public GardenBoss()
            : base()
        {
            // The three poses share one size, which lets Draw derive a single origin from Pose_0.
            this.Pose_0 = new Rectangle(0, 0, 466, 392);
            this.Pose_1 = new Rectangle(930, 0, 466, 392);
            this.Pose_2 = new Rectangle(465, 0, 466, 392);

            // Two players get more hit points; MaxHitPoints keeps the starting value so Touch can
            // compute the health ratio for the smoke thresholds.
            if (Global.IsTwoPlayers == true)
                this.HitPoints = 900;
            else
                this.HitPoints = 690;
            this.MaxHitPoints = this.HitPoints;

            this.IsBoss = true;

            this.Smoke0 = null;
            this.Smoke1 = null;
            this.Smoke2 = null;

            this.IsHarmful = false;

        }

        #region Initialize

        /// <summary>
        /// Only resets a boss that is not alive, so calling this on a living boss changes nothing,
        /// including the base initialization.
        /// </summary>
        public override void Initialize()
        {
            if (this.IsAlive == false)
            {
                this.Behaviors.Clear();

                // Position is zero here, so the spout offsets below work out to absolute
                // coordinates until Draw moves the emitters relative to the real position.
                this.Position = Vector2.Zero;
                this.CollideDamage = 100;

                this.GotHit = false;

                this.projectiles.Clear();

                // Difficulty scales with player count: ten bursts and a bee every 3 seconds for
                // two players, five bursts and a bee every 4 seconds for one.
                if (Global.IsTwoPlayers == true)
                {
                    this.MaxBubbleCount = 10;
                    this.BeeSpawnRate = 3f;
                }
                else
                {
                    this.MaxBubbleCount = 5;
                    this.BeeSpawnRate = 4f;
                }

                #region Watering Cans

                this.Spout0 = new SmallWaterSpout(new Vector2(this.Position.X - 153, this.Position.Y - 136));
                this.Spout1 = new SmallWaterSpout(new Vector2(this.Position.X - 160, this.Position.Y - 107));
                this.Spout2 = new SmallWaterSpout(new Vector2(this.Position.X - 154, this.Position.Y - 78));
                this.Spout3 = new SmallWaterSpout(new Vector2(this.Position.X - 126, this.Position.Y - 140));
                this.Spout4 = new SmallWaterSpout(new Vector2(this.Position.X - 136, this.Position.Y - 121));
                this.Spout5 = new SmallWaterSpout(new Vector2(this.Position.X - 122, this.Position.Y - 67));
                this.Spout6 = new SmallWaterSpout(new Vector2(this.Position.X - 124, this.Position.Y - 95));
                this.Spout7 = new SmallWaterSpout(new Vector2(this.Position.X - 133, this.Position.Y - 54));
                this.Spout8 = new SmallWaterSpout(new Vector2(this.Position.X - 96, this.Position.Y - 114));
                this.Spout9 = new SmallWaterSpout(new Vector2(this.Position.X - 95, this.Position.Y - 83));

                // The spouts go into ParticleEngine.Collection, the same collection Touch adds
                // smoke and explosions to; the fields keep references so Draw can move them and
                // Touch can stop them.
                ParticleEngine.Collection.Add(this.Spout0);
                ParticleEngine.Collection.Add(this.Spout1);
                ParticleEngine.Collection.Add(this.Spout2);
                ParticleEngine.Collection.Add(this.Spout3);
                ParticleEngine.Collection.Add(this.Spout4);
                ParticleEngine.Collection.Add(this.Spout5);
                ParticleEngine.Collection.Add(this.Spout6);
                ParticleEngine.Collection.Add(this.Spout7);
                ParticleEngine.Collection.Add(this.Spout8);
                ParticleEngine.Collection.Add(this.Spout9);

                #endregion Watering Cans

                base.Initialize();
            }
        }

        #endregion Initialize

        #region Update

        /// <summary>
        /// Everything except base.Update is skipped until IsHarmful is true, so a boss that is not
        /// harmful neither attacks, flashes nor changes pose.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (this.IsHarmful == true)
            {
                // Smoke emitters follow the boss at fixed offsets; each stays null until Touch
                // creates it, hence the checks.
                if (this.Smoke0 != null)
                    this.Smoke0.EmitterLocation =
                        new Vector2(this.Position.X - 84, this.Position.Y + 124);

                if (this.Smoke1 != null)
                    this.Smoke1.EmitterLocation =
                        new Vector2(this.Position.X + 67, this.Position.Y + 141);

                if (this.Smoke2 != null)
                    this.Smoke2.EmitterLocation =
                        new Vector2(this.Position.X - 116, this.Position.Y - 45);

                #region Hit

                // A hit during the flash keeps the boss red but does not restart the timer, so the
                // flash lasts just over 0.1 seconds from the first hit.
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

                #endregion Hit

                // Spit Bubble At Player
                #region Bubble  

                this.SpitBubbleInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                // A burst fires when more than 2 seconds have passed and the cap is not reached.
                // Once the cap is hit the interval keeps growing until it passes 30 seconds and
                // the count resets. With one player that gives five bursts about 2 seconds apart,
                // then a pause of roughly 30 seconds.
                if (this.SpitBubbleInterval > 2 && this.BubbleCount < this.MaxBubbleCount)
                {
                    this.BubbleCount++;

                    this.SpitBubbleInterval = 0;

                    // Both bubbles start at one point near the top-left of the collision box set
                    // by the most recent Draw, each with its own random direction.
                    BubbleProjectile bubble1 = new BubbleProjectile();
                    bubble1.Initialize();
                    bubble1.Direction = GetRandomDirection();
                    bubble1.Position = new Vector2(this.CollisionBox.Left + 30, this.CollisionBox.Top + 20);

                    BubbleProjectile bubble2 = new BubbleProjectile();
                    bubble2.Initialize();
                    bubble2.Direction = GetRandomDirection();
                    bubble2.Position = new Vector2(this.CollisionBox.Left + 30, this.CollisionBox.Top + 20);
                }

                // Checked after the spit test, so the frame that resets the count does not fire;
                // the next burst comes on the following frame.
                if (this.SpitBubbleInterval > 30)
                    this.BubbleCount = 0;

                #endregion Bubble

                // Spawn Honey Bees
                #region Bee

                this.BeeSpawnInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;

                // Next(4) yields 0 to 3, so exactly one case runs. Bees appear 550 left of or 700
                // right of the camera's X, at Y -420 or 420; the Y values are fixed, not relative
                // to the camera.
                if (this.BeeSpawnInterval > this.BeeSpawnRate)
                {
                    this.BeeSpawnInterval = 0;
                    byte spawnCorner = (byte)(Global.GlobalRandom.Next(4));

                    switch (spawnCorner)
                    {
                        case 0:
                            HoneyBee bee0 = new HoneyBee(Color.Green);
                            bee0.Initialize();
                            bee0.Position = new Vector2(Camera.Position.X - 550, -420);
                            break;

                        case 1:
                            HoneyBee bee1 = new HoneyBee(Color.Green);
                            bee1.Initialize();
                            bee1.Position = new Vector2(Camera.Position.X + 700, 420);
                            break;

                        case 2:
                            HoneyBee bee2 = new HoneyBee(Color.Green);
                            bee2.Initialize();
                            bee2.Position = new Vector2(Camera.Position.X - 550, 420);
                            break;

                        case 3:
                            HoneyBee bee3 = new HoneyBee(Color.Green);
                            bee3.Initialize();
                            bee3.Position = new Vector2(Camera.Position.X + 700, -420);
                            break;
                    }
                }

                #endregion Bee

                // Change Pose
                #region Move

                this.MoveInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (this.MoveInterval > 5)
                {
                    this.MoveInterval = 0;

                    // Pre-increment then wrap, giving poses 0, 1, 2, 0 and so on, one step every 5
                    // seconds.
                    if (++this.CurrentPose > 2)
                        this.CurrentPose = 0;
                }

                #endregion Move
            }

            // Runs whether or not the boss is harmful.
            base.Update(gameTime);
        }

        #endregion Update

        #region Draw

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Centre of a 466 by 392 pose, (233, 196); all three poses share this origin.
            this.Origin = new Vector2(this.Pose_0.Width / 2, this.Pose_0.Height / 2);

            this.CollisionBox = new Rectangle(
                    (int)this.Position.X - 68,
                    (int)this.Position.Y - 107, 400, 300);

            // Each branch moves the ten spouts and sets a pose-sized collision box, then draws
            // that pose's rectangle at layer depth 0.09. The spout fields are dereferenced without
            // checks, so Initialize has to have run first.
            if (this.CurrentPose == 0)
            {
                this.Spout0.EmitterLocation = new Vector2(this.Position.X - 153, this.Position.Y - 146);
                this.Spout1.EmitterLocation = new Vector2(this.Position.X - 160, this.Position.Y - 117);
                this.Spout2.EmitterLocation = new Vector2(this.Position.X - 154, this.Position.Y - 88);
                this.Spout3.EmitterLocation = new Vector2(this.Position.X - 126, this.Position.Y - 150);
                this.Spout4.EmitterLocation = new Vector2(this.Position.X - 136, this.Position.Y - 131);
                this.Spout5.EmitterLocation = new Vector2(this.Position.X - 122, this.Position.Y - 77);
                this.Spout6.EmitterLocation = new Vector2(this.Position.X - 124, this.Position.Y - 105);
                this.Spout7.EmitterLocation = new Vector2(this.Position.X - 133, this.Position.Y - 64);
                this.Spout8.EmitterLocation = new Vector2(this.Position.X - 96, this.Position.Y - 124);
                this.Spout9.EmitterLocation = new Vector2(this.Position.X - 95, this.Position.Y - 93);

                this.CollisionBox = new Rectangle(
                    (int)this.Position.X - 170,
                    (int)this.Position.Y - 168, 153, 125);

                spriteBatch.Draw(GardenBoss.Texture, this.Position, this.Pose_0, this.Color,
                    this.Rotation, this.Origin, 1f, this.spriteEffects, 0.09f);
            }
            else if (this.CurrentPose == 1)
            {
                this.Spout0.EmitterLocation = new Vector2(this.Position.X - 146, this.Position.Y - 95);
                this.Spout1.EmitterLocation = new Vector2(this.Position.X - 152, this.Position.Y - 72);
                this.Spout2.EmitterLocation = new Vector2(this.Position.X - 146, this.Position.Y - 44);
                this.Spout3.EmitterLocation = new Vector2(this.Position.X - 119, this.Position.Y - 106);
                this.Spout4.EmitterLocation = new Vector2(this.Position.X - 129, this.Position.Y - 86);
                this.Spout5.EmitterLocation = new Vector2(this.Position.X - 117, this.Position.Y - 61);
                this.Spout6.EmitterLocation = new Vector2(this.Position.X - 114, this.Position.Y - 32);
                this.Spout7.EmitterLocation = new Vector2(this.Position.X - 93, this.Position.Y - 106);
                this.Spout8.EmitterLocation = new Vector2(this.Position.X - 88, this.Position.Y - 78);
                this.Spout9.EmitterLocation = new Vector2(this.Position.X - 87, this.Position.Y - 48);

                this.CollisionBox = new Rectangle(
                    (int)this.Position.X - 170,
                    (int)this.Position.Y - 134, 166, 128);

                spriteBatch.Draw(GardenBoss.Texture, this.Position, this.Pose_1, this.Color,
                    this.Rotation, this.Origin, 1f, this.spriteEffects, 0.09f);
            }
            else
            {
                // Pose 2 places every spout at a positive Y offset, where poses 0 and 1 use
                // negative ones, and shifts the collision box further left.
                this.Spout0.EmitterLocation = new Vector2(this.Position.X - 201, this.Position.Y + 10);
                this.Spout1.EmitterLocation = new Vector2(this.Position.X - 208, this.Position.Y + 40);
                this.Spout2.EmitterLocation = new Vector2(this.Position.X - 200, this.Position.Y + 68);
                this.Spout3.EmitterLocation = new Vector2(this.Position.X - 183, this.Position.Y + 27);
                this.Spout4.EmitterLocation = new Vector2(this.Position.X - 174, this.Position.Y + 7);
                this.Spout5.EmitterLocation = new Vector2(this.Position.X - 171, this.Position.Y + 51);
                this.Spout6.EmitterLocation = new Vector2(this.Position.X - 168, this.Position.Y + 79);
                this.Spout7.EmitterLocation = new Vector2(this.Position.X - 148, this.Position.Y + 6);
                this.Spout8.EmitterLocation = new Vector2(this.Position.X - 143, this.Position.Y + 32);
                this.Spout9.EmitterLocation = new Vector2(this.Position.X - 143, this.Position.Y + 65);

                this.CollisionBox = new Rectangle(
                    (int)this.Position.X - 222,
                    (int)this.Position.Y - 26, 169, 124);

                spriteBatch.Draw(GardenBoss.Texture, this.Position, this.Pose_2, this.Color,
                    this.Rotation, this.Origin, 1f, this.spriteEffects, 0.09f);
            }
        }

        #endregion Draw

        /// <summary>
        /// Only projectiles count, and only while IsHarmful is true; the method returns true in
        /// every case.
        /// </summary>
        public override bool Touch(GameObject target)
        {
            if (target.TypeOfObject == ObjectType.Projectile && this.IsHarmful == true)
            {
                Projectile projectile = target as Projectile;

                // Any projectile type other than enemy and boss projectiles deals damage.
                if (projectile.TypeOfProjectile != Projectile.ProjectileType.EnemyProjectile &&
                    projectile.TypeOfProjectile != Projectile.ProjectileType.BossProjectile)
                {
                    this.HitPoints -= projectile.DamageAmount;
                    this.GotHit = true;
                    // On death the projectile's owner gains 2000 points, but only if that owner is
                    // a PaperAirplane.
                    if (this.HitPoints <= 0)
                    {
                        PaperAirplane owner = projectile.Owner as PaperAirplane;
                        if (owner != null)
                            owner.PlayerScore += 2000;

                        // Seven explosions land at random points inside a Pose_0-sized area
                        // centred on Position. Next excludes its upper bound, so with Position
                        // (1000, 0) X falls in 767 to 1232 and Y in -196 to 195.
                        for (int i = 0; i < 7; i++)
                        {
                            float randomX = Global.GlobalRandom.Next(
                                (int)(this.Position.X - this.Pose_0.Width / 2),
                                (int)(this.Position.X + this.Pose_0.Width / 2));

                            float randomY = Global.GlobalRandom.Next(
                                (int)(this.Position.Y - this.Pose_0.Height / 2),
                                (int)(this.Position.Y + this.Pose_0.Height / 2));

                            ParticleEngine.Collection.Add(
                                new GardenHoseExplosion(new Vector2(randomX, randomY)));
                        }

                        // The killing projectile is ended with cleanupOnly true, unlike the
                        // non-lethal branch below, which passes false.
                        projectile.Die(target, true);
                        this.Die(this, false);

                        #region Cleanup

                        // Smoke fields are passed by reference to ParticleEffect.Release. Each
                        // spout is stopped by clearing IsActive and IsConstant, then nulled so the
                        // boss keeps no reference to it.
                        ParticleEffect.Release(ref this.Smoke0);
                        ParticleEffect.Release(ref this.Smoke1);
                        ParticleEffect.Release(ref this.Smoke2);

                        if (this.Spout0 != null)
                        {
                            this.Spout0.IsActive = false;
                            this.Spout0.IsConstant = false;
                            this.Spout0 = null;
                        }

                        if (this.Spout1 != null)
                        {
                            this.Spout1.IsActive = false;
                            this.Spout1.IsConstant = false;
                            this.Spout1 = null;
                        }

                        if (this.Spout2 != null)
                        {
                            this.Spout2.IsActive = false;
                            this.Spout2.IsConstant = false;
                            this.Spout2 = null;
                        }

                        if (this.Spout3 != null)
                        {
                            this.Spout3.IsActive = false;
                            this.Spout3.IsConstant = false;
                            this.Spout3 = null;
                        }

                        if (this.Spout4 != null)
                        {
                            this.Spout4.IsActive = false;
                            this.Spout4.IsConstant = false;
                            this.Spout4 = null;
                        }

                        if (this.Spout5 != null)
                        {
                            this.Spout5.IsActive = false;
                            this.Spout5.IsConstant = false;
                            this.Spout5 = null;
                        }

                        if (this.Spout6 != null)
                        {
                            this.Spout6.IsActive = false;
                            this.Spout6.IsConstant = false;
                            this.Spout6 = null;
                        }

                        if (this.Spout7 != null)
                        {
                            this.Spout7.IsActive = false;
                            this.Spout7.IsConstant = false;
                            this.Spout7 = null;
                        }

                        if (this.Spout8 != null)
                        {
                            this.Spout8.IsActive = false;
                            this.Spout8.IsConstant = false;
                            this.Spout8 = null;
                        }

                        if (this.Spout9 != null)
                        {
                            this.Spout9.IsActive = false;
                            this.Spout9.IsConstant = false;
                            this.Spout9 = null;
                        }


                        #endregion Cleanup

                        // Clears the boss-fight, enemy-stop, camera-lock and event flags and marks
                        // the level over.
                        Camera.StopEnemies = false;
                        Camera.BossFight = false;
                        Camera.IsLocked = false;
                        Camera.EventActive = false;
                        Camera.EventReady = false;
                        Camera.LevelOver = true;

                        // Move Camera Slightly To Trigger Cleanup
                        Camera.Position.X += 1;
                    }
                    else
                        projectile.Die(projectile, false);
                }

                // Runs after any projectile contact while harmful, including enemy projectiles
                // that dealt no damage, and is skipped once the boss has died.
                if (this.IsAlive == true)
                {
                    // Each trail is added once, at the first contact below its threshold. With 690
                    // hit points, Smoke0 appears below 517.5, Smoke1 below 345 (exactly 345 gives
                    // 0.5 and does not qualify) and Smoke2 below 172.5; one large hit can cross
                    // several thresholds at once.
                    float healthRatio = (float)this.HitPoints / (float)this.MaxHitPoints;

                    if (healthRatio < .75f && this.Smoke0 == null)
                    {
                        // Created at the current Position; Update then moves it to its offset each
                        // frame.
                        this.Smoke0 = new AirplaneSmoke(this.Position);
                        ParticleEngine.Collection.Add(this.Smoke0);
                    }
                    if (healthRatio < .5f && this.Smoke1 == null)
                    {
                        this.Smoke1 = new AirplaneSmoke(this.Position);
                        ParticleEngine.Collection.Add(this.Smoke1);
                    }
                    if (healthRatio < .25f && this.Smoke2 == null)
                    {
                        this.Smoke2 = new AirplaneSmoke(this.Position);
                        ParticleEngine.Collection.Add(this.Smoke2);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Only delegates to the base class.
        /// </summary>
        public override void Die(GameObject source, bool cleanupOnly)
        {
            base.Die(source, cleanupOnly);
        }

        /// <summary>
        /// Loads the sheet shared by all instances.
        /// </summary>
        public static void LoadContent(ContentManager content)
        {
            Texture = content.Load<Texture2D>("Bosses\\GardenBoss");
        }

        /// <summary>
        /// Only drops the reference; drawing again needs another LoadContent call.
        /// </summary>
        public static void UnloadContent()
        {
            Texture = null;
        }
    }
}
