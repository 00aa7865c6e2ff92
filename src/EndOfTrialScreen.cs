/*
 * Shows an end-of-trial menu with two entries, one leaving for the title screen and one offering
 * to buy the game, drawn as sprite labels instead of menu text. LoadContent creates its own
 * ContentManager and loads particle assets through it. Update moves a small airplane marker and a
 * beam emitter beside the selected entry, and Draw renders background, beam, labels and marker,
 * then fades during transitions. Update also switches to the title screen as soon as the game
 * leaves trial mode, so a finished purchase moves on without further input.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace PaperSky
{
    class EndOfTrialScreen : MenuScreen
    {
        ContentManager content;
        SpriteBatch spriteBatch;
        private Texture2D BackgroundTexture;
        private Texture2D PlayerHuds;
        private Texture2D Words;
        private Rectangle ExitTrialRect;
        private Rectangle PurchaseRect;
        private Rectangle MiniAirPlaneRect;
        Vector2 MiniAirplanePosition;
        /// <summary>
        /// The beam effect beside the airplane marker; it is nulled on unload, and Draw checks for
        /// that before drawing it.
        /// </summary>
        MenuHyperBeam Beam;

        public EndOfTrialScreen()
            : base("")
        {
            this.ControllingPlayer = null;

            // Entries carry empty text because their labels come from the Words texture in Draw.
            // Their order, Exit then Purchase, is the index Update uses to place the marker.
            MenuEntry ExitTrialEntry = new MenuEntry("");
            MenuEntry PurchaseEntry = new MenuEntry("");

            ExitTrialEntry.Selected += ExitTrialMenuEntrySelected;
            PurchaseEntry.Selected += PurchaseMenuEntrySelected;

            MenuEntries.Add(ExitTrialEntry);
            MenuEntries.Add(PurchaseEntry);

            // Source rectangles in the atlases: two label regions in Words and the small airplane
            // in PlayerHuds.
            this.ExitTrialRect = new Rectangle(173, 0, 209, 58);
            this.PurchaseRect = new Rectangle(0, 246, 416, 64);
            this.MiniAirplanePosition = Vector2.Zero;
            this.MiniAirPlaneRect = new Rectangle(0, 172, 38, 20);

            // Vector2 is a struct, so the beam gets a copy of the zero position. Moving
            // MiniAirplanePosition later does not move the beam, which is why Update sets
            // EmitterLocation separately.
            this.Beam = new MenuHyperBeam(this.MiniAirplanePosition);

            this.MenuPosition = new Vector2(550, 450);
            this.TransitionOnTime = TimeSpan.FromSeconds(1.5);
            this.TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            // Created on the first load only, sharing the game's services, with "Content" as the
            // content root.
            if (this.content == null)
            {
                this.content = new ContentManager(this.ScreenManager.Game.Services, "Content");
            }
            
            // Particle assets load through this screen's ContentManager, and UnloadContent unloads
            // that manager before clearing the particle engine.
            ParticleEngine.LoadContent(this.content);

            this.BackgroundTexture = content.Load<Texture2D>("Screens\\EndOfTrial");
            this.PlayerHuds = content.Load<Texture2D>("Misc\\PlayerHUD");
            this.Words = content.Load<Texture2D>("Misc\\Words");
            this.Beam.Emit = true;
            // Initial emitter spot; Update replaces it on the first frame an entry is selected.
            this.Beam.EmitterLocation = new Vector2(545, 380);
        }

        public override void UnloadContent()
        {
            this.content.Unload();
            ParticleEngine.UnloadContent();
            this.Beam.IsActive = false;
            this.Beam.IsConstant = false;
            this.Beam = null;

            this.Words = null;
            this.BackgroundTexture = null;
            this.PlayerHuds = null;
        }
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            if (this.Beam != null)
            {
                this.Beam.Update(gameTime);
            }

            for (int i = 0; i < MenuEntries.Count; i++)
            {
                // Positions change only while this screen is active, so a covering screen freezes
                // the marker where it was.
                bool isSelected = IsActive && (i == selectedEntry);

                if (isSelected)
                {
                    // The marker sits left of its label, with the emitter 30 px to its right. The
                    // Exit label is 209 px wide and centred at x 890, so its left edge is near
                    // 785, and the marker at 750 sits just before it.
                    if (i == 0)
                    {
                        MiniAirplanePosition = new Vector2(750, 500);
                        this.Beam.EmitterLocation = new Vector2(780, 500);
                    }
                    if (i == 1)
                    {
                        // The Purchase label is 416 px wide and centred at 890, so its left edge
                        // is at 682, and the marker at 635 clears it.
                        MiniAirplanePosition = new Vector2(635, 550);
                        this.Beam.EmitterLocation = new Vector2(665, 550);
                    }
                   
                }
            }

            // Checked every update, so the screen leaves for the title screen as soon as trial
            // mode ends.
            if (Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode == false)
            {
                LoadingScreen.Load(ScreenManager, true, null, new TitleScreen());
            }
        }

        public override void Draw(GameTime gameTime)
        {
            this.spriteBatch = this.ScreenManager.SpriteBatch;
            this.spriteBatch.Begin();
            this.spriteBatch.Draw(this.BackgroundTexture, Vector2.Zero, null, Color.White, 0, Vector2.Zero, 1f,
                SpriteEffects.None, 0f);
            if (Beam != null)
            {
                this.Beam.Draw(this.spriteBatch);
            }
            // Each label is drawn centred on its point by using half its source rectangle as the
            // origin.
            this.spriteBatch.Draw(this.Words, new Vector2(890, 500), this.ExitTrialRect, Color.White, 0, new Vector2(this.ExitTrialRect.Width / 2, this.ExitTrialRect.Height/2), 1f,
               SpriteEffects.None, 0f);
            this.spriteBatch.Draw(this.Words, new Vector2(890, 550), this.PurchaseRect, Color.White, 0, new Vector2(this.PurchaseRect.Width/2, this.PurchaseRect.Height/2), 1f,
               SpriteEffects.None, 0f);

            if (this.PlayerHuds != null)
            {
                this.spriteBatch.Draw(this.PlayerHuds, this.MiniAirplanePosition, this.MiniAirPlaneRect, Color.White, 0, new Vector2(this.MiniAirPlaneRect.Width / 2, this.MiniAirPlaneRect.Height / 2), 1.0f,
                SpriteEffects.None, 0);
            }
            this.spriteBatch.End();


            base.Draw(gameTime);

            // While transitioning on or off, the back buffer is darkened by 255 - TransitionAlpha
            // after everything else is drawn.
            if(TransitionPosition > 0)
            {
                this.ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
            }
        }

      
        private void ExitTrialMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            SoundManager.PlayerLevelUpInstance.Play();
            LoadingScreen.Load(ScreenManager, true, null, new TitleScreen());

        }

        private void PurchaseMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Outside trial mode nothing happens here, because Update is already switching to the
            // title screen.
            if (Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode == true)
            {
                // The profile is looked up for the player who pressed the entry. Without a
                // signed-in profile, the sign-in guide is offered instead of the marketplace.
                SignedInGamer gamer = Gamer.SignedInGamers[e.PlayerIndex];

                if (gamer == null)
                {
                    if (!Microsoft.Xna.Framework.GamerServices.Guide.IsVisible)
                    {
                        // IsVisible can change between the check and the call, so the
                        // already-visible exception is caught, and the press then has no effect.
                        try
                        {
                            Microsoft.Xna.Framework.GamerServices.Guide.ShowSignIn(2, false);
                        }
                        catch (GuideAlreadyVisibleException) {}
                    }
                }
                else
                {
                    // The marketplace opens only when Global.CanBuyGame allows it for this player;
                    // otherwise the press does nothing.
                    if (Global.CanBuyGame(gamer.PlayerIndex))
                    {
                        if (!Microsoft.Xna.Framework.GamerServices.Guide.IsVisible)
                        {
                            try
                            {
                                Microsoft.Xna.Framework.GamerServices.Guide.ShowMarketplace(gamer.PlayerIndex);
                            }
                            catch (GuideAlreadyVisibleException) { }
                        }
                    }
                }
            }
        }
       
        /// <summary>
        /// The empty override skips the base cancel handling, so cancel input does nothing and the
        /// player must choose an entry.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
          
        }



    }
}
