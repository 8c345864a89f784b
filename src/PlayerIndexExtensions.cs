using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace BTZ
{
    /// <summary>
    /// Asks the gamer service who is signed in on a pad.
    /// </summary>
    public static class PlayerIndexExtensions
    {
        /// <summary>
        /// True only when a gamer is signed in on the pad and is allowed to buy.
        /// </summary>
        public static bool CanBuyGame(PlayerIndex index)
        {
            SignedInGamer gamer = SignedInGamer.SignedInGamers[index];
            return gamer != null && gamer.Privileges.AllowPurchaseContent;
        }

        /// <summary>
        /// The signed-in gamer's tag, else the plain player name, e.g. "Player 1" for PlayerIndex.One.
        /// </summary>
        public static string ValidGamerTag(this PlayerIndex index)
        {
            SignedInGamer gamer = SignedInGamer.SignedInGamers[index];
            if (gamer != null)
            {
                return gamer.Gamertag;
            }
            return "Player " + ((int)index + 1);
        }
    }
}
