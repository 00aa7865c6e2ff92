using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PaperSky
{
    /// <summary>
    /// Controls screen shown before level one; A starts the level, cancel resets shared game state
    /// and returns to the title screen.
    /// </summary>
    class HowToPlayScreen : MenuScreen
    {
        ContentManager content;
        SpriteBatch spriteBatch;
        Texture2D Screen;

        public override void LoadContent()
        {
            // The content manager is created only once, so reloading this screen reuses it and
            // UnloadContent frees everything it loaded.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content"); // creates content manager so you do not have to declare it every time you want to load
            Screen = content.Load<Texture2D>("Screens\\Controls");

            // Resets elapsed time so the time spent loading is not counted as one long frame on
            // the next update.
            ScreenManager.Game.ResetElapsedTime();
        }

        /// <summary>
        /// Unload graphics content used by this screen.
        /// </summary>
        public override void UnloadContent()
        {
            content.Unload();
            Screen = null;
        }

        public HowToPlayScreen()
            : base("")
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // While no gamer is signed in and the guide is closed, the sign-in guide is reopened
            // every update, so play waits on a sign-in.
            if (!IsExiting && Gamer.SignedInGamers.Count == 0 && !Guide.IsVisible)
            {
                // Show the sign in screen and wait for a result.
                Guide.ShowSignIn(2, false);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            spriteBatch = ScreenManager.SpriteBatch; // Gets spritebatch from ScreenManager so spritebatch only has to be created once
            spriteBatch.Begin();
            // Draws controls screen
            spriteBatch.Draw(Screen, Vector2.Zero /*Position*/, null/*Texture rectangle used*/, Color.White/*Color filter*/, 0/*Rotation*/, 
                Vector2.Zero/*Origin*/, 1/*Scale*/, SpriteEffects.None/*Orientation*/, 0/*Layer depth*/);
            spriteBatch.End();

            base.Draw(gameTime);

            // During a transition the back buffer is faded, so the screen fades in and out over
            // the half-second transition times.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }

        public override void HandleInput(InputState input)
        {
            // Check if the A button or cancel was pressed by the players

            PlayerIndex incomingPlayer;
            // Every joined player is checked, so any of them can start or cancel.
            for (int i = 0; i < Global.Players.Count; ++i)
            {
                if (input.IsPressA(Global.Players[i].PlayerIndex, out incomingPlayer) == true)
                {
                    LoadingScreen.Load(ScreenManager, true,null, new LevelOne());
                }

                if (input.IsMenuCancel(Global.Players[i].PlayerIndex, out incomingPlayer) == true)
                {
                    // Cancel clears players and every shared flag so the next game from the title
                    // screen starts without state left over from this one.
                    Global.Players.Clear();
                    Global.IsTwoPlayers = false;

                    PaperAirplane.Red_PaperAirplane_InUse = false;
                    Camera.StopEnemies = false;
                    Camera.BossFight = false;
                    Camera.EventActive = false;
                    Camera.LevelOver = false;
                    Camera.StopEnemyCounter = false;
                    Camera.EventReady = false;

                    LoadingScreen.Load(ScreenManager, false, null, new TitleScreen());
                }
            }
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
        }

        protected override void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
        }
    }
}
