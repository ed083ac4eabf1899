/*
 * Declares static, program-wide storage for two-dimensional grids, where each Map_ field of short
 * elements is paired with a BoundMap_ field of ushort elements that has the same suffix. The pairs
 * fall into two groups, one per prefix, BACKGROUND1 and BLOCKS1, and each group has its own
 * GFX_BITMAP_DATA field. No field has an initializer, so every array reads null until assigned,
 * and any reader must run after that assignment.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace DistantGalaxies
{
    public static partial class MapData
    {
        /// <summary>
        /// The BACKGROUND1 group has eleven pairs, numbered Map1 through Map11, with no Map0,
        /// unlike BLOCKS1, which starts at Level0.
        /// </summary>
        public static short[,] Map_BACKGROUND1Map1;
        /// <summary>
        /// The ushort elements range from 0 to 65535, while the matching short Map_ grid ranges
        /// from -32768 to 32767. Nothing here requires the two arrays in a pair to have the same
        /// dimensions.
        /// </summary>
        public static ushort[,] BoundMap_BACKGROUND1Map1;
        public static short[,] Map_BACKGROUND1Map2;
        public static ushort[,] BoundMap_BACKGROUND1Map2;
        public static short[,] Map_BACKGROUND1Map3;
        public static ushort[,] BoundMap_BACKGROUND1Map3;
        public static short[,] Map_BACKGROUND1Map4;
        public static ushort[,] BoundMap_BACKGROUND1Map4;
        public static short[,] Map_BACKGROUND1Map5;
        public static ushort[,] BoundMap_BACKGROUND1Map5;
        public static short[,] Map_BACKGROUND1Map6;
        public static ushort[,] BoundMap_BACKGROUND1Map6;
        public static short[,] Map_BACKGROUND1Map7;
        public static ushort[,] BoundMap_BACKGROUND1Map7;
        public static short[,] Map_BACKGROUND1Map8;
        public static ushort[,] BoundMap_BACKGROUND1Map8;
        public static short[,] Map_BACKGROUND1Map9;
        public static ushort[,] BoundMap_BACKGROUND1Map9;
        public static short[,] Map_BACKGROUND1Map10;
        public static ushort[,] BoundMap_BACKGROUND1Map10;
        public static short[,] Map_BACKGROUND1Map11;
        public static ushort[,] BoundMap_BACKGROUND1Map11;
        /// <summary>
        /// The BLOCKS1 group has 22 pairs: Level0 through Level19, plus Objects and Trial, which
        /// sit outside the numbered run. Because no field has an initializer, declaration order has
        /// no effect.
        /// </summary>
        public static short[,] Map_BLOCKS1Level0;
        public static ushort[,] BoundMap_BLOCKS1Level0;
        public static short[,] Map_BLOCKS1Objects;
        public static ushort[,] BoundMap_BLOCKS1Objects;
        public static short[,] Map_BLOCKS1Level1;
        public static ushort[,] BoundMap_BLOCKS1Level1;
        public static short[,] Map_BLOCKS1Level2;
        public static ushort[,] BoundMap_BLOCKS1Level2;
        public static short[,] Map_BLOCKS1Level3;
        public static ushort[,] BoundMap_BLOCKS1Level3;
        public static short[,] Map_BLOCKS1Level4;
        public static ushort[,] BoundMap_BLOCKS1Level4;
        public static short[,] Map_BLOCKS1Level5;
        public static ushort[,] BoundMap_BLOCKS1Level5;
        public static short[,] Map_BLOCKS1Level6;
        public static ushort[,] BoundMap_BLOCKS1Level6;
        public static short[,] Map_BLOCKS1Level7;
        public static ushort[,] BoundMap_BLOCKS1Level7;
        public static short[,] Map_BLOCKS1Level8;
        public static ushort[,] BoundMap_BLOCKS1Level8;
        public static short[,] Map_BLOCKS1Level9;
        public static ushort[,] BoundMap_BLOCKS1Level9;
        public static short[,] Map_BLOCKS1Level10;
        public static ushort[,] BoundMap_BLOCKS1Level10;
        public static short[,] Map_BLOCKS1Level11;
        public static ushort[,] BoundMap_BLOCKS1Level11;
        public static short[,] Map_BLOCKS1Level12;
        public static ushort[,] BoundMap_BLOCKS1Level12;
        public static short[,] Map_BLOCKS1Level13;
        public static ushort[,] BoundMap_BLOCKS1Level13;
        public static short[,] Map_BLOCKS1Level14;
        public static ushort[,] BoundMap_BLOCKS1Level14;
        public static short[,] Map_BLOCKS1Level15;
        public static ushort[,] BoundMap_BLOCKS1Level15;
        public static short[,] Map_BLOCKS1Level16;
        public static ushort[,] BoundMap_BLOCKS1Level16;
        public static short[,] Map_BLOCKS1Level17;
        public static ushort[,] BoundMap_BLOCKS1Level17;
        public static short[,] Map_BLOCKS1Level18;
        public static ushort[,] BoundMap_BLOCKS1Level18;
        public static short[,] Map_BLOCKS1Level19;
        public static ushort[,] BoundMap_BLOCKS1Level19;
        public static short[,] Map_BLOCKS1Trial;
        public static ushort[,] BoundMap_BLOCKS1Trial;

        /// <summary>
        /// Neither GFX_BITMAP_DATA field is assigned here, so each holds its type's default value:
        /// null for a class, or all fields zeroed for a struct.
        /// </summary>
        public static GFX_BITMAP_DATA bmpInfo_BACKGROUND1;
        public static GFX_BITMAP_DATA bmpInfo_BLOCKS1;
    }
}
