using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PaperSky
{
    /// <summary>
    /// The game over screen comes up over the top of the game
    /// and returns to the title screen after a short delay.
    /// </summary>
    class GameOverScreen : GameScreen
    {      
        /// <summary>
        /// Popup over gameplay that hands control back to the title screen after 3.5 seconds on
        /// screen.
        /// </summary>
        ContentManager content;

        Texture2D Background;

        float ShowTimer;

        public GameOverScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            IsPopup = true;
        }

        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            Background = content.Load<Texture2D>("Screens\\GameOver");
       }

        public override void UnloadContent()
        {
            content.Unload();

            content = null;
            Background = null;
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // The timer is never reset. It is also still counting during the transition-on time.
            ShowTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Once the timer passes 3.5 s the title is loaded once: the load sets IsExiting, so the
            // updates while this screen transitions off start no second load.
            if (ShowTimer > 3.5f && !IsExiting)
            {
                LoadingScreen.Load(ScreenManager, false, null, new TitleScreen());
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();

            spriteBatch.Draw(Background, Vector2.Zero, null, Color.White);

            spriteBatch.End();

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }
    }
}
