using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using System.Collections.Generic;

namespace PaperSky
{
    public class Global
    {
        /// <summary>
        /// A list of players in the game
        /// This game can only have 2 players max.
        /// </summary>
        public static List<Player> Players = new List<Player>(2);

        // Back buffer size (PaperSky sets 1280x720)
        public const int ScreenWidth = 1280, ScreenHeight = 720;

        // Global Random Number Object
        public static System.Random GlobalRandom = new System.Random();

        // Is this a two player game?
        public static bool IsTwoPlayers = false;

        // Music Vector Position
        public static Vector2 SliderMusicPos = new Vector2(580, 325);

        // Sound  Effect Vector Position
        public static Vector2 SliderSoundPos = new Vector2(580, 525);

        // Music Volume
        public static float MusicVolume = 0.3f;

        // Sound Effect Volume
        public static float SoundEffectVolume = 0.3f;

        public static float Range(float min, float max)
        {
            // Returns a value from min up to but not including max. For example, Range(2, 5) with
            // NextDouble 0.5 gives 3.5.
            return ((float)GlobalRandom.NextDouble()) * (max - min) + min;
        }

        /// <summary>
        /// Get a random position within the screen and given padding from the edge
        /// </summary>
        /// <param name="padding">parameter for padding</param>
        /// <returns>Vector2 of a random position</returns>
        public static Vector2 GetRandomScreenPosition(int padding)
        {
            // The screen size is the extent. For example, a width of 1280 with padding 50 gives X
            // from 50 to 1229.
            return new Vector2(GlobalRandom.Next(padding, ScreenWidth - padding), GlobalRandom.Next(padding, ScreenHeight - padding));
        }

        public static bool CanBuyGame(PlayerIndex player)
        {
            // Returns false when no gamer is signed in at that index or the gamer is not on Live.
            // Otherwise the purchase privilege decides.
            SignedInGamer gamer = Gamer.SignedInGamers[player];
            if (gamer == null)
                return false;
            if (!gamer.IsSignedInToLive)
                return false;
            return gamer.Privileges.AllowPurchaseContent;
        }
    }
}
