/*
 * Game class that sizes the back buffer from Global settings, registers the screen manager and
 * gamer services as components, loads the level-one song into a static field, and starts on the
 * logo screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace PaperSky
{
    public class PaperSky : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        ScreenManager screenManager;

        public static Song LevelOneTrack;
        public PaperSky()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            graphics.PreferredBackBufferWidth = Global.ScreenWidth;
            graphics.PreferredBackBufferHeight = Global.ScreenHeight;

            // Create the screen manager component
            screenManager = new ScreenManager(this);
            Components.Add(screenManager);

            // Create the GamerServicesComponent
            Components.Add(new GamerServicesComponent(this));

            // Load the song
            LevelOneTrack = Content.Load<Song>(@"Songs\Song 1");
            // If nothing is playing, the track is started and immediately stopped, leaving the
            // player stopped with this song set; volume and looping are applied after.
            if (MediaPlayer.State != MediaState.Playing)
            {
                MediaPlayer.Play(PaperSky.LevelOneTrack);
                MediaPlayer.Stop();
            }

            MediaPlayer.Volume = Global.MusicVolume;
            MediaPlayer.IsRepeating = true;

            // Activate the first screens
            screenManager.AddScreen(new LogoScreen(), null);
        }
        
        protected override void Draw(GameTime gameTime)
        {
            // Ensure the screen is cleared every draw
            GraphicsDevice.Clear(Color.Black);
            // Clearing to black first means base.Draw, which draws the registered components,
            // paints on a fresh frame.
            base.Draw(gameTime);
        }
    }
}
