/*
 * Runs one scrolling shooter level as a game screen. LoadContent loads the level's art, music and
 * the static sprite content of each actor class, then clears the static Camera flags.
 * UnloadContent releases all of it and empties the shared object, collision and particle lists.
 * Each Update moves the camera, starts scripted events at fixed camera X values, spawns power-ups
 * and random enemy waves on timers, updates and counts objects, and handles lives and the finish
 * line. Events wait on a handshake: EventActive freezes the enemy tally, and EventReady rises once
 * no counted enemy remains. Draw renders everything through one camera-transformed sprite batch.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace PaperSky
{
    public class LevelTwo : GameScreen
    {
        #region Fields

        /// <summary>
        /// Private content manager created on the first LoadContent and set back to null in
        /// UnloadContent. Every level asset and the static content of each actor class is loaded
        /// through it, so unloading it releases all of them together.
        /// </summary>
        ContentManager content;
        SpriteBatch spriteBatch;

        Texture2D OnePixel;
        /// <summary>
        /// Arrow texture shown near the finish once the level is over; its position and bounce are
        /// kept in BigArrowPosition and ArrowMovingRight further down.
        /// </summary>
        Texture2D BigArrow;

        /// <summary>
        /// EmitEnemyInterval counts the seconds since the last wave and resets when a wave spawns.
        /// The egg event and its ending also zero it, so no wave is already overdue when the event
        /// stops.
        /// </summary>
        float EmitEnemyInterval;
        float EmitEnemyRate;
        /// <summary>
        /// SpawnPowerUpInterval counts seconds toward the next balloon and is compared with
        /// SpawnPowerUpRate. It is reset only when a balloon spawns.
        /// </summary>
        float SpawnPowerUpInterval;
        float SpawnPowerUpRate;

        /// <summary>
        /// EggEventDuration caps the egg event at 60 s. EggEventInterval paces one spawn round per
        /// second and is zeroed by each round. EggSpawnInterval is never zeroed in this class, so
        /// it only grows, and it unlocks extra eggs per round once it passes 5, 10, 30 and 45 s.
        /// </summary>
        float EggEventDuration;
        float EggEventInterval;
        float EggSpawnInterval;

        /// <summary>
        /// One timer for each corner emitter of the leaf volley at camera X 4500. Each emitter
        /// fires when its own timer passes its threshold, and that timer then restarts from zero,
        /// so the four emitters keep separate rhythms.
        /// </summary>
        float EventThreeInterval00;
        float EventThreeInterval01;
        float EventThreeInterval02;
        float EventThreeInterval03;

        /// <summary>
        /// Number of non-boss enemies found by the object pass in Update. It is refreshed every
        /// frame outside events. While an event is active it keeps the value taken on the event's
        /// first frame, until the event ends.
        /// </summary>
        int EnemyCount;
        /// <summary>
        /// Cap on EnemyCount for spawning new waves, recomputed at the end of each Update as 20
        /// plus 5 per buddy. It starts at 0, so the wave check on the very first Update cannot
        /// pass.
        /// </summary>
        int MaxEnemyCount;

        /// <summary>
        /// Pattern number of the last wave. A new roll equal to it spawns nothing. Because it
        /// starts at 0, pattern 0 can never be the first wave of the level.
        /// </summary>
        public byte OldRandom;
        public bool Debug;
        /// <summary>
        /// ShowGameOverInterval counts seconds once no lives remain and loads the game-over screen
        /// after 3 s. RespawnInteval counts the wait of a player flagged for respawn and puts the
        /// plane back after 3 s.
        /// </summary>
        public float ShowGameOverInterval;
        public float RespawnInteval;

        /// <summary>
        /// Looping background track, started in LoadContent only when nothing else is playing.
        /// </summary>
        Song LevelTrack;

        /// <summary>
        /// Six scrolling sections placed 1280 apart. SynchronizeScreens toggles their IsActive
        /// flags, and Draw reads those flags to decide which scenery and props to draw.
        /// </summary>
        List<InLevelScreen> Screens;
        Texture2D Screen0;
        Texture2D Screen1;
        Texture2D Screen2;
        Texture2D Screen3;
        Texture2D Screen4;
        Texture2D Screen5;

        /// <summary>
        /// Scenery textures drawn in Draw while their section is active. The numbers in the field
        /// names do not all match the asset names: Background_6 holds asset 8, Background_7 holds
        /// asset 6 and Background_8 holds asset 7.
        /// </summary>
        Texture2D Background_1;
        Texture2D Background_2;
        Texture2D Background_3;
        Texture2D Background_4;
        Texture2D Background_5;
        Texture2D Foreground_1;
        Texture2D Foreground_2;
        Texture2D Foreground00_1;
        Texture2D Foreground00_2;
        Texture2D Foreground00_3;
        Texture2D Foreground00_4;
        Texture2D Foreground00_5;
        Texture2D Background_6;
        Texture2D Background_7;
        Texture2D Foreground_3;
        Texture2D Foreground00_6;
        Texture2D Foreground00_7;
        Texture2D Foreground00_8;
        Texture2D Background_8;
        Texture2D Background_9;
        Texture2D Background_10;
        Texture2D Background_11;
        Texture2D Background_12;
        Texture2D Background_13;
        Texture2D Foreground_4;
        Texture2D Foreground00_9;
        Texture2D Background_14;
        Texture2D Background_15;
        Texture2D Background_16;

        /// <summary>
        /// Sway angles in radians for the prop textures. Draw moves each angle by 0.005 per call
        /// between -0.2 and 0.2, and the pivot flags record which way each angle is turning. Both
        /// start at zero but move in opposite directions.
        /// </summary>
        float Foreground00_Rotation;
        float Foreground01_Rotation;
        bool Foreground00_Pivot;
        bool Foreground01_Pivot;

        /// <summary>
        /// Only forwards to the base screen's IsActive. Update and HandleInput skip all their work
        /// while it is false, for example while another screen covers this one.
        /// </summary>
        private new bool IsActive
        {
            get { return base.IsActive; }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Sets only the transition times and spawn rates. Textures, sections and camera state are
        /// all set up later in LoadContent.
        /// </summary>
        public LevelTwo()
        {
            // The fade-in lasts 1.5 s and the fade-out 0.5 s. Draw darkens the back buffer while
            // TransitionPosition is above 0.
            this.TransitionOnTime = TimeSpan.FromSeconds(1.5);
            this.TransitionOffTime = TimeSpan.FromSeconds(0.5);
            //Setup a controling mechanism for emitting enemies
            EmitEnemyInterval = 0.0f; //persistent counter
            // A wave is due once more than 2.8 s have passed since the last one. It spawns only if
            // the count, event and boss conditions in Update also allow it.
            EmitEnemyRate = 2.8f; //Enemy emit counter threshold

            //Setup a controlling mechanism for spawning powerups
            SpawnPowerUpInterval = 0.0f; //Persistent counter
            // Balloons come about every 17 s of game time, and none spawn once Camera.LevelOver is
            // set.
            SpawnPowerUpRate = 17.0f; //PowerUp counter spawn threshold
        }
        //Because of destructors,when doing LoadScreen, we need to set the view port stuff here
        public override void LoadContent()
        {

            // An existing manager is kept, so a repeated LoadContent reuses it instead of creating
            // a second one. UnloadContent sets it back to null, so the next load creates a fresh
            // one.
            if (content == null)
            {
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }
            // Borrows the screen manager's shared SpriteBatch. This screen does not own it, and
            // UnloadContent only drops the reference.
            spriteBatch = ScreenManager.SpriteBatch;

            OnePixel = content.Load<Texture2D>("blank");

            BigArrow = content.Load<Texture2D>(@"Misc\BigArrow");

            //Load Particle Engine Content            
            ParticleEngine.LoadContent(content);

            //Load Paper AirPlane Contents
            PaperAirplane.LoadContent(content);

            //Load Paper Ball Projectile Content
            PaperBallProjectile.LoadContent(content);

            // Each actor class keeps its textures in static fields loaded through this screen's
            // manager, so every object of that kind shares them. The matching UnloadContent calls
            // release those references.
            EnemyProjectile.LoadContent(content);
            DeadlyLeafProjectile.LoadContent(content);
            EggProjectile.LoadContent(content);
            Airplane.LoadContent(content);
            EggShell.LoadContent(content);
            Vulture.LoadContent(content);
            SparrowBoss.LoadContent(content);
            PlayerHUD.LoadContent(content);
            PowerUp.LoadContent(content);

            #region Load Screens
            // A new list is built on every load, so sections from an earlier load are never drawn
            // twice.
            this.Screens = new List<InLevelScreen>();

            this.Screen0 = content.Load<Texture2D>(@"Levels\Treetops\Screen0");
            this.Screen1 = content.Load<Texture2D>(@"Levels\Treetops\Screen1");
            this.Screen2 = content.Load<Texture2D>(@"Levels\Treetops\Screen2");
            this.Screen3 = content.Load<Texture2D>(@"Levels\Treetops\Screen3");
            this.Screen4 = content.Load<Texture2D>(@"Levels\Treetops\Screen4");
            this.Screen5 = content.Load<Texture2D>(@"Levels\Treetops\Screen5");

            // Sections are 1280 wide and laid end to end at world X 0, 1280, …, 6400, each
            // converted by Camera.GetScreenPostion. Six sections give the 7680 width of the play
            // area set further down.
            this.Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(0, 0)), this.Screen0));
            this.Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(1280, 0)), this.Screen1));
            this.Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(2560, 0)), this.Screen2));
            this.Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(3840, 0)), this.Screen3));
            this.Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(5120, 0)), this.Screen4));
            this.Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(6400, 0)), this.Screen5));
            #endregion

            #region Background

            this.Background_1 = content.Load<Texture2D>(@"Levels\Treetops\Background\1");
            this.Background_2 = content.Load<Texture2D>(@"Levels\Treetops\Background\2");
            this.Background_3 = content.Load<Texture2D>(@"Levels\Treetops\Background\3");
            this.Background_4 = content.Load<Texture2D>(@"Levels\Treetops\Background\4");
            this.Background_5 = content.Load<Texture2D>(@"Levels\Treetops\Background\5");

            this.Foreground_1 = content.Load<Texture2D>(@"Levels\Treetops\Foreground\1");
            this.Foreground_2 = content.Load<Texture2D>(@"Levels\Treetops\Foreground\2");

            this.Foreground00_1 = content.Load<Texture2D>(@"Levels\Treetops\Foreground00\1");
            this.Foreground00_2 = content.Load<Texture2D>(@"Levels\Treetops\Foreground00\2");
            this.Foreground00_3 = content.Load<Texture2D>(@"Levels\Treetops\Foreground00\3");
            this.Foreground00_4 = content.Load<Texture2D>(@"Levels\Treetops\Foreground00\4");
            this.Foreground00_5 = content.Load<Texture2D>(@"Levels\Treetops\Foreground00\5");

            this.Background_6 = content.Load<Texture2D>(@"Levels\Treetops\Background\8");
            this.Background_7 = content.Load<Texture2D>(@"Levels\Treetops\Background\6");

            this.Foreground_3 = content.Load<Texture2D>(@"Levels\Treetops\Foreground\3");

            this.Foreground00_6 = content.Load<Texture2D>(@"Levels\Treetops\Foreground00\6");
            this.Foreground00_7 = content.Load<Texture2D>(@"Levels\Treetops\Foreground00\7");
            this.Foreground00_8 = content.Load<Texture2D>(@"Levels\Treetops\Foreground00\8");

            this.Background_8 = content.Load<Texture2D>(@"Levels\Treetops\Background\7");
            this.Background_9 = content.Load<Texture2D>(@"Levels\Treetops\Background\9");
            this.Background_10 = content.Load<Texture2D>(@"Levels\Treetops\Background\10");
            this.Background_11 = content.Load<Texture2D>(@"Levels\Treetops\Background\11");
            this.Background_12 = content.Load<Texture2D>(@"Levels\Treetops\Background\12");
            this.Background_13 = content.Load<Texture2D>(@"Levels\Treetops\Background\13");

            this.Foreground_4 = content.Load<Texture2D>(@"Levels\Treetops\Foreground\4");

            this.Foreground00_9 = content.Load<Texture2D>(@"Levels\Treetops\Foreground00\9");

            this.Background_14 = content.Load<Texture2D>(@"Levels\Treetops\Background\14");
            this.Background_15 = content.Load<Texture2D>(@"Levels\Treetops\Background\15");
            this.Background_16 = content.Load<Texture2D>(@"Levels\Treetops\Background\16");

            #endregion

            //Calculate SafeArea Boundares
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            // The code measures the margins between the viewport edge and the title-safe area.
            // Example: for a viewport 1280 wide at X 0 whose safe area runs from 64 to 1216,
            // LeftSafeArea is 64 - 0 = 64 and RightSafeArea is 1280 - 1216 = 64. The top and
            // bottom margins are worked out the same way on Y.
            Rectangle titleSafeArea = viewport.TitleSafeArea;

            int rightBoundary = viewport.X + viewport.Width;
            int bottomBoundary = viewport.Y + viewport.Height;

            Camera.LeftSafeArea = titleSafeArea.X - viewport.X;
            Camera.RightSafeArea = rightBoundary - titleSafeArea.Right;
            Camera.TopSafeArea = titleSafeArea.Top - viewport.Y;
            Camera.BottomSafeArea = bottomBoundary - titleSafeArea.Bottom;

            //Reset stuff before starting the game
            Camera.Position = Vector2.Zero;
            // The play area starts at the converted world origin and spans 7680 by the screen
            // height, which is the six sections side by side.
            Vector2 playAreaTopLeft = Camera.GetScreenPostion(new Vector2(0, 0));
            Camera.PlayArea = new Rectangle((int)playAreaTopLeft.X, (int)playAreaTopLeft.Y, 7680, Global.ScreenHeight);
            // OldPosition is set different from the zero Position, so the first SynchronizeScreens
            // call sees a change and works out the active sections.
            Camera.OldPosition = Vector2.One;
            // Every camera flag is cleared here because they are static members of Camera and keep
            // their values between screens. The event, boss and wave logic in Update expects all
            // of them to start out false.
            Camera.IsLocked = false;
            Camera.StopEnemies = false;
            Camera.BossFight = false;
            Camera.EventActive = false;
            Camera.LevelOver = false;
            Camera.StopEnemyCounter = false;
            Camera.EventReady = false;

            //Reset Players
            if (Global.IsTwoPlayers)
            {
                // Players keep their PaperAirPlane objects from one level to the next.
                // ResetForNewLevel is called on one plane or on two, depending on
                // Global.IsTwoPlayers.
                Global.Players[0].PaperAirPlane.ResetForNewLevel();
                Global.Players[1].PaperAirPlane.ResetForNewLevel();

            }
            else
            {
                Global.Players[0].PaperAirPlane.ResetForNewLevel();

            }

            // Blocks the calling thread for two seconds while the screen loads. The
            // ResetElapsedTime call at the end keeps this pause from reaching Update as game time.
            Thread.Sleep(2000);

            #region BackgroundMusic
            // Playback starts only when nothing is playing, so a song still running from an
            // earlier screen carries on instead of restarting. After that the song loops at the
            // global music volume.
            this.LevelTrack = content.Load<Song>(@"Songs\Song 2");
            if (MediaPlayer.State != MediaState.Playing)
                MediaPlayer.Play(this.LevelTrack);

            MediaPlayer.Volume = Global.MusicVolume;
            MediaPlayer.IsRepeating = true;

            #endregion


            // XNA's ResetElapsedTime makes the next frame start with no built-up elapsed time.
            // Without it, the long load and the sleep above would push every timer in Update
            // forward in one large step.
            ScreenManager.Game.ResetElapsedTime();

        }

        /// <summary>
        /// Undoes LoadContent. Afterwards the screen's content, textures and shared object lists
        /// are gone, so LoadContent has to run again before Update or Draw can use them.
        /// </summary>
        public override void UnloadContent()
        {

            // Unloading the manager disposes every asset loaded through it, including the ones
            // held by the static actor classes. Those classes release their references immediately
            // after.
            content.Unload();
            content = null;
            spriteBatch = null;

            PaperAirplane.UnloadContent();
            PaperBallProjectile.UnloadContent();
            ParticleEngine.UnloadContent();
            EnemyProjectile.UnloadContent();
            PlayerHUD.UnloadContent();
            PowerUp.UnloadContent();
            Airplane.UnloadContent();
            EggShell.UnloadContent();
            Vulture.UnloadContent();
            DeadlyLeafProjectile.UnloadContent();
            SparrowBoss.UnloadContent();
            EggProjectile.UnloadContent();

            // The music is stopped here so that the next LoadContent finds the player stopped and
            // starts its own track. LoadContent only starts playback when nothing is playing.
            MediaPlayer.Stop();

            #region Textures
            // Setting the texture fields to null after Unload leaves this screen with no
            // references to the disposed textures.
            OnePixel = null;
            BigArrow = null;

            //Screens
            this.Screen0 = null;
            this.Screen1 = null;
            this.Screen2 = null;
            this.Screen3 = null;
            this.Screen4 = null;
            this.Screen5 = null;

            //Backgrounds
            this.Background_1 = null;
            this.Background_2 = null;
            this.Background_3 = null;
            this.Background_4 = null;
            this.Background_5 = null;
            this.Background_6 = null;
            this.Background_7 = null;
            this.Background_8 = null;
            this.Background_9 = null;
            this.Background_10 = null;
            this.Background_11 = null;
            this.Background_12 = null;
            this.Background_13 = null;
            this.Background_14 = null;
            this.Background_15 = null;
            this.Background_16 = null;

            //Foregrounds
            this.Foreground_1 = null;
            this.Foreground_2 = null;
            this.Foreground_3 = null;
            this.Foreground_4 = null;

            //Foreground Props
            this.Foreground00_1 = null;
            this.Foreground00_2 = null;
            this.Foreground00_3 = null;
            this.Foreground00_4 = null;
            this.Foreground00_5 = null;
            this.Foreground00_6 = null;
            this.Foreground00_7 = null;
            this.Foreground00_8 = null;
            this.Foreground00_9 = null;

            //Music
            LevelTrack = null;
            #endregion

            #region Game Data

            // The collision, object and particle lists are static, so they are cleared here.
            // Otherwise this level's objects would stay in them for whatever screen runs next.
            CollisionManager.Collection.Clear();
            GameObject.GameObjects.Clear();
            ParticleEngine.Collection.Clear();

            // Each section releases its own data through UnloadScreen, and the list itself is
            // rebuilt by the next LoadContent.
            for (int i = 0; i < this.Screens.Count; i++)
            {
                this.Screens[i].UnloadScreen();
            }

            //Trigger a Collect
            GC.Collect();

            #endregion
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Created together with the screen object, before LoadContent runs, and reused for the
        /// whole level. It only enters play when Update reaches camera X 5900.
        /// </summary>
        SparrowBoss sparrowBoss = new SparrowBoss(5);
        /// <summary>
        /// Both timers start counting once Camera.LevelOver is set. The explosion burst plays while
        /// ShowArrowInterval is under 3 s, and the arrow appears once it passes 5 s.
        /// </summary>
        float ShowArrowInterval;
        float EndOfLevelExplosionInterval;
        /// <summary>
        /// World position of the finish arrow. Draw bounces it between X 6700 and 6750 in steps of
        /// 3, and ArrowMovingRight holds the current direction.
        /// </summary>
        Vector2 BigArrowPosition = new Vector2(6700, 0);
        bool ArrowMovingRight;



        /// <summary>
        /// Runs the per-frame level logic, but only while the screen is active. The steps run in a
        /// fixed order: camera and managers, events triggered by position, power-ups, enemy waves,
        /// the object pass with enemy counting, lives and respawn, and finally the end-of-level
        /// handling. The counting comes after the events, so each event reads the flags and tally
        /// from the previous frame.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (this.IsActive)
            {
                


                //Update Managers
                Camera.Update(gameTime);
                // The sections are synchronised right after the camera moves, so the IsActive
                // flags that Draw reads match this frame's position.
                this.SynchronizeScreens();
                CollisionManager.Update();
                ParticleEngine.Update(gameTime);

                // These position checks use exact equality. Each one fires only on frames where
                // Camera.Update leaves Position.X on exactly that value, and keeps firing on every
                // frame the camera stays there.
                if (Camera.Position.X == 1280)
                {
                    Camera.LockCamera(40);

                }

                //////////////////////////////////////////////////////
                #region Cameras First Event
                if (Camera.Position.X == 3200)
                {
                    // At X 3200 the camera is locked and EventActive is set again on every frame
                    // spent here. The eggs start only after the counting at the end of Update has
                    // found no enemies and set EventReady.
                    Camera.IsLocked = true;
                    Camera.EventActive = true;

                    if (Camera.EventReady)
                    {
                        // The three timers advance only while EventReady is set. Time spent
                        // waiting for the field to clear does not count toward the 60 s.
                        this.EggEventInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        this.EggSpawnInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        this.EggEventDuration += (float)gameTime.ElapsedGameTime.TotalSeconds;


                        // In two-player mode each round spawns eggs for each living player. Player
                        // 0's eggs start at negative Y and player 1's at positive Y, and each egg
                        // seeks its own player.
                        if (Global.IsTwoPlayers)
                        {
                            // Example: 12 s into the event, a round spawns for each living player
                            // the base egg at +700 plus the eggs unlocked past 5 s and past 10 s,
                            // which is three per player. Past 45 s it is five per player.
                            if (EggEventDuration < 60.0f)
                            {
                                // EggEventInterval is zeroed with every round, so rounds come
                                // about once a second. EmitEnemyInterval is zeroed too, so no
                                // ordinary wave is overdue when the event ends.
                                if (EggEventInterval > 1)
                                {
                                    EggEventInterval = 0;
                                    EmitEnemyInterval = 0;

                                    if (Global.Players[0].PaperAirPlane.IsAlive)
                                    {
                                        // Each egg is initialised first and its fields are set
                                        // afterwards, so these values override anything Initialize
                                        // chose. CanShoot is turned off, SpeedUp is turned on, and
                                        // a BehaviorSeek with argument 0.5 is added toward the
                                        // same plane that is set as Target.
                                        EggShell egg1 = new EggShell(Color.Red);
                                        egg1.Initialize();
                                        egg1.CanShoot = false;
                                        egg1.SpeedUp = true;
                                        egg1.Behaviors.Add(new BehaviorSeek(0.5f, Global.Players[0].PaperAirPlane));
                                        egg1.Position = new Vector2(Camera.Position.X + 700, -50);
                                        egg1.Target = Global.Players[0].PaperAirPlane;
                                    }
                                    if (Global.Players[1].PaperAirPlane.IsAlive)
                                    {
                                        EggShell egg1 = new EggShell(Color.Red);
                                        egg1.Initialize();
                                        egg1.CanShoot = false;
                                        egg1.SpeedUp = true;
                                        egg1.Behaviors.Add(new BehaviorSeek(0.5f, Global.Players[1].PaperAirPlane));
                                        egg1.Position = new Vector2(Camera.Position.X + 700, 50);
                                        egg1.Target = Global.Players[1].PaperAirPlane;
                                    }
                                    if (EggSpawnInterval > 5)
                                    {
                                        if (Global.Players[0].PaperAirPlane.IsAlive)
                                        {
                                            EggShell egg1 = new EggShell(Color.Red);
                                            egg1.Initialize();
                                            egg1.CanShoot = false;
                                            egg1.SpeedUp = true;
                                            egg1.Behaviors.Add(new BehaviorSeek(0.5f, Global.Players[0].PaperAirPlane));
                                            egg1.Position = new Vector2(Camera.Position.X + 700, -250);
                                            egg1.Target = Global.Players[0].PaperAirPlane;
                                        }
                                        if (Global.Players[1].PaperAirPlane.IsAlive)
                                        {
                                            EggShell egg1 = new EggShell(Color.Red);
                                            egg1.Initialize();
                                            egg1.CanShoot = false;
                                            egg1.SpeedUp = true;
                                            egg1.Behaviors.Add(new BehaviorSeek(0.5f, Global.Players[1].PaperAirPlane));
                                            egg1.Position = new Vector2(Camera.Position.X + 700, 250);
                                            egg1.Target = Global.Players[1].PaperAirPlane;
                                        }


                                    }

                                    if (EggSpawnInterval > 10)
                                    {
                                        if (Global.Players[0].PaperAirPlane.IsAlive)
                                        {
                                            EggShell egg1 = new EggShell(Color.Red);
                                            egg1.Initialize();
                                            egg1.CanShoot = false;
                                            egg1.SpeedUp = true;
                                            egg1.Behaviors.Add(new BehaviorSeek(0.5f, Global.Players[0].PaperAirPlane));
                                            egg1.Position = new Vector2(Camera.Position.X + 500, -420);
                                            egg1.Target = Global.Players[0].PaperAirPlane;
                                        }
                                        if (Global.Players[1].PaperAirPlane.IsAlive)
                                        {
                                            EggShell egg1 = new EggShell(Color.Red);
                                            egg1.Initialize();
                                            egg1.CanShoot = false;
                                            egg1.SpeedUp = true;
                                            egg1.Behaviors.Add(new BehaviorSeek(0.5f, Global.Players[1].PaperAirPlane));
                                            egg1.Position = new Vector2(Camera.Position.X + 500, 420);
                                            egg1.Target = Global.Players[1].PaperAirPlane;
                                        }


                                    }

                                    if (EggSpawnInterval > 30)
                                    {
                                        if (Global.Players[0].PaperAirPlane.IsAlive)
                                        {


                                            EggShell egg1 = new EggShell(Color.Red);
                                            egg1.Initialize();
                                            egg1.CanShoot = false;
                                            egg1.SpeedUp = true;
                                            egg1.Behaviors.Add(new BehaviorSeek(0.5f, Global.Players[0].PaperAirPlane));
                                            egg1.Position = new Vector2(Camera.Position.X + 400, -420);
                                            egg1.Target = Global.Players[0].PaperAirPlane;
                                        }
                                        if (Global.Players[1].PaperAirPlane.IsAlive)
                                        {
                                            EggShell egg1 = new EggShell(Color.Red);
                                            egg1.Initialize();
                                            egg1.CanShoot = false;
                                            egg1.SpeedUp = true;
                                            egg1.Behaviors.Add(new BehaviorSeek(0.5f, Global.Players[1].PaperAirPlane));
                                            egg1.Position = new Vector2(Camera.Position.X + 400, 420);
                                            egg1.Target = Global.Players[1].PaperAirPlane;
                                        }


                                    }

                                    if (EggSpawnInterval > 45)
                                    {
                                        if (Global.Players[0].PaperAirPlane.IsAlive)
                                        {
                                            EggShell egg1 = new EggShell(Color.Red);
                                            egg1.Initialize();
                                            egg1.CanShoot = false;
                                            egg1.SpeedUp = true;
                                            egg1.Behaviors.Add(new BehaviorSeek(0.5f, Global.Players[0].PaperAirPlane));
                                            egg1.Position = new Vector2(Camera.Position.X + 300, -420);
                                            egg1.Target = Global.Players[0].PaperAirPlane;
                                        }
                                        if (Global.Players[1].PaperAirPlane.IsAlive)
                                        {
                                            EggShell egg1 = new EggShell(Color.Red);
                                            egg1.Initialize();
                                            egg1.CanShoot = false;
                                            egg1.SpeedUp = true;
                                            egg1.Behaviors.Add(new BehaviorSeek(0.5f, Global.Players[1].PaperAirPlane));
                                            egg1.Position = new Vector2(Camera.Position.X + 300, 420);
                                            egg1.Target = Global.Players[1].PaperAirPlane;
                                        }


                                    }


                                }

                            }
                            else
                            {
                                // After 60 s the event flag drops and counting resumes. EnemyCount
                                // here is the tally left by the previous frame, and the camera is
                                // released only when that tally is zero.
                                Camera.EventActive = false;
                                Camera.StopEnemyCounter = false;
                                EmitEnemyInterval = 0;
                                if (EnemyCount == 0)
                                {
                                    Camera.IsLocked = false;
                                    Camera.EventReady = false;
                                    // Moving X off exactly 3200 stops this block from matching on
                                    // later frames. EventReady is cleared so the next event starts
                                    // its own wait.
                                    Camera.Position.X += 0.5f;
                                }
                            }


                        }
                        else
                        {
                            // A single-player round also needs the player to be alive. While the
                            // player is down, EggEventInterval keeps growing, so a round fires on
                            // the first frame the player is back.
                            if (EggEventDuration < 60.0f)
                            {
                                if (EggEventInterval > 1 && Global.Players[0].PaperAirPlane.IsAlive)
                                {
                                    EggEventInterval = 0;
                                    EmitEnemyInterval = 0;

                                    // Example: 46 s into the event, each round spawns seven eggs.
                                    // That is the base egg, one egg each past 5 s and 10 s, two
                                    // past 30 s, and two past 45 s.
                                    EggShell egg1 = new EggShell(Color.Red);
                                    egg1.Initialize();
                                    egg1.CanShoot = false;
                                    egg1.SpeedUp = true;
                                    egg1.Behaviors.Add(new BehaviorSeek(0.5f, Global.Players[0].PaperAirPlane));
                                    egg1.Position = new Vector2(Camera.Position.X + 700, 0);
                                    egg1.Target = Global.Players[0].PaperAirPlane;

                                    if (EggSpawnInterval > 5)
                                    {
                                        EggShell egg2 = new EggShell(Color.Red);
                                        egg2.Initialize();
                                        egg2.CanShoot = false;
                                        egg2.SpeedUp = true;
                                        egg2.Behaviors.Add(new BehaviorSeek(0.5f, Global.Players[0].PaperAirPlane));
                                        egg2.Position = new Vector2(Camera.Position.X + 700, -250);
                                        egg2.Target = Global.Players[0].PaperAirPlane;
                                    }

                                    if (EggSpawnInterval > 10)
                                    {
                                        EggShell egg3 = new EggShell(Color.Red);
                                        egg3.Initialize();
                                        egg3.CanShoot = false;
                                        egg3.SpeedUp = true;
                                        egg3.Behaviors.Add(new BehaviorSeek(0.5f, Global.Players[0].PaperAirPlane));
                                        egg3.Position = new Vector2(Camera.Position.X + 700, 250);
                                        egg3.Target = Global.Players[0].PaperAirPlane;
                                    }

                                    if (EggSpawnInterval > 30)
                                    {
                                        EggShell egg4 = new EggShell(Color.Red);
                                        egg4.Initialize();
                                        egg4.CanShoot = false;
                                        egg4.SpeedUp = true;
                                        egg4.Behaviors.Add(new BehaviorSeek(0.5f, Global.Players[0].PaperAirPlane));
                                        egg4.Position = new Vector2(Camera.Position.X + 500, -420);
                                        egg4.Target = Global.Players[0].PaperAirPlane;
                                    }

                                    if (EggSpawnInterval > 30)
                                    {
                                        EggShell egg5 = new EggShell(Color.Red);
                                        egg5.Initialize();
                                        egg5.SpeedUp = true;
                                        egg5.CanShoot = false;
                                        egg5.Behaviors.Add(new BehaviorSeek(0.5f, Global.Players[0].PaperAirPlane));
                                        egg5.Position = new Vector2(Camera.Position.X + 500, 420);
                                        egg5.Target = Global.Players[0].PaperAirPlane;
                                    }

                                    if (EggSpawnInterval > 45)
                                    {
                                        EggShell egg6 = new EggShell(Color.Red);
                                        egg6.Initialize();
                                        egg6.CanShoot = false;
                                        egg6.SpeedUp = true;
                                        egg6.Behaviors.Add(new BehaviorSeek(0.5f, Global.Players[0].PaperAirPlane));
                                        egg6.Position = new Vector2(Camera.Position.X + 350, -420);
                                        egg6.Target = Global.Players[0].PaperAirPlane;
                                    }

                                    if (EggSpawnInterval > 45)
                                    {
                                        EggShell egg7 = new EggShell(Color.Red);
                                        egg7.Initialize();
                                        egg7.CanShoot = false;
                                        egg7.SpeedUp = true;
                                        egg7.Behaviors.Add(new BehaviorSeek(0.5f, Global.Players[0].PaperAirPlane));
                                        egg7.Position = new Vector2(Camera.Position.X + 350, 420);
                                        egg7.Target = Global.Players[0].PaperAirPlane;
                                    }

                                }

                            }
                            else
                            {
                                Camera.EventActive = false;
                                Camera.StopEnemyCounter = false;
                                EmitEnemyInterval = 0;
                                if (EnemyCount == 0)
                                {
                                    Camera.IsLocked = false;
                                    Camera.EventReady = false;
                                    Camera.Position.X += 0.5f;
                                }
                            }


                        }

                    }
                }

                #endregion
                
                // At X 4500 a second event starts. After the camera is locked and the field has
                // been cleared, so that EventReady is set, four emitters at the corners ±550 and
                // ±420 from the camera fire leaf projectiles aimed at the players.
                if (Camera.Position.X == 4500)
                {
                    Camera.LockCamera(30);

                    Camera.EventActive = true;

                    if (Camera.EventReady)
                    {
                        // Each emitter has its own timer and fires on its own rhythm. In
                        // single-player the thresholds are 0.8, 1.0, 1.2 and 1.4 s for the four
                        // corners.
                        this.EventThreeInterval00 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        this.EventThreeInterval01 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        this.EventThreeInterval02 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        this.EventThreeInterval03 += (float)gameTime.ElapsedGameTime.TotalSeconds;

                        if (Global.IsTwoPlayers)
                        {
                            if (Global.Players[0].PaperAirPlane.IsAlive && Global.Players[1].PaperAirPlane.IsAlive)
                            {

                                Vector2 start = new Vector2(Camera.Position.X + 550, Camera.Position.Y - 420);
                                // The aim is the vector from the emitter to the target plane. It
                                // is normalised only on the frame the shot fires, and the
                                // projectile is built from that unit direction and its start
                                // corner.
                                Vector2 aim = Global.Players[0].PaperAirPlane.Position - start;

                                if (EventThreeInterval00 > 0.8f)
                                {
                                    this.EventThreeInterval00 = 0.0f;
                                    aim.Normalize();
                                    DeadlyLeafProjectile projectile = new DeadlyLeafProjectile(start, aim);
                                    projectile.DieOutOfView = false;
                                    projectile.Initialize();
                                    // DieOutOfView is set before Initialize, and the speed is
                                    // scaled after it. The factor of 3 therefore multiplies
                                    // whatever velocity the projectile has once it is initialised.
                                    projectile.Velocity = projectile.Velocity * 3f;

                                }

                                start = new Vector2(Camera.Position.X - 550, Camera.Position.Y + 420);
                                aim = Global.Players[0].PaperAirPlane.Position - start;

                                if (EventThreeInterval01 > 1.0f)
                                {
                                    this.EventThreeInterval01 = 0.0f;
                                    aim.Normalize();
                                    DeadlyLeafProjectile projectile = new DeadlyLeafProjectile(start, aim);
                                    projectile.DieOutOfView = false;
                                    projectile.Initialize();
                                    projectile.Velocity = projectile.Velocity * 3f;

                                }

                                start = new Vector2(Camera.Position.X - 550, Camera.Position.Y - 420);
                                aim = Global.Players[1].PaperAirPlane.Position - start;

                                if (EventThreeInterval02 > 0.8f)
                                {
                                    this.EventThreeInterval02 = 0.0f;
                                    aim.Normalize();
                                    DeadlyLeafProjectile projectile = new DeadlyLeafProjectile(start, aim);
                                    projectile.DieOutOfView = false;
                                    projectile.Initialize();
                                    projectile.Velocity = projectile.Velocity * 3f;

                                }

                                start = new Vector2(Camera.Position.X + 550, Camera.Position.Y + 420);
                                aim = Global.Players[1].PaperAirPlane.Position - start;

                                if (EventThreeInterval03 > 1.0f)
                                {
                                    this.EventThreeInterval03 = 0.0f;
                                    aim.Normalize();
                                    DeadlyLeafProjectile projectile = new DeadlyLeafProjectile(start, aim);
                                    projectile.DieOutOfView = false;
                                    projectile.Initialize();
                                    projectile.Velocity = projectile.Velocity * 3f;

                                }
                            }
                            if (Global.Players[0].PaperAirPlane.IsAlive)
                            {
                                Vector2 start = new Vector2(Camera.Position.X + 550, Camera.Position.Y - 420);
                                Vector2 aim = Global.Players[0].PaperAirPlane.Position - start;

                                if (EventThreeInterval00 > 0.8f)
                                {
                                    this.EventThreeInterval00 = 0.0f;
                                    aim.Normalize();
                                    DeadlyLeafProjectile projectile = new DeadlyLeafProjectile(start, aim);
                                    projectile.DieOutOfView = false;
                                    projectile.Initialize();
                                    projectile.Velocity = projectile.Velocity * 3f;

                                }

                                start = new Vector2(Camera.Position.X - 550, Camera.Position.Y + 420);
                                aim = Global.Players[0].PaperAirPlane.Position - start;

                                if (EventThreeInterval01 > 1.0f)
                                {
                                    this.EventThreeInterval01 = 0.0f;
                                    aim.Normalize();
                                    DeadlyLeafProjectile projectile = new DeadlyLeafProjectile(start, aim);
                                    projectile.DieOutOfView = false;
                                    projectile.Initialize();
                                    projectile.Velocity = projectile.Velocity * 3f;

                                }

                                start = new Vector2(Camera.Position.X - 550, Camera.Position.Y - 420);
                                aim = Global.Players[0].PaperAirPlane.Position - start;

                                if (EventThreeInterval02 > 1.2f)
                                {
                                    this.EventThreeInterval02 = 0.0f;
                                    aim.Normalize();
                                    DeadlyLeafProjectile projectile = new DeadlyLeafProjectile(start, aim);
                                    projectile.DieOutOfView = false;
                                    projectile.Initialize();
                                    projectile.Velocity = projectile.Velocity * 3f;

                                }

                                start = new Vector2(Camera.Position.X + 550, Camera.Position.Y + 420);
                                aim = Global.Players[0].PaperAirPlane.Position - start;

                                if (EventThreeInterval03 > 1.4f)
                                {
                                    this.EventThreeInterval03 = 0.0f;
                                    aim.Normalize();
                                    DeadlyLeafProjectile projectile = new DeadlyLeafProjectile(start, aim);
                                    projectile.DieOutOfView = false;
                                    projectile.Initialize();
                                    projectile.Velocity = projectile.Velocity * 3f;

                                }

                            }

                            else
                            {
                                // When player 0 is not alive, all four emitters aim at player 1,
                                // using the single-player thresholds.
                                Vector2 start = new Vector2(Camera.Position.X + 550, Camera.Position.Y - 420);
                                Vector2 aim = Global.Players[1].PaperAirPlane.Position - start;

                                if (EventThreeInterval00 > 0.8f)
                                {
                                    this.EventThreeInterval00 = 0.0f;
                                    aim.Normalize();
                                    DeadlyLeafProjectile projectile = new DeadlyLeafProjectile(start, aim);
                                    projectile.DieOutOfView = false;
                                    projectile.Initialize();
                                    projectile.Velocity = projectile.Velocity * 3f;

                                }

                                start = new Vector2(Camera.Position.X - 550, Camera.Position.Y + 420);
                                aim = Global.Players[1].PaperAirPlane.Position - start;

                                if (EventThreeInterval01 > 1.0f)
                                {
                                    this.EventThreeInterval01 = 0.0f;
                                    aim.Normalize();
                                    DeadlyLeafProjectile projectile = new DeadlyLeafProjectile(start, aim);
                                    projectile.DieOutOfView = false;
                                    projectile.Initialize();
                                    projectile.Velocity = projectile.Velocity * 3f;

                                }

                                start = new Vector2(Camera.Position.X - 550, Camera.Position.Y - 420);
                                aim = Global.Players[1].PaperAirPlane.Position - start;

                                if (EventThreeInterval02 > 1.2f)
                                {
                                    this.EventThreeInterval02 = 0.0f;
                                    aim.Normalize();
                                    DeadlyLeafProjectile projectile = new DeadlyLeafProjectile(start, aim);
                                    projectile.DieOutOfView = false;
                                    projectile.Initialize();
                                    projectile.Velocity = projectile.Velocity * 3f;

                                }

                                start = new Vector2(Camera.Position.X + 550, Camera.Position.Y + 420);
                                aim = Global.Players[1].PaperAirPlane.Position - start;

                                if (EventThreeInterval03 > 1.4f)
                                {
                                    this.EventThreeInterval03 = 0.0f;
                                    aim.Normalize();
                                    DeadlyLeafProjectile projectile = new DeadlyLeafProjectile(start, aim);
                                    projectile.DieOutOfView = false;
                                    projectile.Initialize();
                                    projectile.Velocity = projectile.Velocity * 3f;

                                }

                            }
                        }
                        else
                        {
                            // In single-player all four emitters aim at player 0. A shot fires on
                            // the first frame its timer is past its threshold.
                            Vector2 start = new Vector2(Camera.Position.X + 550, Camera.Position.Y - 420);
                            Vector2 aim = Global.Players[0].PaperAirPlane.Position - start;

                            if (EventThreeInterval00 > 0.8f)
                            {
                                this.EventThreeInterval00 = 0.0f;
                                aim.Normalize();
                                DeadlyLeafProjectile projectile = new DeadlyLeafProjectile(start, aim);
                                projectile.DieOutOfView = false;
                                projectile.Initialize();
                                projectile.Velocity = projectile.Velocity * 3f;

                            }

                            start = new Vector2(Camera.Position.X - 550, Camera.Position.Y + 420);
                            aim = Global.Players[0].PaperAirPlane.Position - start;

                            if (EventThreeInterval01 > 1.0f)
                            {
                                this.EventThreeInterval01 = 0.0f;
                                aim.Normalize();
                                DeadlyLeafProjectile projectile = new DeadlyLeafProjectile(start, aim);
                                projectile.DieOutOfView = false;
                                projectile.Initialize();
                                projectile.Velocity = projectile.Velocity * 3f;

                            }

                            start = new Vector2(Camera.Position.X - 550, Camera.Position.Y - 420);
                            aim = Global.Players[0].PaperAirPlane.Position - start;

                            if (EventThreeInterval02 > 1.2f)
                            {
                                this.EventThreeInterval02 = 0.0f;
                                aim.Normalize();
                                DeadlyLeafProjectile projectile = new DeadlyLeafProjectile(start, aim);
                                projectile.DieOutOfView = false;
                                projectile.Initialize();
                                projectile.Velocity = projectile.Velocity * 3f;

                            }

                            start = new Vector2(Camera.Position.X + 550, Camera.Position.Y + 420);
                            aim = Global.Players[0].PaperAirPlane.Position - start;

                            if (EventThreeInterval03 > 1.4f)
                            {
                                this.EventThreeInterval03 = 0.0f;
                                aim.Normalize();
                                DeadlyLeafProjectile projectile = new DeadlyLeafProjectile(start, aim);
                                projectile.DieOutOfView = false;
                                projectile.Initialize();
                                projectile.Velocity = projectile.Velocity * 3f;

                            }
                        }
                    }

                }
                



                //////////////////////////////////////////////////////

                #region Cameras Locked points
                if (Camera.Position.X == 5500)
                {
                 

                    // At X 5500 the camera is locked through Camera.LockCamera with argument 40,
                    // in the same way as at X 1280.
                    Camera.LockCamera(40);

                }

                // Initialize only brings the boss in once (a live boss is left alone); on later
                // frames at 5900 it is only placed again at 6800, off screen, where it waits.
                if (Camera.Position.X == 5900)
                {


                    sparrowBoss.Initialize();
                    sparrowBoss.Position = new Vector2(6800, 0);

                    // While counted enemies remain, StopEnemies blocks the wave switch and the
                    // camera holds at 5900. Once EnemyCount reaches zero the lock is released.
                    if (EnemyCount > 0)
                    {
                        Camera.StopEnemies = true;
                        Camera.IsLocked = true;
                    }
                    else
                    {
                        Camera.IsLocked = false;
                       
                    }

                }

                

                if (Camera.Position.X == 6400)
                {
                    // The first frame at X 6400 locks the camera, sets BossFight and raises
                    // EventActive. BossFight and EventActive both keep ordinary waves from
                    // spawning.
                    if (!Camera.IsLocked)
                    {
                        Camera.IsLocked = true;
                        Camera.BossFight = true;
                        Camera.EventActive = true;
                    }

                    // Once the field is clear and EventReady is set, the boss health bar is shown
                    // and StopInput is cleared. Clearing EventReady makes this run once and not on
                    // every frame at 6400.
                    if (Camera.IsLocked && Camera.EventReady && !Camera.LevelOver)
                    {
                        Camera.EventReady = false;
                        Camera.StopInput = false;
                        //Enable Its health bar
                        sparrowBoss.ShowBar = true;


                    }

                }

                #endregion

                //////////////////////////////////////////////////////

                #region PowerUp Spawn and management

                this.SpawnPowerUpInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                //Check if the interval has been reached
                if (SpawnPowerUpInterval > SpawnPowerUpRate && Camera.LevelOver == false)
                {
                    //Reset counter
                    SpawnPowerUpInterval = 0.0f;
                    //Generate a power up randomly
                    byte roll = (byte)Global.GlobalRandom.Next(50);

                    // Next(50) returns 0 to 49. Rolls 0 to 24 put the balloon at Y -200, and the
                    // rest put it at Camera.Position.Y + 200; both are 800 ahead of the camera.
                    // Example: a roll of 31 uses Camera.Position.Y + 200.
                    if (roll < 25)
                    {
                        PowerUpBalloon balloon = new PowerUpBalloon(new Vector2(Camera.Position.X + 800, -200));
                        balloon.Initialize();

                    }
                    else
                    {
                        PowerUpBalloon balloon = new PowerUpBalloon(new Vector2(Camera.Position.X + 800, Camera.Position.Y + 200));
                        balloon.Initialize();

                    }
                       
                    

                }

                #endregion

                //////////////////////////////////////////////////////

                #region Update Game Objects
                //Update the EmitEnemyInterval
                this.EmitEnemyInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                //Emit Enemies
                if (EmitEnemyInterval > EmitEnemyRate && EnemyCount < MaxEnemyCount && !Camera.BossFight && !Camera.EventActive && !Camera.EventReady && !Camera.StopEnemyCounter)
                {
                    //Calculate a random enemy group to spawn base upon a random number
                    byte enemyPattern = (byte)Global.GlobalRandom.Next(12);

                    // A roll equal to OldRandom, or StopEnemies being set, spawns nothing and
                    // leaves EmitEnemyInterval above the rate, so another roll is made on the next
                    // frame. Example: right after pattern 4, a roll of 4 is skipped and a new
                    // number is drawn next frame.
                    if (enemyPattern != OldRandom && !Camera.StopEnemies)
                    {
                        //Emit Enemies
                        EmitEnemyInterval = 0;

                        // Next(12) returns 0 to 11, one case per pattern. Every position is an
                        // offset from Camera.Position, so each wave appears relative to the
                        // current view.
                        switch (enemyPattern)
                        {
                            //Pattern 00
                            case 0:

                                // Pattern 0 is two eggs 550 ahead at Y -420 and +420. Their
                                // directions are (-2, 1) and (-2, -1), so each one moves left and
                                // back toward Y 0.
                                EggShell eggRed = new EggShell(Color.Red);
                                eggRed.Initialize();
                                eggRed.Direction = new Vector2(-2, 1);
                                eggRed.Position = new Vector2(Camera.Position.X + 550, Camera.Position.Y - 420);

                                EggShell eggBlack = new EggShell(Color.Black);
                                eggBlack.Initialize();
                                eggBlack.Direction = new Vector2(-2, -1);
                                eggBlack.Position = new Vector2(Camera.Position.X + 550, Camera.Position.Y + 420);


                                break;

                            //Pattern 01                       
                            case 1:
                                // Pattern 1 is a column of three eggs 700 ahead, at Y -200, 0 and
                                // 200, all flying straight left.
                                EggShell eggRed00 = new EggShell(Color.Red);
                                eggRed00.Initialize();
                                eggRed00.Direction = new Vector2(-1, 0);
                                eggRed00.Position = new Vector2(Camera.Position.X + 700, Camera.Position.Y - 200);

                                EggShell eggGreen00 = new EggShell(Color.Green);
                                eggGreen00.Initialize();
                                eggGreen00.Direction = new Vector2(-1, 0);
                                eggGreen00.Position = new Vector2(Camera.Position.X + 700, 0);

                                EggShell eggBlack00 = new EggShell(Color.Black);
                                eggBlack00.Initialize();
                                eggBlack00.Direction = new Vector2(-1, 0);
                                eggBlack00.Position = new Vector2(Camera.Position.X + 700, Camera.Position.Y + 200);



                                break;

                            //Pattern 02
                            case 2:
                                // Pattern 2 is three eggs staggered 550 to 650 ahead at Y -420.
                                // Their Y direction grows from 0.5 to 0.9, so the farther eggs
                                // turn more steeply.
                                EggShell eggRed01 = new EggShell(Color.Red);
                                eggRed01.Initialize();
                                eggRed01.Direction = new Vector2(-1, 0.5f);
                                eggRed01.Position = new Vector2(Camera.Position.X + 550, -420);

                                EggShell eggGreen01 = new EggShell(Color.Green);
                                eggGreen01.Initialize();
                                eggGreen01.Direction = new Vector2(-1, 0.7f);
                                eggGreen01.Position = new Vector2(Camera.Position.X + 600, -420);

                                EggShell eggBlack01 = new EggShell(Color.Black);
                                eggBlack01.Initialize();
                                eggBlack01.Direction = new Vector2(-1, 0.9f);
                                eggBlack01.Position = new Vector2(Camera.Position.X + 650, -420);

                                break;
                            //Pattern 03
                            case 3:
                                // Pattern 3 mirrors pattern 2 from Y 420, using negative Y
                                // components of the same sizes.
                                EggShell eggRed02 = new EggShell(Color.Red);
                                eggRed02.Initialize();
                                eggRed02.Direction = new Vector2(-1, -0.5f);
                                eggRed02.Position = new Vector2(Camera.Position.X + 550, 420);

                                EggShell eggGreen02 = new EggShell(Color.Green);
                                eggGreen02.Initialize();
                                eggGreen02.Direction = new Vector2(-1, -0.7f);
                                eggGreen02.Position = new Vector2(Camera.Position.X + 600, 420);

                                EggShell eggBlack02 = new EggShell(Color.Black);
                                eggBlack02.Initialize();
                                eggBlack02.Direction = new Vector2(-1, -0.9f);
                                eggBlack02.Position = new Vector2(Camera.Position.X + 650, 420);

                                break;

                            //Pattern 04
                            case 4:
                                // Pattern 4 is ten eggs in columns from 500 behind to 600 ahead of
                                // the camera. They alternate between Y -420 moving +Y and Y 420
                                // moving -Y, and have no sideways motion.
                                EggShell eggRed03 = new EggShell(Color.Red);
                                eggRed03.Initialize();
                                eggRed03.Direction = new Vector2(0, 1);
                                eggRed03.Position = new Vector2(Camera.Position.X + 100, -420);

                                EggShell eggGreen03 = new EggShell(Color.Green);
                                eggGreen03.Initialize();
                                eggGreen03.Direction = new Vector2(0, -1);
                                eggGreen03.Position = new Vector2(Camera.Position.X + 200, 420);

                                EggShell eggBlack03 = new EggShell(Color.Black);
                                eggBlack03.Initialize();
                                eggBlack03.Direction = new Vector2(0, 1);
                                eggBlack03.Position = new Vector2(Camera.Position.X + 300, -420);

                                EggShell eggRed04 = new EggShell(Color.Red);
                                eggRed04.Initialize();
                                eggRed04.Direction = new Vector2(0, -1);
                                eggRed04.Position = new Vector2(Camera.Position.X + 400, 420);

                                EggShell eggGreen04 = new EggShell(Color.Green);
                                eggGreen04.Initialize();
                                eggGreen04.Direction = new Vector2(0, 1);
                                eggGreen04.Position = new Vector2(Camera.Position.X + 500, -420);

                                EggShell eggBlack04 = new EggShell(Color.Black);
                                eggBlack04.Initialize();
                                eggBlack04.Direction = new Vector2(0, -1);
                                eggBlack04.Position = new Vector2(Camera.Position.X + 600, 420);

                                EggShell eggRed05 = new EggShell(Color.Red);
                                eggRed05.Initialize();
                                eggRed05.Direction = new Vector2(0, 1);
                                eggRed05.Position = new Vector2(Camera.Position.X - 200, -420);

                                EggShell eggBlack05 = new EggShell(Color.Black);
                                eggBlack05.Initialize();
                                eggBlack05.Direction = new Vector2(0, -1);
                                eggBlack05.Position = new Vector2(Camera.Position.X - 300, 420);

                                EggShell eggGreen05 = new EggShell(Color.Green);
                                eggGreen05.Initialize();
                                eggGreen05.Direction = new Vector2(0, 1);
                                eggGreen05.Position = new Vector2(Camera.Position.X - 400, -420);


                                EggShell eggRed06 = new EggShell(Color.Red);
                                eggRed06.Initialize();
                                eggRed06.Direction = new Vector2(0, -1);
                                eggRed06.Position = new Vector2(Camera.Position.X - 500, 420);
                                break;
                            //Pattern 05
                            case 5:
                                // Pattern 5 is eight eggs in pairs from +700 to +1050 over Y -200
                                // to 100, plus a red vulture at +875, Y -50, all flying left.
                                EggShell eggRed07 = new EggShell(Color.Red);
                                eggRed07.Initialize();
                                eggRed07.Direction = new Vector2(-1, 0);
                                eggRed07.Position = new Vector2(Camera.Position.X + 800, -200);

                                EggShell eggRed08 = new EggShell(Color.Red);
                                eggRed08.Initialize();
                                eggRed08.Direction = new Vector2(-1, 0);
                                eggRed08.Position = new Vector2(Camera.Position.X + 950, -200);

                                EggShell eggGreen07 = new EggShell(Color.Green);
                                eggGreen07.Initialize();
                                eggGreen07.Direction = new Vector2(-1, 0);
                                eggGreen07.Position = new Vector2(Camera.Position.X + 700, -100);

                                EggShell eggGreen08 = new EggShell(Color.Green);
                                eggGreen08.Initialize();
                                eggGreen08.Direction = new Vector2(-1, 0);
                                eggGreen08.Position = new Vector2(Camera.Position.X + 1050, -100);

                                EggShell eggGreen09 = new EggShell(Color.Green);
                                eggGreen09.Initialize();
                                eggGreen09.Direction = new Vector2(-1, 0);
                                eggGreen09.Position = new Vector2(Camera.Position.X + 700, 0);

                                EggShell eggGreen10 = new EggShell(Color.Green);
                                eggGreen10.Initialize();
                                eggGreen10.Direction = new Vector2(-1, 0);
                                eggGreen10.Position = new Vector2(Camera.Position.X + 1050, 0);

                                EggShell eggBlack06 = new EggShell(Color.Black);
                                eggBlack06.Initialize();
                                eggBlack06.Direction = new Vector2(-1, 0);
                                eggBlack06.Position = new Vector2(Camera.Position.X + 800, 100);

                                EggShell eggBlack07 = new EggShell(Color.Black);
                                eggBlack07.Initialize();
                                eggBlack07.Direction = new Vector2(-1, 0);
                                eggBlack07.Position = new Vector2(Camera.Position.X + 950, 100);

                                Vulture v00 = new Vulture(Color.Red);
                                v00.Initialize();
                                v00.Direction = new Vector2(-1, 0);
                                v00.Position = new Vector2(Camera.Position.X + 875, -50);

                                break;
                            //Pattern 06
                            case 6:
                                // Pattern 6 widens the pattern-5 formation to ten eggs over Y -200
                                // to 200 and adds two red vultures at +875, Y -50 and Y 50.
                                EggShell eggRed09 = new EggShell(Color.Red);
                                eggRed09.Initialize();
                                eggRed09.Direction = new Vector2(-1, 0);
                                eggRed09.Position = new Vector2(Camera.Position.X + 800, -200);

                                EggShell eggRed10 = new EggShell(Color.Red);
                                eggRed10.Initialize();
                                eggRed10.Direction = new Vector2(-1, 0);
                                eggRed10.Position = new Vector2(Camera.Position.X + 950, -200);

                                EggShell eggGreen11 = new EggShell(Color.Green);
                                eggGreen11.Initialize();
                                eggGreen11.Direction = new Vector2(-1, 0);
                                eggGreen11.Position = new Vector2(Camera.Position.X + 700, -100);

                                EggShell eggGreen12 = new EggShell(Color.Green);
                                eggGreen12.Initialize();
                                eggGreen12.Direction = new Vector2(-1, 0);
                                eggGreen12.Position = new Vector2(Camera.Position.X + 1050, -100);

                                EggShell eggGreen13 = new EggShell(Color.Green);
                                eggGreen13.Initialize();
                                eggGreen13.Direction = new Vector2(-1, 0);
                                eggGreen13.Position = new Vector2(Camera.Position.X + 700, 0);

                                EggShell eggGreen14 = new EggShell(Color.Green);
                                eggGreen14.Initialize();
                                eggGreen14.Direction = new Vector2(-1, 0);
                                eggGreen14.Position = new Vector2(Camera.Position.X + 1050, 0);

                                EggShell eggGreen15 = new EggShell(Color.Green);
                                eggGreen15.Initialize();
                                eggGreen15.Direction = new Vector2(-1, 0);
                                eggGreen15.Position = new Vector2(Camera.Position.X + 700, 100);

                                EggShell eggGreen16 = new EggShell(Color.Green);
                                eggGreen16.Initialize();
                                eggGreen16.Direction = new Vector2(-1, 0);
                                eggGreen16.Position = new Vector2(Camera.Position.X + 1050, 100);

                                EggShell eggBlack08 = new EggShell(Color.Black);
                                eggBlack08.Initialize();
                                eggBlack08.Direction = new Vector2(-1, 0);
                                eggBlack08.Position = new Vector2(Camera.Position.X + 800, 200);

                                EggShell eggBlack09 = new EggShell(Color.Black);
                                eggBlack09.Initialize();
                                eggBlack09.Direction = new Vector2(-1, 0);
                                eggBlack09.Position = new Vector2(Camera.Position.X + 950, 200);

                                Vulture v01 = new Vulture(Color.Red);
                                v01.Initialize();
                                v01.Direction = new Vector2(-1, 0);
                                v01.Position = new Vector2(Camera.Position.X + 875, -50);

                                Vulture v02 = new Vulture(Color.Red);
                                v02.Initialize();
                                v02.Direction = new Vector2(-1, 0);
                                v02.Position = new Vector2(Camera.Position.X + 875, 50);
                                break;


                            //Pattern 07
                            case 7:
                                // Pattern 7 is three airplanes in a column 700 ahead at Y -200, 0
                                // and 200. No Direction is set here, so their motion comes from
                                // the Airplane class itself.
                                Airplane airplaneRed = new Airplane(Color.Red);
                                airplaneRed.Initialize();
                                airplaneRed.Position = new Vector2(Camera.Position.X + 700, -200);

                                Airplane airplaneBlue = new Airplane(Color.Blue);
                                airplaneBlue.Initialize();
                                airplaneBlue.Position = new Vector2(Camera.Position.X + 700, 0);

                                Airplane airplaneBlack = new Airplane(Color.Black);
                                airplaneBlack.Initialize();
                                airplaneBlack.Position = new Vector2(Camera.Position.X + 700, 200);
                                break;
                            //Pattern 08
                            case 8:
                                // Pattern 8 is a red, a green and a black vulture in a column 700
                                // ahead, flying left.
                                Vulture vRed03 = new Vulture(Color.Red);
                                vRed03.Initialize();
                                vRed03.Direction = new Vector2(-1, 0);
                                vRed03.Position = new Vector2(Camera.Position.X + 700, -200);

                                Vulture vGreen00 = new Vulture(Color.Green);
                                vGreen00.Initialize();
                                vGreen00.Direction = new Vector2(-1, 0);
                                vGreen00.Position = new Vector2(Camera.Position.X + 700, 0);

                                Vulture vBlack00 = new Vulture(Color.Black);
                                vBlack00.Initialize();
                                vBlack00.Direction = new Vector2(-1, 0);
                                vBlack00.Position = new Vector2(Camera.Position.X + 700, 200);
                                break;
                            //Pattern 09
                            case 9:
                                // Pattern 9 is a red and a black airplane at Y -200 and 200 with a
                                // black vulture between them at Y 0.
                                Airplane airplaneRed01 = new Airplane(Color.Red);
                                airplaneRed01.Initialize();
                                airplaneRed01.Position = new Vector2(Camera.Position.X + 700, -200);

                                Vulture v03 = new Vulture(Color.Black);
                                v03.Initialize();
                                v03.Direction = new Vector2(-1, 0);
                                v03.Position = new Vector2(Camera.Position.X + 700, 0);

                                Airplane airplaneBlack01 = new Airplane(Color.Black);
                                airplaneBlack01.Initialize();
                                airplaneBlack01.Position = new Vector2(Camera.Position.X + 700, 200);
                                break;
                            //Pattern 10
                            case 10:
                                // Pattern 10 is two blue airplanes 550 ahead, one at Y -420 and
                                // one at Y 420.
                                Airplane airplaneBlue02 = new Airplane(Color.Blue);
                                airplaneBlue02.Initialize();
                                airplaneBlue02.Position = new Vector2(Camera.Position.X + 550, -420);

                                Airplane airplaneBlue03 = new Airplane(Color.Blue);
                                airplaneBlue03.Initialize();
                                airplaneBlue03.Position = new Vector2(Camera.Position.X + 550, 420);

                                break;
                            //Pattern 11
                            case 11:
                                // Pattern 11 is four vultures from +300 to +600. They alternate
                                // between Y -420 moving +Y and Y 420 moving -Y.
                                Vulture vRed00 = new Vulture(Color.Red);
                                vRed00.Initialize();
                                vRed00.Direction = new Vector2(0, 1);
                                vRed00.Position = new Vector2(Camera.Position.X + 300, -420);

                                Vulture v04 = new Vulture(Color.Green);
                                v04.Initialize();
                                v04.Direction = new Vector2(0, -1);
                                v04.Position = new Vector2(Camera.Position.X + 400, 420);

                                Vulture v05 = new Vulture(Color.Black);
                                v05.Initialize();
                                v05.Direction = new Vector2(0, 1);
                                v05.Position = new Vector2(Camera.Position.X + 500, -420);

                                Vulture v06 = new Vulture(Color.Black);
                                v06.Initialize();
                                v06.Direction = new Vector2(0, -1);
                                v06.Position = new Vector2(Camera.Position.X + 600, 420);


                                break;
                            // Next(12) cannot return more than 11, so the default case never runs.
                            default:
                                break;
                        }

                        // Single-player waves grow with the player's buddies. One or more buddies
                        // adds a blue airplane at +550, Y 420, and two or more also adds a green
                        // vulture at +700, Y -300. Example: with 2 buddies, every wave gets both
                        // extras.
                        if (!Global.IsTwoPlayers)
                        {
                            byte numberOfPlayerBuddies = (byte)Global.Players[0].PaperAirPlane.Buddies.Count;
                            if (numberOfPlayerBuddies > 0)
                            {
                              Airplane airplane = new Airplane(Color.Blue);
                              airplane.Initialize();
                              airplane.Position = new Vector2(Camera.Position.X + 550, 420);

                            }
                            if (numberOfPlayerBuddies > 1)
                            {
                                Vulture vulture = new Vulture(Color.Green);
                                vulture.Initialize();
                                vulture.Position = new Vector2(Camera.Position.X + 700, -300);
                                vulture.Direction = new Vector2(-1, 0.2f);
                            }

                            

                        }
                        // In two-player mode every wave also gets a blue and a black airplane.
                        // Their position is not set here, so they stay wherever Initialize places
                        // them.
                        if (Global.IsTwoPlayers)
                        {
                            Airplane airplane = new Airplane(Color.Blue);
                            airplane.Initialize();
                            Airplane airplane2 = new Airplane(Color.Black);
                            airplane2.Initialize();
                        }

                        //Save the Generated random number as the last one
                        OldRandom = enemyPattern;

                    }



                }

                

                //Update the Game Objects in the Game
                int totalEnemies = 0; // we need this number to pass it up!
                // The shared list is walked from the end because an object's Update can remove
                // entries. The i < Count test skips indices that removals in this pass have pushed
                // past the end, and it is repeated before the enemy test for the same reason.
                for (int i = GameObject.GameObjects.Count - 1; i >= 0; i--)
                {
                    if (i < GameObject.GameObjects.Count)
                    {
                        GameObject.GameObjects[i].Update(gameTime);

                        // Only non-boss enemies are counted, so the boss never holds up EventReady
                        // and never counts toward the wave cap.
                        if (i < GameObject.GameObjects.Count && GameObject.GameObjects[i].TypeOfObject == ObjectType.Enemy && !GameObject.GameObjects[i].IsBoss)
                        {
                            totalEnemies++;
                        }
                    }
                }

                // Outside events the tally is refreshed every frame. On the first event frame it
                // is taken once and StopEnemyCounter freezes it, so later frames leave EnemyCount
                // alone while the live total is still checked below.
                if (!Camera.EventActive)
                {
                    EnemyCount = totalEnemies;
                }
                if (Camera.EventActive && !Camera.StopEnemyCounter)
                {
                    EnemyCount = totalEnemies;
                    Camera.StopEnemyCounter = true;
                }

                // EventReady is the flag the position events above wait for. It is set on the
                // frame the live tally reaches zero, and the events see it on the next frame.
                if (Camera.StopEnemyCounter && totalEnemies == 0)
                {
                    Camera.EventReady = true;

                }
                #endregion


                if (Global.IsTwoPlayers)
                {
                    // In two-player mode, lives are shared. A player below zero lives is revived
                    // at zero and flagged for respawn by taking one life from a partner with more
                    // than zero. Example: player 0 at -1 and player 1 at 3 gives player 0 zero
                    // lives and a respawn, and player 1 keeps 2. Player 1's case is checked only
                    // when player 0 is not below zero.
                    if (Global.Players[0].PaperAirPlane.PlayerLives < 0)
                    {
                        if (Global.Players[1].PaperAirPlane.PlayerLives > 0)
                        {
                            Global.Players[0].PaperAirPlane.PlayerLives = 0;
                            Global.Players[0].PaperAirPlane.Respawn = true;
                            Global.Players[1].PaperAirPlane.PlayerLives--;
                        }
                
                    }
                    else
                        if (Global.Players[1].PaperAirPlane.PlayerLives < 0)
                        {
                            if (Global.Players[0].PaperAirPlane.PlayerLives > 0)
                            {
                                Global.Players[1].PaperAirPlane.PlayerLives = 0;
                                Global.Players[1].PaperAirPlane.Respawn = true;
                                Global.Players[0].PaperAirPlane.PlayerLives--;
                            }
                            
                        }
                }


                //////////////////////////////////////////////////////

                //Check if the game is over
                //Take into account if its a one or two player game
                if (Global.IsTwoPlayers)
                {
                    //Check if the players have run out of lives
                    if (Global.Players[0].PaperAirPlane.PlayerLives < 0 && Global.Players[1].PaperAirPlane.PlayerLives < 0)
                    {
                        //Wait for the timer to tire out
                        this.ShowGameOverInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        // The game-over screen is requested only after both players have stayed
                        // below zero lives for more than 3 s in total.
                        if (ShowGameOverInterval > 3.0f)
                        {
                           
                            LoadingScreen.Load(this.ScreenManager, false, null, new GameOverScreen());


                        }

                    }


                    // The same RespawnInteval timer serves both players' respawn delays. After 3
                    // s, Initialize puts the plane back in play and the flag is cleared.
                    if (Global.Players[0].PaperAirPlane.Respawn)
                    {
                        this.RespawnInteval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (RespawnInteval > 3.0f)
                        {
                            RespawnInteval = 0.0f;
                            Global.Players[0].PaperAirPlane.Initialize();
                            Global.Players[0].PaperAirPlane.Respawn = false;
                        }
                    }

                    if (Global.Players[1].PaperAirPlane.Respawn)
                    {
                        this.RespawnInteval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (RespawnInteval > 3.0f)
                        {
                            RespawnInteval = 0.0f;
                            Global.Players[1].PaperAirPlane.Initialize();
                            Global.Players[1].PaperAirPlane.Respawn = false;
                        }

                    }

                    //Hide MyHUD on Out of View
                    if ((Global.Players[0].PaperAirPlane.Position.Y < -150 && Global.Players[0].PaperAirPlane.IsAlive) ||
                       (Global.Players[1].PaperAirPlane.Position.Y < -150 && Global.Players[1].PaperAirPlane.IsAlive))
                    {
                        // The HUD turns fully transparent while a living plane is above Y -150,
                        // and it is opaque otherwise.
                        PlayerHUD.Alpha = 0;
                    }
                    else
                    {
                        PlayerHUD.Alpha = 255;
                    }
                    // Example: two players with 1 and 2 buddies give a cap of 20 + 3 * 5 = 35. The
                    // wave check on the next frame uses that cap.
                    MaxEnemyCount = 20 + (Global.Players[0].PaperAirPlane.Buddies.Count + Global.Players[1].PaperAirPlane.Buddies.Count) * 5;
                }
                else
                {
                    //Check if the player has runned out of lives
                    if (Global.Players[0].PaperAirPlane.PlayerLives < 0)
                    {
                        //Wait for the timer to tire out
                        this.ShowGameOverInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (ShowGameOverInterval > 3.0f)
                        {
                           
                                // In single-player, the game-over screen follows once the player's
                                // lives have stayed below zero for more than 3 s.
                                LoadingScreen.Load(this.ScreenManager, false, null, new GameOverScreen());

                            

                        }

                    }

                    if (Global.Players[0].PaperAirPlane.Respawn)
                    {
                        this.RespawnInteval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (RespawnInteval > 3.0f)
                        {
                            RespawnInteval = 0.0f;
                            Global.Players[0].PaperAirPlane.Initialize();
                            Global.Players[0].PaperAirPlane.Respawn = false;
                        }
                    }
                    // Example: one buddy raises the cap to 25 and three buddies raise it to 35.
                    // The cap takes effect at the next frame's wave check.
                    MaxEnemyCount = 20 + Global.Players[0].PaperAirPlane.Buddies.Count * 5;
                    //Hide MyHUD on Out of View
                    if (Global.Players[0].PaperAirPlane.Position.Y < -150)
                    {
                        PlayerHUD.Alpha = 0;
                    }
                    else
                    {
                        PlayerHUD.Alpha = 255;
                    }
                }

                if (Camera.LevelOver)
                {
                    // Once the level is over, the music is stopped and the two end timers start
                    // accumulating.
                    if (MediaPlayer.State != MediaState.Stopped)
                    {
                        MediaPlayer.Stop();
                    }
                    this.ShowArrowInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    this.EndOfLevelExplosionInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;

                    // On every frame while LevelOver is set, each enemy and each enemy or boss
                    // projectile is sent Die with false as the second argument. Player projectiles
                    // are left alone.
                    for (int i = 0; i < GameObject.GameObjects.Count; i++)
                    {
                        if (GameObject.GameObjects[i].TypeOfObject == ObjectType.Enemy ||
                            GameObject.GameObjects[i].TypeOfObject == ObjectType.Projectile)
                        {
                            if (GameObject.GameObjects[i].TypeOfObject == ObjectType.Projectile)
                            {
                                //If Projectile, check wether is enemy,if so remove it
                                Projectile projectile = GameObject.GameObjects[i] as Projectile;
                                if (projectile.TypeOfProjectile == Projectile.ProjectileType.EnemyProjectile ||
                                    projectile.TypeOfProjectile == Projectile.ProjectileType.BossProjectile)
                                {
                                    GameObject.GameObjects[i].Die(GameObject.GameObjects[i], false);
                                }
                            }
                            else
                            {
                                GameObject.GameObjects[i].Die(GameObject.GameObjects[i], false);
                            }
                        }
                    }

                    // Explosions play every 0.1 s during the first 3 s of ShowArrowInterval.
                    // Next(6700, 6900) gives X from 6700 to 6899, and Next(0, 360) - 100 gives Y
                    // from -100 to 259.
                    if (EndOfLevelExplosionInterval > 0.1f && ShowArrowInterval < 3.0f)
                    {
                        EndOfLevelExplosionInterval = 0.0f;

                        SoundManager.PlayEnemyExplosion();

                        double explosionX = Global.GlobalRandom.Next(6700, 6900);
                        double explosionY = Global.GlobalRandom.Next(0, 360) - 100;

                        ParticleEngine.Collection.Add(new SparrowExplosion(new Vector2((float)explosionX, (float)explosionY)));

                    }

                   
                    if (Global.IsTwoPlayers)
                    {//Check Wether the player crossed the finish line
                        // A plane reaches the finish when its X plus half the red plane texture's
                        // width is past 6900, and either plane is enough in two-player mode. The
                        // return skips the rest of this frame once the next level starts loading.
                        if (Global.Players[0].PaperAirPlane.Position.X + PaperAirplane.Red_PaperAirplane_Texture.Width / 2 > 6900 ||
                            Global.Players[1].PaperAirPlane.Position.X + PaperAirplane.Red_PaperAirplane_Texture.Width / 2 > 6900)
                        {

                            //Change Screens
                            
                            LoadingScreen.Load(this.ScreenManager, true, null, new LevelThree());
                            return;
                        }
                    }
                    else
                    {//Check Wether the player crossed the finish line
                        if (Global.Players[0].PaperAirPlane.Position.X + PaperAirplane.Red_PaperAirplane_Texture.Width / 2 > 6900)
                        {
                                //Change Screens
                                
                                LoadingScreen.Load(this.ScreenManager, true, null, new LevelThree());
                                return;

                            
                        }
                    }
                    
                }
            }

        }

        /// <summary>
        /// Throws for null input. While the screen is active, each player in turn may pause or
        /// steer. When a player pauses, the method returns, so players after that one get no plane
        /// input this frame.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            // Look up inputs for the active player profile.
            if (this.IsActive)
            {
                for (int i = 0; i < Global.Players.Count; i++)
                {
                    // Handle pause input.
                    if (!this.HandlePlayerInput(input, Global.Players[i].PlayerIndex))
                    {
                        return;
                    }


                    // Handle keyboard/gamepad input, Paer AirPlane Controls!
                    Global.Players[i].PaperAirPlane.HandleInput(input);

                }

            }
        }

        /// <summary>
        /// Returns false after adding a pause menu for this player when they press pause or their
        /// pad has dropped. Otherwise it returns true so the caller goes on to steer the plane.
        /// </summary>
        private bool HandlePlayerInput(InputState input, PlayerIndex playerIndex)
        {
            // Look up inputs for the active player profile
            GamePadState gamePadState = input.CurrentGamePadStates[(int)playerIndex];

            // A pad counts as dropped only if it is disconnected now but was connected before. A
            // player who never had a pad connected does not trigger the pause.
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[(int)playerIndex];

            if (input.IsPauseGame(playerIndex) || gamePadDisconnected)
            {
                ScreenManager.AddScreen(new PauseMenuScreen(playerIndex), playerIndex);
                return false;
            }
            else
            {

                return true;

            }
        }


        /// <summary>
        /// Draws the whole level in one SpriteBatch pass through the camera transformation. The
        /// order is sections, scenery of the active sections, all game objects, the finish arrow,
        /// the HUDs and particles, and then the transition fade.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Only the colour target is cleared. The depth and stencil values are passed but have
            // no effect with ClearOptions.Target.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.CornflowerBlue, 0, 0);

            //Begin SpriteBatch with Transformation View.
            spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied, null, null, null, null, Camera.GetCameraTransformation(ScreenManager.GraphicsDevice));

            //Draw Backgrounds & Game Objects
            for (int i = 0; i < this.Screens.Count; i++)
            {
                // FrontToBack sorts sprites by layer depth. Backgrounds use 0.1, the arrow 0.11,
                // foregrounds 0.12 and props 0.13, so these depths decide how the layers stack,
                // not the order of the calls.
                this.Screens[i].Draw(this.spriteBatch);
            }
            //Draw The Props in the visible screens
            //Foregorund items in view
            if (!Foreground00_Pivot)
            {
                // The sway advances once per Draw call, not per unit of game time. At 0.005 per
                // step, a full swing from -0.2 to 0.2 takes 80 calls.
                if (Foreground00_Rotation > -0.2f)
                {
                    Foreground00_Rotation -= 0.005f;
                }
                else
                {
                    Foreground00_Pivot = true;
                }

            }
            else
            {
                if (Foreground00_Rotation < 0.2f)
                {
                    Foreground00_Rotation += 0.005f;
                }
                else
                {
                    Foreground00_Pivot = false;
                }
            }

            if (!Foreground01_Pivot)
            {
                if (Foreground01_Rotation < 0.2f)
                {
                    Foreground01_Rotation += 0.005f;
                }
                else
                {
                    Foreground01_Pivot = true;
                }

            }
            else
            {
                if (Foreground01_Rotation > -0.2f)
                {
                    Foreground01_Rotation -= 0.005f;
                }
                else
                {
                    Foreground01_Pivot = false;
                }
            }

            #region Draw Backgrounds and Foregrounds
            // Scenery for each section is drawn only while SynchronizeScreens has marked that
            // section active. Sections 1 and 5 have no scenery blocks here.
            if (Screens[0].IsActive)
            {
                //Backgrounds
                spriteBatch.Draw(Background_1, Camera.GetScreenPostion(new Vector2(200f, 160f)),
                                     null, Color.White, 0f, Vector2.Zero, 1f,
                                     SpriteEffects.None, 0.1f);
                spriteBatch.Draw(Background_2, Camera.GetScreenPostion(new Vector2(670f, 0f)),
                                     null, Color.White, 0f, Vector2.Zero, 1f,
                                     SpriteEffects.None, 0.1f);

                spriteBatch.Draw(Background_3, Camera.GetScreenPostion(new Vector2(910f, 140)),
                                     null, Color.White, 0f, Vector2.Zero, 1f,
                                     SpriteEffects.None, 0.1f);
                spriteBatch.Draw(Background_4, Camera.GetScreenPostion(new Vector2(810f, 500f)),
                                    null, Color.White, 0f, Vector2.Zero, 1f,
                                    SpriteEffects.None, 0.1f);
                spriteBatch.Draw(Background_5, Camera.GetScreenPostion(new Vector2(1642f, 196f)),
                                    null, Color.White, 0f, Vector2.Zero, 1f,
                                    SpriteEffects.None, 0.1f);

                //Foregrounds
                spriteBatch.Draw(Foreground_1, Camera.GetScreenPostion(new Vector2(372f, 274f)),
                                    null, Color.White, 0f, Vector2.Zero, 1f,
                                    SpriteEffects.None, 0.12f);
                spriteBatch.Draw(Foreground_2, Camera.GetScreenPostion(new Vector2(1269f, 0f)),
                                    null, Color.White, 0f, Vector2.Zero, 1f,
                                    SpriteEffects.None, 0.12f);
                //Foreground Props
                spriteBatch.Draw(Foreground00_1, Camera.GetScreenPostion(new Vector2(623f, 360f)), null, Color.White,
                                Foreground00_Rotation, new Vector2(Foreground00_1.Width / 2, Foreground00_1.Height / 2), 1f, SpriteEffects.None, 0.13f);
                // Props rotate about their centre, at half their width and height. Neighbouring
                // props alternate between the two sway angles, so they swing in opposite
                // directions.
                spriteBatch.Draw(Foreground00_2, Camera.GetScreenPostion(new Vector2(527f, 522f)), null, Color.White,
                                Foreground01_Rotation, new Vector2(Foreground00_2.Width / 2, Foreground00_2.Height / 2), 1f, SpriteEffects.None, 0.13f);
                spriteBatch.Draw(Foreground00_3, Camera.GetScreenPostion(new Vector2(754f, 577f)), null, Color.White,
                                Foreground00_Rotation, new Vector2(Foreground00_3.Width / 2, Foreground00_3.Height / 2), 1f, SpriteEffects.None, 0.13f);
                spriteBatch.Draw(Foreground00_4, Camera.GetScreenPostion(new Vector2(1367f, 296f)), null, Color.White,
                                Foreground01_Rotation, new Vector2(Foreground00_4.Width / 2, Foreground00_4.Height / 2), 1f, SpriteEffects.None, 0.13f);
                spriteBatch.Draw(Foreground00_5, Camera.GetScreenPostion(new Vector2(1674f, 209f)), null, Color.White,
                                Foreground00_Rotation, new Vector2(Foreground00_5.Width / 2, Foreground00_5.Height / 2), 1f, SpriteEffects.None, 0.13f);


            }

            if (Screens[2].IsActive)
            {
                //Backgrounds
                this.spriteBatch.Draw(this.Background_6, Camera.GetScreenPostion(new Vector2(2624f, 200f)),
                                     null, Color.White, 0f, Vector2.Zero, 1f,
                                     SpriteEffects.None, 0.1f);
                this.spriteBatch.Draw(this.Background_7, Camera.GetScreenPostion(new Vector2(3182f, 431f)),
                                     null, Color.White, 0f, Vector2.Zero, 1f,
                                     SpriteEffects.None, 0.1f);
                //Foregrounds
                this.spriteBatch.Draw(this.Foreground_3, Camera.GetScreenPostion(new Vector2(2659f, 0f)),
                                     null, Color.White, 0f, Vector2.Zero, 1f,
                                     SpriteEffects.None, 0.12f);
                spriteBatch.Draw(Foreground00_4, Camera.GetScreenPostion(new Vector2(1367f, 296f)), null, Color.White,
                              Foreground01_Rotation, new Vector2(Foreground00_4.Width / 2, Foreground00_4.Height / 2), 1f, SpriteEffects.None, 0.13f);
                spriteBatch.Draw(Foreground00_5, Camera.GetScreenPostion(new Vector2(1674f, 209f)), null, Color.White,
                                Foreground00_Rotation, new Vector2(Foreground00_5.Width / 2, Foreground00_5.Height / 2), 1f, SpriteEffects.None, 0.13f);

                //Foreground Props
                this.spriteBatch.Draw(this.Foreground00_6, Camera.GetScreenPostion(new Vector2(3102f, 121f)), null, Color.White,
                                Foreground01_Rotation, new Vector2(Foreground00_6.Width / 2, Foreground00_6.Height / 2), 1f, SpriteEffects.None, 0.13f);
                this.spriteBatch.Draw(this.Foreground00_7, Camera.GetScreenPostion(new Vector2(2802f, 487f)), null, Color.White,
                                Foreground00_Rotation, new Vector2(Foreground00_7.Width / 2, Foreground00_7.Height / 2), 1f, SpriteEffects.None, 0.13f);
                this.spriteBatch.Draw(this.Foreground00_8, Camera.GetScreenPostion(new Vector2(3466f, 357f)), null, Color.White,
                                Foreground01_Rotation, new Vector2(Foreground00_8.Width / 2, Foreground00_8.Height / 2), 1f, SpriteEffects.None, 0.13f);

            }

            if (Screens[3].IsActive)
            {
                this.spriteBatch.Draw(this.Background_8, Camera.GetScreenPostion(new Vector2(4133f, 157f)),
                                     null, Color.White, 0f, Vector2.Zero, 1f,
                                     SpriteEffects.None, 0.1f);
                this.spriteBatch.Draw(this.Background_9, Camera.GetScreenPostion(new Vector2(3828f, 442f)),
                                     null, Color.White, 0f, Vector2.Zero, 1f,
                                     SpriteEffects.None, 0.1f);
                this.spriteBatch.Draw(this.Background_10, Camera.GetScreenPostion(new Vector2(4207f, 24f)),
                                     null, Color.White, 0f, Vector2.Zero, 1f,
                                     SpriteEffects.None, 0.1f);
                this.spriteBatch.Draw(this.Background_11, Camera.GetScreenPostion(new Vector2(4713f, 139f)),
                                     null, Color.White, 0f, Vector2.Zero, 1f,
                                     SpriteEffects.None, 0.1f);
                this.spriteBatch.Draw(this.Background_12, Camera.GetScreenPostion(new Vector2(5243f, 149f)),
                                     null, Color.White, 0f, Vector2.Zero, 1f,
                                     SpriteEffects.None, 0.1f);
                this.spriteBatch.Draw(this.Background_13, Camera.GetScreenPostion(new Vector2(5637f, 452f)),
                                     null, Color.White, 0f, Vector2.Zero, 1f,
                                     SpriteEffects.None, 0.1f);
                this.spriteBatch.Draw(this.Foreground_4, Camera.GetScreenPostion(new Vector2(4857f, 0f)),
                                     null, Color.White, 0f, Vector2.Zero, 1f,
                                     SpriteEffects.None, 0.12f);

                spriteBatch.Draw(Foreground00_9, Camera.GetScreenPostion(new Vector2(5085f, 196f)), null, Color.White,
                               Foreground00_Rotation, new Vector2(Foreground00_9.Width / 2, Foreground00_9.Height / 2), 1f, SpriteEffects.None, 0.13f);
            }

            if (Screens[4].IsActive)
            {
                //Backgrounds
                spriteBatch.Draw(this.Background_14, Camera.GetScreenPostion(new Vector2(5649f, 0f)),
                                     null, Color.White, 0f, Vector2.Zero, 1f,
                                     SpriteEffects.None, 0.1f);
                spriteBatch.Draw(this.Background_15, Camera.GetScreenPostion(new Vector2(5909f, 330f)),
                                    null, Color.White, 0f, Vector2.Zero, 1f,
                                    SpriteEffects.None, 0.1f);
                spriteBatch.Draw(this.Background_16, Camera.GetScreenPostion(new Vector2(6768f, 0f)),
                                   null, Color.White, 0f, Vector2.Zero, 1f,
                                   SpriteEffects.None, 0.1f);
            }

            #endregion

            // Game objects are drawn in list order, but the depth sort set in Begin decides how
            // they finally stack.
            for (int i = 0; i < GameObject.GameObjects.Count; i++)
            {
                GameObject.GameObjects[i].Draw(spriteBatch);
            }

            if (Camera.LevelOver)
            {
                // The arrow appears once ShowArrowInterval passes 5 s, which is two seconds after
                // the explosions stop. It then moves 3 units per Draw call between X 6700 and
                // 6750.
                if (ShowArrowInterval > 5f)
                {
                    #region Animate Arrow
                    if (ArrowMovingRight)
                    {
                        if (BigArrowPosition.X < 6750)
                        {
                            BigArrowPosition.X += 3f;
                        }
                        else
                        {
                            ArrowMovingRight = false;
                        }
                    }
                    else
                    {
                        if (BigArrowPosition.X > 6700)
                        {
                            BigArrowPosition.X -= 3f;
                        }
                        else
                        {
                            ArrowMovingRight = true;
                        }

                    }
                    Vector2 origin = new Vector2(BigArrow.Width / 2, BigArrow.Height / 2);
                    spriteBatch.Draw(BigArrow, BigArrowPosition, null, Color.White,
                                0f,
                                origin,
                                1f, SpriteEffects.None, 0.11f);
                    #endregion
                }

            }
            //Draw Player's Stuff
            if (Global.IsTwoPlayers)
            {
                // A HUD is drawn only when the player list size matches the game mode and that
                // player still has zero or more lives.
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

            // Particles are drawn in the same batch as everything else, before the batch ends.
            ParticleEngine.Draw(spriteBatch);

            // The fade runs after End so that it covers the finished frame. It passes 255 -
            // TransitionAlpha to FadeBackBufferToBlack.
            spriteBatch.End();

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
                this.ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }

        #region Helpers

        /// <summary>
        /// Works out the active sections only when the camera X differs from OldPosition. It finds
        /// the section whose span contains the camera X, activates that section and its direct
        /// neighbours, and clears the rest. Example: a camera X inside Screens[3] activates
        /// sections 2, 3 and 4.
        /// </summary>
        void SynchronizeScreens()
        {
            if (Camera.OldPosition.X != Camera.Position.X)
            {
                for (int i = 0; i < this.Screens.Count; i++)
                {
                    // Both comparisons are strict. A camera X exactly on a section's left edge
                    // matches no section, so OldPosition is not updated and the search runs again
                    // on the next frame.
                    if (Camera.Position.X > this.Screens[i].Position.X &&
                        Camera.Position.X < this.Screens[i].Position.X + this.Screens[i].ScreenWidth)
                    {
                        //Synchronize the OldPosition Values
                        Camera.OldPosition.X = Camera.Position.X;

                        // Each case marks the found section and the sections next to it. That is
                        // three sections in the middle of the level and two at either end, since
                        // sections 0 and 5 have only one neighbour.
                        switch (i)
                        {
                            //If its the first Screen
                            case 0:
                                this.Screens[0].IsActive = true;
                                this.Screens[1].IsActive = true;
                                this.Screens[2].IsActive = false;
                                this.Screens[3].IsActive = false;
                                this.Screens[4].IsActive = false;
                                this.Screens[5].IsActive = false;
                                break;

                            case 1:// if its the second
                                this.Screens[0].IsActive = true;
                                this.Screens[1].IsActive = true;
                                this.Screens[2].IsActive = true;
                                this.Screens[3].IsActive = false;
                                this.Screens[4].IsActive = false;
                                this.Screens[5].IsActive = false;
                                break;

                            case 2://If its the third
                                this.Screens[0].IsActive = false;
                                this.Screens[1].IsActive = true;
                                this.Screens[2].IsActive = true;
                                this.Screens[3].IsActive = true;
                                this.Screens[4].IsActive = false;
                                this.Screens[5].IsActive = false;
                                break;
                            case 3:
                                this.Screens[0].IsActive = false;
                                this.Screens[1].IsActive = false;
                                this.Screens[2].IsActive = true;
                                this.Screens[3].IsActive = true;
                                this.Screens[4].IsActive = true;
                                this.Screens[5].IsActive = false;
                                break;

                            case 4:
                                this.Screens[0].IsActive = false;
                                this.Screens[1].IsActive = false;
                                this.Screens[2].IsActive = false;
                                this.Screens[3].IsActive = true;
                                this.Screens[4].IsActive = true;
                                this.Screens[5].IsActive = true;
                                break;

                            case 5:
                                this.Screens[0].IsActive = false;
                                this.Screens[1].IsActive = false;
                                this.Screens[2].IsActive = false;
                                this.Screens[3].IsActive = false;
                                this.Screens[4].IsActive = true;
                                this.Screens[5].IsActive = true;
                                break;

                            default:
                                break;
                        }
                    }

                }
            }
        }
        #endregion

        #endregion






    }
}
