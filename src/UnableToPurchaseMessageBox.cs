/*
 * A popup that shows a supplied message image over the dimmed game and closes when the menu select
 * input is given. The image appears only after a counter reaches 1, so the box pops in a short
 * moment after the screen opens. The transitions are quick: 0.2 seconds on and 0.1 seconds off.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PaperSky
{
    class UnableToPurchaseMessageBox : GameScreen
    {
        #region Fields

        Texture2D MessageBoxTexture;

        PlayerIndex controllingPlayer;

        /// <summary>
        /// Scales the size of the message box
        /// </summary>
        float Scale;
        #endregion
        #region Constructor

        public UnableToPurchaseMessageBox(Texture2D messageTexture, PlayerIndex playerIndex)
        {
            MessageBoxTexture = messageTexture;
            controllingPlayer = playerIndex;
            IsPopup = true;
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.1);
        }
        #endregion

        #region Update
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        #endregion

        #region Handle Input
        /// <summary>
        /// Responds to user input, accepting the message box.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            // A menu select closes the box through ExitScreen. The player index it reports is not
            // used.
            if (input.IsMenuSelect(null, out playerIndex))
            {
                ExitScreen();
            }
        }

        #endregion

        #region Draw
        public override void Draw(GameTime gameTime)
        {
            // The game behind is darkened by two-thirds of TransitionAlpha. For example, 255 gives
            // 170.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);
            ScreenManager.SpriteBatch.Begin();
            // Scale works only as a counter. It rises by 0.1 on each draw from 0, and once it
            // reaches 1 the texture is drawn at a fixed scale of 1, so the box appears after about
            // ten draws instead of growing.
            if (Scale < 1)
                Scale += 0.1f;
            if (Scale >= 1)
                ScreenManager.SpriteBatch.Draw(MessageBoxTexture, new Vector2(640, 360), null, Color.White, 0, new Vector2(MessageBoxTexture.Width / 2, MessageBoxTexture.Height / 2), 1, SpriteEffects.None, 0);
            ScreenManager.SpriteBatch.End();
        }
        #endregion
    }
}
