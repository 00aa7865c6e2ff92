/*
 * Shows the title menu with Start, Options, Credits and Exit, plus a fifth Purchase entry in trial
 * mode. The entries have no text: their labels are regions of one Words texture drawn at fixed
 * rows. LoadContent resets global player and camera state and adds a beam effect to the shared
 * ParticleEngine. Update moves a small airplane marker and the beam emitter beside the selected
 * row. Start and Purchase need a signed-in gamer and open the sign-in guide if there is none. The
 * other entries play a sound and load the next screen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PaperSky {
    class TitleScreen : MenuScreen {

        #region Fields
        /// <summary>
        /// Created on first LoadContent with the "Content" root. UnloadContent releases everything
        /// loaded through it.
        /// </summary>
        ContentManager content;
        SpriteBatch spriteBatch;

        Texture2D TitleScreenTexture;
        Texture2D PlayerHuds;
        Texture2D Words;
        Texture2D UnableToPurchaseTexture;

        /// <summary>
        /// Source regions in the Words texture, one per label. MiniAirPlaneRect is a region of
        /// PlayerHuds.
        /// </summary>
        private Rectangle StartGameRect;
        private Rectangle OptionsRect;
        private Rectangle CreditsRect;
        private Rectangle ExitRect;
        private Rectangle PurchaseRect;
        private Rectangle MiniAirPlaneRect;

        /// <summary>
        /// Screen position of the marker. Update sets it to the selected row, and it is drawn
        /// centered there.
        /// </summary>
        Vector2 MiniAirplanePosition;

        /// <summary>
        /// Particle trail beside the marker. It is added to ParticleEngine.Collection in
        /// LoadContent and switched off and dropped in UnloadContent.
        /// </summary>
        MenuHyperBeam Beam;
        #endregion

        #region Initialization
        public TitleScreen()
            : base("") {
            // Create our menu entries.
            MenuEntry StartGameMenuEntry = new MenuEntry("");
            // The entry order sets the indexes 0 to 3 that Update and Draw tie to the rows at Y
            // 380, 430, 480 and 530, so reordering these lines moves the marker to the wrong
            // label.
            MenuEntry OptionsMenuEntry = new MenuEntry("");
            MenuEntry CreditsMenuEntry = new MenuEntry("");
            MenuEntry ExitGameMenuEntry = new MenuEntry("");

            // Hook up menu event handlers.
            StartGameMenuEntry.Selected += StartGameMenuEntrySelected;
            OptionsMenuEntry.Selected += OptionsMenuEntrySelected;
            CreditsMenuEntry.Selected += CreditsMenuEntrySelected;
            ExitGameMenuEntry.Selected += ExitGameMenuEntrySelected;

            // Add entries to the menu.
            MenuEntries.Add(StartGameMenuEntry);
            MenuEntries.Add(OptionsMenuEntry);
            MenuEntries.Add(CreditsMenuEntry);
            MenuEntries.Add(ExitGameMenuEntry);

            // Purchase becomes index 4, drawn at Y 625, and exists only while the game runs as a
            // trial.
            if (Guide.IsTrialMode) {
                MenuEntry PurchaseMenuEntry = new MenuEntry("");
                PurchaseMenuEntry.Selected += PurchaseMenuEntrySelected;
                MenuEntries.Add(PurchaseMenuEntry);

                PurchaseRect = new Rectangle(0, 246, 416, 64);
            }


            StartGameRect = new Rectangle(0, 195, 253, 52);
            OptionsRect = new Rectangle(243, 121, 183, 66);
            CreditsRect = new Rectangle(252, 186, 169, 61);
            ExitRect = new Rectangle(0, 0, 109, 58);

            MiniAirplanePosition = Vector2.Zero;
            MiniAirPlaneRect = new Rectangle(0, 172, 38, 20);

            Beam = new MenuHyperBeam(MiniAirplanePosition);

            // Fades in over 1.5 seconds and out over 0.5 seconds.
            MenuPosition = new Vector2(550, 450);
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }
        /// <summary>
        /// Load graphics content for the game
        /// </summary>
        public override void LoadContent() {
            // A content manager made earlier is reused if LoadContent runs again.
            if (content == null) {
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }

            // The particle engine loads through this screen's content manager, and UnloadContent
            // unloads it with the screen.
            ParticleEngine.LoadContent(content);

            TitleScreenTexture = content.Load<Texture2D>(@"Screens\StartScreen");
            Words = content.Load<Texture2D>(@"Misc\Words");
            PlayerHuds = content.Load<Texture2D>(@"Misc\PlayerHUD");
            UnableToPurchaseTexture = content.Load<Texture2D>(@"Misc\Privileges");

            // Clears the players and camera flags so a game started from here does not carry over
            // state from a previous run.
            Global.Players.Clear();

            Global.IsTwoPlayers = false;
            PaperAirplane.Red_PaperAirplane_InUse = false;

            Camera.StopEnemies = false;
            Camera.BossFight = false;
            Camera.EventActive = false;
            Camera.LevelOver = false;
            Camera.StopEnemyCounter = false;
            Camera.EventReady = false;

            ParticleEngine.Collection.Add(Beam);
            Beam.Emit = true;

            // Resets the game's elapsed-time counter so the time spent loading is not taken as one
            // long frame.
            ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent() {
            // Unloads the content first, then drops the references to the released textures.
            content.Unload();

            Beam.IsActive = false;
            Beam.IsConstant = false;
            Beam = null;
            ParticleEngine.UnloadContent();

            TitleScreenTexture = null;
            Words = null;
            PlayerHuds = null;
            UnableToPurchaseTexture = null;
        }

        #endregion

        #region Updating

        /// <summary>
        /// Updates the menu.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen) {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            ParticleEngine.Update(gameTime);
            // Only the selected entry counts, and only while this screen is active. The beam
            // emitter always sits 30 units right of the marker on the same row.
            for (int i = 0; i < MenuEntries.Count; i++) {
                bool isSelected = IsActive && (i == selectedEntry);
                if (isSelected) {
                    if (i == 0) {
                        MiniAirplanePosition = new Vector2(470, 380);
                        Beam.EmitterLocation = new Vector2(500, 380);
                    }
                    if (i == 1) {
                        MiniAirplanePosition = new Vector2(510, 430);
                        Beam.EmitterLocation = new Vector2(540, 430);
                    }
                    if (i == 2) {
                        MiniAirplanePosition = new Vector2(505, 480);
                        Beam.EmitterLocation = new Vector2(535, 480);
                    }
                    if (i == 3) {
                        MiniAirplanePosition = new Vector2(540, 530);
                        Beam.EmitterLocation = new Vector2(570, 530);
                    }
                    if (i == 4) {
                        if (Guide.IsTrialMode) {
                            MiniAirplanePosition = new Vector2(385, 625);
                            Beam.EmitterLocation = new Vector2(415, 625);
                        }
                    }
                }
            }
            // If the trial ends while this menu is open, the Purchase entry is removed. The
            // selection goes back to 0 so it cannot point past the last entry.
            if (!Guide.IsTrialMode && MenuEntries.Count == 5) {
                selectedEntry = 0;
                MenuEntries.RemoveAt(4);
            }
        }


        #endregion

        #region Drawing
        public override void Draw(GameTime gameTime) {
            spriteBatch = this.ScreenManager.SpriteBatch;
            spriteBatch.Begin();

            spriteBatch.Draw(TitleScreenTexture, Vector2.Zero, Color.White);

            // Particles are drawn after the background and before the labels, so the beam shows
            // behind the words.
            ParticleEngine.Draw(spriteBatch);

            spriteBatch.Draw(Words, new Vector2(640, 380), StartGameRect, Color.White, 0, new Vector2(StartGameRect.Width / 2, StartGameRect.Height / 2), 1, SpriteEffects.None, 0);
            spriteBatch.Draw(Words, new Vector2(640, 430), OptionsRect, Color.White, 0, new Vector2(OptionsRect.Width / 2, OptionsRect.Height / 2), 1, SpriteEffects.None, 0);
            spriteBatch.Draw(Words, new Vector2(640, 480), CreditsRect, Color.White, 0, new Vector2(CreditsRect.Width / 2, CreditsRect.Height / 2), 1, SpriteEffects.None, 0);
            spriteBatch.Draw(Words, new Vector2(640, 530), ExitRect, Color.White, 0, new Vector2(ExitRect.Width / 2, ExitRect.Height / 2), 1, SpriteEffects.None, 0);
            if (Guide.IsTrialMode) {
                spriteBatch.Draw(Words, new Vector2(640, 625), PurchaseRect, Color.White, 0, new Vector2(PurchaseRect.Width / 2, PurchaseRect.Height / 2), 1, SpriteEffects.None, 0);
            }
            spriteBatch.Draw(PlayerHuds, MiniAirplanePosition, MiniAirPlaneRect, Color.White, 0, new Vector2(MiniAirPlaneRect.Width / 2, MiniAirPlaneRect.Height / 2), 1, SpriteEffects.None, 0);

            
            spriteBatch.End();
            base.Draw(gameTime);

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0) {
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
            }
        }
        #endregion

        #region Handle Input

        /// <summary>
        /// With no gamer signed in on the pressing controller, this opens sign-in for one player if
        /// the guide is hidden. The exception is swallowed in case the guide opened in the
        /// meantime. With a gamer signed in, it plays a sound, adds a Player with the gamertag and
        /// index, and loads the player select screen. With no gamer and the guide already open, it
        /// does nothing.
        /// </summary>
        void StartGameMenuEntrySelected(object sender, PlayerIndexEventArgs e) {
            SignedInGamer signedInWP7Gamer = Gamer.SignedInGamers[e.PlayerIndex];

            if (signedInWP7Gamer == null && !Guide.IsVisible) {
                // ShowSignIn makes the sign in screen visible. It takes two parameters:
                // 1: The number of local players to sign in
                // 2: Wether or not to show "Add Local Player" options on the screen.
                try {
                    Guide.ShowSignIn(1, false);
                } catch (GuideAlreadyVisibleException) {

                }
            }
            else if (signedInWP7Gamer != null) {
                SoundManager.PlayerLevelUpInstance.Play();
                Global.Players.Add(new Player(signedInWP7Gamer.Gamertag, signedInWP7Gamer.PlayerIndex));

                LoadingScreen.Load(ScreenManager, false, null, new PlayerSelectScreen());
            }


        }
        void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e) {
            SoundManager.PlayerLevelUpInstance.Play();
            LoadingScreen.Load(ScreenManager, false, null, new OptionsScreen());
        }
        void CreditsMenuEntrySelected(object sender, PlayerIndexEventArgs e) {
            SoundManager.PlayerLevelUpInstance.Play();
            LoadingScreen.Load(ScreenManager, false, null, new CreditScreen());
        }
        void ExitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e) {
            SoundManager.PlayerLevelUpInstance.Play();
            // Font content is unloaded before the game exits.
            FontManager.UnloadContent();
          
            ScreenManager.Game.Exit();
        }
        /// <summary>
        /// Works only in trial mode. Without a signed-in gamer, it opens sign-in. If that gamer may
        /// buy and the guide is hidden, it opens the marketplace. Otherwise it shows a message box
        /// using the Privileges texture.
        /// </summary>
        void PurchaseMenuEntrySelected(object sender, PlayerIndexEventArgs e) {
            if (Guide.IsTrialMode == true) {
                SignedInGamer signedIn = Gamer.SignedInGamers[e.PlayerIndex];

                if (signedIn == null && !Guide.IsVisible) {
                    // ShowSignIn makes the sign in screen visible. It takes two parameters:
                    // 1: The number of local players to sign in
                    // 2: Wether or not to show "Add Local Player" options on the screen.
                    try {
                        Guide.ShowSignIn(1, false);
                    }
                    catch (GuideAlreadyVisibleException) {
                    }
                }
                else if (Global.CanBuyGame(signedIn.PlayerIndex) && !Guide.IsVisible) {
                    try {
                        Guide.ShowMarketplace(signedIn.PlayerIndex);
                    }
                    catch (GuideAlreadyVisibleException) {
                    }
                }
                else {
                    UnableToPurchaseMessageBox temp = new UnableToPurchaseMessageBox(UnableToPurchaseTexture, signedIn.PlayerIndex);
                    ScreenManager.AddScreen(temp, null);
                }
            }
        }



        #endregion


        /// <summary>
        /// Empty override, so cancelling on the title screen takes no action here.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex) {
        }
    }
}
