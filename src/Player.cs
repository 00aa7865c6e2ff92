using Microsoft.Xna.Framework;

namespace PaperSky
{
    /// <summary>
    /// A signed-in gamer in the game and the paper airplane they fly.
    /// </summary>
    public class Player
    {
        public string Gamertag;
        public PlayerIndex PlayerIndex;
        public PaperAirplane PaperAirPlane;

        public Player(string gamertag, PlayerIndex playerIndex)
        {
            Gamertag = gamertag;
            PlayerIndex = playerIndex;
            // The airplane's colour and start point follow the order players are made in.
            PaperAirPlane = new PaperAirplane(playerIndex, ObjectType.Player);
        }
    }
}
