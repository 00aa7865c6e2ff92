/*
 * A popup menu drawn over the game with two entries. Resume closes the menu through the cancel
 * path, and Quit clears all player data and reloads the title screen. All labels are cut from one
 * shared Words texture by fixed source rectangles. Each update, a small airplane and a beam
 * emitter move beside whichever entry is selected. Loading this screen stops the beam sound on
 * each active player's airplane, so Global.Players must already hold those players.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace PaperSky
{
    /// <summary>
    /// The pause menu comes up over the top of the game,
    /// giving the player options to resume or quit.
    /// </summary>
    class PauseMenuScreen : MenuScreen
    {
        #region Fields

        PlayerIndex controllingPlayer;
        ContentManager content;
        SpriteBatch spriteBatch;
        Texture2D Words;

        Rectangle PausedRect;
        Rectangle ResumeRect;
        Rectangle QuitRect;
        Rectangle MiniAirPlaneRect;

        Vector2 MiniAirplanePosition;

        MenuHyperBeam Beam;

        #endregion

        #region Initialization

        public PauseMenuScreen(PlayerIndex playerIndex)
            : base("")
        {
            controllingPlayer = playerIndex;

            // Create our menu entries.
            MenuEntry resumeGameMenuEntry = new MenuEntry("");
            MenuEntry quitGameMenuEntry = new MenuEntry("");

            // Hook up menu event handlers.
            resumeGameMenuEntry.Selected += OnCancel;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            // Add entries to the menu.
            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);

            // These rectangles cut each label out of the Words texture. Draw centers each one on
            // half its own width and height.
            PausedRect = new Rectangle(0, 57, 221, 75);
            ResumeRect = new Rectangle(221, 63, 172, 59);
            QuitRect = new Rectangle(0, 132, 244, 64);

            this.IsPopup = true;

            MiniAirplanePosition = Vector2.Zero;
            // This 38 by 20 rectangle is cut from PlayerHUD.HudTexture, not from Words.
            MiniAirPlaneRect = new Rectangle(0, 172, 38, 20);

            // The beam starts at (0,0). LoadContent and Update then move its emitter beside the
            // selected entry.
            Beam = new MenuHyperBeam(MiniAirplanePosition);

            MenuPosition = new Vector2(550, 450);
        }

        public override void LoadContent()
        {
            // Load content
            if (content == null)
            {
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }
            Words = content.Load<Texture2D>(@"Misc\Words");

            Beam.Emit = true;
            // The beam starts at the Resume row, matching entry 0's position in Update.
            Beam.EmitterLocation = new Vector2(545, 380);

            // Players[1] is read only in a two-player game. Either way, the list must hold at
            // least one player.
            if (Global.IsTwoPlayers)
            {
                Global.Players[0].PaperAirPlane.Sound_Beam.Stop();
                Global.Players[1].PaperAirPlane.Sound_Beam.Stop();
            }
            else
            {
                Global.Players[0].PaperAirPlane.Sound_Beam.Stop();
            }
        }

        public override void UnloadContent()
        {
            content.Unload();

            // The beam's flags are cleared before the reference is dropped. Draw checks Beam for
            // null after that.
            Beam.IsActive = false;
            Beam.IsConstant = false;
            Beam = null;

            Words = null;
        }

        #endregion

        #region Update and Draw

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (Beam != null)
            {
                Beam.Update(gameTime);
            }

            for (int i = 0; i < MenuEntries.Count; i++)
            {
                // An entry counts as selected only while this screen is active, so the airplane
                // stays put while another screen has focus.
                bool isSelected = IsActive && (i == selectedEntry);

                if (isSelected)
                {
                    // The positions follow the label rows drawn at y 380 and 430. Resume is 172
                    // pixels wide, so its left edge is at 640 - 86 = 554 and the airplane sits at
                    // 515. Quit is 244 wide, so its edge is at 518 and the airplane sits at 490.
                    // In both cases the emitter is 30 pixels right of the airplane.
                    if (i == 0)
                    {
                        MiniAirplanePosition = new Vector2(515, 380);
                        Beam.EmitterLocation = new Vector2(545, 380);
                    }

                    if (i == 1)
                    {
                        MiniAirplanePosition = new Vector2(490, 430);
                        Beam.EmitterLocation = new Vector2(520, 430);
                    }
                }

            }
        }

        void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // A sound plays to confirm the quit before the data is cleared.
            SoundManager.PlayerLevelUpInstance.Play();

            if (Global.IsTwoPlayers)
            {
                // Clear our player data
                Global.Players[0] = null;
                Global.Players[1] = null;
            }
            else
            {
                Global.Players[0] = null;
            }
            // The slots are set to null and then the list is emptied, so the next game starts with
            // no players.
            Global.Players.Clear();

            // The static Red_PaperAirplane_InUse flag is reset so a new game does not start with
            // it still set.
            PaperAirplane.Red_PaperAirplane_InUse = false;

            // Clear player tag for gamer list, kind of a hack, but works
            for (int i = 0; i < Gamer.SignedInGamers.Count; i++)
            {
                Gamer.SignedInGamers[i].Tag = null;
            }
            // The loading screen is given true here, whereas the credit screen passes false.
            LoadingScreen.Load(ScreenManager, true, null, new TitleScreen());
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            base.OnCancel(playerIndex);
        }

        /// <summary>
        /// Draws the pause menu screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            spriteBatch = ScreenManager.SpriteBatch;
            // The backdrop is darkened by two-thirds of TransitionAlpha. For example, 255 gives
            // 170.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);
            spriteBatch.Begin();
            // The labels, beam and airplane are drawn only while the screen is Active or
            // TransitionOn. During TransitionOff, only the dimming is left.
            if (ScreenState == ScreenState.Active || ScreenState == ScreenState.TransitionOn)
            {
                if (Beam != null)
                {
                    Beam.Draw(spriteBatch);
                }
                spriteBatch.Draw(Words, new Vector2(640, 200), PausedRect, Color.White, 0, new Vector2(PausedRect.Width / 2, PausedRect.Height / 2), 1, SpriteEffects.None, 0);
                spriteBatch.Draw(Words, new Vector2(640, 380), ResumeRect, Color.White, 0, new Vector2(ResumeRect.Width / 2, ResumeRect.Height / 2), 1, SpriteEffects.None, 0);
                spriteBatch.Draw(Words, new Vector2(640, 430), QuitRect, Color.White, 0, new Vector2(QuitRect.Width / 2, QuitRect.Height / 2), 1, SpriteEffects.None, 0);
                // The airplane icon uses the static HUD texture and is skipped when that texture
                // is not loaded.
                if (PlayerHUD.HudTexture != null)
                {
                    spriteBatch.Draw(PlayerHUD.HudTexture, MiniAirplanePosition, MiniAirPlaneRect, Color.White, 0, new Vector2(MiniAirPlaneRect.Width / 2, MiniAirPlaneRect.Height / 2), 1, SpriteEffects.None, 0);
                }
            }

            spriteBatch.End();

            base.Draw(gameTime);
        }
        #endregion Update and Draw
    }
}
