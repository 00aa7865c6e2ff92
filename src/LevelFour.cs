/*
 * Runs the sewer level as a game screen. LoadContent lays six 1280-wide background screens side by
 * side, resets the static Camera flags, places twelve slimes and starts music; UnloadContent
 * releases all of it and clears the shared object lists. Each active Update moves the camera and
 * toggles nearby screens. It fires scripted events when Camera.Position.X equals exactly 1280,
 * 3200, 4500, 5500, 5600 or 6400, emits timed enemy waves and power-ups, and updates every
 * GameObject while counting enemies. It also handles respawn, game over, the level exit and
 * falling deaths. Draw renders everything in one camera-transformed sprite batch.
 */
#region Using Statements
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
using System.Threading;
#endregion
namespace PaperSky
{
    /// <summary>
    /// Overrides GameScreen's load, update, input, draw and unload hooks. State shared with other
    /// screens lives in the static members of Camera, GameObject, CollisionManager, ParticleEngine
    /// and Global.
    /// </summary>
    public class LevelFour : GameScreen
    {
        #region Fields
        /// <summary>
        /// Returns the inherited IsActive unchanged. Update and HandleInput test it, so no level
        /// logic or player input runs while it is false.
        /// </summary>
        private bool IsActive { get { return base.IsActive; } }
        //Content
        ContentManager content;
        /// <summary>
        /// Borrowed from the ScreenManager, not created here; UnloadContent only drops this
        /// reference.
        /// </summary>
        SpriteBatch spriteBatch;

        //Textures
        Texture2D OnePixel;
        /// <summary>
        /// Arrow drawn near the exit once the level has been over for more than five seconds.
        /// </summary>
        Texture2D BigArrow;

        //End-of-Level-Stuff Variables
        float ShowArrowInterval = 0;
        /// <summary>
        /// Seconds since the last end-of-level explosion. It is reset each time it exceeds 0.1,
        /// giving roughly ten explosions a second.
        /// </summary>
        float EndOfLevelExplosionInterval = 0;
        /// <summary>
        /// Direction of the arrow's bobbing; Draw flips it at the X limits.
        /// </summary>
        bool ArrowMovingRight = false;
        /// <summary>
        /// World position of the exit arrow. Only X changes, moving 3 per Draw call between 6700
        /// and about 6751 (6700 + 17 × 3).
        /// </summary>
        Vector2 BigArrowPosition = new Vector2(6700, 0);
        /// <summary>
        /// Single boss instance for the level. It is initialised and placed when the camera reaches
        /// 5600 and made harmful at 6400; the level-over explosions are scattered around its
        /// position.
        /// </summary>
        AlligatorBoss Boss = new AlligatorBoss();

        //Enemy Emitter Variables
        float EmitEnemyInterval = 0;
        /// <summary>
        /// Seconds that must accumulate before the next random wave may be drawn.
        /// </summary>
        float EmitEnemyRate = 3;
        /// <summary>
        /// Seconds since the last power-up balloon; a balloon spawns each time this passes
        /// SpawnPowerUpRate.
        /// </summary>
        float SpawnPowerUpInterval = 0;
        float SpawnPowerUpRate = 17;
        /// <summary>
        /// Non-boss, non-cannon enemies counted in the last object pass, frozen at a snapshot while
        /// an event has stopped the counter. The emitter and the 5600 check read it before this
        /// frame's count replaces it, so they see the previous frame's value.
        /// </summary>
        int EnemyCount = 0;
        /// <summary>
        /// Cap on EnemyCount for random waves, recomputed at the end of every Update as 20 plus 5
        /// per buddy. Its starting value of 0 keeps any wave from spawning on the very first frame.
        /// </summary>
        int MaxEnemyCount = 0;

        //Respawn Variables
        public byte OldRandom = 0;
        /// <summary>
        /// Seconds during which every player has had negative lives; past 3 the game-over screen is
        /// loaded.
        /// </summary>
        public float ShowGameOverInterval = 0;
        /// <summary>
        /// One respawn timer shared by both players; a flagged airplane is re-initialised once it
        /// passes 3 seconds.
        /// </summary>
        public float RespawnInteval = 0;

        //Special event Variables;
        BatBall Ball0 = null;
        BatBall Ball1 = null;
        BatBall Ball2 = null;
        /// <summary>
        /// Timers for the 1280 and 4500 events. Each accumulates only while the camera sits on its
        /// trigger X and spawns a wave whenever it exceeds 2 seconds.
        /// </summary>
        public float EventOneInterval = 0;
        public float EventThreeInterval = 0;
        Song LevelTrack;
        /// <summary>
        /// Seconds the drop event at 5500 has run since EventReady; drops fall only while it is
        /// under 40.
        /// </summary>
        public float DropEventDuration = 0;
        /// <summary>
        /// Fifteen independent drop timers with periods 1, 1.5, 2 … 8 seconds, each spawning one
        /// drop per period. Together they give about 4.8 drops a second, roughly 190 over the
        /// 40-second event.
        /// </summary>
        public float DropInterval0 = 0;
        public float DropInterval1 = 0;
        public float DropInterval2 = 0;
        public float DropInterval3 = 0;
        public float DropInterval4 = 0;
        public float DropInterval5 = 0;
        public float DropInterval6 = 0;
        public float DropInterval7 = 0;
        public float DropInterval8 = 0;
        public float DropInterval9 = 0;
        public float DropInterval10 = 0;
        public float DropInterval11 = 0;
        public float DropInterval12 = 0;
        public float DropInterval13 = 0;
        public float DropInterval14 = 0;

        //Screens
        List<InLevelScreen> Screens;

        /// <summary>
        /// Background textures handed to the InLevelScreen objects; UnloadContent nulls these
        /// fields.
        /// </summary>
        Texture2D Screen0;
        Texture2D Screen1;
        Texture2D Screen2;
        Texture2D Screen3;
        Texture2D Screen4;
        Texture2D Screen5;

        /// <summary>
        /// Foreground overlays, one per screen, drawn at depth 0.1 only while the matching screen
        /// is active.
        /// </summary>
        Texture2D Foreground0;
        Texture2D Foreground1;
        Texture2D Foreground2;
        Texture2D Foreground3;
        Texture2D Foreground4;
        Texture2D Foreground5;

        /// <summary>
        /// Two copies per water layer, 1280 apart, at Y 140, 200 and 268; Draw scrolls them left
        /// and wraps them to the right. These initialisers read Camera.Position when the screen is
        /// constructed, so LoadContent rebuilds them after zeroing the camera.
        /// </summary>
        Vector2 Water0Pos0 = new Vector2(Camera.Position.X - 640, 140);
        Vector2 Water0Pos1 = new Vector2(Camera.Position.X + 640, 140);
        Vector2 Water1Pos0 = new Vector2(Camera.Position.X - 640, 200);
        Vector2 Water1Pos1 = new Vector2(Camera.Position.X + 640, 200);
        Vector2 Water2Pos0 = new Vector2(Camera.Position.X - 640, 268);
        Vector2 Water2Pos1 = new Vector2(Camera.Position.X + 640, 268);

        /// <summary>
        /// Water layer textures. Layer 0 scrolls fastest at 1.5 per Draw call, layer 1 at 1.0 and
        /// layer 2 slowest at 0.5.
        /// </summary>
        Texture2D Water0;
        Texture2D Water1;
        Texture2D Water2;

        #endregion

        #region Initialization

        /// Constructor. 
        public LevelFour()
        {
            // Fade-in lasts 1.5 seconds and fade-out 0.5; Draw darkens the back buffer while
            // TransitionPosition is above zero.
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            // Re-applies the emitter and power-up timings already given by the field initialisers.
            EmitEnemyInterval = 0;
            EmitEnemyRate = 3;
            SpawnPowerUpInterval = 0;
            SpawnPowerUpRate = 17;
        }

        /// Loads graphics content for this screen.
        public override void LoadContent()
        {
            // Create our content manager to load content.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            // Shared batch owned by the ScreenManager; every Draw call below goes through it.
            spriteBatch = ScreenManager.SpriteBatch;

            // Every asset comes from the Content root through this screen's own manager, so the
            // single content.Unload in UnloadContent releases all of them.
            OnePixel = content.Load<Texture2D>("blank");
            BigArrow = content.Load<Texture2D>(@"Misc\BigArrow");

            //Content
            ParticleEngine.LoadContent(content);
            // Each object type loads its shared content through this manager, and UnloadContent
            // calls the matching static UnloadContent for every one of these types.
            PaperAirplane.LoadContent(content);
            PaperBallProjectile.LoadContent(content);
            EnemyProjectile.LoadContent(content);
            PlayerHUD.LoadContent(content);
            PowerUp.LoadContent(content);
            AlligatorBoss.LoadContent(content);
            #region Preload Enemy Textures
            SewerDropProjectile.LoadContent(content);
            SewerRat.LoadContent(content);
            SewerBat.LoadContent(content);
            SewerSlime.LoadContent(content);
            RedEyeProjectile.LoadContent(content);
            #endregion
            #region Create Screens And Load Textures
            // Rebuilt on every load; UnloadContent calls UnloadScreen on each entry.
            Screens = new List<InLevelScreen>();
            Screen0 = content.Load<Texture2D>(@"Levels\Sewer\Screen0");
            Screen1 = content.Load<Texture2D>(@"Levels\Sewer\Screen1");
            Screen2 = content.Load<Texture2D>(@"Levels\Sewer\Screen2");
            Screen3 = content.Load<Texture2D>(@"Levels\Sewer\Screen3");
            Screen4 = content.Load<Texture2D>(@"Levels\Sewer\Screen4");
            Screen5 = content.Load<Texture2D>(@"Levels\Sewer\Screen5");

            // Screens are placed 1280 apart in world X through Camera.GetScreenPostion, covering 6
            // × 1280 = 7680, which matches the PlayArea width set below.
            Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(0, 0)), Screen0));
            Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(1280, 0)), Screen1));
            Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(2560, 0)), Screen2));
            Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(3840, 0)), Screen3));
            Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(5120, 0)), Screen4));
            Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(6400, 0)), Screen5));
            #endregion
            //Load Foregrounds
            Foreground0 = content.Load<Texture2D>(@"Levels\Sewer\Foreground\Foreground0");
            Foreground1 = content.Load<Texture2D>(@"Levels\Sewer\Foreground\Foreground1");
            Foreground2 = content.Load<Texture2D>(@"Levels\Sewer\Foreground\Foreground2");
            Foreground3 = content.Load<Texture2D>(@"Levels\Sewer\Foreground\Foreground3");
            Foreground4 = content.Load<Texture2D>(@"Levels\Sewer\Foreground\Foreground4");
            Foreground5 = content.Load<Texture2D>(@"Levels\Sewer\Foreground\Foreground5");

            //Load Water
            Water0 = content.Load<Texture2D>(@"Levels\Sewer\Water0");
            Water1 = content.Load<Texture2D>(@"Levels\Sewer\Water1");
            Water2 = content.Load<Texture2D>(@"Levels\Sewer\Water2");

            #region Setting Game Camera
            //Store the safe areas for the players to have an appropriate 
            //area for paper Airplanes to fly freely.
            Viewport viewPort = ScreenManager.GraphicsDevice.Viewport;
            // Margins between each viewport edge and the title-safe rectangle. For example, a
            // 1280-wide viewport at X 0 whose safe area ends at 1216 gives RightSafeArea 64, and
            // the events subtract RightSafeArea from the 640 half-width to find where enemies get
            // culled.
            Rectangle safeRegion = viewPort.TitleSafeArea;
            int screenRight = viewPort.X + viewPort.Width;
            int screenBottom = viewPort.Y + viewPort.Height;

            Camera.LeftSafeArea = safeRegion.X - viewPort.X;
            Camera.RightSafeArea = screenRight - safeRegion.Right;
            Camera.TopSafeArea = safeRegion.Top - viewPort.Y;
            Camera.BottomSafeArea = screenBottom - safeRegion.Bottom;

            //Initialize the Camera for scrolling
            Camera.Position = Vector2.Zero;
            // With the camera at the origin, the play area starts at the screen position of world
            // (0, 0) and spans 7680 by the screen height.
            Vector2 playAreaTopLeft = Camera.GetScreenPostion(new Vector2(0, 0));
            Camera.PlayArea = new Rectangle((int)playAreaTopLeft.X, (int)playAreaTopLeft.Y, 7680, Global.ScreenHeight);
            // An OldPosition X of 1 differs from the zeroed Position X, so SynchronizeScreens runs
            // its check on the first Update instead of skipping it.
            Camera.OldPosition = Vector2.One;

            // Camera's members are static and outlive any one screen, so every lock, event and
            // level flag is cleared before this level starts.
            Camera.IsLocked = false;
            Camera.StopEnemies = false;
            Camera.BossFight = false;
            Camera.EventActive = false;
            Camera.LevelOver = false;
            Camera.StopEnemyCounter = false;
            Camera.EventReady = false;

            // Rebuilt now that Camera.Position is zero: copy 0 of each layer starts 640 left of
            // the camera and copy 1 starts 640 right of it.
            Water0Pos0 = new Vector2(Camera.Position.X - 640, 140);
            Water0Pos1 = new Vector2(Camera.Position.X + 640, 140);
            Water1Pos0 = new Vector2(Camera.Position.X - 640, 200);
            Water1Pos1 = new Vector2(Camera.Position.X + 640, 200);
            Water2Pos0 = new Vector2(Camera.Position.X - 640, 268);
            Water2Pos1 = new Vector2(Camera.Position.X + 640, 268);

            #endregion
            #region Initialize Players
            //Initialize the players after Game2 screen
            if (Global.IsTwoPlayers)
            {
                // Both airplanes in two-player mode, or only the first otherwise, are prepared for
                // the new level.
                Global.Players[0].PaperAirPlane.ResetForNewLevel();
                Global.Players[1].PaperAirPlane.ResetForNewLevel();
            }
            else
            {
                Global.Players[0].PaperAirPlane.ResetForNewLevel();
            }
            #endregion
            #region Create Slimes
            // Twelve slimes in three colours at fixed world points between X 713 and 5064; the
            // screen keeps no reference to them after this method.
            SewerSlime Slime0 = new SewerSlime(Color.Red);
            Slime0.Initialize();
            Slime0.Position = Camera.GetScreenPostion(new Vector2(713, 462));

            SewerSlime Slime1 = new SewerSlime(Color.Green);
            Slime1.Initialize();
            Slime1.Position = Camera.GetScreenPostion(new Vector2(1202, 535));

            SewerSlime Slime2 = new SewerSlime(Color.Purple);
            Slime2.Initialize();
            Slime2.Position = Camera.GetScreenPostion(new Vector2(1528, 341));

            SewerSlime Slime3 = new SewerSlime(Color.Red);
            Slime3.Initialize();
            Slime3.Position = Camera.GetScreenPostion(new Vector2(1528, 109));

            SewerSlime Slime4 = new SewerSlime(Color.Green);
            Slime4.Initialize();
            Slime4.Position = Camera.GetScreenPostion(new Vector2(2413, 325));

            SewerSlime Slime5 = new SewerSlime(Color.Purple);
            Slime5.Initialize();
            Slime5.Position = Camera.GetScreenPostion(new Vector2(2413, 106));

            SewerSlime Slime6 = new SewerSlime(Color.Red);
            Slime6.Initialize();
            Slime6.Position = Camera.GetScreenPostion(new Vector2(2883, 256));

            SewerSlime Slime7 = new SewerSlime(Color.Green);
            Slime7.Initialize();
            Slime7.Position = Camera.GetScreenPostion(new Vector2(3201, 147));

            SewerSlime Slime8 = new SewerSlime(Color.Purple);
            Slime8.Initialize();
            Slime8.Position = Camera.GetScreenPostion(new Vector2(3543, 530));

            SewerSlime Slime9 = new SewerSlime(Color.Red);
            Slime9.Initialize();
            Slime9.Position = Camera.GetScreenPostion(new Vector2(5064, 139));

            SewerSlime Slime10 = new SewerSlime(Color.Green);
            Slime10.Initialize();
            Slime10.Position = Camera.GetScreenPostion(new Vector2(5064, 333));

            SewerSlime Slime11 = new SewerSlime(Color.Purple);
            Slime11.Initialize();
            Slime11.Position = Camera.GetScreenPostion(new Vector2(5064, 504));
            #endregion
            // Blocks the calling thread for two seconds. The ResetElapsedTime call at the end
            // keeps that pause out of the game clock.
            Thread.Sleep(2000);
            #region Start Music
            // If any track is already playing, it keeps running and this one is not started;
            // volume and repeat are applied either way.
            LevelTrack = content.Load<Song>(@"Songs\Song 5");
            if (MediaPlayer.State != MediaState.Playing)
            {
                MediaPlayer.Play(LevelTrack);
            }
            MediaPlayer.Volume = Global.MusicVolume;
            MediaPlayer.IsRepeating = true;
            #endregion
            // once the load has finished, we use ResetElapsedTime to tell the game's
            // timing mechanism that we have just finished a very long frame, and that
            // it should not try to catch up.
            ScreenManager.Game.ResetElapsedTime();
        }
        /// Unloads graphics content for this screen.
        public override void UnloadContent()
        {
            // Unload the content
            content.Unload();
            // Nulled so that a later LoadContent creates a new manager instead of reusing an
            // unloaded one.
            content = null;
            spriteBatch = null;

            #region Player Reset
            // Releases each object type's static content in turn, mirroring the loads in
            // LoadContent.
            PaperAirplane.UnloadContent();
            PaperBallProjectile.UnloadContent();

            #endregion
            #region Global Particle Engine Reset
            ParticleEngine.UnloadContent();
            #endregion
            #region Kill Game Objects
            //Clear Enemy Projectile
            EnemyProjectile.UnloadContent();
            //Clear Player HUD
            PlayerHUD.UnloadContent();
            //Power up
            PowerUp.UnloadContent();
            //Alligator Boss
            AlligatorBoss.UnloadContent();

            SewerDropProjectile.UnloadContent();
            SewerRat.UnloadContent();
            SewerBat.UnloadContent();
            SewerSlime.UnloadContent();
            RedEyeProjectile.UnloadContent();
            #endregion
            #region Stop Music
            // Stops whatever MediaPlayer is playing, whether or not it is this level's track.
            MediaPlayer.Stop();
            #endregion
            #region Destroy Textures
            // Nulled so nothing in this screen points at textures the manager has already
            // unloaded.
            OnePixel = null;
            BigArrow = null;

            Screen0 = null;
            Screen1 = null;
            Screen2 = null;
            Screen3 = null;
            Screen4 = null;
            Screen5 = null;

            Foreground0 = null;
            Foreground1 = null;
            Foreground2 = null;
            Foreground3 = null;
            Foreground4 = null;
            Foreground5 = null;

            Water0 = null;
            Water1 = null;
            Water2 = null;

            LevelTrack = null;
            #endregion
            #region Reset Game State
            // These lists are static and shared by every level. They are emptied here so this
            // level's objects, colliders and particles do not carry into the next screen.
            CollisionManager.Collection.Clear();
            GameObject.GameObjects.Clear();
            ParticleEngine.Collection.Clear();

            // Each background screen releases its own resources; the list itself is rebuilt by the
            // next LoadContent.
            for (int i = 0; i < Screens.Count; i++)
            {
                Screens[i].UnloadScreen();
            }
            #endregion
            //Free up any memory used by the content
            GC.Collect();
        }


        #endregion
        #region Update and Draw

        /// Updates the state of this screen
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Nothing in the level advances while the screen is inactive, so every timer and event
            // pauses with it.
            if (IsActive)
            {
                // The camera moves first, so the screen sync, event checks and spawn positions in
                // this frame all use its new position.
                Camera.Update(gameTime);
                SynchronizeScreens();
                CollisionManager.Update();
                ParticleEngine.Update(gameTime);

                #region Special Events
                // Event one fires only on frames where the camera X is exactly 1280, calling
                // LockCamera(40) each such frame. Rats arrive 750 right of the camera whenever
                // more than 2 seconds have accumulated: three at Y -200, 0 and 200 with two
                // players, two at -200 and 200 with one.
                if (Camera.Position.X == 1280)
                {
                    Camera.LockCamera(40);

                    EventOneInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (EventOneInterval > 2)
                    {
                        EventOneInterval = 0;
                        if (Global.IsTwoPlayers)
                        {
                            SewerRat Enemy0 = new SewerRat(Color.Red);
                            Enemy0.Initialize();
                            Enemy0.Position = new Vector2(Camera.Position.X + 750, -200);

                            SewerRat Enemy1 = new SewerRat(Color.Black);
                            Enemy1.Initialize();
                            Enemy1.Position = new Vector2(Camera.Position.X + 750, 0);

                            SewerRat Enemy2 = new SewerRat(Color.Green);
                            Enemy2.Initialize();
                            Enemy2.Position = new Vector2(Camera.Position.X + 750, 200);
                        }
                        else
                        {
                            SewerRat Enemy0 = new SewerRat(Color.Red);
                            Enemy0.Initialize();
                            Enemy0.Position = new Vector2(Camera.Position.X + 750, -200);

                            SewerRat Enemy1 = new SewerRat(Color.Green);
                            Enemy1.Initialize();
                            Enemy1.Position = new Vector2(Camera.Position.X + 750, 200);
                        }
                    }
                }

                // Locked event at exactly 3200. Until EventReady, every non-cannon enemy whose
                // collision box starts at or past Camera X + (640 - RightSafeArea) dies each
                // frame; with RightSafeArea 64 that edge is 3776.
                if (Camera.Position.X == 3200)
                {
                    // Set every frame at 3200. EventActive makes the object pass below freeze the
                    // enemy count and set StopEnemyCounter.
                    Camera.IsLocked = true;
                    Camera.EventActive = true;
                    if (!Camera.EventReady)
                    {
                        for (int i = 0; i < GameObject.GameObjects.Count; i++)
                        {
                            if (GameObject.GameObjects[i].TypeOfObject == ObjectType.Enemy
                                && !GameObject.GameObjects[i].IsCannon
                                && GameObject.GameObjects[i].CollisionBox.Location.X >= Camera.Position.X + (640 - Camera.RightSafeArea))
                            {
                                GameObject.GameObjects[i].Die(GameObject.GameObjects[i], true);
                            }
                        }
                    }
                    // Update raises EventReady once no counted enemies remain; the bat balls then
                    // come in two rounds.
                    if (Camera.EventReady)
                    {
                        // Ball0 is created once and stays non-null, so later frames only test its
                        // IsAlive.
                        if (Ball0 == null)
                        {
                            Ball0 = new BatBall();
                            Ball0.Initialize();
                            Ball0.Position = new Vector2(Camera.Position.X + 750, -100);
                        }

                        // Ball1 and Ball2 are created only on the frame Ball0 is first seen dead,
                        // both 750 right of the camera.
                        if (!Ball0.IsAlive && Ball1 == null && Ball2 == null)
                        {
                            Ball1 = new BatBall();
                            Ball1.Initialize();
                            Ball1.Position = new Vector2(Camera.Position.X + 750, -275);

                            Ball2 = new BatBall();
                            Ball2.Initialize();
                            Ball2.Position = new Vector2(Camera.Position.X + 750, -100);
                        }

                        // The short-circuit on Ball0 keeps Ball1 and Ball2 from being read while
                        // still null, since they always exist by the time Ball0 is dead.
                        if (!Ball0.IsAlive && !Ball1.IsAlive && !Ball2.IsAlive)
                        {
                            // Releases the lock. The flags are cleared and the wave timer is
                            // restarted, so the next random wave waits a full EmitEnemyRate. The
                            // camera moves 0.5 off 3200, so this block no longer matches.
                            Camera.EventActive = false;
                            Camera.StopEnemyCounter = false;
                            EmitEnemyInterval = 0;
                            Camera.IsLocked = false;
                            Camera.EventReady = false;
                            Camera.Position.X += 0.5f;
                        }
                    }
                }

                // Event three at exactly 4500 works like event one but mixes rats with acrobatic
                // bats: four per wave with two players, two bats with one.
                if (Camera.Position.X == 4500)
                {
                    Camera.LockCamera(40);

                    EventThreeInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (EventThreeInterval > 2)
                    {
                        EventThreeInterval = 0;
                        if (Global.IsTwoPlayers)
                        {
                            SewerRat Enemy0 = new SewerRat(Color.Red);
                            Enemy0.Initialize();
                            Enemy0.Position = new Vector2(Camera.Position.X + 750, -200);

                            SewerBat Enemy1 = new SewerBat(Color.Purple);
                            Enemy1.Initialize();
                            Enemy1.Position = new Vector2(Camera.Position.X + 750, 200);
                            // This bat gets AcrobaticDown and a vertically flipped sprite, pairing
                            // with the AcrobaticUp bat spawned above it.
                            Enemy1.AcrobaticDown = true;
                            Enemy1.FlipY = true;

                            SewerBat Enemy2 = new SewerBat(Color.Black);
                            Enemy2.Initialize();
                            Enemy2.Position = new Vector2(Camera.Position.X + 750, -200);
                            Enemy2.AcrobaticUp = true;

                            SewerRat Enemy3 = new SewerRat(Color.Green);
                            Enemy3.Initialize();
                            Enemy3.Position = new Vector2(Camera.Position.X + 750, 200);
                        }
                        else
                        {
                            SewerBat Enemy1 = new SewerBat(Color.Purple);
                            Enemy1.Initialize();
                            Enemy1.Position = new Vector2(Camera.Position.X + 750, 200);
                            Enemy1.AcrobaticDown = true;
                            Enemy1.FlipY = true;

                            SewerBat Enemy2 = new SewerBat(Color.Red);
                            Enemy2.Initialize();
                            Enemy2.Position = new Vector2(Camera.Position.X + 750, -200);
                            Enemy2.AcrobaticUp = true;
                        }
                    }
                }
                // Locked drop event at exactly 5500; until EventReady it culls enemies the same
                // way as the 3200 event.
                if (Camera.Position.X == 5500)
                {
                    Camera.IsLocked = true;
                    Camera.EventActive = true;
                    if (!Camera.EventReady)
                    {
                        for (int i = 0; i < GameObject.GameObjects.Count; i++)
                        {
                            if (GameObject.GameObjects[i].TypeOfObject == ObjectType.Enemy
                                && !GameObject.GameObjects[i].IsCannon
                                && GameObject.GameObjects[i].CollisionBox.Location.X >= Camera.Position.X + (640 - Camera.RightSafeArea))
                            {
                                GameObject.GameObjects[i].Die(GameObject.GameObjects[i], true);
                            }
                        }
                    }
                    if (Camera.EventReady)
                    {
                        // Runs for 40 seconds of accumulated time after EventReady, spawning drops
                        // however many enemies exist.
                        DropEventDuration += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (DropEventDuration < 40)
                        {
                            #region Create Drops
                            // Every drop timer advances by this frame's seconds, and each one
                            // fires independently below.
                            DropInterval0 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            DropInterval1 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            DropInterval2 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            DropInterval3 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            DropInterval4 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            DropInterval5 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            DropInterval6 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            DropInterval7 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            DropInterval8 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            DropInterval9 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            DropInterval10 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            DropInterval11 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            DropInterval12 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            DropInterval13 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            DropInterval14 += (float)gameTime.ElapsedGameTime.TotalSeconds;

                            if (DropInterval0 > 1)
                            {
                                DropInterval0 = 0;
                                // Random X across the screen less 18 at each side, centred on the
                                // camera. With ScreenWidth 1280 and an exclusive upper bound,
                                // Next(18, 1262) gives 18 to 1261, so the offset runs from -622 to
                                // 621. Every drop starts at Y -393.
                                int dropOffsetX = Global.GlobalRandom.Next(0 + 18, Global.ScreenWidth - 18) - Global.ScreenWidth / 2;
                                
                                SewerDropProjectile Drop = new SewerDropProjectile(new Vector2(Camera.Position.X + dropOffsetX, -(360 + 33)));
                                Drop.Initialize();
                            }

                            if (DropInterval1 > 1.5f)
                            {
                                DropInterval1 = 0;
                                int dropOffsetX = Global.GlobalRandom.Next(0 + 18, Global.ScreenWidth - 18) - Global.ScreenWidth / 2;
                                
                                SewerDropProjectile Drop = new SewerDropProjectile(new Vector2(Camera.Position.X + dropOffsetX, -(360 + 33)));
                                Drop.Initialize();
                            }

                            if (DropInterval2 > 2)
                            {
                                DropInterval2 = 0;
                                int dropOffsetX = Global.GlobalRandom.Next(0 + 18, Global.ScreenWidth - 18) - Global.ScreenWidth / 2;
                                
                                SewerDropProjectile Drop = new SewerDropProjectile(new Vector2(Camera.Position.X + dropOffsetX, -(360 + 33)));
                                Drop.Initialize();
                            }

                            if (DropInterval3 > 2.5f)
                            {
                                DropInterval3 = 0;
                                int dropOffsetX = Global.GlobalRandom.Next(0 + 18, Global.ScreenWidth - 18) - Global.ScreenWidth / 2;
                                
                                SewerDropProjectile Drop = new SewerDropProjectile(new Vector2(Camera.Position.X + dropOffsetX, -(360 + 33)));
                                Drop.Initialize();
                            }

                            if (DropInterval4 > 3)
                            {
                                DropInterval4 = 0;
                                int dropOffsetX = Global.GlobalRandom.Next(0 + 18, Global.ScreenWidth - 18) - Global.ScreenWidth / 2;
                                
                                SewerDropProjectile Drop = new SewerDropProjectile(new Vector2(Camera.Position.X + dropOffsetX, -(360 + 33)));
                                Drop.Initialize();
                            }

                            if (DropInterval5 > 3.5f)
                            {
                                DropInterval5 = 0;
                                int dropOffsetX = Global.GlobalRandom.Next(0 + 18, Global.ScreenWidth - 18) - Global.ScreenWidth / 2;
                                
                                SewerDropProjectile Drop = new SewerDropProjectile(new Vector2(Camera.Position.X + dropOffsetX, -(360 + 33)));
                                Drop.Initialize();
                            }

                            if (DropInterval6 > 4)
                            {
                                DropInterval6 = 0;
                                int dropOffsetX = Global.GlobalRandom.Next(0 + 18, Global.ScreenWidth - 18) - Global.ScreenWidth / 2;

                                SewerDropProjectile Drop = new SewerDropProjectile(new Vector2(Camera.Position.X + dropOffsetX, -(360 + 33)));
                                Drop.Initialize();
                            }

                            if (DropInterval7 > 4.5f)
                            {
                                DropInterval7 = 0;
                                int dropOffsetX = Global.GlobalRandom.Next(0 + 18, Global.ScreenWidth - 18) - Global.ScreenWidth / 2;

                                SewerDropProjectile Drop = new SewerDropProjectile(new Vector2(Camera.Position.X + dropOffsetX, -(360 + 33)));
                                Drop.Initialize();
                            }

                            if (DropInterval8 > 5)
                            {
                                DropInterval8 = 0;
                                int dropOffsetX = Global.GlobalRandom.Next(0 + 18, Global.ScreenWidth - 18) - Global.ScreenWidth / 2;
                                
                                SewerDropProjectile Drop = new SewerDropProjectile(new Vector2(Camera.Position.X + dropOffsetX, -(360 + 33)));
                                Drop.Initialize();
                            }

                            if (DropInterval9 > 5.5f)
                            {
                                DropInterval9 = 0;
                                int dropOffsetX = Global.GlobalRandom.Next(0 + 18, Global.ScreenWidth - 18) - Global.ScreenWidth / 2;
                                
                                SewerDropProjectile Drop = new SewerDropProjectile(new Vector2(Camera.Position.X + dropOffsetX, -(360 + 33)));
                                Drop.Initialize();
                            }

                            if (DropInterval10 > 6)
                            {
                                DropInterval10 = 0;
                                int dropOffsetX = Global.GlobalRandom.Next(0 + 18, Global.ScreenWidth - 18) - Global.ScreenWidth / 2;
                                
                                SewerDropProjectile Drop = new SewerDropProjectile(new Vector2(Camera.Position.X + dropOffsetX, -(360 + 33)));
                                Drop.Initialize();
                            }

                            if (DropInterval11 > 6.5f)
                            {
                                DropInterval11 = 0;
                                int dropOffsetX = Global.GlobalRandom.Next(0 + 18, Global.ScreenWidth - 18) - Global.ScreenWidth / 2;
                                
                                SewerDropProjectile Drop = new SewerDropProjectile(new Vector2(Camera.Position.X + dropOffsetX, -(360 + 33)));
                                Drop.Initialize();
                            }

                            if (DropInterval12 > 7)
                            {
                                DropInterval12 = 0;
                                int dropOffsetX = Global.GlobalRandom.Next(0 + 18, Global.ScreenWidth - 18) - Global.ScreenWidth / 2;

                                SewerDropProjectile Drop = new SewerDropProjectile(new Vector2(Camera.Position.X + dropOffsetX, -(360 + 33)));
                                Drop.Initialize();
                            }

                            if (DropInterval13 > 7.5f)
                            {
                                DropInterval13 = 0;
                                int dropOffsetX = Global.GlobalRandom.Next(0 + 18, Global.ScreenWidth - 18) - Global.ScreenWidth / 2;

                                SewerDropProjectile Drop = new SewerDropProjectile(new Vector2(Camera.Position.X + dropOffsetX, -(360 + 33)));
                                Drop.Initialize();
                            }

                            // The slowest timer fires at most four times, because a fifth firing
                            // would need more than 40 seconds of event time.
                            if (DropInterval14 > 8f)
                            {
                                DropInterval14 = 0;
                                int dropOffsetX = Global.GlobalRandom.Next(0 + 18, Global.ScreenWidth - 18) - Global.ScreenWidth / 2;

                                SewerDropProjectile Drop = new SewerDropProjectile(new Vector2(Camera.Position.X + dropOffsetX, -(360 + 33)));
                                Drop.Initialize();
                            }
                            #endregion
                        }
                        else
                        {
                            // After 40 seconds the lock is released exactly as at 3200, moving the
                            // camera 0.5 off 5500.
                            Camera.EventActive = false;
                            Camera.StopEnemyCounter = false;
                            EmitEnemyInterval = 0;
                            Camera.IsLocked = false;
                            Camera.EventReady = false;
                            Camera.Position.X += 0.5f;
                        }
                    }
                }

                // At exactly 5600 the boss is set up at (6700, -25) if it is not alive. EnemyCount
                // here is the previous frame's count. While that count is above zero, random waves
                // are stopped, the camera is locked and outlying enemies are removed; once it
                // reaches zero the camera is unlocked.
                if (Camera.Position.X == 5600)
                {
                    if (!Boss.IsAlive)
                    {
                        Boss.Initialize();
                        Boss.Position = new Vector2(6700, -25);
                    }
                    if (EnemyCount > 0)
                    {
                        Camera.StopEnemies = true;
                        Camera.IsLocked = true;
                        //Remove existing enemies
                        for (int i = 0; i < GameObject.GameObjects.Count; i++)
                        {
                            // Bosses are spared in this cull but cannons are not, unlike the culls
                            // at 3200 and 5500.
                            if (GameObject.GameObjects[i].TypeOfObject == ObjectType.Enemy
                               && !GameObject.GameObjects[i].IsBoss
                               && GameObject.GameObjects[i].CollisionBox.Location.X >= Camera.Position.X + (640 - Camera.RightSafeArea))
                            {
                                GameObject.GameObjects[i].Die(GameObject.GameObjects[i], true);
                            }
                        }
                    }
                    else
                    {
                        Camera.IsLocked = false;
                    }
                }
                
                // At exactly 6400 the first frame locks the camera and starts the boss fight.
                // BossFight blocks random waves, and EventActive makes Update cull and count
                // enemies with the boss left out of the count.
                if (Camera.Position.X == 6400)
                {
                    if (!Camera.IsLocked)
                    {
                        Camera.IsLocked = true;
                        Camera.BossFight = true;
                        Camera.EventActive = true;
                        Boss.IsHarmful = true;
                    }

                    // EventReady comes from Update once no counted enemies remain. While the level
                    // is not over, this clears it again and sets StopInput to false.
                    if (Camera.IsLocked && Camera.EventReady && !Camera.LevelOver)
                    {
                        Camera.EventReady = false;
                        Camera.StopInput = false;
                    }
                }
                #endregion
                #region Spawn PowerUps
                #region EmitPowerUp
                // A balloon spawns each time more than 17 seconds accumulate, but not during the
                // level-over sequence. Next(50) yields 0 to 49, so values under 25 (half the
                // range) spawn it at Y -200 and the rest 150 below the camera Y; both are 800
                // right of the camera.
                SpawnPowerUpInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (SpawnPowerUpInterval > SpawnPowerUpRate && !Camera.LevelOver)
                {
                    SpawnPowerUpInterval = 0;
                    #region Spawn Power Up
                    byte PowerUpDecision = (byte)Global.GlobalRandom.Next(50);

                    if (PowerUpDecision < 25)
                    {
                        PowerUpBalloon Balloon = new PowerUpBalloon(new Vector2(Camera.Position.X + 800, -200));
                        Balloon.Initialize();
                    }
                    else
                    {
                        PowerUpBalloon Balloon = new PowerUpBalloon(new Vector2(Camera.Position.X + 800, Camera.Position.Y + 150));
                        Balloon.Initialize();
                    }
                    #endregion
                }
                #endregion
                #endregion
                #region Spawn Enemies
                #region EmitEnemy
                // A wave needs the timer past EmitEnemyRate, fewer counted enemies than
                // MaxEnemyCount, and no event, boss fight or frozen counter. For example, one
                // player with 2 buddies gives MaxEnemyCount 30, so no wave starts while 30 or more
                // enemies were counted.
                EmitEnemyInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (EmitEnemyInterval > EmitEnemyRate && EnemyCount < MaxEnemyCount && !Camera.BossFight && !Camera.EventActive
                    && !Camera.EventReady && !Camera.StopEnemyCounter)
                {
                    #region Spawn Enemy
                    // Next(12) yields 0 to 11, one value per case below.
                    byte EnemyDecision = (byte)Global.GlobalRandom.Next(12);

                    //Stop stupid enemy spawns
                    if (EnemyDecision != OldRandom)
                    {
                        // While StopEnemies is set, no wave spawns and neither the timer nor
                        // OldRandom changes.
                        if (!Camera.StopEnemies)
                        {
                            EmitEnemyInterval = 0;
                            // Each case builds a fixed formation, mostly entering 750 or more
                            // right of the camera; none of the objects is kept here.
                            switch (EnemyDecision)
                            {
                                // Case 0 repeats the three-rat column of the 1280 event.
                                case 0:
                                    {
                                        SewerRat Enemy0 = new SewerRat(Color.Red);
                                        Enemy0.Initialize();
                                        Enemy0.Position = new Vector2(Camera.Position.X + 750, -200);

                                        SewerRat Enemy1 = new SewerRat(Color.Black);
                                        Enemy1.Initialize();
                                        Enemy1.Position = new Vector2(Camera.Position.X + 750, 0);

                                        SewerRat Enemy2 = new SewerRat(Color.Green);
                                        Enemy2.Initialize();
                                        Enemy2.Position = new Vector2(Camera.Position.X + 750, 200);
                                        break;
                                    }
                                // Cases 1 and 2 differ only in the colour of the upper AcrobaticUp
                                // bat.
                                case 1:
                                    {
                                        SewerRat Enemy0 = new SewerRat(Color.Red);
                                        Enemy0.Initialize();
                                        Enemy0.Position = new Vector2(Camera.Position.X + 750, -200);

                                        SewerBat Enemy1 = new SewerBat(Color.Purple);
                                        Enemy1.Initialize();
                                        Enemy1.Position = new Vector2(Camera.Position.X + 750, 200);
                                        Enemy1.AcrobaticDown = true;
                                        Enemy1.FlipY = true;

                                        SewerBat Enemy2 = new SewerBat(Color.Black);
                                        Enemy2.Initialize();
                                        Enemy2.Position = new Vector2(Camera.Position.X + 750, -200);
                                        Enemy2.AcrobaticUp = true;

                                        SewerRat Enemy3 = new SewerRat(Color.Green);
                                        Enemy3.Initialize();
                                        Enemy3.Position = new Vector2(Camera.Position.X + 750, 200);
                                        break;
                                    }
                                case 2:
                                    {
                                        SewerRat Enemy0 = new SewerRat(Color.Red);
                                        Enemy0.Initialize();
                                        Enemy0.Position = new Vector2(Camera.Position.X + 750, -200);

                                        SewerBat Enemy1 = new SewerBat(Color.Purple);
                                        Enemy1.Initialize();
                                        Enemy1.Position = new Vector2(Camera.Position.X + 750, 200);
                                        Enemy1.AcrobaticDown = true;
                                        Enemy1.FlipY = true;

                                        SewerBat Enemy2 = new SewerBat(Color.Red);
                                        Enemy2.Initialize();
                                        Enemy2.Position = new Vector2(Camera.Position.X + 750, -200);
                                        Enemy2.AcrobaticUp = true;

                                        SewerRat Enemy3 = new SewerRat(Color.Green);
                                        Enemy3.Initialize();
                                        Enemy3.Position = new Vector2(Camera.Position.X + 750, 200);
                                        break;
                                    }
                                // Case 3: two acrobatic bats, a black bat at Y 0 with no acrobatic
                                // flag, and a rat.
                                case 3:
                                    {
                                        SewerBat Enemy0 = new SewerBat(Color.Purple);
                                        Enemy0.Initialize();
                                        Enemy0.Position = new Vector2(Camera.Position.X + 750, 200);
                                        Enemy0.AcrobaticDown = true;
                                        Enemy0.FlipY = true;

                                        SewerBat Enemy1 = new SewerBat(Color.Purple);
                                        Enemy1.Initialize();
                                        Enemy1.Position = new Vector2(Camera.Position.X + 750, -200);
                                        Enemy1.AcrobaticUp = true;

                                        SewerBat Enemy2 = new SewerBat(Color.Black);
                                        Enemy2.Initialize();
                                        Enemy2.Position = new Vector2(Camera.Position.X + 750, 0);

                                        SewerRat Enemy3 = new SewerRat(Color.Green);
                                        Enemy3.Initialize();
                                        Enemy3.Position = new Vector2(Camera.Position.X + 750, 200);
                                        break;
                                    }
                                // Case 4: four plain bats spread from Y -200 to 200.
                                case 4:
                                    {
                                        SewerBat Enemy0 = new SewerBat(Color.Purple);
                                        Enemy0.Initialize();
                                        Enemy0.Position = new Vector2(Camera.Position.X + 750, -200);

                                        SewerBat Enemy1 = new SewerBat(Color.Red);
                                        Enemy1.Initialize();
                                        Enemy1.Position = new Vector2(Camera.Position.X + 750, 200);

                                        SewerBat Enemy2 = new SewerBat(Color.Black);
                                        Enemy2.Initialize();
                                        Enemy2.Position = new Vector2(Camera.Position.X + 750, -100);

                                        SewerBat Enemy3 = new SewerBat(Color.Red);
                                        Enemy3.Initialize();
                                        Enemy3.Position = new Vector2(Camera.Position.X + 750, 100);
                                        break;
                                    }
                                // Case 5: two bats start 420 above and below the camera at X+350
                                // with Direction (0, 1); the pair at X+550 keeps its default
                                // direction.
                                case 5:
                                    {
                                        SewerBat Enemy0 = new SewerBat(Color.Purple);
                                        Enemy0.Initialize();
                                        Enemy0.Position = new Vector2(Camera.Position.X + 350, -420);
                                        Enemy0.Direction = new Vector2(0, 1);

                                        SewerBat Enemy1 = new SewerBat(Color.Red);
                                        Enemy1.Initialize();
                                        Enemy1.Position = new Vector2(Camera.Position.X + 350, 420);
                                        Enemy1.Direction = new Vector2(0, 1);

                                        SewerBat Enemy2 = new SewerBat(Color.Black);
                                        Enemy2.Initialize();
                                        Enemy2.Position = new Vector2(Camera.Position.X + 550, -420);

                                        SewerBat Enemy3 = new SewerBat(Color.Red);
                                        Enemy3.Initialize();
                                        Enemy3.Position = new Vector2(Camera.Position.X + 550, 420);
                                        break;
                                    }
                                // Case 6: four AcrobaticUp bats in a row at Y 275, 50 apart from
                                // X+750 to X+900.
                                case 6:
                                    {
                                        SewerBat Enemy0 = new SewerBat(Color.Purple);
                                        Enemy0.Initialize();
                                        Enemy0.AcrobaticUp = true;
                                        Enemy0.Position = new Vector2(Camera.Position.X + 750, 275);

                                        SewerBat Enemy1 = new SewerBat(Color.Red);
                                        Enemy1.Initialize();
                                        Enemy1.AcrobaticUp = true;
                                        Enemy1.Position = new Vector2(Camera.Position.X + 800, 275);

                                        SewerBat Enemy2 = new SewerBat(Color.Black);
                                        Enemy2.Initialize();
                                        Enemy2.AcrobaticUp = true;
                                        Enemy2.Position = new Vector2(Camera.Position.X + 850, 275);

                                        SewerBat Enemy3 = new SewerBat(Color.Red);
                                        Enemy3.Initialize();
                                        Enemy3.AcrobaticUp = true;
                                        Enemy3.Position = new Vector2(Camera.Position.X + 900, 275);
                                        break;
                                    }
                                // Case 7: two green rats start at X+50 beyond the top and bottom
                                // (Y ±420) and two at X+750 at Y ±275.
                                case 7:
                                    {
                                        SewerRat Enemy0 = new SewerRat(Color.Green);
                                        Enemy0.Initialize();
                                        Enemy0.Position = new Vector2(Camera.Position.X + 50, -420);

                                        SewerRat Enemy1 = new SewerRat(Color.Green);
                                        Enemy1.Initialize();
                                        Enemy1.Position = new Vector2(Camera.Position.X + 50, 420);

                                        SewerRat Enemy2 = new SewerRat(Color.Green);
                                        Enemy2.Initialize();
                                        Enemy2.Position = new Vector2(Camera.Position.X + 750, -275);

                                        SewerRat Enemy3 = new SewerRat(Color.Green);
                                        Enemy3.Initialize();
                                        Enemy3.Position = new Vector2(Camera.Position.X + 750, 275);
                                        break;
                                    }
                                // Case 8: four flipped AcrobaticDown bats at Y 275, spaced
                                // unevenly from X+750 to X+1000.
                                case 8:
                                    {
                                        SewerBat Enemy0 = new SewerBat(Color.Purple);
                                        Enemy0.Initialize();
                                        Enemy0.AcrobaticDown = true;
                                        Enemy0.FlipY = true;
                                        Enemy0.Position = new Vector2(Camera.Position.X + 750, 275);

                                        SewerBat Enemy1 = new SewerBat(Color.Red);
                                        Enemy1.Initialize();
                                        Enemy1.AcrobaticDown = true;
                                        Enemy1.FlipY = true;
                                        Enemy1.Position = new Vector2(Camera.Position.X + 825, 275);

                                        SewerBat Enemy2 = new SewerBat(Color.Black);
                                        Enemy2.Initialize();
                                        Enemy2.AcrobaticDown = true;
                                        Enemy2.FlipY = true;
                                        Enemy2.Position = new Vector2(Camera.Position.X + 925, 275);

                                        SewerBat Enemy3 = new SewerBat(Color.Red);
                                        Enemy3.Initialize();
                                        Enemy3.AcrobaticDown = true;
                                        Enemy3.FlipY = true;
                                        Enemy3.Position = new Vector2(Camera.Position.X + 1000, 275);
                                        break;
                                    }
                                // Case 9 pairs two flipped AcrobaticDown bats low with two
                                // AcrobaticUp bats high.
                                case 9:
                                    {
                                        SewerBat Enemy0 = new SewerBat(Color.Purple);
                                        Enemy0.Initialize();
                                        Enemy0.AcrobaticDown = true;
                                        Enemy0.FlipY = true;
                                        Enemy0.Position = new Vector2(Camera.Position.X + 750, 275);

                                        SewerBat Enemy1 = new SewerBat(Color.Red);
                                        Enemy1.Initialize();
                                        Enemy1.AcrobaticDown = true;
                                        Enemy1.FlipY = true;
                                        Enemy1.Position = new Vector2(Camera.Position.X + 825, 275 - 25);

                                        SewerBat Enemy2 = new SewerBat(Color.Black);
                                        Enemy2.Initialize();
                                        Enemy2.AcrobaticUp = true;
                                        Enemy2.Position = new Vector2(Camera.Position.X + 850, -275);

                                        SewerBat Enemy3 = new SewerBat(Color.Red);
                                        Enemy3.Initialize();
                                        Enemy3.AcrobaticUp = true;
                                        Enemy3.Position = new Vector2(Camera.Position.X + 925, -250);
                                        break;
                                    }
                                // Cases 10 and 11 build the same formation, two rats 550 left of
                                // the camera and two 750 right, so it is drawn twice as often as
                                // any other.
                                case 10:
                                    {
                                        SewerRat Enemy0 = new SewerRat(Color.Green);
                                        Enemy0.Initialize();
                                        Enemy0.Position = new Vector2(Camera.Position.X - 550, -420);

                                        SewerRat Enemy1 = new SewerRat(Color.Green);
                                        Enemy1.Initialize();
                                        Enemy1.Position = new Vector2(Camera.Position.X - 550, 420);

                                        SewerRat Enemy2 = new SewerRat(Color.Green);
                                        Enemy2.Initialize();
                                        Enemy2.Position = new Vector2(Camera.Position.X + 750, -275);

                                        SewerRat Enemy3 = new SewerRat(Color.Green);
                                        Enemy3.Initialize();
                                        Enemy3.Position = new Vector2(Camera.Position.X + 750, 275);
                                        break;
                                    }
                                case 11:
                                    {
                                        SewerRat Enemy0 = new SewerRat(Color.Green);
                                        Enemy0.Initialize();
                                        Enemy0.Position = new Vector2(Camera.Position.X - 550, -420);

                                        SewerRat Enemy1 = new SewerRat(Color.Green);
                                        Enemy1.Initialize();
                                        Enemy1.Position = new Vector2(Camera.Position.X - 550, 420);

                                        SewerRat Enemy2 = new SewerRat(Color.Green);
                                        Enemy2.Initialize();
                                        Enemy2.Position = new Vector2(Camera.Position.X + 750, -275);

                                        SewerRat Enemy3 = new SewerRat(Color.Green);
                                        Enemy3.Initialize();
                                        Enemy3.Position = new Vector2(Camera.Position.X + 750, 275);
                                        break;
                                    }
                            }
                            // Recorded only after a spawn, so a skipped repeat or a StopEnemies
                            // frame leaves the last real wave in place.
                            OldRandom = EnemyDecision;
                            #endregion
                        }
                    }
                }
                #endregion
                #endregion
                #region Update Game Objects
                // Walks the list from the end and rechecks the bounds around each Update, because
                // an object's Update can remove entries and shrink the list under the loop.
                int NumOfEnemies = 0;
                for (int i = GameObject.GameObjects.Count - 1; i >= 0; i--)
                {
                    if (i < GameObject.GameObjects.Count && GameObject.GameObjects.Count > 0)
                    {
                        GameObject.GameObjects[i].Update(gameTime);
                        // The bounds are tested again because this object's Update may have
                        // removed itself or others. Only enemies that are neither bosses nor
                        // cannons count, and each is counted after its own update.
                        if (i < GameObject.GameObjects.Count && GameObject.GameObjects.Count > 0 && GameObject.GameObjects[i].TypeOfObject == ObjectType.Enemy && !GameObject.GameObjects[i].IsBoss && !GameObject.GameObjects[i].IsCannon)
                        {
                            NumOfEnemies++;
                        }
                    }
                }
                // Outside events the count is live every frame.
                if (!Camera.EventActive)
                {
                    EnemyCount = NumOfEnemies;
                }
                // On the first frame of an event the count is frozen and StopEnemyCounter is set.
                // Every enemy whose box starts beyond Camera X + 635 is then killed, e.g. past
                // 3835 at 3200; bosses and cannons are not excluded from this cull.
                if (Camera.EventActive && !Camera.StopEnemyCounter)
                {
                    EnemyCount = NumOfEnemies;
                    // Set before the cull so the snapshot happens once per event; each event's
                    // release code clears it again.
                    Camera.StopEnemyCounter = true;
                    // Backwards, since Die takes the enemy out of the list.
                    for (int i = GameObject.GameObjects.Count - 1; i >= 0; i--)
                    {
                        if (GameObject.GameObjects[i].TypeOfObject == ObjectType.Enemy
                            && GameObject.GameObjects[i].CollisionBox.Location.X > Camera.Position.X + (1280 - (640 + 5)))
                        {
                            GameObject.GameObjects[i].Die(GameObject.GameObjects[i], true);
                        }
                    }
                }
                // NumOfEnemies was taken before the cull above, so EventReady is raised on the
                // first frame the pass finds no counted enemies, and the events test it on their
                // next pass.
                if (Camera.StopEnemyCounter && NumOfEnemies == 0)
                {
                    Camera.EventReady = true;
                }
                #endregion
                #region Respawn and Game Over
                // In two-player mode, a player whose lives drop below zero is revived by taking
                // one of the partner's lives, if the partner has more than zero. For example,
                // lives -1 and 3 become 0 (with Respawn set) and 2. Only one revival is checked
                // per frame, and the first player is checked first.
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
                    //Go to game over screen.
                    if (Global.Players[0].PaperAirPlane.PlayerLives < 0 && Global.Players[1].PaperAirPlane.PlayerLives < 0)
                    {
                        // The game-over delay accrues only while both players are below zero
                        // lives; after 3 seconds the game-over screen is loaded.
                        ShowGameOverInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;

                        if (ShowGameOverInterval > 3)
                        {
                            LoadingScreen.Load(ScreenManager, false, null, new GameOverScreen());
                        }
                    }
                    // A respawning airplane is re-initialised and its flag cleared after 3 seconds
                    // on RespawnInteval, the timer both players share.
                    if (Global.Players[0].PaperAirPlane.Respawn)
                    {
                        RespawnInteval += (float)gameTime.ElapsedGameTime.TotalSeconds;

                        if (RespawnInteval > 3)
                        {
                            RespawnInteval = 0;
                            Global.Players[0].PaperAirPlane.Initialize();
                            Global.Players[0].PaperAirPlane.Respawn = false;
                        }
                    }
                    if (Global.Players[1].PaperAirPlane.Respawn)
                    {
                        RespawnInteval += (float)gameTime.ElapsedGameTime.TotalSeconds;

                        if (RespawnInteval > 3)
                        {
                            RespawnInteval = 0;
                            Global.Players[1].PaperAirPlane.Initialize();
                            Global.Players[1].PaperAirPlane.Respawn = false;
                        }
                    }

                    // The HUD is hidden (alpha 0) while any living airplane has Y less than -100,
                    // and is shown at full alpha otherwise.
                    if ((Global.Players[0].PaperAirPlane.Position.Y < -100 && Global.Players[0].PaperAirPlane.IsAlive)
                        || (Global.Players[1].PaperAirPlane.Position.Y < -100 && Global.Players[1].PaperAirPlane.IsAlive))
                    {
                        PlayerHUD.Alpha = 0;
                    }
                    else
                    {
                        PlayerHUD.Alpha = 255;
                    }
                    // The wave cap grows by 5 per buddy of either player: with 1 and 2 buddies the
                    // cap is 20 + 15 = 35.
                    MaxEnemyCount = 20 + ((Global.Players[0].PaperAirPlane.Buddies.Count + Global.Players[1].PaperAirPlane.Buddies.Count) * 5);
                }
                else
                {
                    // One player: game over comes 3 seconds after lives drop below zero, with no
                    // partner to revive from.
                    if (Global.Players[0].PaperAirPlane.PlayerLives < 0)
                    {
                        ShowGameOverInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;

                        if (ShowGameOverInterval > 3)
                        {
                            LoadingScreen.Load(ScreenManager, false, null, new GameOverScreen());
                        }
                    }
                    if (Global.Players[0].PaperAirPlane.Respawn)
                    {
                        RespawnInteval += (float)gameTime.ElapsedGameTime.TotalSeconds;

                        if (RespawnInteval > 3)
                        {
                            RespawnInteval = 0;
                            Global.Players[0].PaperAirPlane.Initialize();
                            Global.Players[0].PaperAirPlane.Respawn = false;
                        }
                    }

                    // For example, no buddies gives 20 and three buddies give 35.
                    MaxEnemyCount = 20 + (Global.Players[0].PaperAirPlane.Buddies.Count * 5);
                    // Unlike two-player mode, this check ignores IsAlive.
                    if (Global.Players[0].PaperAirPlane.Position.Y < -100)
                    {
                        PlayerHUD.Alpha = 0;
                    }
                    else
                    {
                        PlayerHUD.Alpha = 255;
                    }
                }
                #endregion
                #region Level Over
                // The level-over sequence runs every frame once Camera.LevelOver is set.
                if (Camera.LevelOver)
                {
                    // The music is stopped once; later frames skip the call because the state is
                    // already Stopped.
                    if (MediaPlayer.State != MediaState.Stopped)
                    {
                        MediaPlayer.Stop();
                    }

                    // Both timers start on the first level-over frame, and neither is reset
                    // elsewhere in this screen.
                    ShowArrowInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    EndOfLevelExplosionInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;

                    // Enemies and enemy or boss projectiles die each frame with false as the
                    // second argument, unlike the true used by event culls; player projectiles are
                    // left alone.
                    for (int i = 0; i < GameObject.GameObjects.Count; i++)
                    {
                        if (GameObject.GameObjects[i].TypeOfObject == ObjectType.Enemy || GameObject.GameObjects[i].TypeOfObject == ObjectType.Projectile)
                        {
                            if (GameObject.GameObjects[i].TypeOfObject == ObjectType.Projectile)
                            {
                                Projectile projectile = GameObject.GameObjects[i] as Projectile;
                                if (projectile.TypeOfProjectile == Projectile.ProjectileType.EnemyProjectile
                                    || projectile.TypeOfProjectile == Projectile.ProjectileType.BossProjectile)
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

                    // For the first 3 seconds an explosion goes off about every 0.1 seconds, at a
                    // random point in a Pose1-sized box centred on the boss. For example, with
                    // Pose1 400 wide and the boss at X 6700, X falls from 6500 to 6899.
                    if (EndOfLevelExplosionInterval > .1f && ShowArrowInterval < 3)
                    {
                        EndOfLevelExplosionInterval = 0;
                        SoundManager.PlayEnemyExplosion();
                        float RandomX = Global.GlobalRandom.Next((int)(Boss.Position.X - (AlligatorBoss.Pose1.Width / 2)), (int)(Boss.Position.X + (AlligatorBoss.Pose1.Width / 2)));
                        float RandomY = Global.GlobalRandom.Next((int)(Boss.Position.Y - (AlligatorBoss.Pose1.Height / 2)), (int)(Boss.Position.Y + (AlligatorBoss.Pose1.Height / 2)));
                        ParticleEngine.Collection.Add(new AlligatorExplosion(new Vector2(RandomX, RandomY)));
                    }

                    // The next level loads when an airplane's centre passes X 6900, measured with
                    // half the red airplane texture's width for either player.
                    if (Global.IsTwoPlayers)
                    {
                        if (Global.Players[0].PaperAirPlane.Position.X + PaperAirplane.Red_PaperAirplane_Texture.Width / 2 > 6900
                            || Global.Players[1].PaperAirPlane.Position.X + PaperAirplane.Red_PaperAirplane_Texture.Width / 2 > 6900)
                        {
                            LoadingScreen.Load(ScreenManager, true, null, new LevelFive());
                        }
                    }
                    else
                    {
                        if (Global.Players[0].PaperAirPlane.Position.X + PaperAirplane.Red_PaperAirplane_Texture.Width / 2 > 6900)
                        {
                            LoadingScreen.Load(ScreenManager, true, null, new LevelFive());
                        }
                    }
                }
                #endregion

                #region Outside Screen Death
                // An alive, non-invincible airplane with Y greater than 275 dies at once, with a
                // sewer explosion added at its position.
                if (Global.IsTwoPlayers)
                {
                    if (Global.Players[0].PaperAirPlane.Position.Y > 275 && Global.Players[0].PaperAirPlane.IsAlive
                        && !Global.Players[0].PaperAirPlane.IsInvincible)
                    {
                        Global.Players[0].PaperAirPlane.LevelDeath(true);
                        ParticleEngine.Collection.Add(new SewerExplosion(Global.Players[0].PaperAirPlane.Position));
                    }
                    if (Global.Players[1].PaperAirPlane.Position.Y > 275 && Global.Players[1].PaperAirPlane.IsAlive
                          && !Global.Players[1].PaperAirPlane.IsInvincible)
                    {
                        Global.Players[1].PaperAirPlane.LevelDeath(true);
                        ParticleEngine.Collection.Add(new SewerExplosion(Global.Players[1].PaperAirPlane.Position));
                    }
                }
                else
                {
                    if (Global.Players[0].PaperAirPlane.Position.Y > 275 && Global.Players[0].PaperAirPlane.IsAlive
                        && !Global.Players[0].PaperAirPlane.IsInvincible)
                    {
                        Global.Players[0].PaperAirPlane.LevelDeath(true);
                        ParticleEngine.Collection.Add(new SewerExplosion(Global.Players[0].PaperAirPlane.Position));
                    }
                }
                #endregion
            }
        }

        #region Handle Player Input
        /// Lets the game respond to player input. Unlike the Update method,
        public override void HandleInput(InputState input)
        {

            // A null input is rejected before anything reads it.
            if (input == null)
                throw new ArgumentNullException("input");

            // Players are handled in order. If one pauses, the method returns, so later players
            // get no input this frame.
            if (IsActive)
            {
                // Look up inputs for the active player profile.
                for (int i = 0; i < Global.Players.Count; i++)
                {
                    /// get the input of the player
                    if (!HandlePlayerInput(input, Global.Players[i].PlayerIndex))
                    {
                        return;
                    }
                    Global.Players[i].PaperAirPlane.HandleInput(input);
                }
            }
        }

        /// <summary>
        /// Pushes a pause menu owned by this player and returns false when they press pause or
        /// their pad is not connected now but was before; otherwise returns true.
        /// </summary>
        private bool HandlePlayerInput(InputState input, PlayerIndex playerIndex)
        {
            // get the state of the gamepad
            GamePadState gamePadState = input.CurrentGamePadStates[(int)playerIndex];

            // tests for if gamepad is disconnected
            bool gamepadDisconnected = !gamePadState.IsConnected &&
                                         input.GamePadWasConnected[(int)playerIndex];

            // test if player pauses game or if controller disconnects
            if (input.IsPauseGame(playerIndex) || gamepadDisconnected)
            {
                ScreenManager.AddScreen(new PauseMenuScreen(playerIndex), playerIndex);
                return false;
            }

            return true;
        }
        #endregion

        /// Draws the screen. This should not update any game state.
        public override void Draw(GameTime gameTime)
        {
            // Only the render target is cleared; depth and stencil are left as they were.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.CornflowerBlue, 0, 0);

            // FrontToBack sorting orders sprites by their layerDepth argument, so the depths here
            // decide overlap rather than call order: water 0.03, 0.04 and 1, foregrounds 0.1,
            // arrow 0.11. The camera transform maps world coordinates to the screen.
            spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied, null, null, null, null, Camera.GetCameraTransformation(ScreenManager.GraphicsDevice));

                #region Draw Screens
                // Each background screen draws itself; SynchronizeScreens sets its active flag
                // during Update.
                for (int i = 0; i < Screens.Count; i++)
                {
                    Screens[i].Draw(spriteBatch);
                }
                #endregion
                #region Draw Water
                // Scrolling is advanced here per Draw call, not per elapsed second, so its speed
                // follows the frame rate.
                Water0Pos0.X -= 1.5f;
                Water0Pos1.X -= 1.5f;
                Water1Pos0.X -= 1.0f;
                Water1Pos1.X -= 1.0f;
                Water2Pos0.X -= 0.5f;
                Water2Pos1.X -= 0.5f;

                // A copy whose right edge has passed the camera's left bound (Camera X - 640) is
                // moved to just short of Camera X + 640: 638, 638.5 and 639.5 for the three
                // layers.
                if (Water0Pos0.X + Water0.Width < Camera.Position.X - 640)
                {
                    Water0Pos0.X = Camera.Position.X + 638;
                }
                if (Water0Pos1.X + Water0.Width < Camera.Position.X - 640)
                {
                    Water0Pos1.X = Camera.Position.X + 638;
                }
                if (Water1Pos0.X + Water1.Width < Camera.Position.X - 640)
                {
                    Water1Pos0.X = Camera.Position.X + 638.5f;
                }
                if (Water1Pos1.X + Water1.Width < Camera.Position.X - 640)
                {
                    Water1Pos1.X = Camera.Position.X + 638.5f;
                }
                if (Water2Pos0.X + Water2.Width < Camera.Position.X - 640)
                {
                    Water2Pos0.X = Camera.Position.X + 639.5f;
                }
                if (Water2Pos1.X + Water2.Width < Camera.Position.X - 640)
                {
                    Water2Pos1.X = Camera.Position.X + 639.5f;
                }

                // Layers 0 and 1 sit at depths 0.03 and 0.04, while layer 2 uses 1, the largest
                // depth the range allows.
                spriteBatch.Draw(Water0, Water0Pos0, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.03f);
                spriteBatch.Draw(Water0, Water0Pos1, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.03f);

                spriteBatch.Draw(Water1, Water1Pos0, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.04f);
                spriteBatch.Draw(Water1, Water1Pos1, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.04f);

                spriteBatch.Draw(Water2, Water2Pos0, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 1);
                spriteBatch.Draw(Water2, Water2Pos1, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 1);
                #endregion
                #region Draw Foreground
                // Foregrounds use the same world X as their screens and are drawn only while that
                // screen is active.
                if (Screens[0].IsActive)
                {
                    spriteBatch.Draw(Foreground0, Camera.GetScreenPostion(new Vector2(0, 0)), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.1f);
                }
                if (Screens[1].IsActive)
                {
                    spriteBatch.Draw(Foreground1, Camera.GetScreenPostion(new Vector2(1280, 0)), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.1f);
                }
                if (Screens[2].IsActive)
                {
                    spriteBatch.Draw(Foreground2, Camera.GetScreenPostion(new Vector2(2560, 0)), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.1f);
                }
                if (Screens[3].IsActive)
                {
                    spriteBatch.Draw(Foreground3, Camera.GetScreenPostion(new Vector2(3840, 0)), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.1f);
                }
                if (Screens[4].IsActive)
                {
                    spriteBatch.Draw(Foreground4, Camera.GetScreenPostion(new Vector2(5120, 0)), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.1f);
                }
                if (Screens[5].IsActive)
                {
                    spriteBatch.Draw(Foreground5, Camera.GetScreenPostion(new Vector2(6400, 0)), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.1f);
                }
                #endregion
                #region Draw Game Objects
                // Objects are submitted in list order, and the batch sorts them by each object's
                // own depth.
                for (int i = 0; i < GameObject.GameObjects.Count; i++)
                {
                    GameObject.GameObjects[i].Draw(spriteBatch);
                }

                #endregion
                #region Draw End-Of-Level Arrow
                // Once the level has been over for more than 5 seconds, the arrow bobs between
                // about 6700 and 6751 at 3 per Draw call.
                if (Camera.LevelOver)
                {
                    if (ShowArrowInterval > 5)
                    {
                        if (ArrowMovingRight)
                        {
                            if (BigArrowPosition.X < 6750)
                            {
                                BigArrowPosition.X += 3;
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
                                BigArrowPosition.X -= 3;
                            }
                            else
                            {
                                ArrowMovingRight = true;
                            }
                        }

                        // A centred origin makes BigArrowPosition the middle of the arrow.
                        Vector2 ArrowOrigin = new Vector2(BigArrow.Width / 2, BigArrow.Height / 2);
                        spriteBatch.Draw(BigArrow, BigArrowPosition, null, Color.White, 0, ArrowOrigin, 1, SpriteEffects.None, 0.11f);
                    }
                }

                #endregion
                #region Draw Screen Divider and HUD
                //Hud Placement
                if (Global.IsTwoPlayers)
                {
                    // HUDs are drawn only when the player count matches the mode and only for
                    // players with zero or more lives.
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
                #endregion
                #region Draw Particles
                // Particles go last into the same sorted batch.
                ParticleEngine.Draw(spriteBatch);
                #endregion

            spriteBatch.End();

            // While transitioning, the back buffer is darkened by 255 minus TransitionAlpha.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
            
            
        }
        #endregion

        #region Synchronize Screens
        /// <summary>
        /// Activates the background screen that holds the camera X, plus its neighbours, and
        /// deactivates the rest. It acts only when the camera X differs from OldPosition.X, and it
        /// records the new X only when some screen strictly contains it, so an X that no screen
        /// strictly contains is retried on the next call.
        /// </summary>
        private void SynchronizeScreens()
        {
            if (Camera.OldPosition.X != Camera.Position.X)
            {
                for (int i = 0; i < Screens.Count; i++)
                {
                    if (Camera.Position.X > Screens[i].Position.X
                        && Camera.Position.X < Screens[i].Position.X + Screens[i].ScreenWidth)
                    {
                        Camera.OldPosition.X = Camera.Position.X;
                        // For example, a camera inside screen 2 activates screens 1, 2 and 3; the
                        // first and last screens have only one neighbour to keep.
                        switch (i)
                        {
                            case 0:
                                {
                                    Screens[0].IsActive = true;
                                    Screens[1].IsActive = true;
                                    Screens[2].IsActive = false;
                                    Screens[3].IsActive = false;
                                    Screens[4].IsActive = false;
                                    Screens[5].IsActive = false;
                                    break;
                                }
                            case 1:
                                {
                                    Screens[0].IsActive = true;
                                    Screens[1].IsActive = true;
                                    Screens[2].IsActive = true;
                                    Screens[3].IsActive = false;
                                    Screens[4].IsActive = false;
                                    Screens[5].IsActive = false;
                                    break;
                                }
                            case 2:
                                {
                                    Screens[0].IsActive = false;
                                    Screens[1].IsActive = true;
                                    Screens[2].IsActive = true;
                                    Screens[3].IsActive = true;
                                    Screens[4].IsActive = false;
                                    Screens[5].IsActive = false;
                                    break;
                                }
                            case 3:
                                {
                                    Screens[0].IsActive = false;
                                    Screens[1].IsActive = false;
                                    Screens[2].IsActive = true;
                                    Screens[3].IsActive = true;
                                    Screens[4].IsActive = true;
                                    Screens[5].IsActive = false;
                                    break;
                                }
                            case 4:
                                {
                                    Screens[0].IsActive = false;
                                    Screens[1].IsActive = false;
                                    Screens[2].IsActive = false;
                                    Screens[3].IsActive = true;
                                    Screens[4].IsActive = true;
                                    Screens[5].IsActive = true;
                                    break;
                                }
                            case 5:
                                {
                                    Screens[0].IsActive = false;
                                    Screens[1].IsActive = false;
                                    Screens[2].IsActive = false;
                                    Screens[3].IsActive = false;
                                    Screens[4].IsActive = true;
                                    Screens[5].IsActive = true;
                                    break;
                                }
                            default:
                                {
                                    break;
                                }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
