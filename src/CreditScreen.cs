/*
 * Shows one full-screen credits image that fades in and out over half a second each way. When the
 * cancel input arrives, it goes back to the title screen through the loading screen. The image
 * comes from a private content manager that is created on the first load and emptied on unload.
 * Selecting an entry does nothing.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace PaperSky
{
    class CreditScreen : MenuScreen
    {
        ContentManager content;
        SpriteBatch spriteBatch;

        Texture2D Screen;

        public override void LoadContent()
        {
            // The manager is created only once, so if LoadContent runs again it reuses the same
            // manager.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");


            Screen = content.Load<Texture2D>(@"Screens\CreditScreen");

            // once the load has finished, we use ResetElapsedTime to tell the game's
            // timing mechanism that we have just finished a very long frame, and that
            // it should not try to catch up.
            ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent()
        {
            content.Unload();
            Screen = null;
        }

        public CreditScreen() : base("")
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                               bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void Draw(GameTime gameTime)
        {
            spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();
            // The image is drawn at the origin at scale 1, so it fills the screen only if it
            // matches the back-buffer size.
            spriteBatch.Draw(Screen, Vector2.Zero, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
            spriteBatch.End();

            base.Draw(gameTime);

            // During a transition, black is drawn over the image with 255 minus TransitionAlpha,
            // so a higher TransitionAlpha leaves less black on screen.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // Cancelling is the only way out of this screen. It replaces the screen with a new
            // title screen through the loading screen.
            LoadingScreen.Load(ScreenManager, false, null, new TitleScreen());
        }

        protected override void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {

        }
    }
}
