/*
 * Runs the garden stage of a side-scrolling shooter as a single game screen. LoadContent builds
 * six 1280-unit background slices and resets the shared static Camera. Update then runs a
 * camera-position script, the power-up and enemy spawners, the shared object list and player
 * lives. Draw renders everything through the camera transform. Control hinges on exact camera X
 * stops that lock the camera and raise events. The Camera flags IsLocked, EventActive,
 * StopEnemyCounter and EventReady carry state between the script and the enemy-counting block
 * later in the same Update. UnloadContent empties the global object, collision and particle lists
 * so the next level starts clean.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace PaperSky
{
    /// <summary>
    /// Update and HandleInput do their work only while the inherited IsActive is true, so the level
    /// script, spawners and every timer stop together whenever the base class reports the screen
    /// inactive.
    /// </summary>
    public class LevelThree : GameScreen
    {

        /// <summary>
        /// Created in LoadContent only when null and set back to null in UnloadContent, so each
        /// load of the level gets a new manager whose Unload releases every asset loaded through
        /// it.
        /// </summary>
        ContentManager content;
        SpriteBatch spriteBatch;
        Song LevelTrack;
        /// <summary>
        /// BigArrow is the marker Draw shows once Camera.LevelOver has held for more than five
        /// seconds.
        /// </summary>
        Texture2D OnePixel, BigArrow;

        /// <summary>
        /// World position of the arrow; Draw moves its X between 6700 and 6750 in steps of 3 units
        /// per draw, so it bobs horizontally near the right end of the 7680-wide play area.
        /// </summary>
        Vector2 BigArrowPosition = new Vector2(6700, 0);

        /// <summary>
        /// Both timers advance only while Camera.LevelOver is set. ShowArrowInterval limits the
        /// boss explosions to the first 3 seconds and lets the arrow appear after 5.
        /// EndOfLevelExplosionInterval spaces the explosions 0.1 seconds apart.
        /// </summary>
        float ShowArrowInterval,
        EndOfLevelExplosionInterval;

        /// <summary>
        /// Starts false, so on the first draw the arrow tries to move left, finds X already at
        /// 6700, and flips to moving right; from then on it turns at 6750 and 6700.
        /// </summary>
        bool ArrowMovingRight;

        /// <summary>
        /// One InLevelScreen per 1280-unit slice, in left-to-right order; SynchronizeScreens and
        /// Draw address them by index 0 to 5, so the list order must match the slice offsets.
        /// </summary>
        List<InLevelScreen> Screens;
        /// <summary>
        /// Background textures for the six slices, handed to the InLevelScreen objects when they
        /// are built.
        /// </summary>
        Texture2D Screen0,
        Screen1,
        Screen2,
        Screen3,
        Screen4,
        Screen5;

        /// <summary>
        /// Foreground overlays, one per slice, drawn at layer depth 0.1 only while the matching
        /// slice is active.
        /// </summary>
        Texture2D Foreground0,
        Foreground1,
        Foreground2,
        Foreground3,
        Foreground4,
        Foreground5;

        /// <summary>
        /// Thirteen rotating flower sprites; each FlowerN is loaded from the asset numbered N+1, so
        /// Flower0 comes from Flower1 and Flower12 from Flower13.
        /// </summary>
        Texture2D Flower0,
        Flower1,
        Flower2,
        Flower3,
        Flower4,
        Flower5,
        Flower6,
        Flower7,
        Flower8,
        Flower9,
        Flower10,
        Flower11,
        Flower12;
        /// <summary>
        /// Shared flower angles in radians; Draw changes them by 0.01 per draw in opposite
        /// directions, one rising from 0 toward 260 and the other falling from 260 toward 0, then
        /// each stops. At 60 draws a second each needs 26000 draws, about 7 minutes, to reach its
        /// bound.
        /// </summary>
        float ClockwiseRotation = 0,
        CounterClockwiseRotation = 260f;

        /// <summary>
        /// EmitEnemyInterval counts seconds toward the next random wave, which is due once it
        /// passes EmitEnemyRate (3.9 s); ExtraEnemyInterval drives a separate stream of honey bees
        /// every 2 seconds.
        /// </summary>
        float EmitEnemyInterval, ExtraEnemyInterval, EmitEnemyRate = 3.9f;
        /// <summary>
        /// A power-up balloon is made each time SpawnPowerUpInterval passes SpawnPowerUpRate, so
        /// one every 17 seconds of active play outside the level-over phase.
        /// </summary>
        float SpawnPowerUpInterval = 0, SpawnPowerUpRate = 17f;
        /// <summary>
        /// EnemyCount is the non-boss enemy total used by the spawn caps and the event exits; it
        /// follows the live count except during an event, when it keeps the value captured as the
        /// event began. MaxEnemyCount is recomputed at the end of every Update from the players'
        /// buddy counts, so it is 0 on the first frame and nothing spawns until the second.
        /// </summary>
        int EnemyCount, MaxEnemyCount;

        GardenBoss Boss = new GardenBoss();

        /// <summary>
        /// False across the approach to each stop (for example camera X between 1050 and 1280) and
        /// again past X 5570. While it is false, or while the camera is locked, most waves swap
        /// their ants and spiders for dragonflies or bees.
        /// </summary>
        public bool SafeToSpawn = true;
        public bool EventTwoTriggered,
        EventThreeTriggered;
        /// <summary>
        /// The wave number used last time; a roll equal to it is discarded, so the same wave number
        /// never runs twice in a row.
        /// </summary>
        public byte OldRandom;

        public bool Debug;
        /// <summary>
        /// Seconds since every player in play went below 0 lives; once it passes 3 the game-over
        /// screen is loaded.
        /// </summary>
        public float ShowGameOverInterval;
        /// <summary>
        /// Seconds a flagged player has waited to respawn; reset to 0 when the plane is
        /// re-initialized after more than 3 seconds.
        /// </summary>
        public float RespawnInteval;
        /// <summary>
        /// EventTwoDuration times the bubble event at X 3200, which lasts 50 seconds from the first
        /// frame with EventReady set. EmitBubblesDuration starts at 10, already past the 8-second
        /// gap, so the first volley comes about 0.8 seconds into the event instead of after a full
        /// wait.
        /// </summary>
        public float EventTwoDuration,
        EmitBubblesDuration = 10f,
        EmitBubbleInterval;
        /// <summary>
        /// Volleys fired in the current burst; reset to 0 together with EmitBubblesDuration once
        /// the burst size (6 or 4) is reached.
        /// </summary>
        public int BubbleCount;

        /// <summary>
        /// Stays null until the mid-boss event at X 5500 is ready; it is then created once, and
        /// after that only its IsAlive state is checked.
        /// </summary>
        WaspBoss MidBoss;


        /// <summary>
        /// Sets a 1.5-second fade-in and a 0.5-second fade-out; Draw darkens the back buffer by the
        /// resulting TransitionAlpha while either is under way.
        /// </summary>
        public LevelThree()
        {

            this.TransitionOnTime = TimeSpan.FromSeconds(1.5);
            this.TransitionOffTime = TimeSpan.FromSeconds(0.5);

            EmitEnemyInterval = 0;

        }

        #region Load Content
        /// <summary>
        /// Loads assets, builds the slice list and resets the shared Camera, so that locks,
        /// boss-fight or level-over flags from an earlier level do not carry over. It must finish
        /// before the first Update or Draw, since both index Screens and use these textures without
        /// checks.
        /// </summary>
        public override void LoadContent()
        {

            if (content == null)
            {
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }

            spriteBatch = ScreenManager.SpriteBatch;

            OnePixel = content.Load<Texture2D>("blank");
            BigArrow = content.Load<Texture2D>(@"Misc\BigArrow");

            // Each game object type loads its own shared assets from this manager; UnloadContent
            // releases the same set, so a type added here also needs its UnloadContent call there.
            ParticleEngine.LoadContent(content);
            PaperAirplane.LoadContent(content);
            PaperBallProjectile.LoadContent(content);
            EnemyProjectile.LoadContent(content);
            BubbleProjectile.LoadContent(content);
            TinyBubble.LoadContent(content);
            HoneyBee.LoadContent(content);
            Spider.LoadContent(content);
            Ant.LoadContent(content);
            DragonFly.LoadContent(content);
            GardenBoss.LoadContent(content);
            WaspBoss.LoadContent(content);
            PlayerHUD.LoadContent(content);
            PowerUp.LoadContent(content);

            Screens = new List<InLevelScreen>();

            Screen0 = content.Load<Texture2D>(@"Levels\Garden\Screen0");
            Screen1 = content.Load<Texture2D>(@"Levels\Garden\Screen1");
            Screen2 = content.Load<Texture2D>(@"Levels\Garden\Screen2");
            Screen3 = content.Load<Texture2D>(@"Levels\Garden\Screen3");
            Screen4 = content.Load<Texture2D>(@"Levels\Garden\Screen4");
            Screen5 = content.Load<Texture2D>(@"Levels\Garden\Screen5");

            // Slices start every 1280 units from X 0 to 6400. Their positions pass through
            // Camera.GetScreenPostion like every other drawn position, so backgrounds and sprites
            // share one mapping.
            Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(0, 0)), Screen0));
            Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(1280, 0)), Screen1));
            Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(2560, 0)), Screen2));
            Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(3840, 0)), Screen3));
            Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(5120, 0)), Screen4));
            Screens.Add(new InLevelScreen(Camera.GetScreenPostion(new Vector2(6400, 0)), Screen5));

            Foreground0 = content.Load<Texture2D>(@"Levels\Garden\Foreground\Foreground0");
            Foreground1 = content.Load<Texture2D>(@"Levels\Garden\Foreground\Foreground1");
            Foreground2 = content.Load<Texture2D>(@"Levels\Garden\Foreground\Foreground2");
            Foreground3 = content.Load<Texture2D>(@"Levels\Garden\Foreground\Foreground3");
            Foreground4 = content.Load<Texture2D>(@"Levels\Garden\Foreground\Foreground4");
            Foreground5 = content.Load<Texture2D>(@"Levels\Garden\Foreground\Foreground5");

            Flower0 = content.Load<Texture2D>(@"Levels\Garden\Flowers\Flower1");
            Flower1 = content.Load<Texture2D>(@"Levels\Garden\Flowers\Flower2");
            Flower2 = content.Load<Texture2D>(@"Levels\Garden\Flowers\Flower3");
            Flower3 = content.Load<Texture2D>(@"Levels\Garden\Flowers\Flower4");
            Flower4 = content.Load<Texture2D>(@"Levels\Garden\Flowers\Flower5");
            Flower5 = content.Load<Texture2D>(@"Levels\Garden\Flowers\Flower6");
            Flower6 = content.Load<Texture2D>(@"Levels\Garden\Flowers\Flower7");
            Flower7 = content.Load<Texture2D>(@"Levels\Garden\Flowers\Flower8");
            Flower8 = content.Load<Texture2D>(@"Levels\Garden\Flowers\Flower9");
            Flower9 = content.Load<Texture2D>(@"Levels\Garden\Flowers\Flower10");
            Flower10 = content.Load<Texture2D>(@"Levels\Garden\Flowers\Flower11");
            Flower11 = content.Load<Texture2D>(@"Levels\Garden\Flowers\Flower12");
            Flower12 = content.Load<Texture2D>(@"Levels\Garden\Flowers\Flower13");

            // Safe-area margins are the gaps between the full viewport and its title-safe
            // rectangle. With a 1280-wide viewport at X 0 and a title-safe rectangle from 64 to
            // 1216, LeftSafeArea and RightSafeArea both come out as 64. RightSafeArea later sets
            // the cut-off line for clearing enemies ahead of the camera.
            Viewport viewPort = this.ScreenManager.GraphicsDevice.Viewport;
            Rectangle titleSafeArea = viewPort.TitleSafeArea;

            int viewportRight = viewPort.X + viewPort.Width;
            int viewportBottom = viewPort.Y + viewPort.Height;
            Camera.TvViewPort = new Rectangle(viewPort.X, viewPort.Y,
            viewPort.Width, viewPort.Height);

            Camera.LeftSafeArea = titleSafeArea.X - viewPort.X;
            Camera.RightSafeArea = viewportRight - titleSafeArea.Right;
            Camera.TopSafeArea = titleSafeArea.Top - viewPort.Y;
            Camera.BottomSafeArea = viewportBottom - titleSafeArea.Bottom;

            // The camera starts at the left edge; the play area is 6400 + 1280 = 7680 units wide,
            // spanning all six slices, and one screen tall.
            Camera.Position = Vector2.Zero;
            Vector2 playAreaTopLeft = new Vector2(Camera.GetScreenPostion(new Vector2(0, 0)).X,
            Camera.GetScreenPostion(new Vector2(0, 0)).Y);
            Camera.PlayArea = new Rectangle((int)playAreaTopLeft.X, (int)playAreaTopLeft.Y, 6400 + 1280, Global.ScreenHeight);

            // OldPosition is made to differ from Position so SynchronizeScreens compares again on
            // its next call; the flags after it clear any lock, event, boss or level-over state
            // left in the static Camera.
            Camera.OldPosition = Vector2.One;
            Camera.IsLocked = false;
            Camera.StopEnemies = false;
            Camera.BossFight = false;
            Camera.EventActive = false;
            Camera.LevelOver = false;
            Camera.StopEnemyCounter = false;
            Camera.EventReady = false;


            // Players[1] is reset only in two-player mode; in single-player mode only Players[0]
            // is touched.
            if (Global.IsTwoPlayers)
            {
                Global.Players[0].PaperAirPlane.ResetForNewLevel();
                Global.Players[1].PaperAirPlane.ResetForNewLevel();
            }
            else Global.Players[0].PaperAirPlane.ResetForNewLevel();

            Thread.Sleep(2000);
            // The level track starts only if nothing is playing at this point; either way playback
            // then loops at the global music volume.
            LevelTrack = content.Load<Song>(@"Songs\Song 3");
            if (MediaPlayer.State != MediaState.Playing)
            {
                MediaPlayer.Play(LevelTrack);

            }

            MediaPlayer.Volume = Global.MusicVolume;
            MediaPlayer.IsRepeating = true;

            // Resetting elapsed time keeps the time spent loading out of the first frame's
            // ElapsedGameTime, which every interval timer in Update adds to.
            ScreenManager.Game.ResetElapsedTime();

        }

        /// <summary>
        /// Reverses LoadContent. Unloading the manager releases every asset it loaded, and each
        /// static type releases its own. The global object, collision and particle lists are
        /// emptied so nothing from this level is updated or drawn by the next one. Setting content
        /// to null makes a later LoadContent build a new manager.
        /// </summary>
        public override void UnloadContent()
        {
            content.Unload();
            content = null;
            spriteBatch = null;
            PaperAirplane.UnloadContent();
            PaperBallProjectile.UnloadContent();
            ParticleEngine.UnloadContent();
            EnemyProjectile.UnloadContent();
            PlayerHUD.UnloadContent();
            PowerUp.UnloadContent();
            BubbleProjectile.UnloadContent();
            TinyBubble.UnloadContent();
            HoneyBee.UnloadContent();
            Spider.UnloadContent();
            Ant.UnloadContent();
            DragonFly.UnloadContent();
            GardenBoss.UnloadContent();
            WaspBoss.UnloadContent();
            // Stopping the track leaves the player stopped, so the next level's LoadContent, which
            // starts music only when nothing is playing, begins its own song.
            MediaPlayer.Stop();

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
            Flower0 = null;
            Flower1 = null;
            Flower2 = null;
            Flower3 = null;
            Flower4 = null;
            Flower5 = null;
            Flower6 = null;
            Flower7 = null;
            Flower8 = null;
            Flower9 = null;
            Flower10 = null;
            Flower11 = null;
            Flower12 = null;
            LevelTrack = null;

            CollisionManager.Collection.Clear();
            GameObject.GameObjects.Clear();
            ParticleEngine.Collection.Clear();
            // Screens is created in LoadContent, so this loop relies on LoadContent having run
            // first.
            for (int i = 0; i < Screens.Count; i++)
            {
                Screens[i].UnloadScreen();
            }
            GC.Collect();

        }
        #endregion

        #region Update
        /// <summary>
        /// Runs one frame in a fixed order: camera and slice activity, collisions and particles,
        /// then the position script and the power-up and enemy spawners. After those come object
        /// updates and enemy counting, and last the player lives and the end-of-level sequence. The
        /// script sets Camera flags that the counting block reads later in the same frame, so
        /// moving a block can change what the other sees or shift an event by a frame.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (IsActive)
            {
                // The camera moves first so the script below tests this frame's position, and
                // SynchronizeScreens updates the active slices for it.
                Camera.Update(gameTime);
                SynchronizeScreens();
                CollisionManager.Update();

                ParticleEngine.Update(gameTime);
                #region Level Scripting

                // Stop at X 1280: SafeToSpawn drops over the 230 units before the stop, then
                // LockCamera(40) is called and SafeToSpawn restored. The tests use exact equality,
                // so the stop fires only when the camera lands on 1280 itself.
                if (Camera.Position.X > 1050 && Camera.Position.X < 1280)
                {
                    SafeToSpawn = false;
                }
                if (Camera.Position.X == 1280)
                {
                    Camera.LockCamera(40);
                    SafeToSpawn = true;
                }
                if (Camera.Position.X > 2970 && Camera.Position.X < 3200)
                {
                    SafeToSpawn = false;
                }
                // Bubble event at X 3200. The camera is locked and EventActive raised. Until
                // EventReady is set, any enemy whose collision box starts at or past
                // Camera.Position.X + (640 - RightSafeArea) is killed each frame; with
                // RightSafeArea 64 that line is at 3776. EventReady comes from the counting block
                // after the object loop, once no non-boss enemies remain.
                if (Camera.Position.X == 3200)
                {
                    //LOCK AND RUN BUBBLE STREAM

                    Camera.IsLocked = true;
                    Camera.EventActive = true;

                    if (!Camera.EventReady)
                    {
                        for (int i = 0; i < GameObject.GameObjects.Count; i++)
                        {
                            if (GameObject.GameObjects[i].TypeOfObject == ObjectType.Enemy)
                            {
                                if (GameObject.GameObjects[i].CollisionBox.Location.X >= Camera.Position.X + (640 - Camera.RightSafeArea))
                                {
                                    GameObject.GameObjects[i].Die(GameObject.GameObjects[i], true);
                                }
                            }
                        }
                    }

                    if (Camera.EventReady)
                    {
                        // The bubble stream runs while EventTwoDuration is under 50 seconds,
                        // counted from the first frame with EventReady set.
                        EventTwoDuration += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (EventTwoDuration < 50)
                        {
                            // A burst is 6 volleys when two players are both alive and 4
                            // otherwise. Nothing fires until EmitBubblesDuration passes 8 seconds,
                            // and volleys then come every 0.8 seconds. Reaching the burst size
                            // zeroes both counters, so about 8.8 seconds pass before the next
                            // volley. A 4-volley burst therefore lasts about 3.2 seconds.
                            if (Global.IsTwoPlayers && Global.Players[0].PaperAirPlane.IsAlive && Global.Players[1].PaperAirPlane.IsAlive)
                            {
                                EmitBubblesDuration += (float)gameTime.ElapsedGameTime.TotalSeconds;
                                if (EmitBubblesDuration > 8)
                                {
                                    EmitBubbleInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;

                                    if (EmitBubbleInterval > 0.8f && BubbleCount < 6)
                                    {
                                        BubbleCount++;
                                        EmitBubbleInterval = 0;
                                        if (Global.IsTwoPlayers)
                                        {
                                            // Initialize runs before Position and Direction are
                                            // assigned, so the values set here replace whatever it
                                            // set. Every bubble starts 700 units ahead of the
                                            // camera at Y 0, heading left, and the three
                                            // directions fan out down-left, up-left and straight
                                            // left.
                                            BubbleProjectile bubbleDown = new BubbleProjectile();
                                            bubbleDown.Initialize();
                                            bubbleDown.Position = new Vector2(Camera.Position.X + 700, 0);
                                            bubbleDown.Direction = new Vector2(-1, 1);

                                            BubbleProjectile bubbleUp = new BubbleProjectile();
                                            bubbleUp.Initialize();
                                            bubbleUp.Position = new Vector2(Camera.Position.X + 700, 0);
                                            bubbleUp.Direction = new Vector2(-1, -1);

                                            BubbleProjectile bubbleStraight = new BubbleProjectile();
                                            bubbleStraight.Initialize();
                                            bubbleStraight.Position = new Vector2(Camera.Position.X + 700, 0);
                                            bubbleStraight.Direction = new Vector2(-1, 0);
                                        }
                                        else
                                        {
                                            BubbleProjectile bubbleDown = new BubbleProjectile();
                                            bubbleDown.Initialize();
                                            bubbleDown.Position = new Vector2(Camera.Position.X + 700, 0);
                                            bubbleDown.Direction = new Vector2(-1, 1);

                                            BubbleProjectile bubbleUp = new BubbleProjectile();
                                            bubbleUp.Initialize();
                                            bubbleUp.Position = new Vector2(Camera.Position.X + 700, 0);
                                            bubbleUp.Direction = new Vector2(-1, -1);
                                        }
                                    }
                                    if (BubbleCount >= 6)
                                    {
                                        BubbleCount = 0;
                                        EmitBubblesDuration = 0;
                                    }
                                }
                            }
                            else
                            {

                                // Branch for a single player, or for two players with one plane
                                // down. A volley still holds three bubbles in two-player mode and
                                // two in single-player mode, but a burst stops at 4 volleys.
                                EmitBubblesDuration += (float)gameTime.ElapsedGameTime.TotalSeconds;

                                if (EmitBubblesDuration > 8)
                                {
                                    EmitBubbleInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;

                                    if (EmitBubbleInterval > 0.8f && BubbleCount < 4)
                                    {
                                        BubbleCount++;
                                        EmitBubbleInterval = 0;
                                        if (Global.IsTwoPlayers)
                                        {
                                            BubbleProjectile bubbleDown = new BubbleProjectile();
                                            bubbleDown.Initialize();
                                            bubbleDown.Position = new Vector2(Camera.Position.X + 700, 0);
                                            bubbleDown.Direction = new Vector2(-1, 1);

                                            BubbleProjectile bubbleUp = new BubbleProjectile();
                                            bubbleUp.Initialize();
                                            bubbleUp.Position = new Vector2(Camera.Position.X + 700, 0);
                                            bubbleUp.Direction = new Vector2(-1, -1);

                                            BubbleProjectile bubbleStraight = new BubbleProjectile();
                                            bubbleStraight.Initialize();
                                            bubbleStraight.Position = new Vector2(Camera.Position.X + 700, 0);
                                            bubbleStraight.Direction = new Vector2(-1, 0);
                                        }
                                        else
                                        {
                                            BubbleProjectile bubbleDown = new BubbleProjectile();
                                            bubbleDown.Initialize();
                                            bubbleDown.Position = new Vector2(Camera.Position.X + 700, 0);
                                            bubbleDown.Direction = new Vector2(-1, 1);

                                            BubbleProjectile bubbleUp = new BubbleProjectile();
                                            bubbleUp.Initialize();
                                            bubbleUp.Position = new Vector2(Camera.Position.X + 700, 0);
                                            bubbleUp.Direction = new Vector2(-1, -1);
                                        }
                                    }
                                    if (BubbleCount >= 4)
                                    {
                                        BubbleCount = 0;
                                        EmitBubblesDuration = 0;
                                    }
                                }

                            }


                        }
                        else
                        {
                            // After 50 seconds the event ends: EventActive and StopEnemyCounter
                            // clear, the wave timer restarts from 0 and every enemy is removed.
                            // Because EventActive is now false, the counting block refreshes
                            // EnemyCount later this frame, and the release below runs once that
                            // count reads 0.
                            Camera.EventActive = false;
                            Camera.StopEnemyCounter = false;
                            EmitEnemyInterval = 0;
                            for (int i = 0; i < GameObject.GameObjects.Count; i++)
                            {
                                if (GameObject.GameObjects[i].TypeOfObject == ObjectType.Enemy)
                                {
                                    GameObject.GameObjects[i].Die(GameObject.GameObjects[i],false);
                                }
                            }
                            if (EnemyCount == 0)
                            {
                                // Unlocking, clearing EventReady and nudging the camera to 3200.5
                                // close the event; after the nudge the exact X == 3200 test fails,
                                // so this block is not entered again.
                                Camera.IsLocked = false;
                                Camera.EventReady = false;
                                SafeToSpawn = true;
                                Camera.Position.X += 0.5f;
                            }
                        }
                    }
                }

                #region Second Event
                // Stop at X 4500, built like the one at 1280: SafeToSpawn is off from 4270 to
                // 4500, then LockCamera(40) is called and SafeToSpawn restored.
                if (Camera.Position.X > 4270 && Camera.Position.X < 4500)
                {
                    SafeToSpawn = false;
                }
                if (Camera.Position.X == 4500)
                {
                    Camera.LockCamera(40);
                    SafeToSpawn = true;
                }
                if (Camera.Position.X > 5270 && Camera.Position.X < 5500)
                {
                    SafeToSpawn = false;
                }

                // Mid-boss event at X 5500, sharing the lock-and-clear steps of the bubble event;
                // once EventReady is set, the wasp boss takes the place of the bubble stream.
                if (Camera.Position.X == 5500)
                {
                    //MID BOSS
                    Camera.IsLocked = true;
                    Camera.EventActive = true;

                    if (!Camera.EventReady)
                    {
                        for (int i = 0; i < GameObject.GameObjects.Count; i++)
                        {
                            if (GameObject.GameObjects[i].TypeOfObject == ObjectType.Enemy)
                            {
                                if (GameObject.GameObjects[i].CollisionBox.Location.X >= Camera.Position.X + (640 - Camera.RightSafeArea))
                                {
                                    GameObject.GameObjects[i].Die(GameObject.GameObjects[i], true);
                                }
                            }
                        }
                    }

                    if (Camera.EventReady)
                    {
                        // The wasp is created only once, 750 units ahead of the camera at Y 0, and
                        // its orbit is centred on that spawn point.
                        if (MidBoss == null)
                        {
                            MidBoss = new WaspBoss();
                            MidBoss.Initialize();
                            MidBoss.Position = new Vector2(Camera.Position.X + 750, 0);
                            MidBoss.OrbitOrigin = MidBoss.Position;
                        }
                        // When the wasp is dead, all enemies and only enemy-type projectiles are
                        // removed, so player projectiles stay in flight. The event is then
                        // released as at 3200, with the camera moved to 5500.5 so this block stops
                        // matching.
                        if (!MidBoss.IsAlive)
                        {
                            for (int i = 0; i < GameObject.GameObjects.Count; i++)
                            {
                                if (GameObject.GameObjects[i].TypeOfObject == ObjectType.Enemy ||
                                    GameObject.GameObjects[i].TypeOfObject == ObjectType.Projectile)
                                {
                                    if (GameObject.GameObjects[i].TypeOfObject == ObjectType.Projectile)
                                    {
                                        Projectile projectile = GameObject.GameObjects[i] as Projectile;
                                        if (projectile.TypeOfProjectile == Projectile.ProjectileType.EnemyProjectile)
                                        {
                                            GameObject.GameObjects[i].Die(GameObject.GameObjects[i],false);
                                        }
                                    }
                                    else GameObject.GameObjects[i].Die(GameObject.GameObjects[i],false);

                                }
                            }
                            Camera.EventActive = false;
                            Camera.StopEnemyCounter = false;
                            EmitEnemyInterval = 0;
                            if (EnemyCount == 0)
                            {
                                Camera.IsLocked = false;
                                Camera.EventReady = false;
                                SafeToSpawn = true;
                                Camera.Position.X += 0.5f;
                            }
                        }
                    }
                }
                #endregion

                #region Boss Stage
                // From X 5570 on, SafeToSpawn stays false; the later stops at 5800 and 6400 do not
                // set it back to true.
                if (Camera.Position.X > 5570)
                {
                    SafeToSpawn = false;
                }

                // At X 5800 the garden boss is initialized at world (6700, -80) if it is not
                // alive. While non-boss enemies remain, StopEnemies halts both spawners, the
                // camera is held, and enemies past the cut line are removed; once EnemyCount
                // reaches 0 the camera is released. Update never clears StopEnemies, so both
                // spawners stay off for the rest of the level.
                if (Camera.Position.X == 5800)
                {
                    if (!Boss.IsAlive)
                    {
                        Boss.Initialize();

                        Boss.Position = new Vector2(6700, -80);

                    }


                    if (EnemyCount > 0)
                    {
                        Camera.StopEnemies = true;
                        Camera.IsLocked = true;
                        for (int i = 0; i < GameObject.GameObjects.Count; i++)
                        {
                            if (GameObject.GameObjects[i].TypeOfObject == ObjectType.Enemy && GameObject.GameObjects[i].IsBoss == false)
                            {
                                if (GameObject.GameObjects[i].CollisionBox.Location.X >= Camera.Position.X + (640 - Camera.RightSafeArea))
                                {
                                    GameObject.GameObjects[i].Die(GameObject.GameObjects[i], true);
                                }
                            }
                        }
                    }
                    else Camera.IsLocked = false;


                }
                // At X 6400 the boss fight begins. On the first frame here, with the camera still
                // unlocked, the camera is locked, BossFight and EventActive are raised and the
                // boss is made harmful. The IsLocked guard keeps this from repeating while the
                // lock holds.
                if (Camera.Position.X == 6400)
                {
                    if (!Camera.IsLocked)
                    {
                        Camera.IsLocked = true;
                        Camera.BossFight = true;
                        Camera.EventActive = true;
                        Boss.IsHarmful = true;
                    }

                    // With the camera locked, EventReady set and LevelOver not yet set, EventReady
                    // is cleared and player input is re-enabled through StopInput.
                    if (Camera.IsLocked && Camera.EventReady && !Camera.LevelOver)
                    {
                        //BOSS IS DEFEATED
                        Camera.EventReady = false;
                        Camera.StopInput = false;
                    }



                }
                #endregion

                #region Power Up Spawns
                // During LevelOver the timer keeps growing and no balloon is made. Next(50)
                // returns 0 to 49: rolls 0 to 24 place the shot-at balloon at world Y -200, and
                // rolls 25 to 49 place the other at Camera.Position.Y + 200. Both appear 800 units
                // ahead of the camera.
                SpawnPowerUpInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (SpawnPowerUpInterval > SpawnPowerUpRate && Camera.LevelOver == false)
                {
                    SpawnPowerUpInterval = 0;
                    //Projectile balloon falls (are shot at) at Y == -200
                    byte BalloonTypeRandom = (byte)Global.GlobalRandom.Next(50);
                    if (BalloonTypeRandom < 25)
                    {
                        PowerUpBalloon balloon = new PowerUpBalloon(new Vector2(Camera.Position.X + 800, -200));
                        balloon.Initialize();

                    }

                    else
                    {
                        //No projectile balloon falls (remains) at Y == 200

                        PowerUpBalloon balloon = new PowerUpBalloon(new Vector2(Camera.Position.X + 800, Camera.Position.Y + 200));
                        balloon.Initialize();
                    }
                }
                #endregion

                #region Spawn Enemies
                // Both spawners require the count to be under MaxEnemyCount, with no boss fight,
                // active event, ready event or frozen counter. The extra-bee stream also tests
                // StopEnemies here, while the wave spawner tests it after rolling.
                EmitEnemyInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                ExtraEnemyInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;


                if (ExtraEnemyInterval > 2f &&
                    EnemyCount < MaxEnemyCount && !Camera.BossFight && !Camera.EventActive
                    && !Camera.EventReady && !Camera.StopEnemyCounter && !Camera.StopEnemies)
                {
                    // Two-player mode gets a black and a green bee every 2 seconds, single-player
                    // only a green one; no position is assigned here.
                    ExtraEnemyInterval = 0;

                    if (Global.IsTwoPlayers)
                    {
                        HoneyBee blackBee = new HoneyBee(Color.Black);
                        blackBee.Initialize();

                        HoneyBee greenBee = new HoneyBee(Color.Green);
                        greenBee.Initialize();
                    }
                    else
                    {
                        HoneyBee greenBee = new HoneyBee(Color.Green);
                        greenBee.Initialize();
                    }
                }

                if (EmitEnemyInterval > EmitEnemyRate &&
                    EnemyCount < MaxEnemyCount && !Camera.BossFight && !Camera.EventActive
                    && !Camera.EventReady && !Camera.StopEnemyCounter)
                {

                    // Next(12) returns 0 to 11 and the switch handles 0 to 10, so a roll of 11
                    // spawns nothing yet still resets the timer and becomes OldRandom. A roll
                    // equal to OldRandom, or any roll while StopEnemies is set, leaves the
                    // interval unreset, so a new roll is made next frame.
                    byte wave = (byte)Global.GlobalRandom.Next(12);
                    if (wave != OldRandom && !Camera.StopEnemies)
                    {
                        EmitEnemyInterval = 0;
                        // Waves place enemies relative to the camera: positive X offsets ahead of
                        // it, negative ones to its left, Y offsets within ±420. Where a wave tests
                        // !IsLocked && SafeToSpawn, ants and spiders appear only away from stops
                        // and locks, and the else branch puts dragonflies or bees in their place.
                        switch (wave)
                        {
                            case 0:
                                HoneyBee bUp = new HoneyBee(Color.Red);
                                bUp.Initialize();
                                bUp.Position = new Vector2(Camera.Position.X + 700, -200);

                                DragonFly d0 = new DragonFly(Color.Green);
                                d0.Initialize();
                                d0.Position = new Vector2(Camera.Position.X + 700, 0);

                                HoneyBee bDown = new HoneyBee(Color.Red);
                                bDown.Initialize();
                                bDown.Position = new Vector2(Camera.Position.X + 700, 200);
                                break;
                            case 1:
                                HoneyBee h0 = new HoneyBee(Color.Red);
                                h0.Initialize();
                                h0.Position = new Vector2(Camera.Position.X - 550, -420);

                                HoneyBee h1 = new HoneyBee(Color.Green);
                                h1.Initialize();
                                h1.Position = new Vector2(Camera.Position.X + 800, 360);

                                if (!Camera.IsLocked && SafeToSpawn)
                                {
                                    Spider spider = new Spider(Color.Black);
                                    spider.Initialize();
                                    spider.Position = new Vector2(Camera.Position.X + 700, -200);

                                    Ant ant = new Ant();
                                    ant.Initialize();
                                    ant.Position = new Vector2(Camera.Position.X + 700, 140);
                                }
                                else
                                {
                                    DragonFly d1 = new DragonFly(Color.Green);
                                    d1.Initialize();
                                    d1.Position = new Vector2(Camera.Position.X + 700, 0);
                                }
                                break;
                            case 2:
                                HoneyBee h2 = new HoneyBee(Color.Red);
                                h2.Initialize();
                                h2.Position = new Vector2(Camera.Position.X + 700, -300);

                                HoneyBee h3 = new HoneyBee(Color.Green);
                                h3.Initialize();
                                h3.Position = new Vector2(Camera.Position.X + 700, 300);

                                DragonFly greenFly2 = new DragonFly(Color.Green);
                                greenFly2.Initialize();
                                greenFly2.Position = new Vector2(Camera.Position.X + 700, -100);

                                DragonFly blackFly2 = new DragonFly(Color.Black);
                                blackFly2.Initialize();
                                blackFly2.Position = new Vector2(Camera.Position.X + 700, 100);

                                // Wave 2 checks only the lock for its ant, not SafeToSpawn, so
                                // this ant can still appear in the approach to a stop.
                                if (!Camera.IsLocked)
                                {
                                    Ant ant = new Ant();
                                    ant.Initialize();
                                    ant.Position = new Vector2(Camera.Position.X + 700, 160);
                                }

                                break;
                            case 3:
                                DragonFly greenFly3 = new DragonFly(Color.Green);
                                greenFly3.Initialize();
                                greenFly3.Position = new Vector2(Camera.Position.X + 700, -200);

                                DragonFly upperBlackFly3 = new DragonFly(Color.Black);
                                upperBlackFly3.Initialize();
                                upperBlackFly3.Position = new Vector2(Camera.Position.X + 700, -100);

                                DragonFly lowerBlackFly3 = new DragonFly(Color.Black);
                                lowerBlackFly3.Initialize();
                                lowerBlackFly3.Position = new Vector2(Camera.Position.X + 700, 100);

                                DragonFly redFly3 = new DragonFly(Color.Red);
                                redFly3.Initialize();
                                redFly3.Position = new Vector2(Camera.Position.X + 700, 200);

                                if (!Camera.IsLocked && SafeToSpawn)
                                {
                                    Spider spider = new Spider(Color.Red);
                                    spider.Initialize();
                                    spider.Position = new Vector2(Camera.Position.X + 700, -250);
                                }
                                break;
                            case 4:
                                HoneyBee redBee4 = new HoneyBee(Color.Red);
                                redBee4.Initialize();
                                redBee4.Position = new Vector2(Camera.Position.X - 550, -420);

                                HoneyBee greenBee4 = new HoneyBee(Color.Green);
                                greenBee4.Initialize();
                                greenBee4.Position = new Vector2(Camera.Position.X - 450, -420);

                                if (!Camera.IsLocked && SafeToSpawn)
                                {
                                    Ant firstAnt = new Ant();
                                    firstAnt.Initialize();
                                    firstAnt.Position = new Vector2(Camera.Position.X + 700, 150);

                                    Ant secondAnt = new Ant();
                                    secondAnt.Initialize();
                                    secondAnt.Position = new Vector2(Camera.Position.X + 800, 200);
                                }
                                else
                                {
                                    DragonFly upperBlackFly = new DragonFly(Color.Black);
                                    upperBlackFly.Initialize();
                                    upperBlackFly.Position = new Vector2(Camera.Position.X + 700, -100);

                                    DragonFly lowerBlackFly = new DragonFly(Color.Black);
                                    lowerBlackFly.Initialize();
                                    lowerBlackFly.Position = new Vector2(Camera.Position.X + 700, 100);
                                }
                                break;

                            case 5:


                                if (!Camera.IsLocked && SafeToSpawn)
                                {
                                    Spider redSpider = new Spider(Color.Red);
                                    redSpider.Initialize();
                                    redSpider.Position = new Vector2(Camera.Position.X + 700, -250);

                                    Spider purpleSpider = new Spider(Color.Purple);
                                    purpleSpider.Initialize();
                                    purpleSpider.Position = new Vector2(Camera.Position.X + 800, -300);
                                }
                                else
                                {
                                    DragonFly upperBlackFly = new DragonFly(Color.Black);
                                    upperBlackFly.Initialize();
                                    upperBlackFly.Position = new Vector2(Camera.Position.X + 700, -100);

                                    DragonFly lowerBlackFly = new DragonFly(Color.Black);
                                    lowerBlackFly.Initialize();
                                    lowerBlackFly.Position = new Vector2(Camera.Position.X + 700, 100);
                                }

                                HoneyBee redBee5 = new HoneyBee(Color.Red);
                                redBee5.Initialize();
                                redBee5.Position = new Vector2(Camera.Position.X + 700, 200);

                                break;

                            case 6:

                                if (!Camera.IsLocked && SafeToSpawn)
                                {
                                    Spider redSpider = new Spider(Color.Red);
                                    redSpider.Initialize();
                                    redSpider.Position = new Vector2(Camera.Position.X + 800, -200);

                                    HoneyBee formationBee0 = new HoneyBee(Color.Green);
                                    formationBee0.Initialize();
                                    // Formation bees have their behaviors and target removed and
                                    // their direction zeroed, facing left, so no movement is
                                    // assigned to them here. The six offsets form a block from 725
                                    // to 880 units ahead, between Y -125 and 25.
                                    formationBee0.Behaviors.Clear();
                                    formationBee0.Target = null;
                                    formationBee0.Direction = Vector2.Zero;
                                    formationBee0.Orientation = Orientation.Left;
                                    formationBee0.Position = new Vector2(Camera.Position.X + 725, -75);

                                    HoneyBee formationBee1 = new HoneyBee(Color.Green);
                                    formationBee1.Initialize();
                                    formationBee1.Behaviors.Clear();
                                    formationBee1.Target = null;
                                    formationBee1.Direction = Vector2.Zero;
                                    formationBee1.Orientation = Orientation.Left;
                                    formationBee1.Position = new Vector2(Camera.Position.X + 725, -25);

                                    HoneyBee formationBee2 = new HoneyBee(Color.Green);
                                    formationBee2.Initialize();
                                    formationBee2.Behaviors.Clear();
                                    formationBee2.Target = null;
                                    formationBee2.Direction = Vector2.Zero;
                                    formationBee2.Orientation = Orientation.Left;
                                    formationBee2.Position = new Vector2(Camera.Position.X + 790, -125);

                                    HoneyBee formationBee3 = new HoneyBee(Color.Green);
                                    formationBee3.Initialize();
                                    formationBee3.Behaviors.Clear();
                                    formationBee3.Target = null;
                                    formationBee3.Direction = Vector2.Zero;
                                    formationBee3.Orientation = Orientation.Left;
                                    formationBee3.Position = new Vector2(Camera.Position.X + 790, 25);

                                    HoneyBee formationBee4 = new HoneyBee(Color.Green);
                                    formationBee4.Initialize();
                                    formationBee4.Behaviors.Clear();
                                    formationBee4.Target = null;
                                    formationBee4.Direction = Vector2.Zero;
                                    formationBee4.Orientation = Orientation.Left;
                                    formationBee4.Position = new Vector2(Camera.Position.X + 880, -75);

                                    HoneyBee formationBee5 = new HoneyBee(Color.Green);
                                    formationBee5.Initialize();
                                    formationBee5.Behaviors.Clear();
                                    formationBee5.Target = null;
                                    formationBee5.Direction = Vector2.Zero;
                                    formationBee5.Orientation = Orientation.Left;
                                    formationBee5.Position = new Vector2(Camera.Position.X + 880, -25);
                                }
                                else
                                {
                                    // Fallback when ants and spiders are held back: four bees with
                                    // no position assigned here.
                                    HoneyBee firstRedBee = new HoneyBee(Color.Red);
                                    firstRedBee.Initialize();
                                    HoneyBee firstGreenBee = new HoneyBee(Color.Green);
                                    firstGreenBee.Initialize();
                                    HoneyBee secondRedBee = new HoneyBee(Color.Red);
                                    secondRedBee.Initialize();
                                    HoneyBee secondGreenBee = new HoneyBee(Color.Green);
                                    secondGreenBee.Initialize();
                                }
                                break;


                            case 7: //"Blocker"
                                if (!Camera.IsLocked && SafeToSpawn)
                                {
                                    HoneyBee formationBee0 = new HoneyBee(Color.Green);
                                    formationBee0.Initialize();
                                    formationBee0.Behaviors.Clear();
                                    formationBee0.Target = null;
                                    formationBee0.Direction = Vector2.Zero;
                                    formationBee0.Orientation = Orientation.Left;
                                    formationBee0.Position = new Vector2(Camera.Position.X + 650, 185);

                                    HoneyBee formationBee1 = new HoneyBee(Color.Green);
                                    formationBee1.Initialize();
                                    formationBee1.Behaviors.Clear();
                                    formationBee1.Target = null;
                                    formationBee1.Direction = Vector2.Zero;
                                    formationBee1.Orientation = Orientation.Left;
                                    formationBee1.Position = new Vector2(Camera.Position.X + 675, 130);

                                    HoneyBee formationBee2 = new HoneyBee(Color.Green);
                                    formationBee2.Initialize();
                                    formationBee2.Behaviors.Clear();
                                    formationBee2.Target = null;
                                    formationBee2.Direction = Vector2.Zero;
                                    formationBee2.Orientation = Orientation.Left;
                                    formationBee2.Position = new Vector2(Camera.Position.X + 775, 120);

                                    Ant ant = new Ant();
                                    ant.Initialize();
                                    ant.Position = new Vector2(Camera.Position.X + 750, 180);
                                }
                                else
                                {
                                    // Fallback pairing two bees with two dragonflies entering
                                    // vertically. One starts at Y -420 heading down, 300 units
                                    // ahead; the other starts at Y 420 heading up, 500 units
                                    // ahead.
                                    HoneyBee redBee = new HoneyBee(Color.Red);
                                    redBee.Initialize();
                                    HoneyBee greenBee = new HoneyBee(Color.Green);
                                    greenBee.Initialize();
                                    DragonFly greenFly = new DragonFly(Color.Green);
                                    greenFly.Initialize();
                                    greenFly.Direction = new Vector2(0, 1);
                                    greenFly.Position = new Vector2(Camera.Position.X + 300, -420);
                                    DragonFly redFly = new DragonFly(Color.Red);
                                    redFly.Initialize();
                                    redFly.Direction = new Vector2(0, -1);
                                    redFly.Position = new Vector2(Camera.Position.X + 500, 420);
                                }
                                break;

                            // Wave 8: three dragonflies enter 700 units ahead. The top and bottom
                            // ones angle toward the middle with a Y component of ±0.4 against -1
                            // in X; the middle one flies straight left.
                            case 8:
                                DragonFly greenFly8 = new DragonFly(Color.Green);
                                greenFly8.Initialize();
                                greenFly8.Direction = new Vector2(-1, 0.4f);
                                greenFly8.Position = new Vector2(Camera.Position.X + 700, -300);

                                DragonFly blackFly8 = new DragonFly(Color.Black);
                                blackFly8.Initialize();
                                blackFly8.Direction = new Vector2(-1, 0);
                                blackFly8.Position = new Vector2(Camera.Position.X + 700, 0);

                                DragonFly redFly8 = new DragonFly(Color.Red);
                                redFly8.Initialize();
                                redFly8.Direction = new Vector2(-1, -0.4f);
                                redFly8.Position = new Vector2(Camera.Position.X + 700, 300);

                                break;

                            case 9:
                                DragonFly greenFly9 = new DragonFly(Color.Green);
                                greenFly9.Initialize();
                                greenFly9.Direction = new Vector2(0, 1);
                                greenFly9.Position = new Vector2(Camera.Position.X + 300, -420);

                                DragonFly redFly9 = new DragonFly(Color.Red);
                                redFly9.Initialize();
                                redFly9.Direction = new Vector2(0, -1);
                                redFly9.Position = new Vector2(Camera.Position.X + 500, 420);

                                if (!Camera.IsLocked && SafeToSpawn)
                                {
                                    Spider spider = new Spider(Color.Black);
                                    spider.Initialize();
                                    spider.Position = new Vector2(Camera.Position.X + 800, -300);

                                    Ant ant = new Ant();
                                    ant.Initialize();
                                    ant.Position = new Vector2(Camera.Position.X + 700, 150);
                                }
                                else
                                {
                                    HoneyBee h4 = new HoneyBee(Color.Red);
                                    h4.Initialize();
                                    HoneyBee h5 = new HoneyBee(Color.Green);
                                    h5.Initialize();
                                }
                                break;

                            // Wave 10: four dragonflies cross diagonally from the corners. Two
                            // start 450 units to the camera's left heading right, and two start
                            // 550 ahead heading left, each moving toward the opposite vertical
                            // side.
                            case 10:
                                DragonFly flyUpRight = new DragonFly(Color.Green);
                                flyUpRight.Initialize();
                                flyUpRight.Direction = new Vector2(1, -1);
                                flyUpRight.Position = new Vector2(Camera.Position.X - 450, 420);

                                DragonFly flyDownLeft = new DragonFly(Color.Black);
                                flyDownLeft.Initialize();
                                flyDownLeft.Direction = new Vector2(-1, 1);
                                flyDownLeft.Position = new Vector2(Camera.Position.X + 550, -420);

                                DragonFly flyDownRight = new DragonFly(Color.Green);
                                flyDownRight.Initialize();
                                flyDownRight.Direction = new Vector2(1, 1);
                                flyDownRight.Position = new Vector2(Camera.Position.X - 450, -420);

                                DragonFly flyUpLeft = new DragonFly(Color.Black);
                                flyUpLeft.Initialize();
                                flyUpLeft.Direction = new Vector2(-1, -1);
                                flyUpLeft.Position = new Vector2(Camera.Position.X + 550, 420);

                                break;
                        }
                        OldRandom = wave;
                    }
                }
                #endregion
                #region Update Enemies/Projectiles
                // Walks the shared list from the end because an Update can remove objects. Each
                // access is rechecked against the current Count, since the list can shrink by more
                // than one during a single Update and a stale index would run past its end. The
                // same pass counts living non-boss enemies.
                int EnemyGlobalCount = 0;
                for (int i = GameObject.GameObjects.Count - 1; i > -1; i--)
                {
                    if (i < GameObject.GameObjects.Count)
                    {
                        GameObject.GameObjects[i].Update(gameTime);
                    }

                    if (i < GameObject.GameObjects.Count)
                    {
                        if (GameObject.GameObjects[i].TypeOfObject == ObjectType.Enemy && !GameObject.GameObjects[i].IsBoss)
                        {
                            EnemyGlobalCount += 1;
                        }
                    }
                }

                // Outside events, EnemyCount simply follows the live count.
                if (!Camera.EventActive)
                {
                    EnemyCount = EnemyGlobalCount;
                }


                // On the first frame of an event the count is captured once and frozen by
                // StopEnemyCounter, and every enemy strictly past the cut line is removed.
                // EnemyCount then keeps the captured value until the event ends and EventActive
                // clears.
                if (Camera.EventActive && !Camera.StopEnemyCounter)
                {
                    EnemyCount = EnemyGlobalCount;
                    Camera.StopEnemyCounter = true;
                    // Backwards, since Die takes the enemy out of the list.
                    for (int i = GameObject.GameObjects.Count - 1; i >= 0; i--)
                    {
                        if (GameObject.GameObjects[i].TypeOfObject == ObjectType.Enemy)
                        {
                            if (GameObject.GameObjects[i].CollisionBox.Location.X >
                            Camera.Position.X + (640 - Camera.RightSafeArea))
                            {

                                GameObject.GameObjects[i].Die(GameObject.GameObjects[i], true);

                            }
                        }
                    }
                }

                // EventReady is raised once the counter is frozen and no non-boss enemies remain,
                // and the script blocks act on it next frame. If three enemies sit behind the cut
                // line when the event starts, the event waits until all three are gone from the
                // list.
                if (Camera.StopEnemyCounter && EnemyGlobalCount == 0)
                {

                    Camera.EventReady = true;
                }

                #endregion

                #region Two Player Respawn
                // A player below 0 lives borrows one from a partner who has more than 0: the
                // downed player is set to 0 and flagged for respawn, and the partner loses one.
                // Lives of -1 and 3 become 0 and 2. Because of the else-if, when both are below 0
                // only player 0 is considered, and nothing changes since player 1 has none to
                // give.
                if (Global.IsTwoPlayers)
                {
                    if (Global.Players[0].PaperAirPlane.PlayerLives < 0)
                    {
                        if (Global.Players[1].PaperAirPlane.PlayerLives > 0)
                        {

                            Global.Players[0].PaperAirPlane.PlayerLives = 0;
                            Global.Players[0].PaperAirPlane.Respawn = true;
                            Global.Players[1].PaperAirPlane.PlayerLives -= 1;

                        }
                    }
                    else if (Global.Players[1].PaperAirPlane.PlayerLives < 0)
                    {
                        if (Global.Players[0].PaperAirPlane.PlayerLives > 0)
                        {
                            Global.Players[1].PaperAirPlane.PlayerLives = 0;
                            Global.Players[1].PaperAirPlane.Respawn = true;
                            Global.Players[0].PaperAirPlane.PlayerLives -= 1;
                        }
                    }

                }
                #endregion

                // Two-player game over needs both players below 0 lives for more than 3 seconds.
                if (Global.IsTwoPlayers)
                {
                    if (Global.Players[0].PaperAirPlane.PlayerLives < 0 &&
                    Global.Players[1].PaperAirPlane.PlayerLives < 0)
                    {
                        ShowGameOverInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;

                        if (ShowGameOverInterval > 3)
                        {
                            LoadingScreen.Load(this.ScreenManager, false, null, new GameOverScreen());
                        }
                    }
                    // A flagged plane is re-initialized after more than 3 seconds of waiting, then
                    // unflagged.
                    if (Global.Players[0].PaperAirPlane.Respawn)
                    {
                        RespawnInteval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (RespawnInteval > 3f)
                        {
                            RespawnInteval = 0;
                            Global.Players[0].PaperAirPlane.Initialize();
                            Global.Players[0].PaperAirPlane.Respawn = false;
                        }
                    }

                    if (Global.Players[1].PaperAirPlane.Respawn)
                    {
                        RespawnInteval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (RespawnInteval > 3f)
                        {
                            RespawnInteval = 0;
                            Global.Players[1].PaperAirPlane.Initialize();
                            Global.Players[1].PaperAirPlane.Respawn = false;
                        }
                    }


                    // && binds tighter than ||, so the HUD hides when either living plane is above
                    // Y -150 and shows otherwise.
                    if (Global.Players[0].PaperAirPlane.Position.Y < -150 &&
                        Global.Players[0].PaperAirPlane.IsAlive ||
                        Global.Players[1].PaperAirPlane.Position.Y < -150
                        && Global.Players[1].PaperAirPlane.IsAlive)
                    {
                        PlayerHUD.Alpha = 0;
                    }
                    else
                    {
                        PlayerHUD.Alpha = 255;
                    }


                    // The cap grows by 5 per buddy across both planes: 1 and 2 buddies give 20 + 3
                    // * 5 = 35.
                    MaxEnemyCount = (20 + ((Global.Players[0].PaperAirPlane.Buddies.Count +
                    Global.Players[1].PaperAirPlane.Buddies.Count) * 5));

                }

                else
                {
                    if (Global.Players[0].PaperAirPlane.PlayerLives < 0)
                    {
                        ShowGameOverInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;

                        if (ShowGameOverInterval > 3)
                        {
                            LoadingScreen.Load(this.ScreenManager, false, null, new GameOverScreen());
                        }
                    }

                    if (Global.Players[0].PaperAirPlane.Respawn)
                    {
                        RespawnInteval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (RespawnInteval > 3f)
                        {
                            RespawnInteval = 0;
                            Global.Players[0].PaperAirPlane.Initialize();
                            Global.Players[0].PaperAirPlane.Respawn = false;
                        }
                    }

                    // Single-player cap: 2 buddies give 20 + 2 * 5 = 30.
                    MaxEnemyCount = (20 + ((Global.Players[0].PaperAirPlane.Buddies.Count) * 5));
                    if (Global.Players[0].PaperAirPlane.Position.Y < -150)
                    {
                        PlayerHUD.Alpha = 0;
                    }
                    else
                    {
                        PlayerHUD.Alpha = 255;
                    }
                }

                // End-of-level sequence, running every frame while Camera.LevelOver is set: music
                // stops, and enemies plus enemy and boss projectiles are removed. Explosions then
                // play over the boss for 3 seconds, and reaching the right end loads LevelFour.
                if (Camera.LevelOver)
                {
                    if (MediaPlayer.State != MediaState.Stopped)
                    {
                        MediaPlayer.Stop();
                    }


                    ShowArrowInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    EndOfLevelExplosionInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;

                    for (int i = 0; i < GameObject.GameObjects.Count; i++)
                    {
                        if (GameObject.GameObjects[i].TypeOfObject == ObjectType.Enemy||
                            GameObject.GameObjects[i].TypeOfObject==ObjectType.Projectile)
                        {
                            if (GameObject.GameObjects[i].TypeOfObject == ObjectType.Projectile)
                            {
                                Projectile projectile = GameObject.GameObjects[i] as Projectile;
                                if (projectile.TypeOfProjectile == Projectile.ProjectileType.EnemyProjectile||
                                    projectile.TypeOfProjectile==Projectile.ProjectileType.BossProjectile)
                                {
                                    GameObject.GameObjects[i].Die(GameObject.GameObjects[i], false);
                                }
                            }
                            else GameObject.GameObjects[i].Die(GameObject.GameObjects[i], false);

                        }
                    }
                    // Every 0.1 seconds during the first 3 seconds, an explosion goes at a random
                    // point within the boss's Pose_0 frame centred on its position. Next's upper
                    // bound is exclusive, so with the boss at X 6700 and a 200-wide frame the X
                    // falls between 6600 and 6799.
                    if (EndOfLevelExplosionInterval > 0.1f && ShowArrowInterval < 3)
                    {
                        EndOfLevelExplosionInterval = 0;
                        SoundManager.PlayEnemyExplosion();
                        float ExplosionX = Global.GlobalRandom.Next((int)(Boss.Position.X - (Boss.Pose_0.Width / 2)),
                        (int)(Boss.Position.X + Boss.Pose_0.Width / 2));
                        float ExplosionY = Global.GlobalRandom.Next((int)(Boss.Position.Y - (Boss.Pose_0.Height / 2)),
                        (int)(Boss.Position.Y + Boss.Pose_0.Height / 2));
                        ParticleEngine.Collection.Add(new GardenHoseExplosion(new Vector2(ExplosionX, ExplosionY)));
                    }

                    if (Global.IsTwoPlayers)
                    {
                        // A plane reaches the exit when its position plus half the red plane
                        // texture width passes X 6900. In two-player mode either plane is enough,
                        // and Update returns right after starting the load.
                        if (Global.Players[0].PaperAirPlane.Position.X +
                        (PaperAirplane.Red_PaperAirplane_Texture.Width / 2) > 6900 ||
                        Global.Players[1].PaperAirPlane.Position.X +
                        (PaperAirplane.Red_PaperAirplane_Texture.Width / 2) > 6900)
                        {
                            LoadingScreen.Load(ScreenManager, true, null, new LevelFour());
                            return;
                        }
                    }
                    else
                    {
                        if (Global.Players[0].PaperAirPlane.Position.X +
                        (PaperAirplane.Red_PaperAirplane_Texture.Width / 2) > 6900)
                        {
                            LoadingScreen.Load(ScreenManager, true, null, new LevelFour());
                        }
                    }
                }
            }
            #endregion

            #region Handle Input
        }
        /// <summary>
        /// Players are handled in list order. When one pauses, the pause menu opens for that player
        /// and the method returns, so neither that plane nor any later one gets input this frame.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            if (IsActive)
            {
                for (int i = 0; i < Global.Players.Count; i++)
                {
                    bool continuePlaying = HandlePlayerInput(input, Global.Players[i].PlayerIndex);
                    if (!continuePlaying)
                        return;
                    else Global.Players[i].PaperAirPlane.HandleInput(input);
                }
            }
        }
        #endregion

        #region Handle Player Input
        /// <summary>
        /// Returns false after opening the pause menu when the player presses pause or the pad has
        /// just been unplugged. The disconnect test needs the pad to have been connected before, so
        /// a player who never had one connected does not reopen the menu every frame.
        /// </summary>
        bool HandlePlayerInput(InputState input, PlayerIndex playerIndex)
        {
            GamePadState gamePadState = input.CurrentGamePadStates[(int)playerIndex];
            bool gamepadDisconnected = !gamePadState.IsConnected &&
            input.GamePadWasConnected[(int)playerIndex];

            if (input.IsPauseGame(playerIndex) || gamepadDisconnected)
            {
                ScreenManager.AddScreen(new PauseMenuScreen(playerIndex), playerIndex);

                return false;
            }
            return true;
        }
        #endregion

        #region Draw
        /// <summary>
        /// Renders one sprite batch through the camera transform: slice backgrounds, each active
        /// slice's foreground and flowers, every game object, then the exit arrow, HUDs and
        /// particles. It also advances the flower angles and the arrow's bob, so those animations
        /// follow the draw rate rather than game time.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.CornflowerBlue, 0, 0);

            // FrontToBack sorting submits lower layer depths first, so higher ones cover them.
            // Foregrounds at 0.1 sit under flowers at 0.11, while Flower12 at 0.08 goes down
            // before the foregrounds.
            spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied, null, null, null,
            null, Camera.GetCameraTransformation(ScreenManager.GraphicsDevice));

            for (int i = 0; i < Screens.Count; i++)
            {
                Screens[i].Draw(spriteBatch);
            }

            if (ClockwiseRotation < 260)
            {
                ClockwiseRotation += 0.01f;
            }

            if (CounterClockwiseRotation > 0)
            {
                CounterClockwiseRotation -= 0.01f;
            }

            // Decorations are drawn only for slices SynchronizeScreens marked active; each flower
            // rotates about its own centre, the origin being half its texture size.
            if (Screens[0].IsActive)
            {
                spriteBatch.Draw(Foreground0, Camera.GetScreenPostion(new Vector2(0, 559)),
                null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.1f);

                spriteBatch.Draw(Flower0, Camera.GetScreenPostion(new Vector2(833, 202)),
                null, Color.White, ClockwiseRotation, new Vector2(Flower0.Width / 2, Flower0.Height / 2),
                1, SpriteEffects.None, 0.11f);
            }

            if (Screens[1].IsActive)
            {
                spriteBatch.Draw(Foreground1, Camera.GetScreenPostion(new Vector2(1280, 502)),
                null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.1f);

                spriteBatch.Draw(Flower1, Camera.GetScreenPostion(new Vector2(1717, 140)),
                null, Color.White, CounterClockwiseRotation, new Vector2(Flower1.Width / 2, Flower1.Height / 2),
                1, SpriteEffects.None, 0.11f);

                spriteBatch.Draw(Flower2, Camera.GetScreenPostion(new Vector2(2245, 126)),
                null, Color.White, ClockwiseRotation, new Vector2(Flower2.Width / 2, Flower2.Height / 2),
                1, SpriteEffects.None, 0.11f);

                spriteBatch.Draw(Flower3, Camera.GetScreenPostion(new Vector2(2397, 306)),
                null, Color.White, CounterClockwiseRotation, new Vector2(Flower3.Width / 2, Flower3.Height / 2),
                1, SpriteEffects.None, 0.11f);
            }

            if (Screens[2].IsActive)
            {
                spriteBatch.Draw(Foreground2, Camera.GetScreenPostion(new Vector2(2560, 0)), null,
                Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.1f);

                spriteBatch.Draw(Flower4, Camera.GetScreenPostion(new Vector2(2856, 205)), null,
                Color.White, ClockwiseRotation, new Vector2(Flower4.Width / 2, Flower4.Height / 2), 1,
                SpriteEffects.None, 0.11f);
            }

            if (Screens[3].IsActive)
            {
                spriteBatch.Draw(Foreground3, Camera.GetScreenPostion(new Vector2(3840, 0)), null,
                Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.1f);

                spriteBatch.Draw(Flower5, Camera.GetScreenPostion(new Vector2(3585, 150)), null,
                Color.White, CounterClockwiseRotation, new Vector2(Flower5.Width / 2, Flower5.Height / 2), 1,
                SpriteEffects.None, 0.11f);

                spriteBatch.Draw(Flower6, Camera.GetScreenPostion(new Vector2(4831, 182)), null,
                Color.White, ClockwiseRotation, new Vector2(Flower6.Width / 2, Flower6.Height / 2), 1,
                SpriteEffects.None, 0.11f);
            }

            if (Screens[4].IsActive)
            {
                spriteBatch.Draw(Foreground4, Camera.GetScreenPostion(new Vector2(5120, 0)), null,
                Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.1f);

                spriteBatch.Draw(Flower7, Camera.GetScreenPostion(new Vector2(5600, 168)), null,
                Color.White, CounterClockwiseRotation, new Vector2(Flower7.Width / 2, Flower7.Height / 2), 1,
                SpriteEffects.None, 0.11f);

                spriteBatch.Draw(Flower8, Camera.GetScreenPostion(new Vector2(5730, 60)), null,
                Color.White, ClockwiseRotation, new Vector2(Flower8.Width / 2, Flower8.Height / 2), 1,
                SpriteEffects.None, 0.11f);

                spriteBatch.Draw(Flower9, Camera.GetScreenPostion(new Vector2(5962, 102)), null,
                Color.White, CounterClockwiseRotation, new Vector2(Flower9.Width / 2, Flower9.Height / 2), 1,
                SpriteEffects.None, 0.11f);
            }

            if (Screens[5].IsActive)
            {
                spriteBatch.Draw(Foreground5, Camera.GetScreenPostion(new Vector2(6400, 359)), null,
                Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.1f);

                spriteBatch.Draw(Flower10, Camera.GetScreenPostion(new Vector2(6794, 77)), null,
                Color.White, ClockwiseRotation, new Vector2(Flower10.Width / 2, Flower10.Height / 2), 1,
                SpriteEffects.None, 0.11f);

                spriteBatch.Draw(Flower11, Camera.GetScreenPostion(new Vector2(6953, 95)), null,
                Color.White, CounterClockwiseRotation, new Vector2(Flower11.Width / 2, Flower11.Height / 2), 1,
                SpriteEffects.None, 0.11f);

                spriteBatch.Draw(Flower12, Camera.GetScreenPostion(new Vector2(7247, 82)), null,
                Color.White, ClockwiseRotation, new Vector2(Flower12.Width / 2, Flower12.Height / 2), 1,
                SpriteEffects.None, 0.08f);
            }

            for (int i = 0; i < GameObject.GameObjects.Count; i++)
            {
                GameObject.GameObjects[i].Draw(spriteBatch);
            }

            // More than 5 seconds into LevelOver the arrow is drawn at its world position under
            // the camera transform, centred on its texture.
            if (Camera.LevelOver && ShowArrowInterval > 5)
            {
                if (ArrowMovingRight)
                {
                    if (BigArrowPosition.X < 6750)
                    {
                        BigArrowPosition.X += 3f;
                    }
                    else ArrowMovingRight = false;
                }
                else if (BigArrowPosition.X > 6700)
                {
                    BigArrowPosition.X -= 3;
                }
                else ArrowMovingRight = true;

                Vector2 Origin = new Vector2(BigArrow.Width / 2, BigArrow.Height / 2);
                spriteBatch.Draw(BigArrow, BigArrowPosition, null, Color.White, 0, Origin,
                1, SpriteEffects.None, 0.11f);

            }


            // A HUD is drawn only for a player with 0 or more lives, and the Count checks keep
            // Players from being indexed past its size.
            if (Global.IsTwoPlayers)
            {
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
            else if (Global.Players.Count == 1)
            {
                if (Global.Players[0].PaperAirPlane.PlayerLives >= 0)
                {
                    Global.Players[0].PaperAirPlane.HUD.Draw(spriteBatch);
                }
            }

            ParticleEngine.Draw(spriteBatch);

            spriteBatch.End();

            // The fade is applied after End, so the darkening covers the whole finished frame
            // while a transition is under way.
            if (TransitionPosition > 0)
            {
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
            }
        }
        #endregion

        #region Screen Synchronisation
        /// <summary>
        /// Marks the slice holding the camera and its direct neighbours active, and the rest
        /// inactive; it runs only when camera X differs from OldPosition.X. The bounds are strict,
        /// so at X 0 or exactly on a slice's left edge nothing matches, OldPosition is not updated
        /// and the test repeats next frame. With 1280-wide slices, camera X 3000 falls in slice 2
        /// (2560 to 3840), making slices 1, 2 and 3 active.
        /// </summary>
        private void SynchronizeScreens()
        {
            if (Camera.OldPosition.X != Camera.Position.X)
            {
                for (int i = 0; i < Screens.Count; i++)
                {
                    if (Camera.Position.X > Screens[i].Position.X && Camera.Position.X < Screens[i].Position.X + Screens[i].ScreenWidth)
                    {
                        Camera.OldPosition.X = Camera.Position.X;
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
#endregion
