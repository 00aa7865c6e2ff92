// Stand-in for Xbox LIVE (Microsoft.Xna.Framework.GamerServices), which MonoGame does not have:
// a sign-in and marketplace service that is not rebuilt here. It signs in local gamers only,
// none of them on LIVE or allowed to buy, so the game always runs as a trial.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>A plain game component; the stand-in needs no per-frame work.</summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    public class GuideAlreadyVisibleException : Exception { }

    public static class Guide
    {
        /// <summary>The game is unpaid. Only a test's own call may change this.</summary>
        public static bool IsTrialMode { get; internal set; } = true;

        /// <summary>No guide is ever shown.</summary>
        public static bool IsVisible { get { return false; } }

        /// <summary>Signs in local gamers at the first paneCount player indexes that have none.</summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            for (int i = 0; i < 4 && paneCount > 0; i++)
            {
                PlayerIndex index = (PlayerIndex)i;
                if (Gamer.SignedInGamers[index] == null)
                {
                    Gamer.SignedInGamers.Add(new SignedInGamer("Player " + (i + 1), index));
                    paneCount--;
                }
            }
        }

        /// <summary>Sells nothing; the trial stays as it is.</summary>
        public static void ShowMarketplace(PlayerIndex player) { }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get { return false; } }
    }

    public class Gamer
    {
        public static readonly SignedInGamerCollection SignedInGamers = new SignedInGamerCollection();

        public string Gamertag { get; private set; }
        public object Tag { get; set; }

        protected Gamer(string gamertag) { Gamertag = gamertag; }
    }

    public class SignedInGamer : Gamer
    {
        public PlayerIndex PlayerIndex { get; private set; }
        public bool IsSignedInToLive { get { return false; } }
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();

        internal SignedInGamer(string gamertag, PlayerIndex playerIndex) : base(gamertag) { PlayerIndex = playerIndex; }
    }

    public class SignedInGamerCollection
    {
        readonly List<SignedInGamer> gamers = new List<SignedInGamer>();

        public int Count { get { return gamers.Count; } }

        public SignedInGamer this[int index] { get { return gamers[index]; } }

        /// <summary>The gamer signed in at that player index, or null.</summary>
        public SignedInGamer this[PlayerIndex index] { get { return gamers.Find(g => g.PlayerIndex == index); } }

        internal void Add(SignedInGamer gamer) { gamers.Add(gamer); }
    }
}
