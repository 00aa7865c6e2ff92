/*
 * Shows a single full-screen splash texture and hands control to a title screen after a short
 * delay. Update adds elapsed seconds to a timer. Once the timer passes two seconds, it asks
 * LoadingScreen to switch to a new TitleScreen, and it makes that request only once. Draw paints
 * the texture at the top-left corner, then darkens it with a black overlay while the screen is
 * still transitioning.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PaperSky
{
    class DeveloperScreen : GameScreen
    {
        ContentManager content;
        SpriteBatch spriteBatch;

        Texture2D DeveloperScreenTexture;

        /// <summary>
        /// Seconds this screen has been updated, summed from each frame's elapsed time.
        /// </summary>
        float showTimer;

        /// <summary>
        /// Set on the first frame past the delay so the load request is not repeated on every later
        /// frame.
        /// </summary>
        bool NextScreenLoaded;

        public DeveloperScreen()
        {
            this.TransitionOnTime = TimeSpan.FromSeconds(1.5);
            this.TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            DeveloperScreenTexture = content.Load<Texture2D>("Screens/ValvoTro");
        }

        public override void UnloadContent()
        {
            content.Unload();

            DeveloperScreenTexture = null;
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            showTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Example: at 60 frames per second the timer passes 2.0 on about frame 121. That frame
            // sends the request and sets the flag.
            if (showTimer > 2.0f && !NextScreenLoaded)
            {
                NextScreenLoaded = true;
                LoadingScreen.Load(ScreenManager, false, null, new TitleScreen());
            }
        }

        public override void Draw(GameTime gameTime)
        {
            spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();
            spriteBatch.Draw(DeveloperScreenTexture, Vector2.Zero, Color.White);
            spriteBatch.End();

            // Drawn only while TransitionPosition is above zero, so a fully shown screen gets no
            // overlay.
            if (TransitionPosition > 0) ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }
    }
}
