/*
 * Runs the ocean level as a game screen. LoadContent loads the shared and level textures, lays six
 * background slices end to end, resets the static Camera flags and starts the music. Each frame,
 * Update advances the camera and every game object and runs the scripted events, which fire only
 * while Camera.Position.X equals exactly 1280, 3200, 4500, 5500, 6000 or 6400; between events it
 * spawns timed power-ups, orcas, jumping fish and random enemy waves. The events coordinate
 * through Camera flags (IsLocked, EventActive, StopEnemyCounter, EventReady, StopEnemies,
 * BossFight, LevelOver) and through the EnemyCount field that Update refreshes from its per-frame
 * count. Draw renders backgrounds, three bobbing wave layers, objects, HUDs and particles in one
 * camera-transformed sprite batch. UnloadContent releases the content and clears the global
 * object, collision and particle collections so nothing survives into the next screen.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PaperSky {
    /// <summary>
    /// This screen implements the actual game logic.
    /// </summary>
    public class LevelFive : GameScreen {

        #region Fields

        // Level content.
        private ContentManager content;
        /// <summary>
        /// spriteBatch is the screen manager's shared batch; UnloadContent only drops this
        /// reference to it.
        /// </summary>
        private SpriteBatch spriteBatch;
        /// <summary>
        /// OnePixel and BigArrow come from this screen's content manager, so they stop being usable
        /// once UnloadContent has called content.Unload.
        /// </summary>
        private Texture2D OnePixel;
        private Texture2D BigArrow;

        // End of level
        private Vector2 BigArrowPosition = new Vector2(6700.0f, 0.0f);
        /// <summary>
        /// Seconds since Camera.LevelOver became true. Update stops adding boss explosions once it
        /// reaches 3 and loads TheEndScreen once it passes 6.
        /// </summary>
        private float ShowArrowInterval = 0.0f;
        
        // Boss
        private OctopusBoss Boss = new OctopusBoss();
        /// <summary>
        /// Seconds since the last end-of-level explosion. Update resets it each time it passes 0.1,
        /// so about ten explosions a second are added during the first 3 seconds of LevelOver.
        /// </summary>
        private float EndOfLevelExplosionInterval = 0.0f;

        // Game variables
        private float EmitEnemyInterval = 0.0f;
        /// <summary>
        /// Seconds between enemy waves. Once EmitEnemyInterval passes 3.3 a wave is attempted every
        /// frame, but the interval resets only when a wave actually spawns, so a rejected roll is
        /// retried on the next frame rather than a full period later.
        /// </summary>
        private float EmitEnemyRate = 3.3f;

        /// <summary>
        /// Power-up timer and its period in seconds: with 17, a balloon appears about every 17
        /// seconds of active play until LevelOver.
        /// </summary>
        private float SpawnPowerUpInterval = 0.0f;
        private float SpawnPowerUpRate = 17.0f;

        /// <summary>
        /// Number of non-boss, non-cannon enemies. Update copies its live per-frame count here
        /// while no event is active and freezes it once an event starts counting. The
        /// event-finishing branches and the 6000 boss-preparation block read it to decide when the
        /// field is clear.
        /// </summary>
        private int EnemyCount = 0;
        /// <summary>
        /// Waves spawn only while EnemyCount is below this. It starts at 0, so no wave can spawn on
        /// the first frame; Update then sets it to 20 plus 5 per buddy after the spawn check.
        /// </summary>
        private int MaxEnemyCount = 0;

        /// <summary>
        /// Last wave case that spawned. A roll equal to it is rejected, so the same formation never
        /// spawns twice in a row. 255 lies outside the 0 to 10 roll range, so the first roll can't
        /// be rejected as a repeat.
        /// </summary>
        public byte OldRandom = 255;
        public bool Debug = false;
        /// <summary>
        /// Seconds since every player ran out of lives, meaning lives below zero. Past 3 seconds
        /// the game-over screen is loaded.
        /// </summary>
        public float ShowGameOverInterval = 0.0f;
        /// <summary>
        /// Respawn delay timer: a player whose Respawn flag is set is re-initialized once it passes
        /// 3 seconds. In two-player mode both players' respawn checks add to and reset this one
        /// field.
        /// </summary>
        public float RespawnInteval = 0.0f;
        /// <summary>
        /// Orca timer: it spawns one orca after 30 seconds once no event, boss fight or enemy stop
        /// is in effect. JumpingFishInterval does the same every 2.5 seconds.
        /// </summary>
        public float OrcaInterval = 0.0f;
        public float JumpingFishInterval = 0.0f;

        /// <summary>
        /// Seconds since the current tentacle event became ready. The event spawns tentacles while
        /// this is under 40 and runs its finishing branch afterwards.
        /// </summary>
        public float TentacleEventDuration = 0.0f;
        /// <summary>
        /// Seconds since the sixth tentacle step fired. After 2 seconds every Spawned flag is
        /// cleared so the sequence can repeat.
        /// </summary>
        public float ResetDuration = 0.0f;
        /// <summary>
        /// Per-step timers. Each one adds frame time on every event frame, resets to 0 only when
        /// its own step fires, and keeps growing while its Spawned flag stays set. This shapes the
        /// timing of the second and later cycles (see the worked timeline in Update).
        /// </summary>
        public float TentacleOneInterval = 0.0f;
        public float TentacleTwoInterval = 0.0f;
        public float TentacleThreeInterval = 0.0f;
        public float TentacleFourInterval = 0.0f;
        public float TentacleFiveInterval = 0.0f;
        public float TentacleSixInterval = 0.0f;
        /// <summary>
        /// Set by the sixth spawn step. While it is true, ResetDuration counts toward clearing the
        /// Spawned flags.
        /// </summary>
        public bool ResetTentacles = false;
        /// <summary>
        /// Each flag blocks its step from firing again until the reset clears it, so within one
        /// cycle each step fires at most once.
        /// </summary>
        public bool TentacleOneSpawned = false;
        public bool TentacleTwoSpawned = false;
        public bool TentacleThreeSpawned = false;
        public bool TentacleFourSpawned = false;
        public bool TentacleFiveSpawned = false;
        public bool TentacleSixSpawned = false;

        // Music
        private Song LevelTrack;
        #endregion

        #region Initialization

        /// <summary>
        /// Sets screen transitions to 1.5 seconds on and 0.5 seconds off. The timer and rate
        /// assignments repeat the field initializers, so a new instance starts with the same values
        /// either way.
        /// </summary>
        public LevelFive() {
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            EmitEnemyInterval = 0.0f;
            EmitEnemyRate = 3.3f;

            SpawnPowerUpInterval = 0.0f;
            SpawnPowerUpRate = 17.0f;
        }

        /// <summary>
        /// Six background slices placed 1280 units apart. SynchronizeScreens switches their
        /// IsActive flags as the camera moves, and Draw calls Draw on each one.
        /// </summary>
        List<InLevelScreen> Screens;
        private Texture2D Screen0, Screen1, Screen2, Screen3, Screen4, Screen5;
        /// <summary>
        /// Wave textures. Each is drawn several times around the camera position rather than tiled
        /// along the whole level.
        /// </summary>
        private Texture2D LargeWave, MediumWave, SmallWave;

        // Wave animation
        private float LargeWaveYPosition = 360.0f;
        /// <summary>
        /// Rotation angle in radians, decreased by every Draw call. At the large wave's step of
        /// 0.002 it takes 130,000 draw calls to pass -260, at which point it resets to 0.
        /// </summary>
        private float LargeWaveRotation = 0.0f;
        /// <summary>
        /// Direction of the vertical bob. False moves the wave down (Y increasing) toward 380; true
        /// moves it back up toward 360.
        /// </summary>
        private bool LargeWaveRising = false;
        /// <summary>
        /// MediumWaveSinking set to true means Y increases, the same screen direction as the other
        /// layers' Rising flags set to false. The three layers drift apart because their steps
        /// (0.2, 0.3, 0.4 per draw) and ranges differ.
        /// </summary>
        private float MediumWaveYPosition = 390.0f;
        private float MediumWaveRotation = 0.0f;
        private bool MediumWaveSinking = true;
        /// <summary>
        /// Small layer: bobs between 420 and 440 at 0.4 per draw and rotates fastest, at 0.01 per
        /// draw.
        /// </summary>
        private float SmallWaveYPosition = 420.0f;
        private float SmallWaveRotation = 0.0f;
        private bool SmallWaveRising = false;

        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent() {
            // The manager is created only when none exists. UnloadContent sets it back to null, so
            // each load after an unload gets a fresh manager.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            // Misc content.
            spriteBatch = ScreenManager.SpriteBatch;
            // Both textures load through this screen's manager, so UnloadContent's content.Unload
            // releases them.
            OnePixel = content.Load<Texture2D>("blank");
            BigArrow = content.Load<Texture2D>("Misc\\BigArrow");

            // Particle system content.
            ParticleEngine.LoadContent(content);
            // Each game-object type loads its shared textures through this screen's manager. The
            // static UnloadContent calls in UnloadContent cover each of these fifteen types and
            // must be kept in step with this list.
            PaperAirplane.LoadContent(content);
            PaperBallProjectile.LoadContent(content);
            EnemyProjectile.LoadContent(content);
            PlayerHUD.LoadContent(content);
            PowerUp.LoadContent(content);
            OctopusBoss.LoadContent(content);
            OctopusArm.LoadContent(content);
            OctopusTentacle.LoadContent(content);
            BabyOctopusProjectile.LoadContent(content);
            JumpingFish.LoadContent(content);
            Orca.LoadContent(content);
            HangliderFish.LoadContent(content);
            FatAss.LoadContent(content);
            SeaGull.LoadContent(content);
            
            // Level content.
            Screens = new List<InLevelScreen>();
            // The six ocean backgrounds are 1280-wide slices. Placed at 0, 1280 and so on up to
            // 6400, they cover 0 to 7680, the width given to Camera.PlayArea below.
            Screen0 = content.Load<Texture2D>("Levels\\Ocean\\Screen0");
            Screen1 = content.Load<Texture2D>("Levels\\Ocean\\Screen1");
            Screen2 = content.Load<Texture2D>("Levels\\Ocean\\Screen2");
            Screen3 = content.Load<Texture2D>("Levels\\Ocean\\Screen3");
            Screen4 = content.Load<Texture2D>("Levels\\Ocean\\Screen4");
            Screen5 = content.Load<Texture2D>("Levels\\Ocean\\Screen5");
            // Each position passes through Camera.GetScreenPostion, so the stored positions are in
            // whatever space that method returns. SynchronizeScreens compares Camera.Position.X
            // against them.
            Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(0.0f, 0.0f)), Screen0));
            Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(1280.0f, 0.0f)), Screen1));
            Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(2560.0f, 0.0f)), Screen2));
            Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(3840.0f, 0.0f)), Screen3));
            Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(5120.0f, 0.0f)), Screen4));
            Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(6400.0f, 0.0f)), Screen5));

            // The three wave layers are animated and drawn in Draw.
            LargeWave = content.Load<Texture2D>("Levels\\Ocean\\WaterLarge");
            MediumWave = content.Load<Texture2D>("Levels\\Ocean\\WaterMedium");
            SmallWave = content.Load<Texture2D>("Levels\\Ocean\\WaterSmall");

            // The margins between the title-safe area and the viewport edges are stored on Camera.
            // The enemy sweeps in Update use RightSafeArea.
            Viewport viewport = this.ScreenManager.GraphicsDevice.Viewport;
            Rectangle titleSafeArea = viewport.TitleSafeArea;

            //Calculate the coordinates of the screen boundaries
            int left = viewport.X;
            // Viewport edges in pixels. For example, a viewport at X 0 with width 1280 gives left
            // 0 and right 1280.
            int right = viewport.X + viewport.Width;
            int top = viewport.Y;
            int bottom = viewport.Y + viewport.Height;

            // Each margin is the gap between a viewport edge and the matching safe-area edge. A
            // viewport right edge of 1280 with a safe area ending at 1216 gives RightSafeArea 64.
            Camera.LeftSafeArea = titleSafeArea.X - left;
            Camera.RightSafeArea = right - titleSafeArea.Right;
            Camera.TopSafeArea = titleSafeArea.Top - top;
            Camera.BottomSafeArea = bottom - titleSafeArea.Bottom;

            // Camera state is reached through the type and outlives this screen, so its position
            // and every event flag are reset here; otherwise flags left by an earlier screen would
            // carry into this level.
            Camera.Position = Vector2.Zero;

            Vector2 playAreaTopLeft = Camera.GetScreenPostion(new Vector2(0, 0));

            // PlayArea is 7680 wide (six 1280 slices) and Global.ScreenHeight tall, anchored at
            // the transformed origin.
            Camera.PlayArea = new Rectangle((int)playAreaTopLeft.X, (int)playAreaTopLeft.Y, 7680, Global.ScreenHeight);
            // OldPosition starts at (1, 1), different from the zero Position, so the first
            // SynchronizeScreens call does not skip its search.
            Camera.OldPosition = Vector2.One;
            Camera.IsLocked = false;
            Camera.StopEnemies = false;
            Camera.BossFight = false;
            Camera.EventActive = false;
            Camera.LevelOver = false;
            Camera.StopEnemyCounter = false;
            Camera.EventReady = false;

            // Only the airplanes of the players in the current mode are reset. In one-player mode,
            // index 1 is never touched.
            if (Global.IsTwoPlayers) {
                Global.Players[0].PaperAirPlane.ResetForNewLevel();
                Global.Players[1].PaperAirPlane.ResetForNewLevel();
            } else {
                Global.Players[0].PaperAirPlane.ResetForNewLevel();
            }

            // Blocks the loading thread for 2 seconds before the song loads. ResetElapsedTime at
            // the end of the method keeps this delay and the loading from counting as elapsed game
            // time on the next frame.
            Thread.Sleep(2000);
            LevelTrack = content.Load<Song>("Songs\\Song 4");
            // A song that is already playing, for example one started before this screen, keeps
            // playing instead of switching to this level's track.
            if (MediaPlayer.State != MediaState.Playing)
                MediaPlayer.Play(LevelTrack);
            // The volume comes from the global music setting, and repeating keeps the track
            // looping for the whole level.
            MediaPlayer.Volume = Global.MusicVolume;
            MediaPlayer.IsRepeating = true;
            ScreenManager.Game.ResetElapsedTime();
        }

        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent() {
            // Unloads every asset this manager loaded, including the textures and song referenced
            // by the fields nulled below. It then drops the manager so the next LoadContent builds
            // a new one.
            content.Unload();
            content = null;
            spriteBatch = null;
            // Mirrors the static LoadContent calls in a different order; each of the fifteen types
            // loaded there is unloaded here.
            PaperAirplane.UnloadContent();
            PaperBallProjectile.UnloadContent();
            ParticleEngine.UnloadContent();
            EnemyProjectile.UnloadContent();
            PlayerHUD.UnloadContent();
            PowerUp.UnloadContent();
            OctopusBoss.UnloadContent();
            OctopusArm.UnloadContent();
            OctopusTentacle.UnloadContent();
            BabyOctopusProjectile.UnloadContent();
            JumpingFish.UnloadContent();
            Orca.UnloadContent();
            HangliderFish.UnloadContent();
            FatAss.UnloadContent();
            SeaGull.UnloadContent();

            // Stopping the player here matters because LoadContent starts its track only when
            // nothing is playing.
            MediaPlayer.Stop();
            OnePixel = null;
            BigArrow = null;
            Screen0 = null;
            Screen1 = null;
            Screen2 = null;
            Screen3 = null;
            Screen4 = null;
            Screen5 = null;
            LargeWave = null;
            MediumWave = null;
            SmallWave = null;
            LevelTrack = null;

            // These collections are global. Clearing them keeps this level's objects, colliders
            // and particles from surviving into the next screen.
            CollisionManager.Collection.Clear();
            GameObject.GameObjects.Clear();
            ParticleEngine.Collection.Clear();
            
            // Screens is created in LoadContent, so this loop expects LoadContent to have run
            // first.
            for (int i = 0; i < Screens.Count; i++) {
                Screens[i].UnloadScreen();
            }

            // Forces a full garbage collection after all the references above are dropped.
            GC.Collect();
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Runs only while the screen is active. Per frame the order is: camera and background
        /// sync, collisions, particles, the position-triggered events, timed spawns, the
        /// game-object update with its enemy count, the event bookkeeping that depends on that
        /// count, then lives, respawns, HUD alpha, the end-of-level sequence and ocean crashes. The
        /// event blocks near the top read EnemyCount and EventReady as left by the previous frame's
        /// count.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen) {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            if (IsActive) {
                // -- UPDATE OBJECTS
                Camera.Update(gameTime);
                // Runs right after Camera.Update so the active background slices match this
                // frame's camera position.
                SynchronizeScreens();
                CollisionManager.Update();
                ParticleEngine.Update(gameTime);

                // Custom Level Events
                if (Camera.Position.X == 1280) {
                    // The events compare Camera.Position.X with exact float values, so each one
                    // acts only on frames where the camera stands exactly on that coordinate. Here
                    // LockCamera is called with 40.
                    Camera.LockCamera(40f);
                }

                // First tentacle event. It stays in effect only while the camera is exactly at
                // 3200; the 0.5 nudge at its end moves the camera off that value so the block
                // stops matching.
                if (Camera.Position.X == 3200) {
                    // Raising EventActive makes the counting block later in Update freeze
                    // EnemyCount, set StopEnemyCounter and cull enemies on the right. That block
                    // raises EventReady once a frame's count reaches 0.
                    Camera.IsLocked = true;
                    Camera.EventActive = true;

                    // Kills all non cannon enemies when camera position is 3200
                    if (!Camera.EventReady) {
                        // Until the event is ready, each frame kills non-cannon enemies whose
                        // collision box starts at or beyond Camera.Position.X + 640 -
                        // RightSafeArea. With RightSafeArea 64, that is 576 past the camera
                        // position.
                        for (int i = 0; i < GameObject.GameObjects.Count; i++) {
                            if (GameObject.GameObjects[i].TypeOfObject == ObjectType.Enemy) {
                                if (!GameObject.GameObjects[i].IsCannon && GameObject.GameObjects[i].CollisionBox.Location.X >= Camera.Position.X + (640 - Camera.RightSafeArea)) {
                                    GameObject.GameObjects[i].Die(GameObject.GameObjects[i], true);
                                }
                            }
                        }
                    }
                    //If there are no enemies we can start the event
                    if (Camera.EventReady == true) {
                        // Event clock. Frame time is added on every frame the camera sits here
                        // with EventReady set, including finishing frames after the 40 seconds are
                        // up.
                        TentacleEventDuration += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        // First cycle, traced from EventReady: tentacle one at about 1.5 s, two at
                        // 2.5 s, three at 3.5 s, four at 5.5 s, a pair at 6.5 s and a trio at 8.5
                        // s. The Spawned flags then clear about 2 s later, at 10.5 s.
                        if (TentacleEventDuration < 40f) {
                            // All six timers advance together and keep advancing while their step
                            // waits for the reset. At the first reset (about 10.5 s) they hold
                            // roughly 9, 8, 7, 5, 4 and 2 s. Steps one to three therefore fire on
                            // the next frame, step four about 0.5 s later, step five about 2.5 s
                            // later and step six about 6.5 s later.
                            TentacleOneInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            TentacleTwoInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            TentacleThreeInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            TentacleFourInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            TentacleFiveInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            TentacleSixInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;


                            //Spawn a tentacle based on the set interval
                            if (TentacleOneInterval > 1.5f && TentacleOneSpawned == false) {
                                // The flag and timer are set before the player checks, so the step
                                // counts as done even when no tentacle spawns because the chosen
                                // player is dead.
                                TentacleOneSpawned = true;
                                TentacleOneInterval = 0f;
                                // With two players, a roll of 0 targets player one if alive. A
                                // roll of 1, or a 0 with player one dead, falls through to player
                                // two if alive. With both dead, nothing spawns.
                                if (Global.IsTwoPlayers) {
                                    // Next(2) returns 0 or 1, which fits the byte cast.
                                    byte random = (byte)Global.GlobalRandom.Next(2);
                                    if (random == 0 && Global.Players[0].PaperAirPlane.IsAlive) {
                                        OctopusTentacle tentacle = new OctopusTentacle();
                                        tentacle.Initialize();
                                        // Only X is set after Initialize, placing the tentacle at
                                        // the chosen player's current X.
                                        tentacle.Position.X = Global.Players[0].PaperAirPlane.Position.X;
                                    } else if (Global.Players[1].PaperAirPlane.IsAlive) {
                                        OctopusTentacle tentacle = new OctopusTentacle();
                                        tentacle.Initialize();
                                        tentacle.Position.X = Global.Players[1].PaperAirPlane.Position.X;
                                    }
                                } else {

                                    // With one player, the tentacle spawns at the player's X only
                                    // while the airplane is alive.
                                    if (Global.Players[0].PaperAirPlane.IsAlive) {
                                        OctopusTentacle tentacle = new OctopusTentacle();
                                        tentacle.Initialize();
                                        tentacle.Position.X = Global.Players[0].PaperAirPlane.Position.X;
                                    }

                                }
                            }

                            // Steps two to four repeat step one's targeting, with thresholds of
                            // 2.5, 3.5 and 5.5 seconds.
                            if (TentacleTwoInterval > 2.5f && TentacleTwoSpawned == false) {
                                TentacleTwoSpawned = true;
                                TentacleTwoInterval = 0f;
                                if (Global.IsTwoPlayers) {
                                    byte random = (byte)Global.GlobalRandom.Next(2);
                                    if (random == 0 && Global.Players[0].PaperAirPlane.IsAlive) {
                                        OctopusTentacle tentacle = new OctopusTentacle();
                                        tentacle.Initialize();
                                        tentacle.Position.X = Global.Players[0].PaperAirPlane.Position.X;
                                    } else if (Global.Players[1].PaperAirPlane.IsAlive) {
                                        OctopusTentacle tentacle = new OctopusTentacle();
                                        tentacle.Initialize();
                                        tentacle.Position.X = Global.Players[1].PaperAirPlane.Position.X;
                                    }
                                } else {

                                    if (Global.Players[0].PaperAirPlane.IsAlive) {
                                        OctopusTentacle tentacle = new OctopusTentacle();
                                        tentacle.Initialize();
                                        tentacle.Position.X = Global.Players[0].PaperAirPlane.Position.X;
                                    }

                                }
                            }

                            if (TentacleThreeInterval > 3.5f && TentacleThreeSpawned == false) {
                                TentacleThreeSpawned = true;
                                TentacleThreeInterval = 0f;
                                if (Global.IsTwoPlayers) {
                                    byte random = (byte)Global.GlobalRandom.Next(2);
                                    if (random == 0 && Global.Players[0].PaperAirPlane.IsAlive) {
                                        OctopusTentacle tentacle = new OctopusTentacle();
                                        tentacle.Initialize();
                                        tentacle.Position.X = Global.Players[0].PaperAirPlane.Position.X;
                                    } else if (Global.Players[1].PaperAirPlane.IsAlive) {
                                        OctopusTentacle tentacle = new OctopusTentacle();
                                        tentacle.Initialize();
                                        tentacle.Position.X = Global.Players[1].PaperAirPlane.Position.X;
                                    }
                                } else {

                                    if (Global.Players[0].PaperAirPlane.IsAlive) {
                                        OctopusTentacle tentacle = new OctopusTentacle();
                                        tentacle.Initialize();
                                        tentacle.Position.X = Global.Players[0].PaperAirPlane.Position.X;
                                    }

                                }
                            }

                            if (TentacleFourInterval > 5.5f && TentacleFourSpawned == false) {
                                TentacleFourSpawned = true;
                                TentacleFourInterval = 0f;
                                if (Global.IsTwoPlayers) {
                                    byte random = (byte)Global.GlobalRandom.Next(2);
                                    if (random == 0 && Global.Players[0].PaperAirPlane.IsAlive) {
                                        OctopusTentacle tentacle = new OctopusTentacle();
                                        tentacle.Initialize();
                                        tentacle.Position.X = Global.Players[0].PaperAirPlane.Position.X;
                                    } else if (Global.Players[1].PaperAirPlane.IsAlive) {
                                        OctopusTentacle tentacle = new OctopusTentacle();
                                        tentacle.Initialize();
                                        tentacle.Position.X = Global.Players[1].PaperAirPlane.Position.X;
                                    }
                                } else {

                                    if (Global.Players[0].PaperAirPlane.IsAlive) {
                                        OctopusTentacle tentacle = new OctopusTentacle();
                                        tentacle.Initialize();
                                        tentacle.Position.X = Global.Players[0].PaperAirPlane.Position.X;
                                    }
                                }
                            }

                            // Step five ignores the players and places two tentacles 200 units to
                            // either side of the camera position.
                            if (TentacleFiveInterval > 6.5f && TentacleFiveSpawned == false) {
                                TentacleFiveSpawned = true;
                                TentacleFiveInterval = 0f;
                                OctopusTentacle tentacle = new OctopusTentacle();
                                tentacle.Initialize();
                                tentacle.Position.X = Camera.Position.X - 200f;
                                OctopusTentacle tentacle2 = new OctopusTentacle();
                                tentacle2.Initialize();
                                tentacle2.Position.X = Camera.Position.X + 200f;
                            }

                            // Final spawn of tentacles
                            if (TentacleSixInterval > 8.5f && TentacleSixSpawned == false) {
                                // Step six places three tentacles, one at the camera position and
                                // one 400 units to each side, then starts the 2-second reset
                                // countdown.
                                TentacleSixSpawned = true;
                                TentacleSixInterval = 0f;
                                OctopusTentacle tentacle = new OctopusTentacle();
                                tentacle.Initialize();
                                tentacle.Position.X = Camera.Position.X;
                                OctopusTentacle tentacle2 = new OctopusTentacle();
                                tentacle2.Initialize();
                                tentacle2.Position.X = Camera.Position.X - 400f;
                                OctopusTentacle tentacle3 = new OctopusTentacle();
                                tentacle3.Initialize();
                                tentacle3.Position.X = Camera.Position.X + 400f;
                                ResetTentacles = true;

                            }

                            // Allows us to reset the spawns of tentacles after 2 seconds
                            if (ResetTentacles == true) {
                                // Starts adding on the same frame that step six sets
                                // ResetTentacles.
                                ResetDuration += (float)gameTime.ElapsedGameTime.TotalSeconds;
                                // After just over 2 seconds every Spawned flag clears while the
                                // timers keep their values. This is why the early steps fire again
                                // almost at once in the next cycle.
                                if (ResetDuration > 2f) {
                                    TentacleOneSpawned = false;
                                    TentacleTwoSpawned = false;
                                    TentacleThreeSpawned = false;
                                    TentacleFourSpawned = false;
                                    TentacleFiveSpawned = false;
                                    TentacleSixSpawned = false;
                                    ResetDuration = 0;
                                    ResetTentacles = false;
                                }
                            }
                        } else {
                            // The event is finished, restore values/datatypes to normal
                            Camera.EventActive = false;
                            // Finishing branch, reached once 40 seconds have passed. EventActive
                            // was raised again at the top of this block on this frame, and
                            // lowering it here lets the counting block later this frame store the
                            // live count in EnemyCount. Zeroing EmitEnemyInterval makes normal
                            // waves resume a full period after the event.
                            Camera.StopEnemyCounter = false;
                            EmitEnemyInterval = 0.0f;
                            // Kills all enemies
                            for (int i = 0; i < GameObject.GameObjects.Count; i++) {
                                // Kills every object typed Enemy on each finishing frame, without
                                // the cannon and position checks of the pre-event sweep.
                                if (GameObject.GameObjects[i].TypeOfObject == ObjectType.Enemy) {
                                    GameObject.GameObjects[i].Die(GameObject.GameObjects[i], false);
                                }
                            }
                            // Once this finishes we reset any booleans to allow this to work again.
                            if (EnemyCount == 0) {
                                // EnemyCount holds the value Update last stored. On the first
                                // finishing frame that is the count frozen when the event began;
                                // after that it is the previous frame's live count. Until it reads
                                // 0, this branch repeats each frame.
                                TentacleOneSpawned = false;
                                TentacleTwoSpawned = false;
                                TentacleThreeSpawned = false;
                                TentacleFourSpawned = false;
                                TentacleFiveSpawned = false;
                                TentacleSixSpawned = false;
                                TentacleOneInterval = 0f;
                                TentacleTwoInterval = 0f;
                                TentacleThreeInterval = 0f;
                                TentacleFourInterval = 0f;
                                TentacleFiveInterval = 0f;
                                TentacleSixInterval = 0f;
                                ResetDuration = 0;
                                ResetTentacles = false;
                                TentacleEventDuration = 0f;
                                // Zeroing every timer, flag and the event clock lets the 5500
                                // event run its own cycle from the start.
                                Camera.IsLocked = false;
                                Camera.EventReady = false;
                                // Moves the camera to 3200.5 so the == 3200 test fails from the
                                // next frame on and the event does not restart.
                                Camera.Position.X += 0.5f;

                            }
                        }
                    }
                }

                // Second LockCamera point, the same call as at 1280.
                if (Camera.Position.X == 4500) {
                    Camera.LockCamera(40f);
                }

                // Custom Level Events
                if (Camera.Position.X == 5500) {
                    // Second tentacle event, with the same sequence and 40-second length as the
                    // one at 3200. Its finishing branch only unlocks the camera and clears
                    // EventReady.
                    Camera.IsLocked = true;
                    Camera.EventActive = true;

                    // Kills all non cannon enemies when camera position is 5500
                    if (!Camera.EventReady) {
                        // Same pre-event sweep as at 3200: non-cannon enemies at or beyond
                        // Camera.Position.X + 640 - RightSafeArea are killed until EventReady.
                        for (int i = 0; i < GameObject.GameObjects.Count; i++) {
                            if (GameObject.GameObjects[i].TypeOfObject == ObjectType.Enemy) {
                                if (!GameObject.GameObjects[i].IsCannon && GameObject.GameObjects[i].CollisionBox.Location.X >= Camera.Position.X + (640 - Camera.RightSafeArea)) {
                                    GameObject.GameObjects[i].Die(GameObject.GameObjects[i], true);
                                }
                            }
                        }
                    }
                    //If there are no enemies we can start the event
                    if (Camera.EventReady == true) {
                        // Starts from the values the 3200 finishing branch set to zero.
                        TentacleEventDuration += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (TentacleEventDuration < 40f) {
                            TentacleOneInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            TentacleTwoInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            TentacleThreeInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            TentacleFourInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            TentacleFiveInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            TentacleSixInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;


                            //Spawn a tentacle based on the set interval
                            if (TentacleOneInterval > 1.5f && TentacleOneSpawned == false) {
                                // Steps one to six use the same thresholds, targeting and 2-second
                                // reset as in the first event, so the worked timeline above
                                // applies here too.
                                TentacleOneSpawned = true;
                                TentacleOneInterval = 0f;
                                if (Global.IsTwoPlayers) {
                                    byte random = (byte)Global.GlobalRandom.Next(2);
                                    if (random == 0 && Global.Players[0].PaperAirPlane.IsAlive) {
                                        OctopusTentacle tentacle = new OctopusTentacle();
                                        tentacle.Initialize();
                                        tentacle.Position.X = Global.Players[0].PaperAirPlane.Position.X;
                                    } else if (Global.Players[1].PaperAirPlane.IsAlive) {
                                        OctopusTentacle tentacle = new OctopusTentacle();
                                        tentacle.Initialize();
                                        tentacle.Position.X = Global.Players[1].PaperAirPlane.Position.X;
                                    }
                                } else {

                                    if (Global.Players[0].PaperAirPlane.IsAlive) {
                                        OctopusTentacle tentacle = new OctopusTentacle();
                                        tentacle.Initialize();
                                        tentacle.Position.X = Global.Players[0].PaperAirPlane.Position.X;
                                    }

                                }
                            }

                            if (TentacleTwoInterval > 2.5f && TentacleTwoSpawned == false) {
                                TentacleTwoSpawned = true;
                                TentacleTwoInterval = 0f;
                                if (Global.IsTwoPlayers) {
                                    byte random = (byte)Global.GlobalRandom.Next(2);
                                    if (random == 0 && Global.Players[0].PaperAirPlane.IsAlive) {
                                        OctopusTentacle tentacle = new OctopusTentacle();
                                        tentacle.Initialize();
                                        tentacle.Position.X = Global.Players[0].PaperAirPlane.Position.X;
                                    } else if (Global.Players[1].PaperAirPlane.IsAlive) {
                                        OctopusTentacle tentacle = new OctopusTentacle();
                                        tentacle.Initialize();
                                        tentacle.Position.X = Global.Players[1].PaperAirPlane.Position.X;
                                    }
                                } else {

                                    if (Global.Players[0].PaperAirPlane.IsAlive) {
                                        OctopusTentacle tentacle = new OctopusTentacle();
                                        tentacle.Initialize();
                                        tentacle.Position.X = Global.Players[0].PaperAirPlane.Position.X;
                                    }

                                }
                            }

                            if (TentacleThreeInterval > 3.5f && TentacleThreeSpawned == false) {
                                TentacleThreeSpawned = true;
                                TentacleThreeInterval = 0f;
                                if (Global.IsTwoPlayers) {
                                    byte random = (byte)Global.GlobalRandom.Next(2);
                                    if (random == 0 && Global.Players[0].PaperAirPlane.IsAlive) {
                                        OctopusTentacle tentacle = new OctopusTentacle();
                                        tentacle.Initialize();
                                        tentacle.Position.X = Global.Players[0].PaperAirPlane.Position.X;
                                    } else if (Global.Players[1].PaperAirPlane.IsAlive) {
                                        OctopusTentacle tentacle = new OctopusTentacle();
                                        tentacle.Initialize();
                                        tentacle.Position.X = Global.Players[1].PaperAirPlane.Position.X;
                                    }
                                } else {

                                    if (Global.Players[0].PaperAirPlane.IsAlive) {
                                        OctopusTentacle tentacle = new OctopusTentacle();
                                        tentacle.Initialize();
                                        tentacle.Position.X = Global.Players[0].PaperAirPlane.Position.X;
                                    }

                                }
                            }

                            if (TentacleFourInterval > 5.5f && TentacleFourSpawned == false) {
                                TentacleFourSpawned = true;
                                TentacleFourInterval = 0f;
                                if (Global.IsTwoPlayers) {
                                    byte random = (byte)Global.GlobalRandom.Next(2);
                                    if (random == 0 && Global.Players[0].PaperAirPlane.IsAlive) {
                                        OctopusTentacle tentacle = new OctopusTentacle();
                                        tentacle.Initialize();
                                        tentacle.Position.X = Global.Players[0].PaperAirPlane.Position.X;
                                    } else if (Global.Players[1].PaperAirPlane.IsAlive) {
                                        OctopusTentacle tentacle = new OctopusTentacle();
                                        tentacle.Initialize();
                                        tentacle.Position.X = Global.Players[1].PaperAirPlane.Position.X;
                                    }
                                } else {

                                    if (Global.Players[0].PaperAirPlane.IsAlive) {
                                        OctopusTentacle tentacle = new OctopusTentacle();
                                        tentacle.Initialize();
                                        tentacle.Position.X = Global.Players[0].PaperAirPlane.Position.X;
                                    }

                                }
                            }

                            if (TentacleFiveInterval > 6.5f && TentacleFiveSpawned == false) {
                                TentacleFiveSpawned = true;
                                TentacleFiveInterval = 0f;
                                OctopusTentacle tentacle = new OctopusTentacle();
                                tentacle.Initialize();
                                tentacle.Position.X = Camera.Position.X - 200f;
                                OctopusTentacle tentacle2 = new OctopusTentacle();
                                tentacle2.Initialize();
                                tentacle2.Position.X = Camera.Position.X + 200f;

                            }
                            // Final spawn of tentacles
                            if (TentacleSixInterval > 8.5f && TentacleSixSpawned == false) {
                                TentacleSixSpawned = true;
                                TentacleSixInterval = 0f;
                                OctopusTentacle tentacle = new OctopusTentacle();
                                tentacle.Initialize();
                                tentacle.Position.X = Camera.Position.X;
                                OctopusTentacle tentacle2 = new OctopusTentacle();
                                tentacle2.Initialize();
                                tentacle2.Position.X = Camera.Position.X - 400f;
                                OctopusTentacle tentacle3 = new OctopusTentacle();
                                tentacle3.Initialize();
                                tentacle3.Position.X = Camera.Position.X + 400f;
                                ResetTentacles = true;

                            }
                            // Allows us to reset the spawns of tentacles after 2 seconds
                            if (ResetTentacles == true) {
                                ResetDuration += (float)gameTime.ElapsedGameTime.TotalSeconds;
                                // Same 2-second clearing of the Spawned flags as in the first
                                // event.
                                if (ResetDuration > 2f) {
                                    TentacleOneSpawned = false;
                                    TentacleTwoSpawned = false;
                                    TentacleThreeSpawned = false;
                                    TentacleFourSpawned = false;
                                    TentacleFiveSpawned = false;
                                    TentacleSixSpawned = false;
                                    ResetDuration = 0;
                                    ResetTentacles = false;
                                }
                            }
                        } else {
                            // The event is finished, restore values/datatypes to normal
                            Camera.EventActive = false;
                            // Same camera-flag reset as the first event. The tentacle timers,
                            // flags and TentacleEventDuration are not reset here.
                            Camera.StopEnemyCounter = false;
                            EmitEnemyInterval = 0.0f;
                            // Kills all enemies
                            for (int i = 0; i < GameObject.GameObjects.Count; i++) {
                                if (GameObject.GameObjects[i].TypeOfObject == ObjectType.Enemy) {
                                    GameObject.GameObjects[i].Die(GameObject.GameObjects[i], false);
                                }
                            }
                            // Once this finishes we unlock the camera again.
                            if (EnemyCount == 0) {
                                Camera.IsLocked = false;
                                Camera.EventReady = false;
                                // Moves the camera to 5500.5 so the == 5500 test stops matching.
                                Camera.Position.X += 0.5f;
                            }
                        }
                    }
                }

                // Boss time mofo!
                if (Camera.Position.X == 6000) {
                    // Since the boss is an enemy the game will allow for spawns as soon as 
                    //  this condition is met. We use a boolean to initalize the boss after 
                    //  all other enemies have died. OctopusBoss is not a traditional enemy
                    //  it does not move with the camera and therefore will be called for 
                    //  each update at its static location.
                    if (!Boss.IsAlive) {
                        // On any frame at 6000 where Boss.IsAlive is false, Initialize runs again
                        // and the boss is placed at world position (6900, 25).
                        Boss.Initialize();
                        Boss.Position = new Vector2(6900, 25); //set the position of the boss on the main timeline, do not use relative locations like you would with camera events
                    }

                    // If there are enemies left, clear them before the boss battle!
                    if (EnemyCount > 0) {
                        // While counted enemies remain, enemy spawning is stopped and the camera
                        // held while enemies on the right are killed. StopEnemies is not cleared
                        // again in this class outside LoadContent, so waves, orcas and fish stay
                        // off for the rest of the level.
                        Camera.StopEnemies = true;
                        Camera.IsLocked = true;
                        for (int i = 0; i < GameObject.GameObjects.Count; i++) {
                            if (GameObject.GameObjects[i].TypeOfObject == ObjectType.Enemy) {
                                // This sweep checks IsBoss instead of IsCannon, so cannons on the
                                // right are killed here too.
                                if (!GameObject.GameObjects[i].IsBoss && GameObject.GameObjects[i].CollisionBox.Location.X >= Camera.Position.X + (640 - Camera.RightSafeArea)) {
                                    GameObject.GameObjects[i].Die(GameObject.GameObjects[i], true);
                                }
                            }
                        }
                    } else {
                        // not really needed but we can unlock the camera now
                        Camera.IsLocked = false;
                    }
                }

                // Boss fight start. The first frame here with the camera unlocked locks it, sets
                // BossFight and EventActive, and makes the boss harmful. EventActive then makes
                // the counting block freeze the count and set StopEnemyCounter.
                if (Camera.Position.X == 6400) {
                    if (!Camera.IsLocked) {
                        Camera.IsLocked = true;
                        Camera.BossFight = true;
                        Camera.EventActive = true;
                        Boss.IsHarmful = true;
                    }

                    // Once EventReady is raised (no counted enemies left), it is consumed on one
                    // frame and input is re-enabled, unless the level is already over.
                    if (Camera.IsLocked && Camera.EventReady && !Camera.LevelOver) {
                        Camera.EventReady = false;
                        Camera.StopInput = false;
                    }
                }

                // The power-up timer runs on every active frame, including events and the boss
                // fight; only LevelOver blocks the spawn.
                SpawnPowerUpInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                // The interval resets only when a balloon spawns, so after LevelOver it keeps
                // growing without spawning anything.
                if (SpawnPowerUpInterval > SpawnPowerUpRate && !Camera.LevelOver) {
                    SpawnPowerUpInterval = 0.0f;
                    // Next(50) returns 0 to 49. Below 25 (half the outcomes) the balloon starts
                    // high at Y -200; otherwise it starts at camera Y + 75. Both positions are 800
                    // units right of the camera position.
                    byte random = (byte)Global.GlobalRandom.Next(50);
                    if (random < 25) {
                        PowerUpBalloon powerupBalloon = new PowerUpBalloon(new Vector2(Camera.Position.X + 800, -200));
                        powerupBalloon.Initialize();
                    } else {
                        PowerUpBalloon powerupBalloon = new PowerUpBalloon(new Vector2(Camera.Position.X + 800, Camera.Position.Y + 75));
                        powerupBalloon.Initialize();
                    }
                }
                
                OrcaInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                // Orcas need 30 seconds and every event and stop flag clear. The timer resets only
                // on a spawn, so after a blocked stretch an orca appears on the first clear frame.
                if (OrcaInterval > 30f && !Camera.BossFight && !Camera.EventActive && !Camera.EventReady && !Camera.StopEnemyCounter && !Camera.StopEnemies) {
                    OrcaInterval = 0f;
                    Orca orca = new Orca();
                    orca.Initialize();
                    // Position is assigned after Initialize: X is the camera position + 750, Y is
                    // the fixed world value 500.
                    orca.Position = new Vector2(Camera.Position.X + 750, 500);
                }
                
                // Same gating as the orcas, with a 2.5-second period.
                JumpingFishInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (JumpingFishInterval > 2.5f && !Camera.BossFight && !Camera.EventActive && !Camera.EventReady && !Camera.StopEnemyCounter && !Camera.StopEnemies) {
                    JumpingFishInterval = 0f;
                    // Next(3): 0 spawns one fish on each side, 1 spawns one on the right at camera
                    // X + 600, and 2 spawns one on the left at camera X - 550. Left-side fish are
                    // flipped horizontally.
                    byte random = (byte)Global.GlobalRandom.Next(3);
                    if (random == 0) {
                        // Position is assigned before Initialize here, the reverse of the other
                        // spawns in this method.
                        JumpingFish fish = new JumpingFish();
                        fish.Position = new Vector2(Camera.Position.X + 600, Camera.Position.Y + 330);
                        fish.Initialize();
                        JumpingFish fish2 = new JumpingFish();
                        fish2.Position = new Vector2(Camera.Position.X - 550, Camera.Position.Y + 330);
                        fish2.Initialize();
                        fish2.spriteEffects = SpriteEffects.FlipHorizontally;
                    } else if (random == 1) {
                        JumpingFish fish = new JumpingFish();
                        fish.Position = new Vector2(Camera.Position.X + 600, Camera.Position.Y + 330);
                        fish.Initialize();
                    } else {
                        JumpingFish fish = new JumpingFish();
                        fish.Position = new Vector2(Camera.Position.X - 550, Camera.Position.Y + 330);
                        fish.Initialize();
                        fish.spriteEffects = SpriteEffects.FlipHorizontally;
                    }
                }

                EmitEnemyInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                // A wave needs all of the following: the period elapsed, EnemyCount below
                // MaxEnemyCount, no boss fight, no active or ready event, and an unfrozen counter.
                // StopEnemies is checked only after the roll, on the next line.
                if (EmitEnemyInterval > EmitEnemyRate && EnemyCount < MaxEnemyCount && !Camera.BossFight && !Camera.EventActive && !Camera.EventReady && !Camera.StopEnemyCounter) {
                    // Picks one of the eleven formation cases, 0 to 10.
                    byte random = (byte)Global.GlobalRandom.Next(11);
                    // A repeat of the previous case, or StopEnemies being set, skips spawning
                    // without resetting the timer or OldRandom, so another roll follows on the
                    // next frame.
                    if (random != OldRandom && !Camera.StopEnemies) {

                        EmitEnemyInterval = 0.0f;
                        // In every case the X values are offsets from the camera position and the
                        // Y values are fixed world coordinates. Initialize is called before
                        // position, speed and direction are set.
                        switch (random) {
                            case 0:
                                #region SpawnCase0

                                // Case 0: one gull, one FatAss at Y 50, and two hang-glider fish
                                // at Y -250 and 175, four enemies in all.
                                SeaGull seagull1 = new SeaGull();
                                seagull1.Initialize();
                                seagull1.Position = new Vector2(Camera.Position.X + 750, -125);

                                FatAss fatass = new FatAss();
                                fatass.Initialize();
                                fatass.Position = new Vector2(Camera.Position.X + 750, 50);

                                HangliderFish fish1 = new HangliderFish();
                                fish1.Initialize();
                                // Hang-glider fish in every case here get Speed 3.0 after
                                // Initialize.
                                fish1.Speed = 3.0f;
                                fish1.Position = new Vector2(Camera.Position.X + 700, -250);

                                HangliderFish fish2 = new HangliderFish();
                                fish2.Initialize();
                                fish2.Speed = 3.0f;
                                fish2.Position = new Vector2(Camera.Position.X + 700, 175);
                                break;

                            #endregion

                            case 1:
                                #region SpawnCase1

                                // Case 1: four hang-glider fish in a column at camera X + 700.
                                HangliderFish fish3 = new HangliderFish();
                                fish3.Initialize();
                                fish3.Speed = 3.0f;
                                fish3.Position = new Vector2(Camera.Position.X + 700, -250);

                                HangliderFish fish4 = new HangliderFish();
                                fish4.Initialize();
                                fish4.Speed = 3.0f;
                                fish4.Position = new Vector2(Camera.Position.X + 700, -25);

                                HangliderFish fish5 = new HangliderFish();
                                fish5.Initialize();
                                fish5.Speed = 3.0f;
                                fish5.Position = new Vector2(Camera.Position.X + 700, -100);

                                HangliderFish fish6 = new HangliderFish();
                                fish6.Initialize();
                                fish6.Speed = 3.0f;
                                fish6.Position = new Vector2(Camera.Position.X + 700, 125);
                                break;

                            #endregion

                            case 2:
                                #region SpawnCase2

                                // Case 2: three gulls at Y -200, -25 and 125. Case 10 spawns the
                                // same formation.
                                SeaGull seaGull2 = new SeaGull();
                                seaGull2.Initialize();
                                seaGull2.Position = new Vector2(Camera.Position.X + 750, -200);

                                SeaGull seaGull3 = new SeaGull();
                                seaGull3.Initialize();
                                seaGull3.Position = new Vector2(Camera.Position.X + 750, -25);

                                SeaGull seaGull4 = new SeaGull();
                                seaGull4.Initialize();
                                seaGull4.Position = new Vector2(Camera.Position.X + 750, 125);

                                break;

                            #endregion

                            case 3:
                                #region SpawnCase3

                                // Case 3: two FatAss entering vertically from Y -420 (direction
                                // down) and Y 420 (direction up), plus two fish angled toward the
                                // middle with directions (-1, 0.2) and (-1, -0.2).
                                FatAss fatass2 = new FatAss();
                                fatass2.Initialize();
                                fatass2.Position = new Vector2(Camera.Position.X + 500, -420);
                                fatass2.Direction = new Vector2(0, 1);

                                HangliderFish fish7 = new HangliderFish();
                                fish7.Initialize();
                                fish7.Speed = 3.0f;
                                fish7.Position = new Vector2(Camera.Position.X + 700, -250);
                                fish7.Direction = new Vector2(-1.0f, 0.2f);

                                HangliderFish fish8 = new HangliderFish();
                                fish8.Initialize();
                                fish8.Speed = 3.0f;
                                fish8.Position = new Vector2(Camera.Position.X + 700, 125);
                                fish8.Direction = new Vector2(-1.0f, -0.2f);


                                FatAss fatass3 = new FatAss();
                                fatass3.Initialize();
                                fatass3.Position = new Vector2(Camera.Position.X + 600, 420);
                                fatass3.Direction = new Vector2(0, -1);
                                break;

                            #endregion

                            case 4:
                                #region SpawnCase4

                                // Case 4: four FatAss alternating from above (moving down) and
                                // below (moving up), at X offsets 500, 600, 400 and 300.
                                FatAss fatass4 = new FatAss();
                                fatass4.Initialize();
                                fatass4.Position = new Vector2(Camera.Position.X + 500, -420);
                                fatass4.Direction = new Vector2(0, 1);

                                FatAss fatass5 = new FatAss();
                                fatass5.Initialize();
                                fatass5.Position = new Vector2(Camera.Position.X + 600, 420);
                                fatass5.Direction = new Vector2(0, -1);

                                FatAss fatass6 = new FatAss();
                                fatass6.Initialize();
                                fatass6.Position = new Vector2(Camera.Position.X + 400, -420);
                                fatass6.Direction = new Vector2(0, 1);

                                FatAss fatass7 = new FatAss();
                                fatass7.Initialize();
                                fatass7.Position = new Vector2(Camera.Position.X + 300, 420);
                                fatass7.Direction = new Vector2(0, -1);
                                break;

                            #endregion

                            case 5:
                                #region SpawnCase5

                                // Case 5: five gulls at X offsets 850, 800, 750, 800 and 850 from
                                // top to bottom, so the middle one leads.
                                SeaGull seaGull5 = new SeaGull();
                                seaGull5.Initialize();
                                seaGull5.Position = new Vector2(Camera.Position.X + 850, -200);

                                SeaGull seaGull6 = new SeaGull();
                                seaGull6.Initialize();
                                seaGull6.Position = new Vector2(Camera.Position.X + 800, -125);

                                SeaGull seaGull7 = new SeaGull();
                                seaGull7.Initialize();
                                seaGull7.Position = new Vector2(Camera.Position.X + 750, -25);

                                SeaGull seaGull8 = new SeaGull();
                                seaGull8.Initialize();
                                seaGull8.Position = new Vector2(Camera.Position.X + 800, 50);

                                SeaGull seaGull9 = new SeaGull();
                                seaGull9.Initialize();
                                seaGull9.Position = new Vector2(Camera.Position.X + 850, 125);

                                break;

                            #endregion

                            case 6:
                                #region SpawnCase6

                                // Case 6: four FatAss in a column at camera X + 750.
                                FatAss fatass8 = new FatAss();
                                fatass8.Initialize();
                                fatass8.Position = new Vector2(Camera.Position.X + 750, -250);

                                FatAss fatass9 = new FatAss();
                                fatass9.Initialize();
                                fatass9.Position = new Vector2(Camera.Position.X + 750, -150);

                                FatAss fatass10 = new FatAss();
                                fatass10.Initialize();
                                fatass10.Position = new Vector2(Camera.Position.X + 750, -25);

                                FatAss fatass11 = new FatAss();
                                fatass11.Initialize();
                                fatass11.Position = new Vector2(Camera.Position.X + 750, 125);
                                break;

                            #endregion

                            case 7:
                                #region SpawnCase7

                                // Case 7: three fish in a row at Y 0, spaced 100 units apart.
                                HangliderFish fish11 = new HangliderFish();
                                fish11.Initialize();
                                fish11.Speed = 3.0f;
                                fish11.Position = new Vector2(Camera.Position.X + 700, 0);

                                HangliderFish fish12 = new HangliderFish();
                                fish12.Initialize();
                                fish12.Speed = 3.0f;
                                fish12.Position = new Vector2(Camera.Position.X + 800, 0);

                                HangliderFish fish13 = new HangliderFish();
                                fish13.Initialize();
                                fish13.Speed = 3.0f;
                                fish13.Position = new Vector2(Camera.Position.X + 900, 0);

                                break;

                            #endregion

                            case 8:
                                #region SpawnCase8

                                // Case 8: two rows of three fish, at Y 100 and Y -200.
                                HangliderFish fish14 = new HangliderFish();
                                fish14.Initialize();
                                fish14.Speed = 3.0f;
                                fish14.Position = new Vector2(Camera.Position.X + 700, 100);

                                HangliderFish fish15 = new HangliderFish();
                                fish15.Initialize();
                                fish15.Speed = 3.0f;
                                fish15.Position = new Vector2(Camera.Position.X + 800, 100);

                                HangliderFish fish16 = new HangliderFish();
                                fish16.Initialize();
                                fish16.Speed = 3.0f;
                                fish16.Position = new Vector2(Camera.Position.X + 900, 100);

                                HangliderFish fish17 = new HangliderFish();
                                fish17.Initialize();
                                fish17.Speed = 3.0f;
                                fish17.Position = new Vector2(Camera.Position.X + 700, -200);

                                HangliderFish fish18 = new HangliderFish();
                                fish18.Initialize();
                                fish18.Speed = 3.0f;
                                fish18.Position = new Vector2(Camera.Position.X + 800, -200);

                                HangliderFish fish19 = new HangliderFish();
                                fish19.Initialize();
                                fish19.Speed = 3.0f;
                                fish19.Position = new Vector2(Camera.Position.X + 900, -200);

                                break;

                            #endregion

                            case 9:
                                #region SpawnCase9

                                // Case 9: three rows of three fish at Y 100, -200 and -50. With
                                // nine enemies it is the largest formation.
                                HangliderFish fish20 = new HangliderFish();
                                fish20.Initialize();
                                fish20.Speed = 3.0f;
                                fish20.Position = new Vector2(Camera.Position.X + 700, 100);

                                HangliderFish fish21 = new HangliderFish();
                                fish21.Initialize();
                                fish21.Speed = 3.0f;
                                fish21.Position = new Vector2(Camera.Position.X + 800, 100);

                                HangliderFish fish22 = new HangliderFish();
                                fish22.Initialize();
                                fish22.Speed = 3.0f;
                                fish22.Position = new Vector2(Camera.Position.X + 900, 100);

                                HangliderFish fish23 = new HangliderFish();
                                fish23.Initialize();
                                fish23.Speed = 3.0f;
                                fish23.Position = new Vector2(Camera.Position.X + 700, -200);

                                HangliderFish fish24 = new HangliderFish();
                                fish24.Initialize();
                                fish24.Speed = 3.0f;
                                fish24.Position = new Vector2(Camera.Position.X + 800, -200);

                                HangliderFish fish25 = new HangliderFish();
                                fish25.Initialize();
                                fish25.Speed = 3.0f;
                                fish25.Position = new Vector2(Camera.Position.X + 900, -200);

                                HangliderFish fish26 = new HangliderFish();
                                fish26.Initialize();
                                fish26.Speed = 3.0f;
                                fish26.Position = new Vector2(Camera.Position.X + 700, -50);

                                HangliderFish fish27 = new HangliderFish();
                                fish27.Initialize();
                                fish27.Speed = 3.0f;
                                fish27.Position = new Vector2(Camera.Position.X + 800, -50);

                                HangliderFish fish28 = new HangliderFish();
                                fish28.Initialize();
                                fish28.Speed = 3.0f;
                                fish28.Position = new Vector2(Camera.Position.X + 900, -50);
                                break;

                            #endregion

                            case 10:
                                #region SpawnCase10

                                SeaGull seaGull10 = new SeaGull();
                                seaGull10.Initialize();
                                seaGull10.Position = new Vector2(Camera.Position.X + 750, -200);

                                SeaGull seaGull11 = new SeaGull();
                                seaGull11.Initialize();
                                seaGull11.Position = new Vector2(Camera.Position.X + 750, -25);

                                SeaGull seaGull12 = new SeaGull();
                                seaGull12.Initialize();
                                seaGull12.Position = new Vector2(Camera.Position.X + 750, 125);

                                break;

                            #endregion

                        }

                        // Stored only when a wave actually spawned, since this line sits inside
                        // the accepted-roll branch.
                        OldRandom = random;
                    }
                }

                // This frame's count of non-boss, non-cannon enemies, read by the event
                // bookkeeping below.
                int enemyCount = 0;
                // Walks from the end, so an object that removes itself during its Update does not
                // shift the objects still to be visited.
                for (int i = GameObject.GameObjects.Count-1; i >= 0; i--) {
                    // Skips an index that is past the end when the list has shrunk by more than
                    // one since the index was chosen.
                    if (i < GameObject.GameObjects.Count) {
                        GameObject.GameObjects[i].Update(gameTime);

                        // Re-checked after Update, because that call can leave fewer than i + 1
                        // objects.
                        if (i < GameObject.GameObjects.Count && GameObject.GameObjects[i].TypeOfObject == ObjectType.Enemy) {
                            // Bosses and cannons never count, so events and the boss preparation
                            // can finish while they remain.
                            if (!GameObject.GameObjects[i].IsBoss && !GameObject.GameObjects[i].IsCannon) {
                                enemyCount++;
                            }
                        }
                    }
                }

                // Outside events, EnemyCount follows the live count every frame.
                if (!Camera.EventActive) {
                    EnemyCount = enemyCount;
                }

                // On the first counted frame of an event, EnemyCount takes the current count and
                // StopEnemyCounter freezes it. Enemies whose collision box starts beyond the
                // camera position + 635 are then killed. Later frames of the event skip this
                // block.
                if (Camera.EventActive && !Camera.StopEnemyCounter) {
                    EnemyCount = enemyCount;
                    Camera.StopEnemyCounter = true;
                    // Backwards, since Die takes the enemy out of the list.
                    for (int i = GameObject.GameObjects.Count - 1; i >= 0; i--) {
                        if (GameObject.GameObjects[i].TypeOfObject == ObjectType.Enemy) {
                            // A fixed 635 threshold, unlike the sweeps in the event blocks, which
                            // subtract RightSafeArea from 640.
                            if (GameObject.GameObjects[i].CollisionBox.Location.X > Camera.Position.X + (640 - 5)) {
                                GameObject.GameObjects[i].Die(GameObject.GameObjects[i], true);
                            }
                        }
                    }
                }

                // enemyCount was taken before the kills above, so enemies killed there only drop
                // out of the next frame's count. EventReady is raised on the first frame whose
                // count is 0 while the counter is frozen.
                if (Camera.StopEnemyCounter && enemyCount == 0) {
                    Camera.EventReady = true;
                }
                
                // UPDATE PLAYER(S)
                if (Global.IsTwoPlayers) {

                    // Shared lives: when one player's lives fall below zero and the partner has
                    // lives left, the dead player is set to 0 lives and flagged to respawn, and
                    // the partner pays one life. For example, player one at -1 and player two at 3
                    // become 0 and 2.
                    if (Global.Players[0].PaperAirPlane.PlayerLives < 0) {
                        // The partner must have more than 0 lives; a partner on exactly 0 cannot
                        // give one.
                        if (Global.Players[1].PaperAirPlane.PlayerLives > 0) {
                            Global.Players[0].PaperAirPlane.PlayerLives = 0;
                            Global.Players[0].PaperAirPlane.Respawn = true;
                            Global.Players[1].PaperAirPlane.PlayerLives--;
                        }

                    } else if (Global.Players[1].PaperAirPlane.PlayerLives < 0) {
                        if (Global.Players[0].PaperAirPlane.PlayerLives > 0) {
                            Global.Players[1].PaperAirPlane.PlayerLives = 0;
                            Global.Players[1].PaperAirPlane.Respawn = true;
                            Global.Players[0].PaperAirPlane.PlayerLives--;
                        }
                    }
                }

                if (Global.IsTwoPlayers)
                {
                    // Game over comes only when both players are below zero, after the timer has
                    // run for 3 seconds.
                    if (Global.Players[0].PaperAirPlane.PlayerLives < 0 && Global.Players[1].PaperAirPlane.PlayerLives < 0) {
                        ShowGameOverInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (ShowGameOverInterval > 3f) {
                            LoadingScreen.Load(ScreenManager, false, null, new GameOverScreen());
                        }
                    }
                }

                if (Global.IsTwoPlayers)
                {
                    if (Global.Players[0].PaperAirPlane.Respawn)
                    {
                        // Player one's 3-second respawn delay. The player-two block below uses the
                        // same field, so while both are waiting each block adds this frame's time
                        // to it.
                        RespawnInteval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (RespawnInteval > 3f)
                        {
                            RespawnInteval = 0f;
                            // Initialize runs on the airplane after the wait, and Respawn is then
                            // cleared so the wait does not repeat.
                            Global.Players[0].PaperAirPlane.Initialize();
                            Global.Players[0].PaperAirPlane.Respawn = false;
                        }
                    }
                }

                if (Global.IsTwoPlayers)
                {
                    if (Global.Players[1].PaperAirPlane.Respawn)
                    {
                        RespawnInteval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (RespawnInteval > 3.0f)
                        {
                            RespawnInteval = 0.0f;
                            Global.Players[1].PaperAirPlane.Initialize();
                            Global.Players[1].PaperAirPlane.Respawn = false;
                        }
                    }
                }

                if (Global.IsTwoPlayers)
                {
                    // && binds tighter than ||, so the HUD hides when either player is alive and
                    // higher than Y -100.
                    if (Global.Players[0].PaperAirPlane.Position.Y < -100f && Global.Players[0].PaperAirPlane.IsAlive || Global.Players[1].PaperAirPlane.Position.Y < -100f && Global.Players[1].PaperAirPlane.IsAlive)
                    {
                        // Alpha is set through the PlayerHUD type, so the value applies to the HUD
                        // of every player.
                        PlayerHUD.Alpha = 0;
                    }
                    else
                    {
                        PlayerHUD.Alpha = 255;
                    }
                }

                if (Global.IsTwoPlayers)
                {                    
                    // The wave cap grows with buddies: 20 plus 5 for each buddy across both
                    // players. For example, 2 and 1 buddies give 35.
                    MaxEnemyCount = 20 + (Global.Players[0].PaperAirPlane.Buddies.Count + Global.Players[1].PaperAirPlane.Buddies.Count) * 5;
                }

                if (!Global.IsTwoPlayers)
                {
                    // With one player, game over comes 3 seconds after lives fall below zero.
                    if (Global.Players[0].PaperAirPlane.PlayerLives < 0)
                    {
                        ShowGameOverInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (ShowGameOverInterval > 3.0f)
                        {
                            LoadingScreen.Load(ScreenManager, false, null, new GameOverScreen());
                        }
                    }
                }

                if (!Global.IsTwoPlayers)
                {
                    if (Global.Players[0].PaperAirPlane.Respawn)
                    {
                        RespawnInteval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (RespawnInteval > 3f)
                        {
                            RespawnInteval = 0f;
                            Global.Players[0].PaperAirPlane.Initialize();
                            Global.Players[0].PaperAirPlane.Respawn = false;
                        }
                    }
                }

                if (!Global.IsTwoPlayers)
                {
                    // For example, 2 buddies give a cap of 30.
                    MaxEnemyCount = 20 + Global.Players[0].PaperAirPlane.Buddies.Count * 5;
                }

                if (!Global.IsTwoPlayers)
                {
                    // Unlike the two-player check, IsAlive is not tested here, so the position
                    // alone decides whether the HUD hides.
                    if (Global.Players[0].PaperAirPlane.Position.Y < -100f)
                    {
                        PlayerHUD.Alpha = 0;
                    }
                    else
                    {
                        PlayerHUD.Alpha = 255; // <- For one player is only sets a threshold for the HUD to appear
                    }
                }
                // Ending Level Behavior
                if (Camera.LevelOver) {
                    // Stops the music on the first LevelOver frame; later frames find it already
                    // stopped.
                    if (MediaPlayer.State != MediaState.Stopped)
                        MediaPlayer.Stop();

                    // Both end-of-level timers start counting on the first LevelOver frame.
                    ShowArrowInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    EndOfLevelExplosionInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;

                    // Sweaty old bastard is ded!
                    for (int i = 0; i < GameObject.GameObjects.Count; i++) {
                        // On every LevelOver frame, each enemy is killed, along with every enemy
                        // or boss projectile; other projectiles are left alone.
                        if (GameObject.GameObjects[i].TypeOfObject == ObjectType.Enemy || GameObject.GameObjects[i].TypeOfObject == ObjectType.Projectile) {

                            // kill defaults to true, so enemies always die here; only the
                            // projectile check below can set it to false.
                            bool kill = true;

                            if (GameObject.GameObjects[i].TypeOfObject == ObjectType.Projectile) {
                                // The cast relies on each object typed Projectile being a
                                // Projectile instance.
                                Projectile projectile = GameObject.GameObjects[i] as Projectile;
                                if (projectile.TypeOfProjectile == Projectile.ProjectileType.EnemyProjectile || projectile.TypeOfProjectile == Projectile.ProjectileType.BossProjectile) {
                                    kill = true;
                                } else {
                                    kill = false;
                                }
                            }

                            if (kill) {
                                GameObject.GameObjects[i].Die(GameObject.GameObjects[i], false);
                            }
                        }
                    }

                    // Big Ass End Game Explosion!
                    if (EndOfLevelExplosionInterval > 0.1f && ShowArrowInterval < 3f) {
                        // An explosion every 0.1 s during the first 3 s of LevelOver, each with an
                        // explosion sound.
                        EndOfLevelExplosionInterval = 0f;
                        SoundManager.PlayEnemyExplosion();
                        // Random.Next excludes its upper bound, and Width / 2 is integer division.
                        // With a texture 400 wide and Boss.Position.X 6900, the call is Next(6700,
                        // 7100), giving X from 6700 to 7099; Y is drawn the same way from the
                        // height.
                        float explosionX = Global.GlobalRandom.Next((int)(Boss.Position.X - OctopusBoss.Texture.Width / 2), (int)(Boss.Position.X + OctopusBoss.Texture.Width / 2));
                        float explosionY = Global.GlobalRandom.Next((int)(Boss.Position.Y - OctopusBoss.Texture.Height / 2), (int)(Boss.Position.Y + OctopusBoss.Texture.Height / 2));
                        ParticleEngine.Collection.Add(new OctopusExplosion(new Vector2(explosionX, explosionY)));
                    }

                    // Show victory dance
                    if (ShowArrowInterval > 6.0f) {
                        // Six seconds into LevelOver, the end screen is loaded through the loading
                        // screen.
                        LoadingScreen.Load(ScreenManager, false, null, new TheEndScreen());
                    }
                }

                // UPDATE PLAYER(S)
                if (Global.IsTwoPlayers)
                {
                    // Check if player I fell too low and crashed
                    if (Global.Players[0].PaperAirPlane.Position.Y > 275.0f && Global.Players[0].PaperAirPlane.IsAlive && !Global.Players[0].PaperAirPlane.IsInvincible)
                    {
                        // An alive, non-invincible plane that drops below Y 275 into the water
                        // dies through LevelDeath(true), and an ocean explosion is added at its
                        // position.
                        Global.Players[0].PaperAirPlane.LevelDeath(true);
                        ParticleEngine.Collection.Add(new OceanExplosion(Global.Players[0].PaperAirPlane.Position));
                    }

                    // Check if player II fell too low and crashed
                    if (Global.Players[1].PaperAirPlane.Position.Y > 275.0f && Global.Players[1].PaperAirPlane.IsAlive && !Global.Players[1].PaperAirPlane.IsInvincible)
                    {
                        Global.Players[1].PaperAirPlane.LevelDeath(true);
                        ParticleEngine.Collection.Add(new OceanExplosion(Global.Players[1].PaperAirPlane.Position));
                    }
                }

                // With one player, the same crash check runs for player one only.
                if (!Global.IsTwoPlayers)
                {
                    // Check if player I fell too low and crashed
                    if (Global.Players[0].PaperAirPlane.Position.Y > 275.0f && Global.Players[0].PaperAirPlane.IsAlive && !Global.Players[0].PaperAirPlane.IsInvincible)
                    {
                        Global.Players[0].PaperAirPlane.LevelDeath(true);
                        ParticleEngine.Collection.Add(new OceanExplosion(Global.Players[0].PaperAirPlane.Position));
                    }
                }
            }
        }

        /// <summary>
        /// Throws for null input; otherwise input is handled only while the screen is active, for
        /// each player in Global.Players order.
        /// </summary>
        public override void HandleInput(InputState input) {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            if (IsActive) {
                for (int i = 0; i < Global.Players.Count; i++) {

                    // If this player pauses or loses a gamepad, the pause screen is added and the
                    // method returns, so players after this one get no input handling that frame.
                    if (!HandlePlayerInput(input, Global.Players[i].PlayerIndex))
                        return;

                    // Otherwise the player's airplane reads its own input.
                    Global.Players[i].PaperAirPlane.HandleInput(input);
                }
            }
        }

        /// <summary>
        /// Returns false when it has opened the pause menu, and true when input handling should
        /// continue.
        /// </summary>
        private bool HandlePlayerInput(InputState input, PlayerIndex playerIndex) {
            // The game pauses either if the user presses the pause button, or if
            // they unplug the active gamepad. This requires us to keep track of
            // whether a gamepad was ever plugged in, because we don't want to pause
            // on PC if they are playing with a keyboard and have no gamepad at all!
            GamePadState gamePadState =
                input.CurrentGamePadStates[(int)playerIndex];

            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[(int)playerIndex];

            // Either trigger adds a PauseMenuScreen owned by this player index.
            if (input.IsPauseGame(playerIndex) || gamePadDisconnected) {
                ScreenManager.AddScreen(new PauseMenuScreen(playerIndex), playerIndex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime) {
            // Clear the backbuffer
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.CornflowerBlue, 0, 0);
            // FrontToBack sorts by layer depth rather than call order, drawing lower depths first.
            // The large waves (0.07 to 0.09) and medium waves (0.12 to 0.17) therefore sit low,
            // and the small waves (0.95 to 0.99) land over anything drawn at a lower depth. The
            // camera transform lets everything be drawn in world coordinates.
            spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied, null, null, null, null, Camera.GetCameraTransformation(ScreenManager.GraphicsDevice));

            for (int i = 0; i < Screens.Count; i++) {
                Screens[i].Draw(spriteBatch);
            }

            // Wave motion advances inside Draw, once per draw call, so its speed follows the draw
            // rate, not gameTime. The large wave moves 0.2 per call, taking about 100 calls to go
            // from 360 to 380.
            if (!LargeWaveRising) {
                LargeWaveYPosition += 0.2f;
                if (LargeWaveYPosition > 380f) {
                    LargeWaveRising = true;
                }
            } else {
                LargeWaveYPosition -= 0.2f;
                if (LargeWaveYPosition < 360f) {
                    LargeWaveRising = false;
                }
            }
            // Rotation wraps to 0 after passing -260 radians; the medium and small layers use the
            // same limit.
            if (LargeWaveRotation < -260f) {
                LargeWaveRotation = 0f;
            } else {
                LargeWaveRotation -= 0.002f;
            }

            // Three copies 460 units apart, centred on the camera position. The origin at the
            // texture centre makes each copy rotate around its middle.
            spriteBatch.Draw(LargeWave, new Vector2(Camera.Position.X - 460, Camera.Position.Y + LargeWaveYPosition), null, Color.White, LargeWaveRotation, new Vector2(LargeWave.Width / 2, LargeWave.Height / 2), 1, SpriteEffects.None, 0.07f);
            spriteBatch.Draw(LargeWave, new Vector2(Camera.Position.X, Camera.Position.Y + LargeWaveYPosition), null, Color.White, LargeWaveRotation, new Vector2(LargeWave.Width / 2, LargeWave.Height / 2), 1, SpriteEffects.None, 0.08f);
            spriteBatch.Draw(LargeWave, new Vector2(Camera.Position.X + 460, Camera.Position.Y + LargeWaveYPosition), null, Color.White, LargeWaveRotation, new Vector2(LargeWave.Width / 2, LargeWave.Height / 2), 1, SpriteEffects.None, 0.09f);
            
            // The medium wave starts moving downward (MediumWaveSinking = true) while the large and
            // small waves start moving the other way, so the layers bob out of phase.
            if (MediumWaveSinking) {
                // Medium layer: 0.3 per call between 390 and 410, about 67 calls per direction,
                // with a rotation step of 0.005.
                MediumWaveYPosition += 0.3f;
                if (MediumWaveYPosition > 410f) {
                    MediumWaveSinking = false;
                }
            } else {
                MediumWaveYPosition -= 0.3f;
                if (MediumWaveYPosition < 390f) {
                    MediumWaveSinking = true;
                }
            }
            if (MediumWaveRotation < -260f) {
                MediumWaveRotation = 0f;
            } else {
                MediumWaveRotation -= 0.005f;
            }

            // Five copies at camera X -460, -260, 0, +260 and +460, each one depth step above the
            // last.
            spriteBatch.Draw(MediumWave, new Vector2(Camera.Position.X - 460, Camera.Position.Y + MediumWaveYPosition), null, Color.White, MediumWaveRotation, new Vector2(MediumWave.Width / 2, MediumWave.Height / 2), 1, SpriteEffects.None, 0.12f);
            spriteBatch.Draw(MediumWave, new Vector2(Camera.Position.X - 260, Camera.Position.Y + MediumWaveYPosition), null, Color.White, MediumWaveRotation, new Vector2(MediumWave.Width / 2, MediumWave.Height / 2), 1, SpriteEffects.None, 0.13f);
            spriteBatch.Draw(MediumWave, new Vector2(Camera.Position.X, Camera.Position.Y + MediumWaveYPosition), null, Color.White, MediumWaveRotation, new Vector2(MediumWave.Width / 2, MediumWave.Height / 2), 1, SpriteEffects.None, 0.14f);
            spriteBatch.Draw(MediumWave, new Vector2(Camera.Position.X + 260, Camera.Position.Y + MediumWaveYPosition), null, Color.White, MediumWaveRotation, new Vector2(MediumWave.Width / 2, MediumWave.Height / 2), 1, SpriteEffects.None, 0.15f);
            spriteBatch.Draw(MediumWave, new Vector2(Camera.Position.X + 460, Camera.Position.Y + MediumWaveYPosition), null, Color.White, MediumWaveRotation, new Vector2(MediumWave.Width / 2, MediumWave.Height / 2), 1, SpriteEffects.None, 0.17f);

            // Small layer: 0.4 per call between 420 and 440, 50 calls per direction.
            if (!SmallWaveRising) {
                SmallWaveYPosition += 0.4f;
                if (SmallWaveYPosition > 440f) {
                    SmallWaveRising = true;
                }
            } else {
                SmallWaveYPosition -= 0.4f;
                if (SmallWaveYPosition < 420f) {
                    SmallWaveRising = false;
                }
            }
            if (SmallWaveRotation < -260f) {
                SmallWaveRotation = 0f;
            } else {
                SmallWaveRotation -= 0.01f;
            }

            // Same five-copy spacing as the medium layer, but at depths near 1, so these waves are
            // sorted over almost everything else in the batch.
            spriteBatch.Draw(SmallWave, new Vector2(Camera.Position.X - 460, Camera.Position.Y + SmallWaveYPosition), null, Color.White, SmallWaveRotation, new Vector2(SmallWave.Width / 2, SmallWave.Height / 2), 1, SpriteEffects.None, 0.95f);
            spriteBatch.Draw(SmallWave, new Vector2(Camera.Position.X - 260, Camera.Position.Y + SmallWaveYPosition), null, Color.White, SmallWaveRotation, new Vector2(SmallWave.Width / 2, SmallWave.Height / 2), 1, SpriteEffects.None, 0.96f);
            spriteBatch.Draw(SmallWave, new Vector2(Camera.Position.X, Camera.Position.Y + SmallWaveYPosition), null, Color.White, SmallWaveRotation, new Vector2(SmallWave.Width / 2, SmallWave.Height / 2), 1, SpriteEffects.None, 0.97f);
            spriteBatch.Draw(SmallWave, new Vector2(Camera.Position.X + 260, Camera.Position.Y + SmallWaveYPosition), null, Color.White, SmallWaveRotation, new Vector2(SmallWave.Width / 2, SmallWave.Height / 2), 1, SpriteEffects.None, 0.98f);
            spriteBatch.Draw(SmallWave, new Vector2(Camera.Position.X + 460, Camera.Position.Y + SmallWaveYPosition), null, Color.White, SmallWaveRotation, new Vector2(SmallWave.Width / 2, SmallWave.Height / 2), 1, SpriteEffects.None, 0.99f);

            // Draw all gameobjects
            for (int i = 0; i < GameObject.GameObjects.Count; i++) {
                // Objects are drawn in list order, but where they appear depends on the layer
                // depths they pass.
                GameObject.GameObjects[i].Draw(spriteBatch);
            }

            // Draw player(s) and HUD(s)
            if (Global.IsTwoPlayers)
            {
                // A HUD is drawn only when Players.Count matches the mode and that player still
                // has zero or more lives.
                if (Global.Players.Count == 2)
                {
                    if (Global.Players[0].PaperAirPlane.PlayerLives >= 0)
                    {
                        Global.Players[0].PaperAirPlane.HUD.Draw(spriteBatch);
                    }

                    if (Global.Players[1].PaperAirPlane.PlayerLives >= 0)
                    {
                        Global.Players[1].PaperAirPlane.HUD.Draw(spriteBatch);
                    }
                }
            }
            else
            {
                if (Global.Players.Count == 1)
                {
                    if (Global.Players[0].PaperAirPlane.PlayerLives >= 0)
                    {
                        Global.Players[0].PaperAirPlane.HUD.Draw(spriteBatch);
                    }
                }
            }
            
            // Draw particles!
            ParticleEngine.Draw(spriteBatch);

            // One End for everything above; the fade below runs outside the batch.
            spriteBatch.End();

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }

        /// <summary>
        /// When the camera X has changed since the last match, finds the slice whose span strictly
        /// contains it, activates that slice and its neighbours, and deactivates the rest. For
        /// example, camera X 3000 with slices at 0, 1280 and 2560 falls in slice 2 (2560 to 3840),
        /// so slices 1, 2 and 3 are active.
        /// </summary>
        private void SynchronizeScreens() {
            if (Camera.OldPosition.X != Camera.Position.X) {
                for (int i = 0; i < Screens.Count; i++) {
                    // The comparisons are strict, so a camera X exactly on a slice edge matches no
                    // slice. OldPosition then stays unchanged and the search repeats on the next
                    // frame.
                    if (Camera.Position.X > Screens[i].Position.X && Camera.Position.X < Screens[i].Position.X + Screens[i].ScreenWidth) {
                        // OldPosition is recorded only on a match, which is what lets unmatched
                        // frames retry.
                        Camera.OldPosition.X = Camera.Position.X;

                        // Each case is a fixed pattern for exactly six slices, so adding a slice
                        // needs another case and changes to every pattern.
                        switch (i) {
                            // Slice 0 has no left neighbour, so only slices 0 and 1 are active.
                            case 0:
                                Screens[0].IsActive = true;
                                Screens[1].IsActive = true;
                                Screens[2].IsActive = false;
                                Screens[3].IsActive = false;
                                Screens[4].IsActive = false;
                                Screens[5].IsActive = false;
                                break;
                            case 1:
                                Screens[0].IsActive = true;
                                Screens[1].IsActive = true;
                                Screens[2].IsActive = true;
                                Screens[3].IsActive = false;
                                Screens[4].IsActive = false;
                                Screens[5].IsActive = false;
                                break;
                            case 2:
                                Screens[0].IsActive = false;
                                Screens[1].IsActive = true;
                                Screens[2].IsActive = true;
                                Screens[3].IsActive = true;
                                Screens[4].IsActive = false;
                                Screens[5].IsActive = false;
                                break;
                            case 3:
                                Screens[0].IsActive = false;
                                Screens[1].IsActive = false;
                                Screens[2].IsActive = true;
                                Screens[3].IsActive = true;
                                Screens[4].IsActive = true;
                                Screens[5].IsActive = false;
                                break;
                            case 4:
                                Screens[0].IsActive = false;
                                Screens[1].IsActive = false;
                                Screens[2].IsActive = false;
                                Screens[3].IsActive = true;
                                Screens[4].IsActive = true;
                                Screens[5].IsActive = true;
                                break;
                            // Slice 5 has no right neighbour, so only slices 4 and 5 are active.
                            case 5:
                                Screens[0].IsActive = false;
                                Screens[1].IsActive = false;
                                Screens[2].IsActive = false;
                                Screens[3].IsActive = false;
                                Screens[4].IsActive = true;
                                Screens[5].IsActive = true;
                                break;
                        }
                    }
                }
            }
        }

        #endregion
    }
}
