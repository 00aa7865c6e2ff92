/*
 * Shows a popup that dims the screens behind it, reveals a message texture after a short delay,
 * and closes as soon as a menu-select input arrives.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace PaperSky
{
	internal class CoOpNotAvailableMessageBox : GameScreen
	{
		private Texture2D MessageBoxTexture;
		private PlayerIndex controllingPlayer;
		private float Scale = 0;
		public CoOpNotAvailableMessageBox(Texture2D messageTexture, PlayerIndex playerIndex)
		{
			MessageBoxTexture = messageTexture;
			controllingPlayer = playerIndex;
			IsPopup = true;
			TransitionOnTime = TimeSpan.FromSeconds(0.2);
			TransitionOffTime = TimeSpan.FromSeconds(0.1);
		}
		public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
		}
		public override void HandleInput(InputState input)
		{
			PlayerIndex player;
			if (input.IsMenuSelect(null, out player))
			{
				this.ExitScreen();
			}
		}
		public override void Draw(GameTime gameTime)
		{
			// Darkens the back buffer to two-thirds of the current transition alpha, so the fade
			// follows the 0.2 second transition on and the 0.1 second transition off.
			this.ScreenManager.FadeBackBufferToBlack(this.TransitionAlpha * 2 / 3);
			this.ScreenManager.SpriteBatch.Begin();
			// Scale grows by 0.1 per Draw call and only gates visibility: the texture stays hidden
			// for about ten draws, then is drawn at a fixed scale of 1 with its centre on the
			// point (640, 360).
			if (Scale < 1.0F)
			{
				Scale += 0.1F;
			}
			if (Scale >= 1.0F)
			{
				this.ScreenManager.SpriteBatch.Draw(MessageBoxTexture,
					new Vector2(640, 360), null,
					Color.White, 0, new Vector2(MessageBoxTexture.Width / 2, MessageBoxTexture.Height / 2),
					1,
					SpriteEffects.None, 0);
			}
			this.ScreenManager.SpriteBatch.End();
		}
	}
}
