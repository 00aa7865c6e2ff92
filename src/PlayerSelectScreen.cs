/*
 * Co-op join screen. A second controller pressing start triggers a sign-in prompt, joins a player,
 * or opens a co-op-unavailable box. When any joined player presses A, the screen records whether
 * two play and loads the how-to-play screen; cancel returns to the title. Draw layers backgrounds,
 * banners, a blinking prompt while fewer than two have joined, clouds, a turning sun and the
 * start/exit strip. Textures come from the screen's own ContentManager, created on first load and
 * emptied in UnloadContent, so LoadContent must run before Draw.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

#endregion

namespace PaperSky
{
    /// <summary>
    /// Screen where a second player can join before the game starts.
    /// </summary>
    class PlayerSelectScreen : MenuScreen
    {
        #region Textures
        /// <summary>
        /// Private content manager, so unloading it releases only this screen's assets.
        /// </summary>
        ContentManager content;
        SpriteBatch spriteBatch;

        Texture2D OnePlayerSelectedBackground;
        Texture2D TwoPlayerSelectedBackground;

        Texture2D OnePlayerSelected;
        Texture2D TwoPlayerSelected;

        Texture2D OnePlayerFont;
        Texture2D TwoPlayerFont;

        Texture2D TwoPlayerSelectedShadow;
        Texture2D Clouds_ScreenBorder;
        Texture2D SunTexure;
        Texture2D StartExit;

        Texture2D MessageBoxTexture;
        #endregion

        float SunRotation;
        float FlickerInterval;

        public override void LoadContent()
        {
            // Created only once, so a later reload reuses it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            OnePlayerSelectedBackground = content.Load<Texture2D>(@"PlayerSelectScreen\1_PlayerSelectedBackGround");
            TwoPlayerSelectedBackground = content.Load<Texture2D>(@"PlayerSelectScreen\2_PlayerSelectedBackGround");
            OnePlayerSelected = content.Load<Texture2D>(@"PlayerSelectScreen\1_PlayerSelected");
            TwoPlayerSelected = content.Load<Texture2D>(@"PlayerSelectScreen\2_PlayerSelected");
            OnePlayerFont = content.Load<Texture2D>(@"PlayerSelectScreen\Player 1");
            TwoPlayerFont = content.Load<Texture2D>(@"PlayerSelectScreen\Player 2");
            TwoPlayerSelectedShadow = content.Load<Texture2D>(@"PlayerSelectScreen\2_PlayerSelectedShadow");
            Clouds_ScreenBorder = content.Load<Texture2D>(@"PlayerSelectScreen\Clouds");
            SunTexure = content.Load<Texture2D>(@"PlayerSelectScreen\Sun");
            StartExit = content.Load<Texture2D>(@"PlayerSelectScreen\START_EXIT");

            MessageBoxTexture = content.Load<Texture2D>(@"PlayerSelectScreen\CoOp");

            // Resets the elapsed time so the time spent loading is not seen as one long frame by
            // the next update.
            ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent()
        {
            // Unload releases every asset loaded through this manager, including all the textures
            // below; the fields are then cleared.
            content.Unload();
            OnePlayerSelectedBackground = null;
            TwoPlayerSelectedBackground = null;
            OnePlayerSelected = null;
            TwoPlayerSelected = null;
            OnePlayerFont = null;
            TwoPlayerFont = null;
            TwoPlayerSelectedShadow = null;
            Clouds_ScreenBorder = null;
            SunTexure = null;
            StartExit = null;

            MessageBoxTexture = null;
        }

        #region Initialization

		/// <summary>
		/// Empty menu title; the screen's artwork is drawn in Draw.
		/// </summary>
		public PlayerSelectScreen() : base("")
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }


        #endregion

        #region Update and Draw

        /// <summary>
        /// Only forwards to MenuScreen; the screen-specific work is in Draw and HandleInput.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void Draw(GameTime gameTime)
        {
            spriteBatch = ScreenManager.SpriteBatch;
            // Default Begin draws in call order, so each later draw here paints over the ones
            // before it.
            spriteBatch.Begin();

            
            // 2 player no select
            spriteBatch.Draw(TwoPlayerSelectedBackground, Vector2.Zero, null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0);

            // 1 player selected background
            spriteBatch.Draw(OnePlayerSelectedBackground, Vector2.Zero, null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0);

            // 1 player selected banner
            spriteBatch.Draw(OnePlayerSelected, new Vector2(100, 0), null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0);

            // 1 player font
            spriteBatch.Draw(OnePlayerFont, new Vector2(100, 375), null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0);

            // With fewer than two players the second slot shows its shadow and a blinking prompt;
            // otherwise it shows the second player's banner and label.
            if(Global.Players.Count < 2)
            {
                //2 player shawdow
                spriteBatch.Draw(TwoPlayerSelectedShadow, new Vector2(540, 0), null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0);

                // 2 player press start font
                FlickerInterval += (float)gameTime.ElapsedGameTime.TotalSeconds;

                // Blink cycle of about 1.3 s: the text shows while the timer is at or under 1.0,
                // hides from 1.0 to 1.3, then the timer resets. The timer only advances in Draw.
                if (FlickerInterval > 1.0f)
                {
                    if (FlickerInterval > 1.3f)
                        FlickerInterval = 0.0f;
                }
                else
                {
                    // Drawn twice, black one pixel up and left of white, giving a drop shadow.
                    spriteBatch.DrawString(FontManager.ComicSansMS_20pt_Bold, "PRESS START",
                    new Vector2(824, 359), Color.Black);
                    spriteBatch.DrawString(FontManager.ComicSansMS_20pt_Bold, "PRESS START",
                        new Vector2(825, 360), Color.White);
                }                
            }
            else
            {
                // 2 player selected banner
                spriteBatch.Draw(TwoPlayerSelected, new Vector2(640, 0), null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0);

                // 2 player font
                spriteBatch.Draw(TwoPlayerFont, new Vector2(740, 375), null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
            }

            //Cllouds
            spriteBatch.Draw(Clouds_ScreenBorder, Vector2.Zero, null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0);

            // Sun
            if(SunRotation > 260)
                SunRotation -= MathHelper.TwoPi;
            else
                SunRotation += 0.01f;

            // The sun rotates about its own centre, advancing 0.01 per frame; past 260 radians the
            // angle drops one whole turn, so the sun does not jump.
            Vector2 sunOrigin = new Vector2(SunTexure.Width / 2, SunTexure.Height / 2);

            spriteBatch.Draw(SunTexure, new Vector2(1100, 150), null, Color.White, SunRotation, sunOrigin, 1.0f, SpriteEffects.None, 0);

            // START_EXIT
            spriteBatch.Draw(StartExit, new Vector2(640, 625), null, Color.White, 0.0f, new Vector2(StartExit.Width / 2, StartExit.Height / 2), 1.0f, SpriteEffects.None, 0);

            spriteBatch.End();
            base.Draw(gameTime);

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }

        #endregion

        #region Handle Input


        /// <summary>
        /// Cancel is checked first and returns at once, so a cancelling frame never joins or starts
        /// a game.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            PlayerIndex index;

            // A null player index accepts cancel from any controller.
            if (input.IsMenuCancel(null, out index))
            {
                SoundManager.MenuClickInstance.Play();
                LoadingScreen.Load(ScreenManager, false, null, new TitleScreen());
                return;
            }

            // Co-Op (press start)
            if (input.IsPressStart(null, out index) && Global.Players[0].PlayerIndex != index && Global.Players.Count < 2)
            {
                // Only reached for a controller other than player one while fewer than two have
                // joined; the gamer signed in on that controller, if any, decides what follows.
                SignedInGamer gamer = Gamer.SignedInGamers[index];

                // No gamer on that pad: open the sign-in guide with one pane and no online
                // requirement, unless the guide is already showing.
                if (gamer == null && !Guide.IsVisible)
                {
                    // The guide can become visible between the check and this call; that exception
                    // is ignored and the press does nothing.
                    try
                    {
                        Guide.ShowSignIn(1, false);
                    }
                    catch (GuideAlreadyVisibleException)
                    {
                    }
                }
                else if (gamer != null)
                {
                    // Trial mode blocks joining; such a press shows a CoOpNotAvailableMessageBox
                    // built with the CoOp texture instead.
                    if (Global.Players.Count < 2 && !Guide.IsTrialMode)
                    {
                        Player player = new Player(gamer.Gamertag, index);
                    
                        Global.Players.Add(player);
                    }
                    else
                    {
                        GameScreen confirmQuitMessageBox = new CoOpNotAvailableMessageBox(MessageBoxTexture, gamer.PlayerIndex);
                        ScreenManager.AddScreen(confirmQuitMessageBox, null);
                    }
                }
            }

            // Any joined player pressing A starts the game; with two players Count is 2, so
            // IsTwoPlayers becomes true. The return stops a second load if both press A in one
            // frame.
            for (int i = 0; i < Global.Players.Count; i++ )
            {
                if(input.IsPressA(Global.Players[i].PlayerIndex, out index))
                {
                    if (Global.Players.Count < 2)
                    {
                        Global.IsTwoPlayers = false;
                    }
                    else
                    {
                        Global.IsTwoPlayers = true;
                    }
                    SoundManager.PlayerLevelUpInstance.Play();
                    LoadingScreen.Load(ScreenManager, false, null, new HowToPlayScreen());
                    return;
                }
            }
        }

        /// <summary>
        /// Left empty, since cancel and selection are handled directly in HandleInput.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
        }

        protected override void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
        }


        #endregion
    }
}
