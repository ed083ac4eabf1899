using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using System;
using System.Text.RegularExpressions;

namespace DistantGalaxies
{
    /// <summary>
    /// Static helpers shared by the sprites and menus: a purchase-rights check, one shared random
    /// source, and a name check.
    /// </summary>
    internal static class Utils
    {
        /// <summary>
        /// This method checks if player can buy game
        /// </summary>
        /// <param name="player"></param>
        /// <returns> true: can buy, false: else </returns>
        public static bool CanBuyGame(this PlayerIndex player) 
        {
            // The indexer yields null when no gamer is signed in on that index, and that case
            // counts as unable to buy.
            SignedInGamer gamer = Gamer.SignedInGamers[player];
            if (gamer == null) { return false; }
            return gamer.Privileges.AllowPurchaseContent;
        }

        //
        // RANDOM
        // Method calls defined to facilitate generation of random numbers
        //

        private static Random random = new Random();

        public static Random Random
        {
            get { return random; }
        }
        /// <summary>
        /// Returns random number between ranges min, max
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static float RandomBetween(float min, float max)
        {
            // The result falls in [min, max) because NextDouble never returns 1. For example, min
            // 2, max 4 and a draw of 0.25 give 2.5.
            return min + (float)random.NextDouble() * (max - min);
        }

        /// <summary>
        /// This method checks if given str is alphanumeric (letters and numbers)
        /// </summary>
        /// <param name="str"></param>
        /// <returns> true : false </returns>
        public static bool IsAlphaNumeric(string str)
        {
            // Any character outside ASCII letters and digits fails the check, including spaces and
            // accented letters. A null argument makes IsMatch throw.
            Regex reg = new Regex("[^a-zA-Z0-9]");
            return !reg.IsMatch(str);
        }


        /// <summary>
        /// Returns random number between min, max
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static int RandomBetween(int min, int max)
        {
            // Next excludes its upper bound, so the +1 makes max reachable. RandomBetween(0, 1)
            // returns 0 or 1.
            return random.Next(min, max + 1);
        }
    }
}
