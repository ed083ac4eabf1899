using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace DistantGalaxies
{
    /// <summary>
    /// Static tiled star background drawn with parallax, scrolling at a quarter of camera speed and
    /// repeating the map when it runs out.
    /// </summary>
    class Background
    {
        static Texture2D mTile;
        static int mTileDisplayWidth;
        static int mTileDisplayHeight;
        static int mTileMapWidth;
        static int mTileMapHeight;
        static short[,] mMap;
        static MapData.GFX_BITMAP_DATA mBmpInfo;

        static int mScale = 0;

        //  viewport position and scale
        public static int Scale
        {
            get { return mScale; }
            set
            {
                // Scale is clamped to at least 1. Setting it reads mMap and mBmpInfo, so Load must
                // run before Scale is set.
                if (value < 1)
                    value = 1;
                mScale = value;

                mTileMapWidth = mMap.GetLength(1);
                mTileMapHeight = mMap.GetLength(0);
                mTileDisplayWidth = mBmpInfo.TileWidth * mScale;
                mTileDisplayHeight = mBmpInfo.TileHeight * mScale;
            }
        }

        static Point VectorToCell(Vector2 vector)
        {
            return new Point((int)(vector.X / mTileDisplayWidth), (int)(vector.Y / mTileDisplayHeight));
        }

        static private Vector2 ViewPortVector()
        {			
            //  breaks when Camera.Position contains negative componenets
        	return new Vector2(GameMain.ScreenWidth + mTileDisplayWidth, GameMain.ScreenHeight + mTileDisplayHeight);
        }

        public static void LoadContent(ContentManager Content, string theAssetName)
        {
            mTile = Content.Load<Texture2D>(theAssetName);
        }

        public static void Load(short[,] map, MapData.GFX_BITMAP_DATA bmpinfo)
        {
            mBmpInfo = bmpinfo;
            mMap = map;
            // Setting Scale here also works out the map size and tile display size.
            Scale = 1;
        }

        public static void Draw(SpriteBatch spriteBatch, GraphicsDevice gd)
        {
            //  calculates the cells that can be seen on the screen
            Point startCell = VectorToCell(Camera.Position);
            // Covers one extra tile each way so partly visible tiles at the edges are drawn.
            Point endCell = VectorToCell(Camera.Position + ViewPortVector());							

            Point parallaxStartCell = new Point();
            //  parallax effect n/4
            parallaxStartCell.X = startCell.X / 4;
            // The start cell is divided by 4 to match the quarter-speed scroll used for the tile
            // positions below.
            parallaxStartCell.Y = startCell.Y / 4;
 
            //  initialize our destination rectangle for tile drawing
            Rectangle destRect = new Rectangle(0, 0, mTileDisplayWidth, mTileDisplayHeight);

            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

            // Point sampling keeps enlarged tiles sharp instead of blurred.
            if (mScale > 1) gd.SamplerStates[0] = SamplerState.PointClamp;

            //  x,y screen coordintes
		    for(int y = parallaxStartCell.Y; y < endCell.Y; y++)
            {
			    for(int x = parallaxStartCell.X; x < endCell.X; x++)
                {
				    //  pixel coordinates
				    destRect.X = x * mTileDisplayWidth - (int)Camera.Position.X / 4;
				    // Offsets by a quarter of the camera position, so the background moves at a
				    // quarter of the foreground speed.
				    destRect.Y = y * mTileDisplayHeight - (int)Camera.Position.Y / 4;

				    int theMapX = x;
                    int theMapY = y;

                    //  if the map is smaller than the screen then the map is repeated
                    if (x >= mTileMapWidth) theMapX = x % mTileMapWidth;
				    // Wrapping repeats the map. Only indices at or above the size are wrapped, so
				    // a negative index would be outside the array.
				    if(y >= mTileMapHeight) theMapY = y % mTileMapHeight;

				    //  empty tile?, then don't draw
				    int theTile = mMap[theMapY,theMapX];
                    // Tile 0 means empty; other values are 1-based indices into the tileset.
                    if (theTile != 0)
                    {
					    //  get and calcute the bitmap in the tileset
					    //	transform a linear number
					    //  into a cartesian coordintes

					    //  index base 1
					    theTile--;

					    // Turns the index into a column and row in the tileset; for example with 8
					    // tiles per row, index 10 is column 2, row 1.
					    int tileImageX = theTile % mBmpInfo.TileCountX;
					    int theTileCoordX = tileImageX * mBmpInfo.TileWidth;
					    int tileImageY = theTile / mBmpInfo.TileCountX;
					    int theTileCoordY = tileImageY * mBmpInfo.TileHeight;

					    Rectangle sourceRect = new Rectangle(theTileCoordX,theTileCoordY,mBmpInfo.TileWidth,mBmpInfo.TileHeight);

					    //	draw the tile
					    spriteBatch.Draw(mTile,destRect,sourceRect,Color.White);	
				    }
			    }
		    }
            spriteBatch.End();
        }


    }
}
