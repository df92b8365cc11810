// Stand-in for XNA's GamerServices (Xbox LIVE sign-in, trial and marketplace), which MonoGame
// does not have and which is not rebuilt here. It holds only the members the game calls. This
// copy is a trial: nothing in the game sets IsTrialMode, and the marketplace sells nothing.
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game)
        {
        }
    }

    public static class Guide
    {
        /// <summary>
        /// True: this copy is unpaid. Only tests set it.
        /// </summary>
        public static bool IsTrialMode { get; set; } = true;

        /// <summary>
        /// No Guide overlay is ever shown.
        /// </summary>
        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Signs in one local profile at PlayerIndex.One at once.
        /// </summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            Gamer.SignedInGamers.SignIn(PlayerIndex.One);
        }

        /// <summary>
        /// There is no store here, so the copy stays a trial.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }
    }

    public abstract class Gamer
    {
        public static readonly SignedInGamerCollection SignedInGamers = new SignedInGamerCollection();
    }

    public class SignedInGamer : Gamer
    {
        public readonly GamerPrivileges Privileges = new GamerPrivileges();
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent
        {
            get { return true; }
        }
    }

    public class SignedInGamerCollection
    {
        private readonly Dictionary<PlayerIndex, SignedInGamer> gamers = new Dictionary<PlayerIndex, SignedInGamer>();

        public int Count
        {
            get { return gamers.Count; }
        }

        public SignedInGamer this[PlayerIndex index]
        {
            get
            {
                SignedInGamer gamer;
                gamers.TryGetValue(index, out gamer);
                return gamer;
            }
        }

        internal void SignIn(PlayerIndex index)
        {
            if (!gamers.ContainsKey(index))
            {
                gamers[index] = new SignedInGamer();
            }
        }
    }
}
