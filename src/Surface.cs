/*
 * Holds one global tile map. Load copies the map arrays and tileset layout, then sets Scale to 1,
 * which derives every tile and map size in pixels. LoadContent supplies the tileset texture. Draw
 * renders only the cells that the camera can see, looking up each non-zero cell's tile in the
 * tileset. Load must run before Scale is set, because the setter reads mMap and mBmpInfo, and both
 * Load and LoadContent must run before Draw.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace DistantGalaxies
{
    public static class Surface
    {

        static Texture2D mTile;

        static int mTileDisplayWidth;
        static int mTileDisplayHeight;

        static int mTileMapWidth;
        static int mTileMapHeight;

        static int mMapWidthInPixels;
        static int mMapHeightInPixels;

        /// <summary>
        /// Indexed as [row, column]; 0 is an empty cell, and other values are 1-based tile numbers
        /// in the tileset.
        /// </summary>
        public static short[,] mMap;

        public static ushort[,] mBoundMap;
        
        static MapData.GFX_BITMAP_DATA mBmpInfo;

        private static int mScale;

        public static int TileDisplayWidth
        {
            get { return mTileDisplayWidth; }
        }
        public static int TileDisplayHeight
        {
            get { return mTileDisplayHeight; }
        }

        public static int Scale
        {
            get {
                return mScale;
            }
            set
            {
                // Values below 1 are raised to 1.
                if (value < 1)
                    value = 1;
                mScale = value;

                // Dimension 1 gives the number of columns and dimension 0 the number of rows.
                mTileMapWidth = mMap.GetLength(1);
                mTileMapHeight = mMap.GetLength(0);

                mTileDisplayWidth = mBmpInfo.TileWidth * mScale;
                mTileDisplayHeight = mBmpInfo.TileHeight * mScale;

                // For example, 100 columns of 16-pixel tiles at scale 2 give 3200 pixels.
                mMapWidthInPixels = mTileMapWidth * mBmpInfo.TileWidth * mScale;
                mMapHeightInPixels = mTileMapHeight * mBmpInfo.TileHeight * mScale;
            }
        }

        public static int MapWidthInPixels
        {
            get { return mMapWidthInPixels; }
        }
        public static int MapHeightInPixels
        {
            get { return mMapHeightInPixels; }
        }

        /// <summary>
        /// Takes y before x, but returns the point as (column, row), using integer division by the
        /// scaled tile size.
        /// </summary>
        public static Point VectorToCell(float y, float x)
        {
            return new Point((int)x / mTileDisplayWidth, (int)y / mTileDisplayHeight);
        }

        public static Point VectorToCell(Vector2 vector)
        {
            return new Point((int)vector.X / mTileDisplayWidth, (int)vector.Y / mTileDisplayHeight);
        }

        static Vector2 ViewPortVector()
        {
            // Padded by one tile on each axis so that a partly visible tile at the right or bottom
            // edge is still drawn.
            return new Vector2(GameMain.ScreenWidth + mTileDisplayWidth, GameMain.ScreenHeight + mTileDisplayHeight);
        }

        static public void LoadContent(ContentManager Content, string theAssetName)
        {
            mTile = Content.Load<Texture2D>(theAssetName);
        }

        static public void Load(short[,] map, ushort[,] boundMap, MapData.GFX_BITMAP_DATA bmpinfo)
        {
            mBmpInfo = bmpinfo;
            // Clone copies the element values of these value-type arrays, so later changes to the
            // caller's arrays do not reach the surface.
            mMap = (short[,])map.Clone();
            mBoundMap = (ushort[,])boundMap.Clone();
            Scale = 1;
        }

        static public void Draw(SpriteBatch spriteBatch, GraphicsDevice gd)
        {
            Point initCell = Surface.VectorToCell(Camera.Position);
            Point finalCell = Surface.VectorToCell(Camera.Position + Surface.ViewPortVector());
            Point finalPoint = new Point();
            // Clamped so that the loops stop at the map's last column and row.
            finalPoint.X = Math.Min(finalCell.X, mTileMapWidth);
            finalPoint.Y = Math.Min(finalCell.Y, mTileMapHeight);

            Rectangle tileDestRectangle = new Rectangle(0, 0, mTileDisplayWidth, mTileDisplayHeight);

            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
            // Point sampling is chosen when tiles are scaled up so that enlarged pixels stay sharp
            // instead of blurred.
            if (mScale>1) 
                gd.SamplerStates[0] = SamplerState.PointClamp;

            for (int yPos = initCell.Y; yPos < finalPoint.Y; yPos++)
            {
                for (int xPos = initCell.X; xPos < finalPoint.X; xPos++)
                {

                    //change to cell location
                    tileDestRectangle.X = xPos * mTileDisplayWidth - (int) Camera.Position.X;
                    // Tiles are placed on screen as cell times tile size minus the camera offset:
                    // cell 3 with 32-pixel tiles and the camera at 40 lands at 56.
                    tileDestRectangle.Y = yPos * mTileDisplayHeight - (int) Camera.Position.Y;

                    int index = mMap[yPos, xPos];

                    if (index != 0)
                    {
                        // Converts to a 0-based index: with the value 7, 5 tiles per row and
                        // 16-pixel tiles, index 6 gives column 1, row 1 and source (16, 16).
                        index--;

                        int column = index % mBmpInfo.TileCountX;
                        int row = index / mBmpInfo.TileCountX;

                        int sourceX = column * mBmpInfo.TileWidth;
                        int sourceY = row * mBmpInfo.TileHeight;

                        //calculate tile rectangle
                        Rectangle tileSourceRectangle = new Rectangle(sourceX, sourceY, mBmpInfo.TileWidth, mBmpInfo.TileHeight);

                        // The source tile is unscaled, while the destination uses the scaled tile
                        // size, so the draw stretches each tile by Scale.
                        spriteBatch.Draw(mTile, tileDestRectangle, tileSourceRectangle, Color.White);
                    }
                }
            }
            spriteBatch.End();
        }
    }
}
