// A plain stand-in for XNA 4's Microsoft.Xna.Framework.GamerServices sign-in and store service,
// which MonoGame does not have. Nobody is ever signed in, the store is not here, and the game
// always counts as a trial (it is unpaid). Only the members the game calls are here.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// Added to the game's components as in XNA; there is no service behind it, so it does nothing.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }

    /// <summary>
    /// A gamer signed in on a pad. Nobody is ever signed in here, so none is ever made.
    /// </summary>
    public sealed class SignedInGamer
    {
        private SignedInGamer()
        {
        }

        /// <summary>
        /// Nobody ever signs in, so this is never raised and handlers are not kept.
        /// </summary>
        public static event EventHandler<SignedInEventArgs> SignedIn
        {
            add { }
            remove { }
        }

        /// <summary>
        /// The gamer signed in on each pad: always none.
        /// </summary>
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();

        public PlayerIndex PlayerIndex { get; }

        public string Gamertag { get; }

        public GamerPrivileges Privileges { get; }
    }

    /// <summary>
    /// Looks up the gamer signed in on a pad.
    /// </summary>
    public sealed class SignedInGamerCollection
    {
        /// <summary>
        /// Nobody is signed in on any pad, so this is always null.
        /// </summary>
        public SignedInGamer this[PlayerIndex index]
        {
            get { return null; }
        }
    }

    /// <summary>
    /// What a signed-in gamer may do.
    /// </summary>
    public sealed class GamerPrivileges
    {
        public bool AllowPurchaseContent { get; }
    }

    public class SignedInEventArgs : EventArgs
    {
        public SignedInGamer Gamer { get; }
    }

    /// <summary>
    /// The system overlay and store. There is no overlay, and the store is not here.
    /// </summary>
    public static class Guide
    {
        /// <summary>
        /// There is no overlay, so it is never open.
        /// </summary>
        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>
        /// As in XNA 4, lets a test pretend the game is bought; the game never sets it, so the
        /// trial stays in force.
        /// </summary>
        public static bool SimulateTrialMode { get; set; } = true;

        /// <summary>
        /// The game is unpaid, so this is true unless a test clears SimulateTrialMode.
        /// </summary>
        public static bool IsTrialMode
        {
            get { return SimulateTrialMode; }
        }

        /// <summary>
        /// The store is not here, so this does nothing.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }
    }
}
