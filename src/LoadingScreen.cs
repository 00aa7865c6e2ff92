using System;
using System.Threading;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace PaperSky
{
    /// <summary>
    /// Event data naming the player whose input raised the event.
    /// </summary>
    class PlayerIndexEventArgs : EventArgs
    {
        private PlayerIndex playerIndex;

        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
        }

        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }
    }

    /// <summary>
    /// Waits until all other screens have gone, then in one Update removes itself and adds the
    /// target screens. For slow loads, a background thread keeps redrawing this screen while that
    /// work blocks the main thread.
    /// </summary>
    class LoadingScreen : GameScreen
    {
        bool loadingIsSlow;
        bool otherScreensAreGone;

        GameScreen[] screensToLoad;
        Thread backgroundThread;
        EventWaitHandle backgroundThreadExit;

        GraphicsDevice graphicsDevice;
        GameTime loadStartTime;

        TimeSpan loadAnimationTimer;

        Texture2D Background;
        Texture2D Animation;

        ContentManager content;

        #region Animation

        public float FrameInterval;
        public int FrameX, FrameY;

        public int SheetX, SheetY;
        public Rectangle GetFrameFromSheet()
        {
            SheetX = 0;
            SheetX += FrameX * FrameWidth;
            return new Rectangle(SheetX, SheetY, FrameWidth, FrameHeight);
        }
        public float FrameRate = 0.125f;
        public byte FrameCount = 6;
        public int FrameWidth = 536;
        public int FrameHeight = 502;

        #endregion

        /// <summary>
        /// Private, so a loading screen is only created through Load, which first tells the
        /// existing screens to exit.
        /// </summary>
        private LoadingScreen(ScreenManager screenManager, bool loadingIsSlow,
                              GameScreen[] screensToLoad)
        {
            this.loadingIsSlow = loadingIsSlow;
            this.screensToLoad = screensToLoad;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);

            // If we don't have to bother creating a background thread then
            // the loading routine is allowed to save time by not spinning one up.
            if (loadingIsSlow)
            {
                // The thread only draws. The screens themselves are still added on the main
                // thread.
                backgroundThread = new Thread(BackgroundWorkerThread);

                // A manual-reset event stays signalled once set, so every later wait in the worker
                // returns true and its loop ends.
                backgroundThreadExit = new ManualResetEvent(false);

                // Captured for the worker's Clear and Present calls. It stays null for fast loads,
                // so DrawLoadAnimation then does nothing.
                graphicsDevice = screenManager.GraphicsDevice;
            }
        }

        public static void Load(ScreenManager screenManager, bool loadingIsSlow,
                                PlayerIndex? controllingPlayer,
                                params GameScreen[] screensToLoad)
        {
            // Tell all the current screens to transition off.
            foreach (GameScreen screen in screenManager.GetScreens())
                screen.ExitScreen();

            // Create and activate the loading screen.
            LoadingScreen loadingScreen = new LoadingScreen(screenManager,
                                                            loadingIsSlow,
                                                            screensToLoad);

            screenManager.AddScreen(loadingScreen, controllingPlayer);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // If all the previous screens have finished transitioning
            // off, it is time to actually perform the load.
            if (otherScreensAreGone)
            {
                if (backgroundThread != null)
                {
                    // Base time for the GameTime values the worker builds.
                    loadStartTime = gameTime;
                    backgroundThread.Start();
                }

                ScreenManager.RemoveScreen(this);

                foreach (GameScreen screen in screensToLoad)
                {
                    // Null entries in screensToLoad are skipped.
                    if (screen != null)
                        ScreenManager.AddScreen(screen, ControllingPlayer);
                }

                if (backgroundThread != null)
                {
                    // Signal first, then Join, so the worker has stopped using the graphics device
                    // before the main thread draws again.
                    backgroundThreadExit.Set();
                    backgroundThread.Join();
                }

                // Keeps the time spent loading from arriving as one huge elapsed time in the next
                // update.
                ScreenManager.Game.ResetElapsedTime();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // If we are the only active screen, that means all the previous screens
            // must have finished transitioning off. We check for this in the Draw
            // method, rather than in Update, because it isn't enough just for the
            // screens to be gone: in order for the transition to look good we must
            // have actually drawn a frame without them before we perform the load.
            if ((ScreenState == ScreenState.Active) &&
                (ScreenManager.GetScreens().Length == 1))
            {
                otherScreensAreGone = true;
            }

            // The gameplay screen takes a while to load, so we display a loading
            // message while that is going on, but the menus load very quickly, and
            // it would look silly if we flashed this up for just a fraction of a
            // second while returning from the game to the menus. In order to avoid
            // creating an unpleasant flicker, we only display the loading screen
            // if there is a noticeable delay before the load has finished.
            if (loadingIsSlow)
            {
                SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
                SpriteFont font = ScreenManager.Font;

                string message = "Now Loading";

                // Center the text in the viewport.
                Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
                Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
                Vector2 textSize = font.MeasureString(message);
                Vector2 textPosition = (viewportSize - textSize) / 2;
                // Centred horizontally but always at y = 600.
                textPosition.Y = 600;

                // TransitionAlpha fades the text with the screen transition.
                Color color = new Color(255, 255, 255, (int)TransitionAlpha);

                // Animate the loading text by appending some dots.
                loadAnimationTimer += gameTime.ElapsedGameTime;

                // One more dot every 0.5 s, cycling from 0 to 3. At 1.7 s the count is 3; at 2.1 s
                // it is back to 0.
                int dotCount = (int)(loadAnimationTimer.TotalSeconds * 2.0) % 4;
                message += new string('.', dotCount);

                Vector2 origin = new Vector2(FrameWidth / 2, FrameHeight / 2);

                // -- [Animate]
                FrameInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (FrameInterval > FrameRate)
                {
                    FrameInterval = 0f;
                    // Six frames at 0.125 s loop about every 0.75 s. During slow loads this also
                    // runs on the worker thread, because the worker calls Draw.
                    if (++FrameX > FrameCount - 1)
                        FrameX = 0;
                }

                spriteBatch.Begin();

                // -- [Draw]
                spriteBatch.Draw(ScreenManager.LoadBackground, Vector2.Zero, Color.White);
                spriteBatch.Draw(ScreenManager.LoadAnimation, new Vector2(640, 360), GetFrameFromSheet(), Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
                spriteBatch.DrawString(font, message, textPosition, color);

                spriteBatch.End();
            }
        }

        void BackgroundWorkerThread()
        {
            long lastTime = Stopwatch.GetTimestamp();

            while (true)
            {
                // Waits 33 ms (1000 / 30 in integer math), giving about 30 redraws a second.
                // Returns true and ends the loop once the exit event is set.
                if (backgroundThreadExit.WaitOne(1000 / 30, false))
                    break;

                GameTime gameTime = GetGameTime(ref lastTime);

                DrawLoadAnimation(gameTime);

            }
        }

        GameTime GetGameTime(ref long lastTime)
        {
            long now = Stopwatch.GetTimestamp();
            long elapsedTicks = now - lastTime;
            lastTime = now;

            // Converts Stopwatch ticks into 100 ns TimeSpan ticks. With a 3 MHz Stopwatch, 100,000
            // ticks become 333,333 TimeSpan ticks, about 33 ms.
            TimeSpan elapsedTime = TimeSpan.FromTicks(elapsedTicks * TimeSpan.TicksPerSecond / Stopwatch.Frequency);

            return new GameTime(loadStartTime.TotalGameTime + elapsedTime, elapsedTime);
        }

        void DrawLoadAnimation(GameTime gameTime)
        {
            // If the device has been dropped or disposed, don't bother.
            if ((graphicsDevice != null) &&
                !graphicsDevice.IsDisposed)
            {
                try
                {
                    // Clear the backbuffer before we produce our frame. This is
                    // different from the main drawing activity being performed on
                    // another thread!
                    graphicsDevice.Clear(Color.Black);

                    // Draw the loading screen animation.
                    Draw(gameTime);

                    // Tell the graphics card to show us what it just drew.
                    graphicsDevice.Present();
                }
                catch
                {
                    // Any failure while drawing drops the device reference. Later iterations then
                    // skip drawing and only wait for the exit signal.
                    graphicsDevice = null;
                }
            }
        }

        public override void LoadContent()
        {
            // Each loading screen creates its own ContentManager, rooted at "Content", on its
            // first load.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            Background = content.Load<Texture2D>(@"Screens\Loading");
            Animation = content.Load<Texture2D>(@"Screens\LoadingSprite");
        }

        public override void UnloadContent()
        {
            // Unload releases the textures loaded through this manager, so the fields are cleared
            // to drop references to them.
            content.Unload();
            content = null;

            Background = null;
            Animation = null;
        }
    }
}
