/*
 * Describes the layout of one tileset bitmap for MapData: an identifier, the pixel size, the tile
 * size, the tile counts per axis and a transparent coordinate pair. It is a plain value type with
 * no behaviour. Nothing checks that the counts and sizes agree, for example that TileCountX *
 * TileWidth equals BitmapWidth.
 */
using Microsoft.Xna.Framework.Content;

namespace DistantGalaxies
{
    public static partial class MapData
    {
        #region Map data structure


        public struct GFX_BITMAP_DATA


        {


            public string BitmapIdentifier;


            public int BitmapWidth;


            public int BitmapHeight;


            public int TileWidth;


            public int TileHeight;


            public int TileCountX;


            public int TileCountY;


            /// <summary>
            /// TransparentX and TransparentY are only stored; nothing in this struct reads them.
            /// </summary>
            public int TransparentX;


            public int TransparentY;


            /// <summary>
            /// The parameters share the field names, so each assignment needs this. to reach the
            /// field. No argument is validated.
            /// </summary>
            public GFX_BITMAP_DATA(string BitmapIdentifier,


                        int BitmapWidth,


                        int BitmapHeight,


                        int TileWidth,


                        int TileHeight,


                        int TileCountX,


                        int TileCountY,


                        int TransparentX,


                        int TransparentY)


            {


                this.BitmapIdentifier = BitmapIdentifier;


                this.BitmapWidth = BitmapWidth;


                this.BitmapHeight = BitmapHeight;


                this.TileWidth = TileWidth;


                this.TileHeight = TileHeight;


                this.TileCountX = TileCountX;


                this.TileCountY = TileCountY;


                this.TransparentX = TransparentX;


                this.TransparentY = TransparentY;


            }


        };
        #endregion
    }

}
