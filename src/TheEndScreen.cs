/*
 * Shows the end image for about 4.5 seconds and then hands over to a new TitleScreen through
 * LoadingScreen. The screen fades with 0.3 second transitions on and off.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace PaperSky
{
    class TheEndScreen : GameScreen
    {
        /// <summary>
        /// This is created on first LoadContent, then unloaded and set to null in UnloadContent, so
        /// a later load builds a fresh manager.
        /// </summary>
        ContentManager content;        
        Texture2D Background;        
        /// <summary>
        /// This counts the seconds accumulated over every Update of this screen and is never reset.
        /// </summary>
        float ShowTimer;

        public TheEndScreen() // Constructor
        {
            TransitionOnTime = System.TimeSpan.FromSeconds(0.3);
            TransitionOffTime = System.TimeSpan.FromSeconds(0.3);
        }
        public override void LoadContent()
        {
            if (content == null)
            {
                content = new ContentManager(ScreenManager.Game.Services, "Content");                
            }
            Background = content.Load<Texture2D>("Screens\\TheEnd");
        }
        public override void UnloadContent()
        {
            content.Unload();
            content = null;
            Background = null;            
        }
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            ShowTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            // The load sets IsExiting, so it runs once while this screen transitions off.
            if (this.ShowTimer > 4.5f && !IsExiting)
            {
                LoadingScreen.Load(ScreenManager, false, null, new TitleScreen());
            }
        }
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.SpriteBatch.Begin();
            ScreenManager.SpriteBatch.Draw(Background, Vector2.Zero, null, Color.White);
            ScreenManager.SpriteBatch.End();
            // If the game screen is transition on or off,
            // it should fade the game screen to black.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }
    }
}
