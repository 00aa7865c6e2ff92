/*
 * Shows the start-screen image stretched over the whole viewport as a screen with half-second
 * fade-in and fade-out transitions, loading the image through its own content manager so unloading
 * frees only its own assets.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PaperSky
{
    class TitleBackground : GameScreen
    {
        ContentManager content;
        Texture2D background;

        public TitleBackground()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            if (content == null)
            {
                // Created lazily so a repeated LoadContent reuses the same manager.
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }

            background = content.Load<Texture2D>("Screens\\StartScreen");
        }

        public override void UnloadContent()
        {
            content.Unload();
            content = null;
            background = null;
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Passes false for coveredByOtherScreen, so the base update never treats this
            // background as covered.
            base.Update(gameTime, otherScreenHasFocus, false);
        }
        
        public override void Draw(GameTime gameTime)
        {
            // BACKGROUND TEXTURE
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle rect = new Rectangle(0, 0, viewport.Width, viewport.Height);

            // The transition alpha scales each color channel, so a lower alpha draws the image
            // darker.
            byte fade = TransitionAlpha;
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Opaque);

            spriteBatch.Draw(background, rect, new Color(fade, fade, fade));

            spriteBatch.End();
        }
    }
}
