/*
 * Runs the bedroom level as one screen of the screen manager: LoadContent loads the level's
 * textures and every entity class's shared content and resets the static Camera flags, Update
 * moves the camera, spawns enemies, parachuters and power-up balloons on timers and runs scripted
 * stops at fixed camera X positions, and Draw paints the six backdrops, their animated props, all
 * game objects, particles and HUDs. The stops talk through Camera flags: EventActive halts normal
 * spawning, StopEnemyCounter freezes the enemy tally, and EventReady turns true once no ordinary
 * enemy is left, which releases the UFO boss, the parachute waves and the fan boss fight.
 * SynchronizeScreens marks which backdrops lie near the camera so Draw only paints props for
 * those. Once Camera.LevelOver is set, explosions play, an arrow appears, and flying past X 6900
 * loads the next screen.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace PaperSky
{
    /// <summary>
    /// The first level of the game, set in a bedroom.
    /// </summary>
    public class LevelOne : GameScreen
    {
        #region Fields

        /// <summary>
        /// Content manager owned by this screen; it is created in LoadContent only when null,
        /// passed to every entity class's static LoadContent, and unloaded and nulled in
        /// UnloadContent, so all textures loaded through it live exactly as long as the level.
        /// </summary>
        ContentManager content;
        /// <summary>
        /// Borrowed from ScreenManager rather than created here, so UnloadContent only drops the
        /// reference and does not dispose it.
        /// </summary>
        SpriteBatch spriteBatch;
        Texture2D OnePixel;
        Texture2D BigArrow;

        /// <summary>
        /// World position of the end-of-level arrow; Draw swings its X between 6700 and 6750 and
        /// draws it straight into the camera-transformed batch without converting it through
        /// Camera.GetScreenPostion.
        /// </summary>
        Vector2 BigArrowPosition = new Vector2(6700, 0);
        /// <summary>
        /// Seconds since Camera.LevelOver was seen; explosions run while it is under 3 and the
        /// arrow shows once it passes 5. Nothing in this class sets it back to zero.
        /// </summary>
        float ShowArrowInterval = 0;
        /// <summary>
        /// Seconds since the last end-of-level explosion; it is cleared each time it passes 0.1, so
        /// explosions come roughly ten per second during the first three seconds.
        /// </summary>
        float EndOfLevelExplosionInterval = 0;
        /// <summary>
        /// Starts false, so on the arrow's first frame at X 6700 the left-moving branch finds it
        /// already at the left limit and flips it to move right.
        /// </summary>
        bool ArrowMovingRight;

        /// <summary>
        /// Built with 5 when the screen object is created, before LoadContent runs; it is only
        /// initialized and placed at (6858, 120) when the camera reaches X 5950 and made harmful at
        /// X 6400.
        /// </summary>
        FanBoss boss = new FanBoss(5);

    
        /// <summary>
        /// Seconds since the last enemy wave; a new wave is only tried once it passes
        /// EmitEnemyRate, 3.5 seconds.
        /// </summary>
        float EmitEnemyInterval = 0;
        float EmitEnemyRate = 3.50f;

        /// <summary>
        /// Seconds since the last parachuter drop; drops only happen inside a successful enemy
        /// wave, once this passes 5 seconds and the camera is beyond X 1600.
        /// </summary>
        float EmitParachuterInterval = 0;
        float EmitParachuterRate = 5f;

        /// <summary>
        /// Seconds since the last balloon; one spawns each time it passes 17 seconds unless the
        /// level is over.
        /// </summary>
        float SpawnPowerUpInterval = 0;
        float SpawnPowerUpRate = 17;

        /// <summary>
        /// Number of living non-boss enemies from the last object pass; outside events it tracks
        /// the live count, and at X 5950 a non-zero value keeps the camera locked.
        /// </summary>
        int EnemyCount = 0;
        /// <summary>
        /// Spawning stops while EnemyCount reaches this cap; Update recomputes it every frame as 20
        /// plus 5 for each buddy the players have.
        /// </summary>
        int MaxEnemyCount = 20;
        /// <summary>
        /// Last pattern number used, shared by the parachute event and the enemy spawner so neither
        /// repeats the previous roll; because it starts at 0, pattern 0 can never be the first
        /// wave.
        /// </summary>
        public byte OldRandom = 0;

        /// <summary>
        /// Counts Update calls, not seconds, while the parachute event at X 4500 is ready; a wave
        /// drops once it passes 150.
        /// </summary>
        public float ParachuteEventInterval;

        /// <summary>
        /// Seconds during which every player has run out of lives; the game over screen loads after
        /// 3.
        /// </summary>
        public float ShowGameOverInterval = 0;
        /// <summary>
        /// Seconds a downed plane has waited to respawn; in two-player mode both players' respawn
        /// branches add to this one timer.
        /// </summary>
        public float RespawnInteval = 0;

        #region Bosses Fields;
        /// <summary>
        /// Stays null until the UFO fight at X 3200 is ready; nothing in this class sets it back to
        /// null, so one UFO boss is created per level instance.
        /// </summary>
        UFOBoss ufoboss;
        #endregion
        #region Screens Fields

        /// <summary>
        /// The six backdrop screens in left-to-right order; indexes 0 to 5 match the cases in
        /// SynchronizeScreens and the Screens[n] checks in Draw.
        /// </summary>
        List<InLevelScreen> Screens;

        Texture2D Screen0;
        Texture2D Screen1;
        Texture2D Screen2;
        Texture2D Screen3;
        Texture2D Screen4;
        Texture2D Screen5;

        Texture2D Rope_0;
        Texture2D Rope_1;


        Texture2D Star_0;
        Texture2D Star_1;
        Vector2 Star_0_Origin = Vector2.Zero;
        Vector2 Star_1_Origin = Vector2.Zero;

        /// <summary>
        /// SwingRotation rocks between about -0.3 and 0.3 radians and SpinRotation only grows; both
        /// advance once per Draw call and are shared by every swinging or spinning prop.
        /// </summary>
        float SwingRotation = 0, SpinRotation = 0;
        /// <summary>
        /// Chooses the swing direction: false moves SwingRotation down toward -0.3, true moves it
        /// up toward 0.3.
        /// </summary>
        bool Star0_OppositeDirection = false;
         
        Texture2D Rope_2;
        Texture2D Meteor_0;
        Texture2D Meteor_1;
        Texture2D Meteor_2;

        Texture2D Rope_3;
        Texture2D Rope_4;
        Texture2D Star_2;
        Texture2D Planet_0;

        Texture2D Rope_5;
        Texture2D Rope_6;
        Texture2D Star_3;
        Texture2D Planet_1;
        /// <summary>
        /// Rotation pivots for the two planets, filled in LoadContent from the texture size plus
        /// fixed pixel offsets.
        /// </summary>
        Vector2 MarsOrigin = Vector2.Zero;
        Vector2 JupiterOrigin;

        Texture2D WindowSill;

        #endregion

   
        #endregion


        /// <summary>
        /// Constructor.
        /// </summary>
        public LevelOne()
        {
            // Fade-in and fade-out lengths used by the screen manager; Draw fades the back buffer
            // while TransitionPosition is above zero.
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
           
        }


        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            // Only created when missing, so calling LoadContent again on the same instance reuses
            // the existing manager.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            
            spriteBatch = ScreenManager.SpriteBatch;

            // Loaded here and released in UnloadContent.
            OnePixel = content.Load<Texture2D>("blank");
            BigArrow = content.Load<Texture2D>(@"Misc\BigArrow");

            // Each entity class loads its shared textures through this screen's manager; these
            // calls must finish before Update creates any of those objects, and UnloadContent
            // calls the matching UnloadContent for each one.
            ParticleEngine.LoadContent(content);
          
            PaperAirplane.LoadContent(content);
            PaperBallProjectile.LoadContent(content);
            EnemyProjectile.LoadContent(content);

            PaperHelicopter.LoadContent(content);
            PaperUFO.LoadContent(content);
            PaperUFO_PlusOne.LoadContent(content);
            PaperParachuter.LoadContent(content);

            UFOBoss.LoadContent(content);
            FanBoss.LoadContent(content);
            
            PlayerHUD.LoadContent(content);

            PowerUp.LoadContent(content);


            #region Screens
            // Rebuilt on every load, so a second LoadContent does not stack extra screens onto an
            // old list.
            Screens = new List<InLevelScreen>();

            Screen0 = content.Load<Texture2D>(@"Levels\Bedroom\screen0");
            Screen1 = content.Load<Texture2D>(@"Levels\Bedroom\screen1");
            Screen2 = content.Load<Texture2D>(@"Levels\Bedroom\screen2");
            Screen3 = content.Load<Texture2D>(@"Levels\Bedroom\screen3");
            Screen4 = content.Load<Texture2D>(@"Levels\Bedroom\screen4");
            Screen5 = content.Load<Texture2D>(@"Levels\Bedroom\screen5");

            // Backdrops sit 1280 world units apart, from X 0 to X 6400, so the six of them span
            // 7680, the same width given to Camera.PlayArea below.
            Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(0, 0)), Screen0));
            Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(1280, 0)), Screen1));
            Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(2560, 0)), Screen2));
            Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(3840, 0)), Screen3));
            Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(5120, 0)), Screen4));
            Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(6400, 0)), Screen5));

            Rope_0 = content.Load<Texture2D>(@"Levels\Bedroom\MediumStarRope");
            Rope_1 = content.Load<Texture2D>(@"Levels\Bedroom\GiantStarRope");
            Rope_2 = content.Load<Texture2D>(@"Levels\Bedroom\MeteorRopes");
            Rope_3 = content.Load<Texture2D>(@"Levels\Bedroom\SmallStarRope");
            Rope_4 = content.Load<Texture2D>(@"Levels\Bedroom\MarsRope");
            Rope_5 = content.Load<Texture2D>(@"Levels\Bedroom\BigStarRope");
            Rope_6 = content.Load<Texture2D>(@"Levels\Bedroom\JupiterRope");

            Star_0 = content.Load<Texture2D>(@"Levels\Bedroom\MediumStar");
            Star_1 = content.Load<Texture2D>(@"Levels\Bedroom\GiantStar");
            Star_2 = content.Load<Texture2D>(@"Levels\Bedroom\SmallStar");
            Star_3 = content.Load<Texture2D>(@"Levels\Bedroom\BigStar");

            Meteor_0 = content.Load<Texture2D>(@"Levels\Bedroom\meteor1");
            Meteor_1 = content.Load<Texture2D>(@"Levels\Bedroom\meteor2");
            Meteor_2 = content.Load<Texture2D>(@"Levels\Bedroom\meteor3");

            Planet_0 = content.Load<Texture2D>(@"Levels\Bedroom\mars");
            Planet_1 = content.Load<Texture2D>(@"Levels\Bedroom\Jupiter");
            // The pivot is the texture centre moved by (31, -23) pixels; for example a 200 by 100
            // texture gives (100 + 31, 50 - 23) = (131, 27). Integer division drops any odd half
            // pixel.
            JupiterOrigin = new Vector2(Planet_1.Width / 2 + 31, Planet_1.Height / 2 -23);
            // Same pattern for Mars: centre moved by (32, -13) pixels.
            MarsOrigin = new Vector2((Planet_0.Width / 2) + 32, (Planet_0.Height / 2) - 13);
            // Star pivots are their exact centres, so SwingRotation and SpinRotation turn them in
            // place around the point they are drawn at.
            Star_0_Origin = new Vector2(Star_0.Width / 2, Star_0.Height / 2);
            Star_1_Origin = new Vector2(Star_1.Width / 2, Star_1.Height / 2);

            WindowSill = content.Load<Texture2D>(@"Levels\Bedroom\WindowSill");
            #endregion

        
            // Calculate safe area.
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            // Get the title safe area for our current view port. The title safe area is the area within which it is safe to draw without being cut off
            // by the users television.
            Rectangle safeBounds = viewport.TitleSafeArea;
            // The right and bottom edges of the viewport.
            int viewportRight = viewport.X + viewport.Width;
            int viewportBottom = viewport.Y + viewport.Height;

            // The camera keeps the distance of each safe area edge from the matching viewport edge.
            Camera.LeftSafeArea = safeBounds.X - viewport.X;
            // Example: a viewport 1280 wide at X 0 whose title safe area ends at 1216 gives a
            // right margin of 1280 - 1216 = 64.
            Camera.RightSafeArea = viewportRight - safeBounds.Right;
            Camera.TopSafeArea = safeBounds.Top - viewport.Y;
            Camera.BottomSafeArea = viewportBottom - safeBounds.Bottom;

            // Camera members are static and outlive this screen, so every field the level depends
            // on is reset here before play starts.
            Camera.Position = Vector2.Zero;
            Vector2 playAreaTopLeft = Camera.GetScreenPostion(new Vector2(0, 0)); 
            // Play area width 7680 equals six backdrops of 1280; its height comes from
            // Global.ScreenHeight.
            Camera.PlayArea = new Rectangle((int)playAreaTopLeft.X, (int)playAreaTopLeft.Y, 7680, Global.ScreenHeight);
            // Set apart from Position (zero), so the first SynchronizeScreens call sees a change
            // and picks the active backdrops.
            Camera.OldPosition = Vector2.One;
            // These flags drive the scripted stops in Update; any left true from an earlier run
            // would block spawning or skip an event.
            Camera.IsLocked = false;
            Camera.StopEnemies = false;
            Camera.BossFight = false;
            Camera.EventActive = false;
            Camera.LevelOver = false;
            Camera.StopEnemyCounter = false;
            Camera.EventReady = false;

            #region PaperAirplanes initialization.
            // Two-player mode initializes both planes; otherwise only the first player's plane is
            // set up.
            if (Global.IsTwoPlayers)
            {
               
                Global.Players[0].PaperAirPlane.Initialize();
                Global.Players[1].PaperAirPlane.Initialize();
            }
            else
                Global.Players[0].PaperAirPlane.Initialize();
            #endregion

            //Once the load has finished, we use ResetElapsedTime to tell the game's
            //timing mechanism that we have just finished a very long frame, and that
            //it should not try to catch up.
            System.Threading.Thread.Sleep(2000);
            // The level track only starts when nothing is playing, so a track already playing
            // carries on; volume and looping are applied on every load.
            if (MediaPlayer.State != MediaState.Playing)
                MediaPlayer.Play(PaperSky.LevelOneTrack);
            MediaPlayer.Volume = Global.MusicVolume;
            MediaPlayer.IsRepeating = true;
            ScreenManager.Game.ResetElapsedTime();
        }


        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
 
            // Unloading the manager frees every texture loaded through it; the field is nulled so
            // a later LoadContent builds a new one.
            content.Unload();
            content = null;
            spriteBatch = null;
           
            // Each entity class's shared content is released in turn, mirroring the LoadContent
            // calls.
            PaperAirplane.UnloadContent();
            PaperBallProjectile.UnloadContent();
            PaperHelicopter.UnloadContent();
            ParticleEngine.UnloadContent();
            PaperParachuter.UnloadContent();
            EnemyProjectile.UnloadContent();
            PaperUFO.UnloadContent();
            PaperUFO_PlusOne.UnloadContent();
            UFOBoss.UnloadContent();
            PlayerHUD.UnloadContent();
            PowerUp.UnloadContent();
            FanBoss.UnloadContent();

            // Stops the level music when the screen leaves.
            MediaPlayer.Stop();

            Rope_0 = null;
            Rope_1 = null;
            Rope_2 = null;
            Rope_3 = null;
            Rope_4 = null;
            Rope_5 = null;
            Rope_6 = null;

            Star_0 = null;
            Star_1 = null;
            Star_2 = null;
            Star_3 = null;

            Meteor_0 = null;
            Meteor_1 = null;
            Meteor_2 = null;

            Planet_0 = null;
            Planet_1 = null;

            WindowSill = null;
            OnePixel = null;
            BigArrow = null;
            Screen0 = null;
            Screen1 = null;
            Screen2 = null;
            Screen3 = null;
            Screen4 = null;
            Screen5 = null;
            // These static collections are shared across screens, so they are emptied here to keep
            // this level's objects, colliders and particles out of the next screen.
            CollisionManager.Collection.Clear();
            GameObject.GameObjects.Clear();
            ParticleEngine.Collection.Clear();
            // Each backdrop gets its own UnloadScreen call after the content manager has already
            // been unloaded.
            for (int i = 0; i < Screens.Count; i++)
                Screens[i].UnloadScreen();
            // Forces a full garbage collection right after the release.
            System.GC.Collect();
        }


        #region Update and Draw

        /// <summary>
        /// Gets a value indicating whether this instance is active.
        /// </summary>
        private bool IsActive
        {
            // Private wrapper that returns the base screen's IsActive unchanged.
            get { return base.IsActive; }
        }

        /// <summary>
        /// Updates the state of the game. This method checks the GameScreen.IsActive
        /// property, so the game will stop updating when the pause menu is active,
        /// or if you tab away to a different application.
        /// This method checks for it's enemies first and if all of them are killed a boss appears
        /// handled by the EventActive true/false.
        /// The boss's position only changes in this function, however the camera never moves
        /// during an event.
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="otherScreenHasFocus"></param>
        /// <param name="coveredByOtherScreen"></param>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // The base update runs first so transition state and IsActive are current for the
            // checks below.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (IsActive)
            {
                // Order matters: the camera moves first, then backdrops, collisions and particles
                // update, and only then are the position triggers below compared against the new
                // camera X.
                Camera.Update(gameTime);
                SynchronizeScreens();
                CollisionManager.Update();
                ParticleEngine.Update(gameTime);
                // Stops use exact equality on Camera.Position.X, so each trigger only fires on
                // updates where the camera sits precisely at that value.
                if (Camera.Position.X == 1280)
                    Camera.LockCamera(40);

                // First boss stop: locking the camera sets EventActive, which halts normal
                // spawning and freezes the enemy tally.
                if (Camera.Position.X == 3200)
                {
                    if (!Camera.IsLocked)
                    {
                        Camera.IsLocked = true;
                        Camera.BossFight = true;
                        Camera.EventActive = true;
                    }

                    // The UFO boss appears only after EventReady shows the ordinary enemies are
                    // gone, and only once because ufoboss stays set afterwards.
                    if (Camera.IsLocked && Camera.EventReady && ufoboss == null)
                    {
                        ufoboss = new UFOBoss(3);
                        ufoboss.Initialize();
                    }
                }


                // Parachute stop: waves of parachuters drop from above once the screen has been
                // cleared.
                if (Camera.Position.X == 4500)
                {
                    Camera.LockCamera(60);
                    Camera.EventActive = true;
                    if (Camera.EventReady)
                    {

                        // The counter goes up by one on every update that reaches here, so the
                        // first wave drops on the 151st such update.
                        if ((ParachuteEventInterval += 1f) > 150f)
                        {
                            
                            byte pattern = (byte)Global.GlobalRandom.Next(0, 3);
                            // A roll matching the previous pattern drops nothing and leaves the
                            // counter over 150, so a new roll is tried on the next update.
                            if (pattern != OldRandom)
                            {
                                ParachuteEventInterval = 0;
                                OldRandom = pattern;
                                switch (pattern)
                                {
                                    // Pattern 0: ten parachuters at 100-unit steps from 500 left
                                    // to 500 right of the camera, with a gap at the camera's X;
                                    // every drop starts at Y -500.
                                    case 0:
                                        PaperParachuter p00 = new PaperParachuter();
                                        p00.Initialize();
                                        p00.Position.X = Camera.Position.X - 500;
                                        p00.Position.Y = -500;

                                        PaperParachuter p01 = new PaperParachuter();
                                        p01.Initialize();
                                        p01.Position.X = Camera.Position.X - 400;
                                        p01.Position.Y = -500;

                                        PaperParachuter p02 = new PaperParachuter();
                                        p02.Initialize();
                                        p02.Position.X = Camera.Position.X - 300;
                                        p02.Position.Y = -500;

                                        PaperParachuter p03 = new PaperParachuter();
                                        p03.Initialize();
                                        p03.Position.X = Camera.Position.X - 200;
                                        p03.Position.Y = -500;

                                        PaperParachuter p04 = new PaperParachuter();
                                        p04.Initialize();
                                        p04.Position.X = Camera.Position.X - 100;
                                        p04.Position.Y = -500;

                                        PaperParachuter p05 = new PaperParachuter();
                                        p05.Initialize();
                                        p05.Position.X = Camera.Position.X + 100;
                                        p05.Position.Y = -500;

                                        PaperParachuter p06 = new PaperParachuter();
                                        p06.Initialize();
                                        p06.Position.X = Camera.Position.X + 200;
                                        p06.Position.Y = -500;

                                        PaperParachuter p07 = new PaperParachuter();
                                        p07.Initialize();
                                        p07.Position.X = Camera.Position.X + 300;
                                        p07.Position.Y = -500;

                                        PaperParachuter p08 = new PaperParachuter();
                                        p08.Initialize();
                                        p08.Position.X = Camera.Position.X + 400;
                                        p08.Position.Y = -500;

                                        PaperParachuter p09 = new PaperParachuter();
                                        p09.Initialize();
                                        p09.Position.X = Camera.Position.X + 500;
                                        p09.Position.Y = -500;
                                        break;
                                    // Pattern 1: nine parachuters, one at 500 left and then every
                                    // 100 units from 200 left to 500 right, including one at the
                                    // camera's X.
                                    case 1:
                                        PaperParachuter p10 = new PaperParachuter();
                                        p10.Initialize();
                                        p10.Position.X = Camera.Position.X - 500;
                                        p10.Position.Y = -500;
                                        PaperParachuter p11 = new PaperParachuter();
                                        p11.Initialize();
                                        p11.Position.X = Camera.Position.X - 200;
                                        p11.Position.Y = -500;
                                        PaperParachuter p12 = new PaperParachuter();
                                        p12.Initialize();
                                        p12.Position.X = Camera.Position.X - 100;
                                        p12.Position.Y = -500;
                                        PaperParachuter p13 = new PaperParachuter();
                                        p13.Initialize();
                                        p13.Position.X = Camera.Position.X;
                                        p13.Position.Y = -500;
                                        PaperParachuter p14 = new PaperParachuter();
                                        p14.Initialize();
                                        p14.Position.X = Camera.Position.X + 100;
                                        p14.Position.Y = -500;
                                        PaperParachuter p15 = new PaperParachuter();
                                        p15.Initialize();
                                        p15.Position.X = Camera.Position.X + 200;
                                        p15.Position.Y = -500;
                                        PaperParachuter p16 = new PaperParachuter();
                                        p16.Initialize();
                                        p16.Position.X = Camera.Position.X + 300;
                                        p16.Position.Y = -500;
                                        PaperParachuter p17 = new PaperParachuter();
                                        p17.Initialize();
                                        p17.Position.X = Camera.Position.X + 400;
                                        p17.Position.Y = -500;
                                        PaperParachuter p18 = new PaperParachuter();
                                        p18.Initialize();
                                        p18.Position.X = Camera.Position.X + 500;
                                        p18.Position.Y = -500;
                                        break;
                                    // Pattern 2: nine parachuters every 100 units from 500 left to
                                    // 200 right of the camera, plus one more at 500 right.
                                    case 2:
                                        {
                                            PaperParachuter p20 = new PaperParachuter();
                                            p20.Initialize();
                                            p20.Position.X = Camera.Position.X - 500;
                                            p20.Position.Y = -500;

                                            PaperParachuter p21 = new PaperParachuter();
                                            p21.Initialize();
                                            p21.Position.X = Camera.Position.X - 400;
                                            p21.Position.Y = -500;

                                            PaperParachuter p22 = new PaperParachuter();
                                            p22.Initialize();
                                            p22.Position.X = Camera.Position.X - 300;
                                            p22.Position.Y = -500;

                                            PaperParachuter p23 = new PaperParachuter();
                                            p23.Initialize();
                                            p23.Position.X = Camera.Position.X - 200;
                                            p23.Position.Y = -500;

                                            PaperParachuter p24 = new PaperParachuter();
                                            p24.Initialize();
                                            p24.Position.X = Camera.Position.X - 100;
                                            p24.Position.Y = -500;

                                            PaperParachuter p25 = new PaperParachuter();
                                            p25.Initialize();
                                            p25.Position.X = Camera.Position.X;
                                            p25.Position.Y = -500;

                                            PaperParachuter p26 = new PaperParachuter();
                                            p26.Initialize();
                                            p26.Position.X = Camera.Position.X + 100;
                                            p26.Position.Y = -500;

                                            PaperParachuter p27 = new PaperParachuter();
                                            p27.Initialize();
                                            p27.Position.X = Camera.Position.X + 200;
                                            p27.Position.Y = -500;

                                            PaperParachuter p28 = new PaperParachuter();
                                            p28.Initialize();
                                            p28.Position.X = Camera.Position.X + 500;
                                            p28.Position.Y = -500;
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
                            

                    // Short camera lock at X 5500.
                    if (Camera.Position.X == 5500)
                        {
                            Camera.LockCamera(40);
                        }

                         // Fan boss stop: the boss is initialized and placed at (6858, 120) on
                         // each update the camera sits at X 5950. EnemyCount here still holds the
                         // count from the previous update's object pass.
                         if (Camera.Position.X == 5950)
                         {
                             boss.Initialize();
                             boss.Position = new Vector2(6858, 120);
                             // While ordinary enemies remain, spawning is stopped and the camera
                             // held; once none are counted the lock is released and the camera can
                             // move on.
                             if(EnemyCount > 0)
                             {
                             Camera.StopEnemies = true;
                             Camera.IsLocked = true;
                             
                             }
                             else
                             {
                             Camera.IsLocked = false;
                             }
                            }

                         // Arena stop at X 6400: the first update here locks the camera, marks a
                         // boss fight and event, and makes the fan boss able to hurt players.
                         if (Camera.Position.X == 6400)
                         {
                             if (!Camera.IsLocked)
                             {
                                 Camera.IsLocked = true;
                                 Camera.BossFight = true;
                                 Camera.EventActive = true;
                                 boss.IsHarmful = true;
                             }

                             // Once the arena is clear of ordinary enemies, EventReady is cleared
                             // and player input is allowed again; the check below sets EventReady
                             // once more whenever no ordinary enemy is counted, so this can repeat
                             // while the level is not over.
                             if (Camera.IsLocked && Camera.EventReady && !Camera.LevelOver)
                             {
                                 Camera.EventReady = false;
                                 Camera.StopInput = false;
                             }
                         }
                                
                    #region Spawn PowerUp
                    // Spawning timers use elapsed seconds, unlike the frame-counted parachute
                    // event.
                    SpawnPowerUpInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (SpawnPowerUpInterval > SpawnPowerUpRate && !Camera.LevelOver)
                    {
                        SpawnPowerUpInterval = 0;
                        //Balloons descend from above or rise from below, each half of the time.
                        byte roll = (byte)Global.GlobalRandom.Next(0, 50);
                        if (roll < 25)
                        {
                            // The balloon starts 800 units ahead of the camera; the top start uses
                            // Y -200, while the bottom start is 200 below the camera's Y.
                            PowerUpBalloon Power00 = new PowerUpBalloon(new Vector2(Camera.Position.X + 800, -200));
                            Power00.Initialize();
                        }
                        else
                        {
                            PowerUpBalloon Power01 = new PowerUpBalloon(new Vector2(Camera.Position.X + 800, Camera.Position.Y + 200));
                            Power01.Initialize();
                        }
                    }
                    #endregion

                    #region Spawn Enemies
                    // Both timers keep growing while spawning is blocked, so the first update
                    // after an event ends can spawn a wave straight away.
                    EmitEnemyInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    EmitParachuterInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;

                     // A wave needs 3.5 seconds gone, fewer than MaxEnemyCount enemies, no boss
                     // fight or event, and an unfrozen tally.
                     if(EmitEnemyInterval > EmitEnemyRate && EnemyCount < MaxEnemyCount && !Camera.BossFight &&
                        !Camera.EventActive && !Camera.EventReady && !Camera.StopEnemyCounter)
                        {
                            // Next(0, 9) gives patterns 0 to 8; only 0 to 2 have their own
                            // parachuter layout below.
                            byte pattern = (byte)Global.GlobalRandom.Next(0, 9);
                            // A repeat of the last pattern spawns nothing and leaves
                            // EmitEnemyInterval running, so a fresh roll happens on the next
                            // update.
                            if (pattern != OldRandom)
                            {
                                // While StopEnemies is set, no wave, parachuter or helicopter
                                // spawns and neither timer is reset.
                                if (!Camera.StopEnemies)
                                {
                                    switch (pattern)
                                    {
                                        // Pattern 0: a column of four 800 units ahead at Y -250,
                                        // -200, -150 and -100, the third one a PlusOne.
                                        case 0:
                                            {
                                                PaperUFO p00 = new PaperUFO();
                                                p00.Initialize();
                                                p00.Position.Y = -250;
                                                p00.Position.X = Camera.Position.X + 800;

                                                PaperUFO p01 = new PaperUFO();
                                                p01.Initialize();
                                                p01.Position.X = Camera.Position.X + 800;
                                                p01.Position.Y = -200;

                                                PaperUFO_PlusOne p02 = new PaperUFO_PlusOne();
                                                p02.Initialize();
                                                p02.Position.X = Camera.Position.X + 800;
                                                p02.Position.Y = -150;

                                                PaperUFO p03 = new PaperUFO();
                                                p03.Initialize();
                                                p03.Position.X = Camera.Position.X + 800;
                                                p03.Position.Y = -100;
                                            }
                                            break;
                                        // Pattern 1: a column of five at Y 50 to 250 in steps of
                                        // 50, with PlusOne enemies at both ends.
                                        case 1:
                                            {

                                                PaperUFO_PlusOne p14 = new PaperUFO_PlusOne();
                                                p14.Initialize();
                                                p14.Position.Y = 50;
                                                p14.Position.X = Camera.Position.X + 800;

                                                PaperUFO p15 = new PaperUFO();
                                                p15.Initialize();
                                                p15.Position.Y = 100;
                                                p15.Position.X = Camera.Position.X + 800;

                                                PaperUFO p16 = new PaperUFO();
                                                p16.Initialize();
                                                p16.Position.X = Camera.Position.X + 800;
                                                p16.Position.Y = 150;

                                                PaperUFO p17 = new PaperUFO();
                                                p17.Initialize();
                                                p17.Position.X = Camera.Position.X + 800;
                                                p17.Position.Y = 200;

                                                PaperUFO_PlusOne p18 = new PaperUFO_PlusOne();
                                                p18.Initialize();
                                                p18.Position.X = Camera.Position.X + 800;
                                                p18.Position.Y = 250;

                                            }
                                            break;
                                        // Pattern 2: an arrowhead pointing left. With the camera
                                        // at X 2000 the lead sits at (2800, 0), a pair at X 2900
                                        // with Y -50 and 50, and a pair at X 3000 with Y -100 and
                                        // 100.
                                        case 2:
                                            {

                                                PaperUFO p21 = new PaperUFO();
                                                p21.Initialize();
                                                p21.Position.X = Camera.Position.X + 800;
                                                p21.Position.Y = 0;
                                                 
                                                PaperUFO p22 = new PaperUFO();
                                                p22.Initialize();
                                                p22.Position.Y = p21.Position.Y - 100;
                                                p22.Position.X = p21.Position.X + 200;

                                                PaperUFO p23 = new PaperUFO();
                                                p23.Initialize();
                                                p23.Position.Y = p21.Position.Y - 50;
                                                p23.Position.X = p21.Position.X + 100;

                                                PaperUFO p24 = new PaperUFO();
                                                p24.Initialize();
                                                p24.Position.X = p21.Position.X + 100;
                                                p24.Position.Y = p21.Position.Y + 50;

                                                PaperUFO p25 = new PaperUFO();
                                                p25.Initialize();
                                                p25.Position.X = p21.Position.X + 200;
                                                p25.Position.Y = p21.Position.Y + 100;
                                            }
                                            break;
                                        // Pattern 3: a column of ten alternating UFO and PlusOne
                                        // from Y -250 to 250 in steps of 50, skipping Y 0.
                                        case 3:
                                            {
                                                PaperUFO p30 = new PaperUFO();
                                                p30.Initialize();
                                                p30.Position.X = Camera.Position.X + 800;
                                                p30.Position.Y = -250;

                                                PaperUFO_PlusOne p31 = new PaperUFO_PlusOne();
                                                p31.Initialize();
                                                p31.Position.X = Camera.Position.X + 800;
                                                p31.Position.Y = -200;

                                                PaperUFO p32 = new PaperUFO();
                                                p32.Initialize();
                                                p32.Position.X = Camera.Position.X + 800;
                                                p32.Position.Y = -150;

                                                PaperUFO_PlusOne p33 = new PaperUFO_PlusOne();
                                                p33.Initialize();
                                                p33.Position.X = Camera.Position.X + 800;
                                                p33.Position.Y = -100;

                                                PaperUFO p34 = new PaperUFO();
                                                p34.Initialize();
                                                p34.Position.X = Camera.Position.X + 800;
                                                p34.Position.Y = -50;

                                                PaperUFO_PlusOne p35 = new PaperUFO_PlusOne();
                                                p35.Initialize();
                                                p35.Position.X = Camera.Position.X + 800;
                                                p35.Position.Y = 50;

                                                PaperUFO p36 = new PaperUFO();
                                                p36.Initialize();
                                                p36.Position.X = Camera.Position.X + 800;
                                                p36.Position.Y = +100;

                                                PaperUFO_PlusOne p37 = new PaperUFO_PlusOne();
                                                p37.Initialize();
                                                p37.Position.X = Camera.Position.X + 800;
                                                p37.Position.Y = +150;

                                                PaperUFO p38 = new PaperUFO();
                                                p38.Initialize();
                                                p38.Position.X = Camera.Position.X + 800;
                                                p38.Position.Y = +200;

                                                PaperUFO_PlusOne p39 = new PaperUFO_PlusOne();
                                                p39.Initialize();
                                                p39.Position.X = Camera.Position.X + 800;
                                                p39.Position.Y = +250;
                                            }
                                            break;
                                        // Pattern 4: a row of four, 200 below the camera's Y, at
                                        // 700, 800, 900 and 1000 ahead of it.
                                        case 4:
                                            {
                                                PaperUFO p40 = new PaperUFO();
                                                p40.Initialize();
                                                p40.Position.X = Camera.Position.X + 700;
                                                p40.Position.Y = Camera.Position.Y + 200;

                                                PaperUFO p41 = new PaperUFO();
                                                p41.Initialize();
                                                p41.Position.X = Camera.Position.X + 800;
                                                p41.Position.Y = Camera.Position.Y + 200;

                                                PaperUFO p42 = new PaperUFO();
                                                p42.Initialize();
                                                p42.Position.X = Camera.Position.X + 900;
                                                p42.Position.Y = Camera.Position.Y + 200;

                                                PaperUFO p43 = new PaperUFO();
                                                p43.Initialize();
                                                p43.Position.X = Camera.Position.X + 1000;
                                                p43.Position.Y = Camera.Position.Y + 200;
                                            }
                                            break;
                                        // Pattern 5: the same row, 200 above the camera's Y.
                                        case 5:
                                            {
                                                PaperUFO p50 = new PaperUFO();
                                                p50.Initialize();
                                                p50.Position.X = Camera.Position.X + 700;
                                                p50.Position.Y = Camera.Position.Y - 200;

                                                PaperUFO p51 = new PaperUFO();
                                                p51.Initialize();
                                                p51.Position.X = Camera.Position.X + 800;
                                                p51.Position.Y = Camera.Position.Y - 200;

                                                PaperUFO p52 = new PaperUFO();
                                                p52.Initialize();
                                                p52.Position.X = Camera.Position.X + 900;
                                                p52.Position.Y = Camera.Position.Y - 200;

                                                PaperUFO p53 = new PaperUFO();
                                                p53.Initialize();
                                                p53.Position.X = Camera.Position.X + 1000;
                                                p53.Position.Y = Camera.Position.Y - 200;
                                            }
                                            break;
                                        // Pattern 6: a diamond centred 900 ahead at the camera's
                                        // Y, with points 100 ahead and behind the centre and 200
                                        // above and below it.
                                        case 6:
                                            {
                                                PaperUFO p60 = new PaperUFO();
                                                p60.Initialize();
                                                p60.Position.X = Camera.Position.X + 800;
                                                p60.Position.Y = Camera.Position.Y;

                                                PaperUFO p61 = new PaperUFO();
                                                p61.Initialize();
                                                p61.Position.X = Camera.Position.X + 1000;
                                                p61.Position.Y = Camera.Position.Y;

                                                PaperUFO p62 = new PaperUFO();
                                                p62.Initialize();
                                                p62.Position.X = Camera.Position.X + 900;
                                                p62.Position.Y = Camera.Position.Y - 200;

                                                PaperUFO p63 = new PaperUFO();
                                                p63.Initialize();
                                                p63.Position.X = Camera.Position.X + 900;
                                                p63.Position.Y = Camera.Position.Y + 200;
                                            }
                                            break;
                                        // Pattern 7: a column of five flying in a fan; the outer
                                        // two steer 0.5 and the next two 0.2 toward the camera's
                                        // Y, and the middle one keeps the direction Initialize
                                        // gave it.
                                        case 7:
                                            {
                                                PaperUFO p70 = new PaperUFO();
                                                p70.Initialize();
                                                p70.Position.X = Camera.Position.X + 800;
                                                p70.Position.Y = Camera.Position.Y + 200;
                                                p70.Direction = new Vector2(-1, -0.5f);

                                                PaperUFO p71 = new PaperUFO();
                                                p71.Initialize();
                                                p71.Position.X = Camera.Position.X + 800;
                                                p71.Position.Y = Camera.Position.Y + 150;
                                                p71.Direction = new Vector2(-1, -0.2f);

                                                PaperUFO p72 = new PaperUFO();
                                                p72.Initialize();
                                                p72.Position.X = Camera.Position.X + 800;
                                                p72.Position.Y = Camera.Position.Y;

                                                PaperUFO p73 = new PaperUFO();
                                                p73.Initialize();
                                                p73.Position.X = Camera.Position.X + 800;
                                                p73.Position.Y = Camera.Position.Y - 150;
                                                p73.Direction = new Vector2(-1, 0.2f);

                                                PaperUFO p74 = new PaperUFO();
                                                p74.Initialize();
                                                p74.Position.X = Camera.Position.X + 800;
                                                p74.Position.Y = Camera.Position.Y - 200;
                                                p74.Direction = new Vector2(-1, 0.5f);
                                            }
                                            break;
                                        // Pattern 8: like pattern 7, but the second and fourth
                                        // enemies aim at player one's position at the moment of
                                        // spawning; Normalize scales that vector to length 1 so
                                        // they keep the usual speed factor.
                                        case 8:
                                            {
                                                PaperUFO p80 = new PaperUFO();
                                                p80.Initialize();
                                                p80.Position.X = Camera.Position.X + 800;
                                                p80.Position.Y = Camera.Position.Y + 200;
                                                p80.Direction = new Vector2(-1, -0.5f);

                                                PaperUFO p81 = new PaperUFO();
                                                p81.Initialize();
                                                p81.Position.X = Camera.Position.X + 800;
                                                p81.Position.Y = Camera.Position.Y + 150;
                                                p81.Direction = Global.Players[0].PaperAirPlane.Position - p81.Position;
                                                p81.Direction.Normalize();

                                                PaperUFO p82 = new PaperUFO();
                                                p82.Initialize();
                                                p82.Position.X = Camera.Position.X + 800;
                                                p82.Position.Y = Camera.Position.Y;

                                                PaperUFO p83 = new PaperUFO();
                                                p83.Initialize();
                                                p83.Position.X = Camera.Position.X + 800;
                                                p83.Position.Y = Camera.Position.Y - 150;
                                                p83.Direction = Global.Players[0].PaperAirPlane.Position - p83.Position;
                                                p83.Direction.Normalize();

                                                PaperUFO p84 = new PaperUFO();
                                                p84.Initialize();
                                                p84.Position.X = Camera.Position.X + 800;
                                                p84.Position.Y = Camera.Position.Y - 200;
                                                p84.Direction = new Vector2(-1, 0.5f);
                                            }
                                            break;
                                    }
                                
                            
                        // Parachuters ride on a successful wave and reuse its pattern number: 0
                        // drops two, 1 drops four, 2 drops five in a V whose outer ones start
                        // higher, and patterns 3 to 8 drop one at the camera's X.
                        if (Camera.Position.X > 1600 && EmitParachuterInterval > EmitParachuterRate)
                        {
                            EmitParachuterInterval = 0;
                            switch (pattern)
                            {
                                case 0:
                                    {
                                        PaperParachuter p00 = new PaperParachuter();
                                        p00.Initialize();
                                        p00.Position.X = Camera.Position.X - 200;
                                        p00.Position.Y = -500;
                                                                                
                                        PaperParachuter p01 = new PaperParachuter();
                                        p01.Initialize();
                                        p01.Position.X = Camera.Position.X + 200;
                                        p01.Position.Y = -500;
                                    }
                                    break;
                                case 1:
                                    {
                                        PaperParachuter p10 = new PaperParachuter();
                                        p10.Initialize();
                                        p10.Position.X = Camera.Position.X - 100;
                                        p10.Position.Y = -500;
                                        

                                        PaperParachuter p11 = new PaperParachuter();
                                        p11.Initialize();
                                        p11.Position.X = Camera.Position.X - 200;
                                        p11.Position.Y = -500;
                                        

                                        PaperParachuter p12 = new PaperParachuter();
                                        p12.Initialize();
                                        p12.Position.X = Camera.Position.X + 100;
                                        p12.Position.Y = -500;
                                        

                                        PaperParachuter p13 = new PaperParachuter();
                                        p13.Initialize();
                                        p13.Position.X = Camera.Position.X + 200;
                                        p13.Position.Y = -500;
                                    }
                                    break;
                                case 2:
                                    {
                                        PaperParachuter p20 = new PaperParachuter();
                                        p20.Initialize();
                                        p20.Position.X = Camera.Position.X;
                                        p20.Position.Y = -500;
                                        
                                        PaperParachuter p21 = new PaperParachuter();
                                        p21.Initialize();
                                        p21.Position.X = Camera.Position.X - 100;
                                        p21.Position.Y = -600;
                                        

                                        PaperParachuter p22 = new PaperParachuter();
                                        p22.Initialize();
                                        p22.Position.X = Camera.Position.X - 200;
                                        p22.Position.Y = -700;
                                        

                                        PaperParachuter p23 = new PaperParachuter();
                                        p23.Initialize();
                                        p23.Position.X = Camera.Position.X + 100;
                                        p23.Position.Y = -600;
                                        

                                        PaperParachuter p24 = new PaperParachuter();
                                        p24.Initialize();
                                        p24.Position.X = Camera.Position.X + 200;
                                        p24.Position.Y = -700;

                                    }
                                    break;
                                default:
                                    {
                                        PaperParachuter p90 = new PaperParachuter();
                                        p90.Initialize();
                                        p90.Position.X = Camera.Position.X;
                                        p90.Position.Y = -500;
                                    }
                                    break;
                            }
                        }

                        // Each successful wave adds a helicopter 800 ahead; in two-player mode two
                        // PlusOne enemies also start 1100 ahead at Y -420 and 420, angled toward
                        // the middle.
                        if (Global.IsTwoPlayers)
                        {
                            PaperHelicopter Heli03 = new PaperHelicopter();
                            Heli03.Initialize();
                            Heli03.Position.X = Camera.Position.X + 800;

                            PaperUFO_PlusOne Plus00 = new PaperUFO_PlusOne();
                            Plus00.Initialize();
                            Plus00.Direction = new Vector2(-1, 0.2f);
                            Plus00.Position = new Vector2(Camera.Position.X + 1100, -420);
                            PaperUFO_PlusOne Plus01 = new PaperUFO_PlusOne();
                            Plus01.Initialize();
                            Plus01.Direction = new Vector2(-1, -0.2f);
                            Plus01.Position = new Vector2(Camera.Position.X + 1100, 420);
                            
                        }
                        else
                        {
                            PaperHelicopter Heli00 = new PaperHelicopter();
                            Heli00.Initialize();
                            Heli00.Position.X = Camera.Position.X + 800;
                        }

                        // Only a wave that actually spawned resets the timer and records its
                        // pattern for the next repeat check.
                        EmitEnemyInterval = 0;
                        OldRandom = pattern;
                    }
                        }
                        }
                    #endregion

                    //If I don't use a for loop, then I will get out ofbounds index errors.
                    int CurrentEnemies = 0;
                    // The list is walked from the end and the index is checked again before and
                    // after each Update, so if an object's Update shrinks the list the loop skips
                    // positions that no longer exist instead of reading past the end.
                    for (int i = GameObject.GameObjects.Count - 1; i >= 0; i--)
                    {
                        if (i < GameObject.GameObjects.Count)
                        {
                            GameObject.GameObjects[i].Update(gameTime);
                            // Bosses are left out of the tally, so a living boss never stops
                            // EventReady from turning true.
                            if (i < GameObject.GameObjects.Count && GameObject.GameObjects[i].TypeOfObject == ObjectType.Enemy
                                && !GameObject.GameObjects[i].IsBoss)
                            {
                                CurrentEnemies++;
                            }
                        }
                    }
                    // Outside events the stored count just follows the live count, which the spawn
                    // cap reads on the next update.
                    if(!Camera.EventActive)
                        EnemyCount = CurrentEnemies;
                    //For each event we need to make sure that all enemies were defeated.
                    if (Camera.EventActive && !Camera.StopEnemyCounter)
                    {
                        // On the first update of an event the count is stored and StopEnemyCounter
                        // is set, which also blocks further spawning.
                        EnemyCount = CurrentEnemies;
                        Camera.StopEnemyCounter = true;
                    }

                    // With the tally frozen, the event is ready as soon as an update counts no
                    // ordinary enemies.
                    if (Camera.StopEnemyCounter && CurrentEnemies == 0)
                        Camera.EventReady = true;

                    #region Helicopter And Paper Air Plane Handshake
                    // A player who drops below zero lives borrows one from a partner who has more
                    // than zero. Example: player one at -1 and player two at 3 leaves player one
                    // at 0 waiting to respawn and player two at 2. The else means only one player
                    // is handled per update.
                    if (Global.IsTwoPlayers)
                    {
                        if (Global.Players[0].PaperAirPlane.PlayerLives < 0)
                        {
                            if (Global.Players[1].PaperAirPlane.PlayerLives > 0)
                            {
                                Global.Players[0].PaperAirPlane.PlayerLives = 0;
                                Global.Players[0].PaperAirPlane.Respawn = true;
                                Global.Players[1].PaperAirPlane.PlayerLives--;
                            }
                        }
                        else if (Global.Players[1].PaperAirPlane.PlayerLives < 0)
                        {
                            if (Global.Players[0].PaperAirPlane.PlayerLives > 0)
                            {
                                Global.Players[1].PaperAirPlane.PlayerLives = 0;
                                Global.Players[1].PaperAirPlane.Respawn = true;
                                Global.Players[0].PaperAirPlane.PlayerLives--;
                            }

                        }
                    }
                    #endregion

                    #region Game Over and Respawn
                    // Game over needs both players below zero lives; the screen loads after they
                    // stay that way for over 3 seconds.
                    if (Global.IsTwoPlayers)
                    {
                        
                        if (Global.Players[0].PaperAirPlane.PlayerLives < 0 && Global.Players[1].PaperAirPlane.PlayerLives < 0)
                        {
                            ShowGameOverInterval += (float)(gameTime.ElapsedGameTime.TotalSeconds);
                            if (ShowGameOverInterval > 3f)
                                LoadingScreen.Load(ScreenManager, false, null, new GameOverScreen());
                        }

                        // Each waiting plane is reinitialized once the shared respawn timer passes
                        // 3 seconds, and the timer goes back to zero.
                        if (Global.Players[0].PaperAirPlane.Respawn)
                        {
                            RespawnInteval += (float)(gameTime.ElapsedGameTime.TotalSeconds);
                            if (RespawnInteval > 3f)
                            {
                                RespawnInteval = 0;
                                Global.Players[0].PaperAirPlane.Initialize();
                                Global.Players[0].PaperAirPlane.Respawn = false;
                            }
                        }

                        if (Global.Players[1].PaperAirPlane.Respawn)
                        {
                            RespawnInteval += (float)(gameTime.ElapsedGameTime.TotalSeconds);
                            if (RespawnInteval > 3f)
                            {
                                RespawnInteval = 0;
                                Global.Players[1].PaperAirPlane.Initialize();
                                Global.Players[1].PaperAirPlane.Respawn = false;
                            }
                        }
                        
                        // Example: with 2 and 1 buddies the cap is 20 + (2 + 1) * 5 = 35.
                        MaxEnemyCount = 20 + ((Global.Players[0].PaperAirPlane.Buddies.Count + 
                            Global.Players[1].PaperAirPlane.Buddies.Count) * 5);

                        // The HUD turns invisible while any living plane is above Y -150 and fully
                        // visible otherwise.
                        if ((Global.Players[0].PaperAirPlane.Position.Y < -150 && Global.Players[0].PaperAirPlane.IsAlive)
                            || (Global.Players[1].PaperAirPlane.Position.Y < -150 && Global.Players[1].PaperAirPlane.IsAlive))
                        {
                            PlayerHUD.Alpha = 0;
                        }
                        else
                        {
                            PlayerHUD.Alpha = 255;
                        }
                    }
                    else
                    {
                        // In single-player mode game over follows one player dropping below zero
                        // lives for over 3 seconds.
                        if (Global.Players[0].PaperAirPlane.PlayerLives < 0)
                        {
                            ShowGameOverInterval += (float)(gameTime.ElapsedGameTime.TotalSeconds);
                            if (ShowGameOverInterval > 3f)
                                LoadingScreen.Load(ScreenManager, false, null, new GameOverScreen());
                        }

                        if (Global.Players[0].PaperAirPlane.Respawn)
                        {
                            RespawnInteval += (float)(gameTime.ElapsedGameTime.TotalSeconds);
                            if (RespawnInteval > 3f)
                            {
                                RespawnInteval = 0;
                                Global.Players[0].PaperAirPlane.Initialize();
                                Global.Players[0].PaperAirPlane.Respawn = false;
                            }
                        }

                        MaxEnemyCount = 20 + ((Global.Players[0].PaperAirPlane.Buddies.Count) * 5);

                        // The single-player check looks only at height, not at IsAlive.
                        if (Global.Players[0].PaperAirPlane.Position.Y < -150)
                        {
                            PlayerHUD.Alpha = 0;
                        }
                        else
                        {
                            PlayerHUD.Alpha = 255;
                        }
                    }
                    #endregion

                    #region EndOfLevel

                    // End-of-level sequence, running on every update once Camera.LevelOver is set.
                    if (Camera.LevelOver)
                        {
                            ShowArrowInterval += (float)(gameTime.ElapsedGameTime.TotalSeconds);
                            EndOfLevelExplosionInterval += (float)(gameTime.ElapsedGameTime.TotalSeconds);
                              
                            // Music stops on the first update of the sequence; later updates find
                            // it already stopped.
                            if (MediaPlayer.State != MediaState.Stopped)
                                MediaPlayer.Stop();
                            if (EndOfLevelExplosionInterval > 0.1f && ShowArrowInterval < 3f)
                            {
                                EndOfLevelExplosionInterval = 0;
                                SoundManager.PlayEnemyExplosion();
                                // Next's upper bound is exclusive, so X falls in 6700 to 6899 and
                                // Y in 0 - 100 to 359 - 100, that is -100 to 259.
                                float X = Global.GlobalRandom.Next(6700, 6900);
                                float Y = Global.GlobalRandom.Next(0, 360) - 100;
                                ParticleEngine.Collection.Add(new PurpleExplosion(new Vector2(X , Y)));
                            }

                            // The level ends when a plane's X plus half the red plane texture's
                            // width passes 6900; in two-player mode either plane is enough, and
                            // only the single-player path checks trial mode.
                            if (Global.IsTwoPlayers)
                            {
                                if (Global.Players[0].PaperAirPlane.Position.X + PaperAirplane.Red_PaperAirplane_Texture.Width / 2 > 6900
                                    || Global.Players[1].PaperAirPlane.Position.X + PaperAirplane.Red_PaperAirplane_Texture.Width / 2 > 6900)
                                    LoadingScreen.Load(ScreenManager, true, null, new LevelTwo());
                            }
                            else
                            {
                                if (Global.Players[0].PaperAirPlane.Position.X + PaperAirplane.Red_PaperAirplane_Texture.Width / 2 > 6900)
                                {
                                    if (!Guide.IsTrialMode)
                                        LoadingScreen.Load(ScreenManager, true, null, new LevelTwo());
                                    else
                                        LoadingScreen.Load(ScreenManager, true, null, new EndOfTrialScreen());
                                }
                            }
                    #endregion
                        }
            }
        }


        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // A null input state is rejected with ArgumentNullException.
            if (input == null)
                throw new ArgumentNullException("input");

            if (IsActive)
            {
                // Players are handled in list order; when one pauses, the method returns at once,
                // so neither that player nor any later one passes input to their plane on that
                // update.
                for (int i = 0; i < Global.Players.Count; i++)
                {
                    if (!HandlePlayerInput(input, Global.Players[i].PlayerIndex))
                        return;

                    Global.Players[i].PaperAirPlane.HandleInput(input);
                }
            }
        }

        private bool HandlePlayerInput(InputState input, PlayerIndex playerIndex)
        {

            // A pad counts as disconnected when it is not connected now but the input state says
            // it was connected before.
            GamePadState gamePad = input.CurrentGamePadStates[(int)playerIndex];
            bool gamePadDisconnected = !gamePad.IsConnected && input.GamePadWasConnected[(int)playerIndex];

            // Look up inputs for the active player profile.
            if (input.IsPauseGame(playerIndex) || gamePadDisconnected)
            {
                // Pausing, or losing a pad, opens the pause menu for that player and skips the
                // rest of the input handling.
                ScreenManager.AddScreen(new PauseMenuScreen(playerIndex),null);
                return false;
            }
            return true;
        }




        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // This game has a blue background. Why? Because!Seriously, It will look ugly otherswise.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.CornflowerBlue, 0, 0);

            // Every sprite in this batch is drawn through the camera transformation; FrontToBack
            // sorts by layer depth ascending, so the sill at 0.6 lands over the stars and planets
            // at 0.11, which in turn land over the ropes at 0.1.
            spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied, null, null, null, null, Camera.GetCameraTransformation(ScreenManager.GraphicsDevice));
                // All six backdrops get a Draw call; each InLevelScreen decides for itself what to
                // paint.
                for (int i = 0; i < Screens.Count; i++)
                    Screens[i].Draw(spriteBatch);

                #region Screen 0
                // The swing moves 0.01 radians per Draw call, so one sweep from -0.3 to 0.3 takes
                // about 60 frames, and its speed follows the frame rate rather than game time.
                if (!Star0_OppositeDirection)
                {
                    if (SwingRotation > -0.3f)
                        SwingRotation -= 0.01f;
                    else
                        Star0_OppositeDirection = true;
                }
                else
                {
                    if (SwingRotation < 0.3f)
                        SwingRotation += 0.01f;
                    else
                        Star0_OppositeDirection = false;
                }
                // SpinRotation keeps growing at 0.01 per frame; past 260 radians, about 26000
                // frames, it drops one whole turn, so the stars and meteors don't jump.
                if (SpinRotation > 260f)
                    SpinRotation -= MathHelper.TwoPi;
                else
                    SpinRotation += 0.01f;

                // Props are drawn only for backdrops SynchronizeScreens has marked active.
                if (Screens[0].IsActive)
                {

                    // Ropes are drawn from their top-left corner at Y 0 of the level.
                    spriteBatch.Draw(Rope_0, Camera.GetScreenPostion(new Vector2(700, 0)), null, Color.White, 0, Vector2.Zero,
                        1, SpriteEffects.None, 0.1f);

                    spriteBatch.Draw(Rope_1, Camera.GetScreenPostion(new Vector2(1100, 0)), null, Color.White, 0, Vector2.Zero,
                       1, SpriteEffects.None, 0.1f);

                    // Star_0 rocks around its centre while Star_1 spins steadily around its own.
                    spriteBatch.Draw(Star_0, Camera.GetScreenPostion(new Vector2(680, 120)), null,
                        Color.White, SwingRotation, Star_0_Origin, 1, SpriteEffects.None, 0.11f);

                    spriteBatch.Draw(Star_1, Camera.GetScreenPostion(new Vector2(1100, 545)), null,
                        Color.White, SpinRotation, Star_1_Origin, 1, SpriteEffects.None, 0.11f);
                }

                #endregion

                #region Screen 1

                if (Screens[1].IsActive)
                {

                    spriteBatch.Draw(Rope_2, Camera.GetScreenPostion(new Vector2(1850, 0)), null, Color.White, 0, Vector2.Zero,
                        1, SpriteEffects.None, 0.1f);

                    // Meteor pivots are recomputed from the texture size on every Draw; the outer
                    // two rock and the middle one spins.
                    spriteBatch.Draw(Meteor_0, Camera.GetScreenPostion(new Vector2(1820, 280)), null,
                            Color.White, SwingRotation, new Vector2(Meteor_0.Width / 2, Meteor_0.Height / 2), 1, 
                            SpriteEffects.None, 0.11f);

                    spriteBatch.Draw(Meteor_1, Camera.GetScreenPostion(new Vector2(2010, 200)), null,
                            Color.White, SpinRotation, new Vector2(Meteor_1.Width / 2, Meteor_1.Height/2), 1, 
                            SpriteEffects.None, 0.11f);

                    spriteBatch.Draw(Meteor_2, Camera.GetScreenPostion(new Vector2(2020, 400)), null,
                            Color.White, SwingRotation, new Vector2(Meteor_2.Width / 2, Meteor_2.Height / 2), 1, 
                            SpriteEffects.None, 0.11f);
                }
                #endregion

                #region Screen 2

                if (Screens[2].IsActive)
                {

                    spriteBatch.Draw(Rope_3, Camera.GetScreenPostion(new Vector2(2870, 0)), null, Color.White, 0, Vector2.Zero,
                        1, SpriteEffects.None, 0.1f);

                    spriteBatch.Draw(Rope_4, Camera.GetScreenPostion(new Vector2(3136, 0)), null, Color.White, 0, Vector2.Zero,
                        1, SpriteEffects.None, 0.1f);


                    spriteBatch.Draw(Star_2, Camera.GetScreenPostion(new Vector2(2865, 500)), null,
                        Color.White, SwingRotation, new Vector2(Star_2.Width / 2, Star_2.Height / 2), 1, SpriteEffects.None, 0.11f);

                    // Mars does not rotate; its shifted pivot only moves where the texture lands
                    // relative to (3150, 200).
                    spriteBatch.Draw(Planet_0, Camera.GetScreenPostion(new Vector2(3150, 200)), null,
                           Color.White,0, MarsOrigin, 1, 
                           SpriteEffects.None, 0.11f);
                }
                #endregion

                #region Screen 3
                if (Screens[3].IsActive)
                {
                    spriteBatch.Draw(Rope_5, Camera.GetScreenPostion(new Vector2(4455, 0)), null, Color.White, 0, Vector2.Zero,
                        1, SpriteEffects.None, 0.1f);

                    spriteBatch.Draw(Rope_6, Camera.GetScreenPostion(new Vector2(5410, 0)), null, Color.White, 0, Vector2.Zero,
                        1, SpriteEffects.None, 0.1f);

                    spriteBatch.Draw(Star_3, Camera.GetScreenPostion(new Vector2(4480, 440)), null,
                      Color.White, SwingRotation, new Vector2(Star_3.Width / 2, Star_3.Height / 2), 1, SpriteEffects.None, 0.11f);

                    spriteBatch.Draw(Planet_1, Camera.GetScreenPostion(new Vector2(5330, 250)), null,
                           Color.White, 0, JupiterOrigin, 1,
                           SpriteEffects.None, 0.11f);
                }
                #endregion

                #region Screen 5
                // Screen 4 has no props of its own; the last screen adds the window sill at depth
                // 0.6.
                if (Screens[5].IsActive)
                {
                    spriteBatch.Draw(WindowSill, Camera.GetScreenPostion(new Vector2(7534, 91)), null, Color.White, 0, Vector2.Zero,
                        1, SpriteEffects.None, 0.6f);
                }
                #endregion

                // Game objects draw in list order, each with its own layer depth, so the batch's
                // sort decides what ends up on top.
                for (int i = 0; i < GameObject.GameObjects.Count; i++)
                {
                    GameObject.GameObjects[i].Draw(spriteBatch);
                }

                #region Arrow animation.

                // The arrow only shows once the level is over and more than 5 seconds have passed.
                // From 6700 it moves 3 units per frame, passing 6750 after 17 steps at 6751, then
                // turns and slides back to 6700.
                if (Camera.LevelOver && ShowArrowInterval > 5f)
                {
                    if (ArrowMovingRight)
                    {
                        if (BigArrowPosition.X < 6750)
                            BigArrowPosition.X += 3f;
                        else
                            ArrowMovingRight = false;
                    }
                    else
                    {
                        if (BigArrowPosition.X > 6700)
                            BigArrowPosition.X -= 3f;
                        else
                            ArrowMovingRight = true;
                    }
                    // The arrow pivots on its centre, so BigArrowPosition marks the middle of the
                    // texture.
                    Vector2 Origin = new Vector2(BigArrow.Width / 2, BigArrow.Height / 2);
                    spriteBatch.Draw(BigArrow, BigArrowPosition, null, Color.White, 0, Origin,
                        1, SpriteEffects.None, 0.11f);
                }

                #endregion

                // Particles draw into the same batch, after all game objects have been queued.
                ParticleEngine.Draw(spriteBatch);

                // A player's HUD is drawn only while that player has zero or more lives; the
                // Players.Count checks keep the indexes inside the list.
                if (Global.IsTwoPlayers)
                {
                    #region Player HUD.
                    if (Global.Players.Count == 2)
                    {
                        if(Global.Players[0].PaperAirPlane.PlayerLives >= 0)
                             Global.Players[0].PaperAirPlane.HUD.Draw(spriteBatch);
                        if(Global.Players[1].PaperAirPlane.PlayerLives >= 0)
                            Global.Players[1].PaperAirPlane.HUD.Draw(spriteBatch);
                    }
                    #endregion
                }
                else
                {
                    #region Player HUD.
                    if (Global.Players.Count == 1)
                    {
                        if(Global.Players[0].PaperAirPlane.PlayerLives >= 0)
                    Global.Players[0].PaperAirPlane.HUD.Draw(spriteBatch);
                    }
                    #endregion
                }

            // Ending the batch sorts and draws everything queued above; the transition fade is
            // applied after it, over the finished frame.
            spriteBatch.End();
            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }
        #endregion


        /// <summary>
        /// Activates the screens around the one the camera is currently over.
        /// </summary>
        #region Helper functions
        private void SynchronizeScreens()
        {
            // Work is done only when the camera's X differs from the X last handled.
            if (Camera.OldPosition.X != Camera.Position.X)
            {
                for (int i = 0; i < Screens.Count; i++)
                {
                    // Bounds are strict on both sides, so a camera X exactly on a backdrop edge
                    // matches no screen; OldPosition is then left alone and the search runs again
                    // on the next update.
                    if(Camera.Position.X > Screens[i].Position.X && Camera.Position.X < Screens[i].Position.X + Screens[i].ScreenWidth)
                    {
                       // Recording the X here means the search repeats only after the camera moves
                       // again.
                       Camera.OldPosition.X = Camera.Position.X;
                       

                        // The backdrop under the camera stays active with its direct neighbours
                        // and all others are switched off; for example, when screen 2 holds the
                        // camera's X, screens 1, 2 and 3 are active.
                        switch (i)
                        {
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
