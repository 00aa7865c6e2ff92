/*
 * Runs a vertical, wrap-around menu. HandleInput moves selectedEntry and dispatches select or
 * cancel. Update tells each entry whether it is the highlighted one, and Draw stacks the entries
 * from MenuPosition and then centres the title. selectedEntry is the state shared by all three
 * passes. Subclasses fill MenuEntries and set MenuPosition, and cancel exits the screen unless
 * OnCancel is overridden.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PaperSky
{
    /// <summary>
    /// A screen with a list of MenuEntry items laid out down from MenuPosition. Up and down move
    /// the selection, wrapping; select raises the entry's Selected event; cancel calls OnCancel.
    /// </summary>
    abstract class MenuScreen : GameScreen
    {
        List<MenuEntry> menuEntries = new List<MenuEntry>();
        string menuTitle;

        protected int selectedEntry = 0;
        protected Vector2 MenuPosition;

        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }

        public MenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void HandleInput(InputState input)
        {
            // The && short-circuits, so the decrement happens only when up is pressed. With three
            // entries, up from entry 0 gives -1, which wraps to 2.
            if (input.IsMenuUp(ControllingPlayer) && --selectedEntry < 0)
                selectedEntry = menuEntries.Count - 1;

            // With three entries, down from entry 2 gives 3, which wraps to 0. Both checks run in
            // one call, so pressing up and down together ends on the entry the selection started
            // from.
            if (input.IsMenuDown(ControllingPlayer) && ++selectedEntry >= menuEntries.Count)
                selectedEntry = 0;

            PlayerIndex playerIndex;

            // Select takes priority over cancel in the same frame. The out playerIndex is passed
            // on so handlers know which player acted.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
                OnSelectEntry(selectedEntry, playerIndex);
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
                OnCancel(playerIndex);
        }

        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            menuEntries[entryIndex].OnSelectEntry(playerIndex);
        }

        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }

        /// <summary>
        /// Event-handler form of OnCancel, for hooking to an entry's Selected event.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            OnCancel(e.PlayerIndex);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Only the selected entry is flagged, and only while IsActive holds, so no entry shows
            // as highlighted while the screen is inactive.
            for (int i = 0; i < menuEntries.Count; i++)
                menuEntries[i].Update(this, IsActive && (i == selectedEntry), gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            // The entries slide in from the left and out to the right during transitions.
            Vector2 position = MenuPosition;
            // Squaring TransitionPosition eases the slide. At 0.5 the offset is 0.25, so entering
            // shifts the menu 64 px left and leaving shifts it 128 px right.
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);
            position.X += ScreenState == ScreenState.TransitionOn ? -transitionOffset * 256 : transitionOffset * 512;

            spriteBatch.Begin();

            for (int i = 0; i < menuEntries.Count; i++)
            {
                menuEntries[i].Draw(this, position, IsActive && (i == selectedEntry), gameTime);
                // Each entry reports its own height, so entries of different sizes stack without
                // overlapping.
                position.Y += menuEntries[i].GetHeight(this);
            }

            Vector2 titlePosition = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2, 80);
            // Using half the measured string as the origin centres the title on half the viewport
            // width at y 80. TransitionAlpha fades it in step with the screen.
            spriteBatch.DrawString(font, menuTitle, titlePosition, new Color(255, 255, 255, (int)TransitionAlpha), 0,
                font.MeasureString(menuTitle) / 2, 1, SpriteEffects.None, 0);

            spriteBatch.End();
        }
    }
}
