/*
 * Shows a full-screen logo image, then after two seconds starts loading the next screen through
 * LoadingScreen. The screen fades in over 1.5 s and out over 0.5 s, dimming the back buffer while
 * a transition is in progress. Its ContentManager is created on the first LoadContent and emptied
 * in UnloadContent.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace PaperSky
{
    class LogoScreen : GameScreen
    {
        #region Fields

        ContentManager content;
        SpriteBatch spriteBatch;
        Texture2D LogoScreenTexture;
        float showTimer = 0f;
        bool NextScreenLoaded;

        #endregion

        public LogoScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            // The manager is created only once, so a second LoadContent reuses it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            LogoScreenTexture = content.Load<Texture2D>(@"Misc\LogoScreen");
        }

        public override void UnloadContent()
        {
            content.Unload();
            LogoScreenTexture = null;
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // The timer counts from the first Update, so the fade-in of 1.5 s takes up most of the
            // 2 s before the next screen is requested.
            showTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            // NextScreenLoaded makes the load run only once, even though Update keeps being called
            // while the logo transitions off.
            if (showTimer > 2.0f && !NextScreenLoaded)
            {
                NextScreenLoaded = true;
                LoadingScreen.Load(ScreenManager, false, null, new DeveloperScreen());
            }
        }

        public override void Draw(GameTime gameTime)
        {
            spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();
            spriteBatch.Draw(LogoScreenTexture, new Vector2(0, 0),
                null, Color.White, 0.0f, new Vector2(0, 0), 1.0f,
                new SpriteEffects(), 0f);
            spriteBatch.End();

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }
    }
}
