// STAND-IN: XNA's GamerServices (sign-in and marketplace) is not part of MonoGame. This plain
// stand-in holds only the members the game calls: nobody is ever signed in, there is no
// marketplace, and the game always runs as the trial (unpaid). Only a test's own call may set
// SimulateTrialMode.

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// Trial state and the (absent) marketplace.
    /// </summary>
    public static class Guide
    {
        static bool mSimulateTrialMode = true;

        /// <summary>
        /// Always the trial here, unless a test sets SimulateTrialMode to false.
        /// </summary>
        public static bool IsTrialMode
        {
            get { return mSimulateTrialMode; }
        }

        /// <summary>
        /// For tests only: no start option, setting or file changes it.
        /// </summary>
        public static bool SimulateTrialMode
        {
            get { return mSimulateTrialMode; }
            set { mSimulateTrialMode = value; }
        }

        /// <summary>
        /// There is no marketplace here: it sells nothing and changes nothing.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }
    }

    /// <summary>
    /// The signed-in profiles, one per controller: none here.
    /// </summary>
    public abstract class Gamer
    {
        static readonly SignedInGamerCollection mSignedInGamers = new SignedInGamerCollection();

        public static SignedInGamerCollection SignedInGamers
        {
            get { return mSignedInGamers; }
        }

        public string Gamertag { get; protected set; }
    }

    public class SignedInGamerCollection
    {
        /// <summary>
        /// Nobody is signed in, so every controller answers null.
        /// </summary>
        public SignedInGamer this[PlayerIndex index]
        {
            get { return null; }
        }
    }

    public class SignedInGamer : Gamer
    {
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent
        {
            get { return false; }
        }
    }
}
