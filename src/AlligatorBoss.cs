/*
 * Runs a multi-phase boss fight. Update is a timer-driven state machine. It flashes red after a
 * hit and runs the beam cycle, which charges up and then fires. It checks contact damage, fires
 * eye volleys in the resting pose, and spawns sewer drops and rats. Touch applies player damage,
 * adds smoke as health falls and, on death, tears down the effects and releases the camera. Draw
 * picks the pose texture and resets CollisionBox each frame. The static textures must be loaded
 * through LoadContent before the first Draw. All Update behaviour and all damage are gated on
 * IsHarmful, which the constructor sets to false and nothing in this class sets to true.
 */
using System;
using PaperSky;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PaperSky
{
    /// <summary>
    /// Boss enemy with two poses. Pose 0 is the resting pose, with a body hurt box and a red eye
    /// that fires volleys. Pose 1 is the beam pose, with a charge-up animation followed by a wide
    /// fixed-position beam.
    /// </summary>
    public class AlligatorBoss : Enemy
    {
        /// <summary>
        /// Texture for pose 0. Its size is also used as the origin for the pose 1 texture and as
        /// the area over which death explosions are scattered.
        /// </summary>
        public static Texture2D Pose1;
        public static Texture2D Pose2;
        /// <summary>
        /// Horizontal sprite strip for the charge-up animation. It is sliced by GetFrameFromSheet
        /// into FrameCount frames of FrameWidth by FrameHeight.
        /// </summary>
        public static Texture2D BeamCharge;
        public static Texture2D RedEye;

        /// <summary>
        /// Damage smoke emitters. Each stays null until Touch sees health fall below 75%, 50% or
        /// 25%. From then on, Update pins its emitter to a fixed offset from Position every frame.
        /// </summary>
        public AirplaneSmoke Smoke0;
        public AirplaneSmoke Smoke1;
        public AirplaneSmoke Smoke2;

        /// <summary>
        /// Set by Touch on any damaging hit. Update holds the red tint until 0.1 s have accumulated
        /// and then clears it.
        /// </summary>
        public bool GotHit;
        public float ShowHitInterval;

        /// <summary>
        /// 0 is the resting pose, with the eye attack and the body hurt box. 1 is the beam pose.
        /// Draw chooses both the texture and the CollisionBox size from this value.
        /// </summary>
        public byte CurrentPose;
        /// <summary>
        /// Gate for every behaviour in Update and for taking damage in Touch. While it is false the
        /// boss is inert and invulnerable, but base.Update still runs.
        /// </summary>
        public bool IsHarmful;

        /// <summary>
        /// Drives the beam cycle. Past 6 s the boss switches to pose 1 and charges. Past 13 s it
        /// returns to pose 0, the beam stops and the timer restarts. The timer keeps running during
        /// the eye attack, but the beam phase only starts while EyeActive is false.
        /// </summary>
        public float ShootBeamInterval;
        public float BeamDuration;

        public float SpawnSewerRatInterval;
        /// <summary>
        /// Independent sewer drop timers with periods of 2, 3, 3.5 and 4.5 s. The last two, at 5
        /// and 6 s, only run in two-player games, so the drops overlap irregularly instead of
        /// arriving in one rhythm.
        /// </summary>
        public float SewerDropInterval0, SewerDropInterval1, SewerDropInterval2;
        public float SewerDropInterval3, SewerDropInterval4, SewerDropInterval5;
        public float DropDuration;

        /// <summary>
        /// True while the charge-up strip plays. When the strip wraps, this is cleared and
        /// BeamActive is set, so the two flags are never both set by that transition.
        /// </summary>
        public bool ChargeUpActive;
        public bool BeamActive;
        /// <summary>
        /// Hurt area of the beam in fixed world coordinates, set once in the constructor. It does
        /// not follow Position, so it only lines up with the beam while the boss stays near the
        /// beam emitters' X range.
        /// </summary>
        public Rectangle BeamCollisionBox;

        /// <summary>
        /// Time spent in pose 0 without a beam. Past 3 s the eye attack starts, and it is reset
        /// when the attack finishes.
        /// </summary>
        public float EyeInterval;
        /// <summary>
        /// Accumulates only on frames where ShowEyeInterval is past 0.1 s, which is about half of
        /// each 0.2 s blink. So the 0.3 s threshold works out to roughly one volley every 0.6 s of
        /// real time.
        /// </summary>
        public float ShootRedBulletInterval;
        /// <summary>
        /// Each volley is three projectiles, so six volleys put 18
        /// bullets out per eye attack.
        /// </summary>
        public byte EyeVolleyCount;
        /// <summary>
        /// Blink timer for the eye sprite. From 0.1 to 0.2 s the eye is shown, and past 0.2 s the
        /// timer restarts hidden.
        /// </summary>
        public float ShowEyeInterval;
        public bool ShowEye;
        /// <summary>
        /// True for the whole eye attack. It keeps the beam cycle from switching to pose 1 until
        /// all six volleys have been fired.
        /// </summary>
        public bool EyeActive;

        /// <summary>
        /// Body hurt box used only in pose 0 without a beam. It is rebuilt from Position each frame
        /// and is separate from the CollisionBox that Draw sets for projectile hits.
        /// </summary>
        public Rectangle Pose1CollisionBox;

        #region Beam Animations

        /// <summary>
        /// Eight beam emitters at fixed world positions, stacked symmetrically about y = 72.5. For
        /// example, 60 and 85 average 72.5, as do 35 and 110. Each outer colour band starts 25
        /// units further left. Initialize registers them with the particle engine, and Update
        /// toggles their Emit flags.
        /// </summary>
        private WhiteHyperBeam W_Beam1 = new WhiteHyperBeam(new Vector2(6550, 60));
        private WhiteHyperBeam W_Beam2 = new WhiteHyperBeam(new Vector2(6550, 85));
        private LightBlueHyperBeam LB_Beam0 = new LightBlueHyperBeam(new Vector2(6525, 35));
        private LightBlueHyperBeam LB_Beam1 = new LightBlueHyperBeam(new Vector2(6525, 110));
        private DarkBlueHyperBeam DB_Beam0 = new DarkBlueHyperBeam(new Vector2(6500, 10));
        private DarkBlueHyperBeam DB_Beam1 = new DarkBlueHyperBeam(new Vector2(6500, 135));
        private DarkBlueHyperBeam DB_Beam2 = new DarkBlueHyperBeam(new Vector2(6475, -15));
        private DarkBlueHyperBeam DB_Beam3 = new DarkBlueHyperBeam(new Vector2(6475, 160));

        #endregion

        #region Frame Animations

        public float FrameInterval;
        public int FrameX, FrameY;

        public int SheetX, SheetY;
        /// <summary>
        /// Slices the strip horizontally. For example, FrameX = 3 gives x = 3 * 135 = 405, for a
        /// 135x131 rectangle at (405, SheetY). SheetY is never changed here, so every frame comes
        /// from the top row.
        /// </summary>
        public Rectangle GetFrameFromSheet()
        {
            SheetX = 0;
            SheetX += FrameX * FrameWidth;
            return new Rectangle(SheetX, SheetY, FrameWidth, FrameHeight);
        }
        /// <summary>
        /// Seconds per frame. With 7 frames, the charge-up lasts about 7 * 0.125 = 0.875 s, a
        /// little more because each frame waits until the interval strictly exceeds the rate.
        /// </summary>
        public float FrameRate = 0.125f;
        public byte FrameCount = 7;
        public int FrameWidth = 135;
        public int FrameHeight = 131;

        #endregion

        #region Constructor

        /// <summary>
        /// Two-player games get 900 hit points instead of 700. MaxHitPoints keeps the starting
        /// value so that Touch can compute the health fraction for the smoke thresholds.
        /// </summary>
        public AlligatorBoss()
        {
            if (Global.IsTwoPlayers)
                HitPoints = 900;
            else
                HitPoints = 700;
            MaxHitPoints = HitPoints;
            IsBoss = true;
            
            // Null smoke slots tell Touch that each emitter still has to be created the first time
            // its threshold is crossed.
            Smoke0 = null;
            Smoke1 = null;
            Smoke2 = null;

            IsHarmful = false;

            // Spans x 5760 to 6760 and y -45 to 190. That covers every beam emitter position,
            // whose X values run from 6475 to 6550 and Y values from -15 to 160.
            BeamCollisionBox = new Rectangle(5760, -45, 1000, 235);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Does nothing while the boss is alive, so a second call on a living boss cannot register
        /// the beam emitters or clear projectiles again. The emitters are only added here, and
        /// their Emit flag stays off until the charge-up completes.
        /// </summary>
        public override void Initialize()
        {
            if (!IsAlive)
            {
                Behaviors.Clear();
                projectiles.Clear();
                CollideDamage = 100;

                GotHit = false;

                ChargeUpActive = false;
                BeamActive = false;

                CurrentPose = 0;

                ParticleEngine.Collection.Add(W_Beam1);
                ParticleEngine.Collection.Add(W_Beam2);
                ParticleEngine.Collection.Add(LB_Beam0);
                ParticleEngine.Collection.Add(LB_Beam1);
                ParticleEngine.Collection.Add(DB_Beam0);
                ParticleEngine.Collection.Add(DB_Beam1);
                ParticleEngine.Collection.Add(DB_Beam2);
                ParticleEngine.Collection.Add(DB_Beam3);

                base.Initialize();
            }
        }

        /// <summary>
        /// Order matters within a frame. The charge-up wrap is checked before the beam timer, so a
        /// beam that starts this frame is immediately inside the 6 to 13 s window. The pose 0
        /// checks run after the timer, so they see this frame's pose.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (IsHarmful)
            {
                // Each smoke emitter sits at its own fixed offset from the boss, so the three
                // trails come from different points on the body.
                if (Smoke0 != null)
                    Smoke0.EmitterLocation = new Vector2(Position.X - 84, Position.Y + 124);
                if (Smoke1 != null)
                    Smoke1.EmitterLocation = new Vector2(Position.X + 67, Position.Y + 141);
                if (Smoke2 != null)
                    Smoke2.EmitterLocation = new Vector2(Position.X - 116, Position.Y - 45);

                if (GotHit)
                {
                    Color = Color.Red;

                    ShowHitInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    // The flash ends once more than 0.1 s has accumulated. A new hit during the
                    // flash only sets GotHit again and does not restart the timer.
                    if (ShowHitInterval > 0.1)
                    {
                        ShowHitInterval = 0;
                        Color = Color.White;
                        GotHit = false;
                    }
                }

                if (ChargeUpActive)
                {
                    FrameInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (FrameInterval > FrameRate)
                    {
                        FrameInterval = 0f;
                        // FrameX runs from 0 to 6. The increment that would make it 7 wraps it to
                        // 0 and ends the charge-up, then switches on all eight beam emitters
                        // together.
                        if (++FrameX > FrameCount - 1)
                        {
                            FrameX = 0;
                            BeamActive = true;
                            ChargeUpActive = false;

                            W_Beam1.Emit = true;
                            W_Beam2.Emit = true;
                            LB_Beam0.Emit = true;
                            LB_Beam1.Emit = true;
                            DB_Beam0.Emit = true;
                            DB_Beam1.Emit = true;
                            DB_Beam2.Emit = true;
                            DB_Beam3.Emit = true;
                        }
                    }
                }

                ShootBeamInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                // The beam phase runs from 6 to 13 s of this timer. That gives about 0.875 s of
                // charge-up and then roughly 6 s of beam before everything resets to pose 0.
                if (ShootBeamInterval > 6 && !EyeActive)
                {
                    // Without this check, the charge-up would restart every frame while the beam
                    // fires and loop the animation again.
                    if (!BeamActive)
                        ChargeUpActive = true;
                    CurrentPose = 1;

                    if (ShootBeamInterval > 13)
                    {
                        CurrentPose = 0;
                        ShootBeamInterval = 0;
                        BeamActive = false;

                        W_Beam1.Emit = false;
                        W_Beam2.Emit = false;
                        LB_Beam0.Emit = false;
                        LB_Beam1.Emit = false;
                        DB_Beam0.Emit = false;
                        DB_Beam1.Emit = false;
                        DB_Beam2.Emit = false;
                        DB_Beam3.Emit = false;
                    }
                }

                // Both the body contact damage and the eye attack need the resting pose and no
                // active beam.
                if (CurrentPose == 0 && !BeamActive)
                {
                    Pose1CollisionBox = new Rectangle((int)Position.X - 325, (int)Position.Y + 35, 361, 114);
                    if (Global.IsTwoPlayers)
                    {
                        // Contact is lethal only for a player who is alive and not invincible.
                        // Each player in a two-player game is tested independently.
                        if (Global.Players[0].PaperAirPlane.CollisionBox.Intersects(Pose1CollisionBox) && Global.Players[0].PaperAirPlane.IsAlive && !Global.Players[0].PaperAirPlane.IsInvincible)
                            Global.Players[0].PaperAirPlane.LevelDeath(false);

                        if (Global.Players[1].PaperAirPlane.CollisionBox.Intersects(Pose1CollisionBox) && Global.Players[1].PaperAirPlane.IsAlive && !Global.Players[1].PaperAirPlane.IsInvincible)
                            Global.Players[1].PaperAirPlane.LevelDeath(false);
                    }
                    else
                        if (Global.Players[0].PaperAirPlane.CollisionBox.Intersects(Pose1CollisionBox) && Global.Players[0].PaperAirPlane.IsAlive && !Global.Players[0].PaperAirPlane.IsInvincible)
                            Global.Players[0].PaperAirPlane.LevelDeath(false);

                    EyeInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    // After 3 s in pose 0, the eye attack begins and blocks the beam cycle through
                    // EyeActive.
                    if (EyeInterval > 3)
                    {
                        EyeActive = true;

                        ShowEyeInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (ShowEyeInterval > 0.1f)
                        {
                            ShowEye = true;
                            if (ShowEyeInterval > 0.2f)
                            {
                                ShowEyeInterval = 0.0f;
                                ShowEye = false;
                            }
                            ShootRedBulletInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            if (ShootRedBulletInterval > 0.3f)
                            {
                                ShootRedBulletInterval = 0.0f;
                                Vector2 eyeSpawnLocation = new Vector2(Position.X + 30, Position.Y - 70);

                                if (Global.IsTwoPlayers)
                                {
                                    // Next(2) returns 0 or 1. The else branch aims at player 1
                                    // both when 1 is drawn and when 0 is drawn but player 0 is
                                    // dead.
                                    byte randomPlayer = (byte)Global.GlobalRandom.Next(2);
                                    if (randomPlayer == 0 && Global.Players[0].PaperAirPlane.IsAlive)
                                    {
                                        #region Shooting Pattern

                                        EyeVolleyCount++;
                                        // Aims at the player's position from the eye. After
                                        // normalizing, Y is shifted by -0.2 and then +0.4, leaving
                                        // the other two shots at +0.2 relative to the aimed one
                                        // without renormalizing. For example, (-1, 0) gives the
                                        // shots (-1, 0), (-1, -0.2) and (-1, 0.2).
                                        Vector2 newDirection = Global.Players[0].PaperAirPlane.Position - eyeSpawnLocation;
                                        newDirection.Normalize();

                                        RedEyeProjectile redEye0 = new RedEyeProjectile(eyeSpawnLocation, newDirection);
                                        redEye0.Initialize();
                                        this.projectiles.Add(redEye0);

                                        newDirection.Y -= 0.2f;
                                        RedEyeProjectile redEye1 = new RedEyeProjectile(eyeSpawnLocation, newDirection);
                                        redEye1.Initialize();
                                        this.projectiles.Add(redEye1);

                                        newDirection.Y += 0.4f;
                                        RedEyeProjectile redEye2 = new RedEyeProjectile(eyeSpawnLocation, newDirection);
                                        redEye2.Initialize();
                                        this.projectiles.Add(redEye2);

                                        #endregion
                                    }
                                    else
                                    {
                                        #region Shooting Pattern

                                        EyeVolleyCount++;
                                        Vector2 newDirection = Global.Players[1].PaperAirPlane.Position - eyeSpawnLocation;
                                        newDirection.Normalize();

                                        RedEyeProjectile redEye0 = new RedEyeProjectile(eyeSpawnLocation, newDirection);
                                        redEye0.Initialize();
                                        this.projectiles.Add(redEye0);

                                        newDirection.Y -= 0.2f;
                                        RedEyeProjectile redEye1 = new RedEyeProjectile(eyeSpawnLocation, newDirection);
                                        redEye1.Initialize();
                                        this.projectiles.Add(redEye1);

                                        newDirection.Y += 0.4f;
                                        RedEyeProjectile redEye2 = new RedEyeProjectile(eyeSpawnLocation, newDirection);
                                        redEye2.Initialize();
                                        this.projectiles.Add(redEye2);

                                        #endregion
                                    }
                                }
                                else
                                {
                                    #region Shooting Pattern

                                    EyeVolleyCount++;
                                    Vector2 newDirection = Global.Players[0].PaperAirPlane.Position - eyeSpawnLocation;
                                    newDirection.Normalize();

                                    RedEyeProjectile redEye0 = new RedEyeProjectile(eyeSpawnLocation, newDirection);
                                    redEye0.Initialize();
                                    this.projectiles.Add(redEye0);

                                    newDirection.Y -= 0.2f;
                                    RedEyeProjectile redEye1 = new RedEyeProjectile(eyeSpawnLocation, newDirection);
                                    redEye1.Initialize();
                                    this.projectiles.Add(redEye1);

                                    newDirection.Y += 0.4f;
                                    RedEyeProjectile redEye2 = new RedEyeProjectile(eyeSpawnLocation, newDirection);
                                    redEye2.Initialize();
                                    this.projectiles.Add(redEye2);

                                    #endregion
                                }
                            }

                            // After six volleys the eye is hidden and EyeActive is released.
                            // EyeInterval is zeroed, so the next attack needs another 3 s in pose
                            // 0.
                            if (EyeVolleyCount >= 6)
                            {
                                EyeVolleyCount = 0;
                                ShowEye = false;
                                EyeActive = false;
                                EyeInterval = 0;
                            }
                        }
                    }
                }

                // The beam box is fixed in the world and checked every frame while the beam is
                // active, with the same alive and invincible rules as the body hurt box.
                if (BeamActive)
                {
                    if (Global.IsTwoPlayers)
                    {
                        if (Global.Players[0].PaperAirPlane.CollisionBox.Intersects(BeamCollisionBox) && Global.Players[0].PaperAirPlane.IsAlive && !Global.Players[0].PaperAirPlane.IsInvincible)
                            Global.Players[0].PaperAirPlane.LevelDeath(false);

                        if (Global.Players[1].PaperAirPlane.CollisionBox.Intersects(BeamCollisionBox) && Global.Players[1].PaperAirPlane.IsAlive && !Global.Players[1].PaperAirPlane.IsInvincible)
                            Global.Players[1].PaperAirPlane.LevelDeath(false);
                    }
                    else
                        if (Global.Players[0].PaperAirPlane.CollisionBox.Intersects(BeamCollisionBox) && Global.Players[0].PaperAirPlane.IsAlive && !Global.Players[0].PaperAirPlane.IsInvincible)
                            Global.Players[0].PaperAirPlane.LevelDeath(false);
                }

                SewerDropInterval0 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (SewerDropInterval0 > 2)
                {
                    SewerDropInterval0 = 0;

                    // Next(125, 1100) returns 125 to 1099, so the offset is -515 to 459 from the
                    // camera's X position. The drop starts at y = -393. The local is not kept
                    // here, and the drop is set up only through its Initialize call.
                    float randomOffsetX = Global.GlobalRandom.Next(125, 1100) - 640;
                    SewerDropProjectile sewerDrop = new SewerDropProjectile(new Vector2(Camera.Position.X + randomOffsetX, -393));
                    sewerDrop.Initialize();
                }

                SewerDropInterval1 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (SewerDropInterval1 > 3)
                {
                    SewerDropInterval1 = 0;

                    float randomOffsetX = Global.GlobalRandom.Next(125, 1100) - 640;
                    SewerDropProjectile sewerDrop = new SewerDropProjectile(new Vector2(Camera.Position.X + randomOffsetX, -393));
                    sewerDrop.Initialize();
                }

                SewerDropInterval2 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (SewerDropInterval2 > 3.5f)
                {
                    SewerDropInterval2 = 0;

                    float randomOffsetX = Global.GlobalRandom.Next(125, 1100) - 640;
                    SewerDropProjectile sewerDrop = new SewerDropProjectile(new Vector2(Camera.Position.X + randomOffsetX, -393));
                    sewerDrop.Initialize();
                }

                SewerDropInterval3 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (SewerDropInterval3 > 4.5f)
                {
                    SewerDropInterval3 = 0;

                    float randomOffsetX = Global.GlobalRandom.Next(125, 1100) - 640;
                    SewerDropProjectile sewerDrop = new SewerDropProjectile(new Vector2(Camera.Position.X + randomOffsetX, -393));
                    sewerDrop.Initialize();
                }

                // Two extra drop timers run only in two-player games, raising the drop rate for
                // the second player.
                if (Global.IsTwoPlayers)
                {
                    SewerDropInterval4 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (SewerDropInterval4 > 5)
                    {
                        SewerDropInterval4 = 0;

                        float randomOffsetX = Global.GlobalRandom.Next(125, 1100) - 640;
                        SewerDropProjectile sewerDrop = new SewerDropProjectile(new Vector2(Camera.Position.X + randomOffsetX, -393));
                        sewerDrop.Initialize();
                    }

                    SewerDropInterval5 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (SewerDropInterval5 > 6)
                    {
                        SewerDropInterval5 = 0;

                        float randomOffsetX = Global.GlobalRandom.Next(125, 1100) - 640;
                        SewerDropProjectile sewerDrop = new SewerDropProjectile(new Vector2(Camera.Position.X + randomOffsetX, -393));
                        sewerDrop.Initialize();
                    }
                }

                #region Release Sewer Rats

                // One rat every 3.5 s with one player, two with two players. The rats are not
                // stored here and are set up only through Initialize.
                SpawnSewerRatInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (Global.IsTwoPlayers)
                {
                    if (SpawnSewerRatInterval > 3.5f)
                    {
                        SpawnSewerRatInterval = 0;

                        SewerRat sewerRat0 = new SewerRat(Color.Green);
                        sewerRat0.Initialize();
                        SewerRat sewerRat1 = new SewerRat(Color.Green);
                        sewerRat1.Initialize();
                    }
                }
                else
                {
                    if (SpawnSewerRatInterval > 3.5f)
                    {
                        SpawnSewerRatInterval = 0;

                        SewerRat sewerRat = new SewerRat(Color.Green);
                        sewerRat.Initialize();
                    }
                }
                
                #endregion
            }

            // Runs every frame, even while IsHarmful is false.
            base.Update(gameTime);
        }

        /// <summary>
        /// Also rebuilds CollisionBox for the current pose, so projectile hits use the box from the
        /// last drawn frame. The beam pose box, at 757x375, is much larger than the resting one at
        /// 355x255.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (CurrentPose == 0)
            {
                Origin = new Vector2(Pose1.Width / 2, Pose1.Height / 2);
                CollisionBox = new Rectangle((int)Position.X + 6, (int)Position.Y - 114, 355, 255);
                spriteBatch.Draw(Pose1, Position, null, Color, Rotation, Origin, 1.0f, spriteEffects, 0.29f);
                if (ShowEye)
                    spriteBatch.Draw(RedEye, new Vector2(Position.X + 2, Position.Y - 100), null, Color.White, Rotation, Vector2.Zero, 1f, spriteEffects, 0.30f);
            }
            else if (CurrentPose == 1)
            {
                // The Pose2 texture is drawn with Pose1's centre as its origin, so both poses are
                // anchored to the same point.
                Origin = new Vector2(Pose1.Width / 2, Pose1.Height / 2);
                CollisionBox = new Rectangle((int)Position.X - 310, (int)Position.Y - 110, 757, 375);
                spriteBatch.Draw(Pose2, Position, null, Color, Rotation, Origin, 1.0f, spriteEffects, 0.29f);
            }

            // Drawn at layer 0.30, above the body at 0.29, and centred on the current frame 200
            // units left and 60 down from the boss.
            if (ChargeUpActive)
            {
                Vector2 orig = new Vector2(FrameWidth / 2, FrameHeight / 2);
                spriteBatch.Draw(BeamCharge, new Vector2(Position.X - 200, Position.Y + 60), GetFrameFromSheet(), Color, Rotation, orig, 1f, spriteEffects, 0.30f);
            }
        }

        #endregion

        #region Touch Method

        /// <summary>
        /// Only projectiles that are neither enemy nor boss projectiles deal damage, and only while
        /// IsHarmful is set. The method returns true in every case.
        /// </summary>
        public override bool Touch(GameObject target)
        {
            if (target.TypeOfObject == ObjectType.Projectile && IsHarmful)
            {
                Projectile proj = target as Projectile;
                if (proj.TypeOfProjectile != Projectile.ProjectileType.EnemyProjectile && proj.TypeOfProjectile != Projectile.ProjectileType.BossProjectile)
                {
                    this.HitPoints -= proj.DamageAmount;
                    GotHit = true;
                    if (HitPoints <= 0)
                    {
                        // Only a projectile owned by a PaperAirplane earns the 2000-point kill
                        // bonus. Other owners still kill the boss but award nothing.
                        PaperAirplane paperAirPlane = proj.Owner as PaperAirplane;
                        if (paperAirPlane != null)
                            paperAirPlane.PlayerScore += 2000;

                        for (int i = 0; i < 7; i++)
                        {
                            // Seven explosions at random points inside the Pose1 rectangle centred
                            // on Position. Because Next excludes its upper bound, the right and
                            // bottom edges are never chosen.
                            float randomX = Global.GlobalRandom.Next((int)(Position.X - Pose1.Width / 2), (int)(Position.X + Pose1.Width / 2));
                            float randomY = Global.GlobalRandom.Next((int)(Position.Y - Pose1.Height / 2), (int)(Position.Y + Pose1.Height / 2));
                            ParticleEngine.Collection.Add(new AlligatorExplosion(new Vector2(randomX, randomY)));
                        }

                        proj.Die(target, true);
                        this.Die(this, false);

                        #region Kill Alligator

                        // Teardown on death. Release is given the smoke fields by reference, and
                        // each beam emitter is made inactive and non-constant before its field is
                        // nulled. After that the camera flags are switched from boss fight to
                        // level over.
                        ParticleEffect.Release(ref Smoke0);
                        ParticleEffect.Release(ref Smoke1);
                        ParticleEffect.Release(ref Smoke2);

                        W_Beam1.IsActive = false;
                        W_Beam1.IsConstant = false;
                        W_Beam1 = null;

                        W_Beam2.IsActive = false;
                        W_Beam2.IsConstant = false;
                        W_Beam2 = null;

                        LB_Beam0.IsActive = false;
                        LB_Beam0.IsConstant = false;
                        LB_Beam0 = null;

                        LB_Beam1.IsActive = false;
                        LB_Beam1.IsConstant = false;
                        LB_Beam1 = null;

                        DB_Beam0.IsActive = false;
                        DB_Beam0.IsConstant = false;
                        DB_Beam0 = null;

                        DB_Beam1.IsActive = false;
                        DB_Beam1.IsConstant = false;
                        DB_Beam1 = null;

                        DB_Beam2.IsActive = false;
                        DB_Beam2.IsConstant = false;
                        DB_Beam2 = null;

                        DB_Beam3.IsActive = false;
                        DB_Beam3.IsConstant = false;
                        DB_Beam3 = null;

                        Camera.StopEnemies = false;
                        Camera.BossFight = false;
                        Camera.IsLocked = false;
                        Camera.EventActive = false;
                        Camera.EventReady = false;
                        Camera.LevelOver = true;
                        Camera.Position.X += 1f;

                        #endregion
                    }
                    else
                    {
                        proj.Die(proj, false);
                    }
                }

                // Checked after every damaging hit while the boss lives. A hit that crosses
                // several thresholds at once creates several emitters at once.
                if (IsAlive)
                {
                    // Taking the maximum as a double makes the division fractional. For example,
                    // in single-player 700 HP, smoke appears below 525, 350 and 175 HP. With 900
                    // HP it appears below 675, 450 and 225.
                    double maxHealth = MaxHitPoints;
                    double healthFraction = HitPoints / maxHealth;

                    if (healthFraction < .75)
                    {
                        if (Smoke0 == null)
                        {
                            // Starts at Position, and Update moves it to its fixed offset on the
                            // next harmful frame. The null check creates each emitter only once.
                            Smoke0 = new AirplaneSmoke(Position);
                            ParticleEngine.Collection.Add(Smoke0);
                        }
                    }

                    if (healthFraction < .50)
                    {
                        if (Smoke1 == null)
                        {
                            Smoke1 = new AirplaneSmoke(Position);
                            ParticleEngine.Collection.Add(Smoke1);
                        }
                    }

                    if (healthFraction < .25)
                    {
                        if (Smoke2 == null)
                        {
                            Smoke2 = new AirplaneSmoke(Position);
                            ParticleEngine.Collection.Add(Smoke2);
                        }
                    }
                }
            }

            return true;
        }
        #endregion
        #region Load/Unload Content
        /// <summary>
        /// Loads the shared textures for every instance from the Bosses content folder. This has to
        /// run before any boss is drawn, because Draw and Touch read Pose1's size.
        /// </summary>
        public static void LoadContent(ContentManager content)
        {
            Pose1 = content.Load<Texture2D>(@"Bosses\AlligatorPose1");
            Pose2 = content.Load<Texture2D>(@"Bosses\AlligatorPose2");
            BeamCharge = content.Load<Texture2D>(@"Bosses\AlligatorCharge");
            RedEye = content.Load<Texture2D>(@"Bosses\RedEye");
        }

        /// <summary>
        /// Drops the static references so that the next LoadContent reloads them. Draw or Touch on
        /// a boss after this would find the textures null.
        /// </summary>
        public static void UnloadContent()
        {
            Pose1 = null;
            Pose2 = null;
            BeamCharge = null;
            RedEye = null;
        }

        #endregion
    }
}
