// Stand-in for Microsoft.Xna.Framework.GamerServices, the Xbox-only XNA sign-in and marketplace
// services that MonoGame does not have. Sign-in: one local profile is signed in for every
// PlayerIndex, not a guest and not on Live. Billing: the game is a trial (unpaid); only a test's
// own call can set the full game. The Guide never shows and the component does nothing.
namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    public static class Guide
    {
        static bool trialMode = true;

        public static bool IsTrialMode { get { return trialMode; } internal set { trialMode = value; } }

        public static bool IsVisible { get { return false; } }

        public static void ShowSignIn(int paneCount, bool onlineOnly) { }

        public static void ShowMarketplace(PlayerIndex player) { }
    }

    public class SignedInGamer
    {
        public bool IsGuest { get { return false; } }

        public bool IsSignedInToLive { get { return false; } }
    }

    public class SignedInGamerCollection
    {
        readonly SignedInGamer localProfile = new SignedInGamer();

        public SignedInGamer this[PlayerIndex index] { get { return localProfile; } }
    }

    public abstract class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }
}
