/*
 * Shows music and sound-effect volume sliders as a two-entry menu whose entries carry blank text;
 * the labels, bars and slider knobs are drawn from a texture instead. Update parks a mini airplane
 * and the particle beam beside the bar of the selected entry. HandleInput moves the matching knob
 * in the shared Global state and turns its X position into a volume from 0 to 1. Draw renders
 * everything from those values. Cancelling loads the title screen through the loading screen, and
 * selecting an entry runs no code here.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PaperSky
{
    class OptionsScreen : MenuScreen
    {
        /// <summary>
        /// Created on the first LoadContent and unloaded in UnloadContent, where it is also
        /// dropped.
        /// </summary>
        ContentManager content;
        SpriteBatch spriteBatch;

        Texture2D Background;
        Texture2D OptionTextures;
        Texture2D PlayerHuds;

        /// <summary>
        /// Source rectangles on the OptionsWords sheet for the two labels, the bar and the slider
        /// knob. MiniAirPlaneRect is taken from the PlayerHUD sheet instead.
        /// </summary>
        Rectangle MusicVolumeRect;
        Rectangle SoundEffectRect;
        Rectangle SoundBarRect;
        Rectangle SliderRect;
        Rectangle MiniAirPlaneRect;

        /// <summary>
        /// Where the mini airplane is drawn. It stays at zero until Update sees a selected entry.
        /// </summary>
        Vector2 MiniAirplanePosition;

        /// <summary>
        /// The particle beam is drawn over the background. Update and Draw skip it once
        /// UnloadContent has set it to null.
        /// </summary>
        MenuHyperBeam Beam;

        /// <summary>
        /// The blank title and blank entry texts leave the visible words to the texture drawn in
        /// Draw.
        /// </summary>
        public OptionsScreen()
            : base(" ")
        {
            MenuEntry musicVolumeMenuEntry = new MenuEntry(" ");
            MenuEntry soundEffectMenuEntry = new MenuEntry(" ");

            musicVolumeMenuEntry.Selected += MusicVolumeMenuEntrySelected;
            soundEffectMenuEntry.Selected += SoundEffectMenuEntrySelected;

            MenuEntries.Add(musicVolumeMenuEntry);
            MenuEntries.Add(soundEffectMenuEntry);


            MusicVolumeRect = new Rectangle(0, 0, 419, 91);
            SoundEffectRect = new Rectangle(0, 90, 448, 89);
            SoundBarRect = new Rectangle(0, 178, 462, 53);
            SliderRect = new Rectangle(0, 230, 105, 42);

            MiniAirplanePosition = Vector2.Zero;
            MiniAirPlaneRect = new Rectangle(0, 172, 38, 20);

            Beam = new MenuHyperBeam(MiniAirplanePosition);

            MenuPosition = new Vector2(550, 450);

            // Fades in over 1.5 s and out over 0.5 s.
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            // A manager is created only if none exists, so a repeated call reuses the same one.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            // load particles
            ParticleEngine.LoadContent(content);

            Background = content.Load<Texture2D>("Screens\\OptionsScreen");
            OptionTextures = content.Load<Texture2D>("Misc\\OptionsWords");
            PlayerHuds = content.Load<Texture2D>("Misc\\PlayerHUD");

            // The beam emits from (545, 380) until an Update, while the screen is active, moves it
            // next to a bar.
            Beam.Emit = true;
            Beam.EmitterLocation = new Vector2(545, 380);
        }

        public override void UnloadContent()
        {
            // Unloading the manager releases the textures it loaded; the fields are then nulled so
            // nothing points at released assets.
            content.Unload();

            ParticleEngine.UnloadContent();

            // The beam is switched off and dropped; the null checks in Update and Draw depend on
            // this.
            Beam.IsActive = false;
            Beam.IsConstant = false;
            Beam = null;

            Background = null;
            OptionTextures = null;
            PlayerHuds = null;
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (Beam != null)
                Beam.Update(gameTime);

            for (int i = 0; i < MenuEntries.Count; i++)
            {
                // An entry counts as selected only while the screen IsActive, so while the screen
                // is not active the airplane and beam stay where they were.
                bool isSelected = IsActive && (i == selectedEntry);

                if (isSelected)
                {
                    if (i == 0) 
                    {
                        // Heights 325 and 525 match the two bars in Draw. The plane sits at x 370,
                        // with the beam emitter 30 units to its right at 400.
                        MiniAirplanePosition = new Vector2(370, 325);
                        Beam.EmitterLocation = new Vector2(400, 325);
                    }

                    if (i == 1)
                    {
                        MiniAirplanePosition = new Vector2(370, 525);
                        Beam.EmitterLocation = new Vector2(400, 525);
                    }
                }
            }
        }

        public override void HandleInput(InputState input)
        {
            // The base handler runs first; the knob then follows whichever entry selectedEntry
            // names afterward.
            base.HandleInput(input);

            PlayerIndex player;

            if (selectedEntry == 0)
            {
                // Each update in which left is reported moves the knob 2 units, clamped so it
                // never goes below 480.
                if (input.IsPressingLeft(null, out player))
                {
                    Global.SliderMusicPos.X -= 2;

                    // Set Volume range from 0 to 1

                    if (Global.SliderMusicPos.X < 480)
                        Global.SliderMusicPos.X = 480;
                }

                if (input.IsPressingRight(null, out player))
                {
                    Global.SliderMusicPos.X += 2;

                    if (Global.SliderMusicPos.X > 790)
                        Global.SliderMusicPos.X = 790;
                }

                // Maps the knob range 480 to 790 onto 0 to 1. The span 310 is an int, but X is a
                // float, so the division is a float division: X 635 gives 155/310 = 0.5. The
                // volume is recomputed every update while this entry is selected, even without a
                // press.
                float vol = (Global.SliderMusicPos.X - 480) / (790 - 480);

                Global.MusicVolume = vol;
            }

            // Works like the music slider, using its own knob position and volume.
            if (selectedEntry == 1)
            {
                if (input.IsPressingLeft(null, out player))
                {
                    Global.SliderSoundPos.X -= 2;

                    if (Global.SliderSoundPos.X < 480)
                        Global.SliderSoundPos.X = 480;
                }

                if (input.IsPressingRight(null, out player))
                {
                    Global.SliderSoundPos.X += 2;

                    if (Global.SliderSoundPos.X > 790)
                        Global.SliderSoundPos.X = 790;
                }

                float vol = (Global.SliderSoundPos.X - 480) / (790 - 480);

                Global.SoundEffectVolume = vol;

                // Simply updates the sound effect instance volumes.

                SoundManager.PlayerLevelUpInstance.Volume = Global.SoundEffectVolume;
                // Only these five instances get the new volume here.
                SoundManager.PlayerDiesInstance.Volume = Global.SoundEffectVolume;

                SoundManager.PlayerHitInstance.Volume = Global.SoundEffectVolume;
                SoundManager.PowerUpInstance.Volume = Global.SoundEffectVolume;
                SoundManager.OutOfAmmoInstance.Volume = Global.SoundEffectVolume;
   
            }
            
        }

        public override void Draw(GameTime gameTime)
        {
            // Uses the screen manager's shared SpriteBatch, fetched again on each draw.
            spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();

            spriteBatch.Draw(Background, Vector2.Zero, null, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0f);

            if (Beam != null)
                Beam.Draw(spriteBatch);

            // The labels and bars are all centered on x 640 through half-size origins: labels at y
            // 250 and 450, bars at 325 and 525.
            spriteBatch.Draw(OptionTextures, new Vector2(640, 250), MusicVolumeRect, Color.White, 0f, 
                new Vector2(MusicVolumeRect.Width / 2, MusicVolumeRect.Height / 2), 1f, SpriteEffects.None, 0f);

            spriteBatch.Draw(OptionTextures, new Vector2(640, 450), SoundEffectRect, Color.White, 0f,
                new Vector2(SoundEffectRect.Width / 2, SoundEffectRect.Height / 2), 1f, SpriteEffects.None, 0f);

            spriteBatch.Draw(OptionTextures, new Vector2(640, 325), SoundBarRect, Color.White, 0f,
                new Vector2(SoundBarRect.Width / 2, SoundBarRect.Height / 2), 1f, SpriteEffects.None, 0f);

            spriteBatch.Draw(OptionTextures, new Vector2(640, 525), SoundBarRect, Color.White, 0f,
                new Vector2(SoundBarRect.Width / 2, SoundBarRect.Height / 2), 1f, SpriteEffects.None, 0f);

            // Sliders

            spriteBatch.Draw(OptionTextures, Global.SliderMusicPos, SliderRect, Color.White, 0f,
                new Vector2(SliderRect.Width / 2, SliderRect.Height / 2), 1f, SpriteEffects.None, 0f);

            // The knobs are centered on the Global positions that HandleInput moves, so they show
            // the current volumes.
            spriteBatch.Draw(OptionTextures, Global.SliderSoundPos, SliderRect, Color.White, 0f,
                new Vector2(SliderRect.Width / 2, SliderRect.Height / 2), 1f, SpriteEffects.None, 0f);

            // The airplane is drawn only while the HUD texture is loaded.
            if (PlayerHuds != null)
            {
                spriteBatch.Draw(PlayerHuds, MiniAirplanePosition, MiniAirPlaneRect, Color.White, 0f,
                                new Vector2(MiniAirPlaneRect.Width / 2, MiniAirPlaneRect.Height / 2), 1f, SpriteEffects.None, 0f);
            }

            spriteBatch.End();

            // base.Draw runs after this batch has ended; the menu entries it draws have blank
            // text.
            base.Draw(gameTime);

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }


        #region Handle Input


        /// <summary>
        /// Event handler for when the Music Volume menu entry is selected.
        /// </summary>
        void MusicVolumeMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {

        }

        /// <summary>
        /// Event handler for when the Sound Effect menu entry is selected.
        /// </summary>
        void SoundEffectMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {

        }


        #endregion

        /// <summary>
        /// Cancelling loads a new TitleScreen through LoadingScreen.Load.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {

            LoadingScreen.Load(ScreenManager, false, null, new TitleScreen());
        }

        /// <summary>
        /// Left empty, so selecting an entry runs no code here; volumes change only through left
        /// and right in HandleInput.
        /// </summary>
        protected override void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
        }
    }
}
