/*
 * Uses reflection over MapData to check that every level from 0 to Settings.LastLevel, and the
 * trial level, has a tile map and a bound map of equal height, 20 columns wide and 30 to 60 rows
 * tall, with tile indices inside the block sheet. Each bound cell packs a code in its high byte
 * and a wall in its low byte. Every code must be a known kind, and every kind must appear
 * somewhere. The eleven background maps are also checked against their sheet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DistantGalaxies.Constants;
using Xunit;

namespace DistantGalaxies.Tests
{
    public class LevelDataTests
    {
        [Fact]
        public void LevelsFollowTheRulesTheGameRestsOn()
        {
            MapData.GFX_BITMAP_DATA blocks = MapData.bmpInfo_BLOCKS1;
            string[] names = Enumerable.Range(0, Settings.LastLevel + 1).Select(i => "Level" + i).Append("Trial").ToArray();
            HashSet<int> spawnable = new HashSet<int>(Enum.GetValues<Live>().Select(c => (int)c));
            // Fire bouncers are left out, so a level holding that code fails the check, and that
            // code is not required to appear.
            spawnable.Remove((int)Live.oFIREBOUNCER);
            HashSet<int> pickups = new HashSet<int>(Enum.GetValues<Static>().Select(c => (int)c));
            HashSet<int> seen = new HashSet<int>();

            foreach (string name in names)
            {
                short[,] map = (short[,])typeof(MapData).GetField("Map_BLOCKS1" + name).GetValue(null);
                ushort[,] bound = (ushort[,])typeof(MapData).GetField("BoundMap_BLOCKS1" + name).GetValue(null);

                Assert.Equal(map.GetLength(0), bound.GetLength(0));
                Assert.Equal(20, map.GetLength(1));
                Assert.Equal(20, bound.GetLength(1));
                Assert.InRange(map.GetLength(0), 30, 60);
                Assert.All(map.Cast<short>(), t => Assert.InRange(t, 0, blocks.TileCountX * blocks.TileCountY));

                for (int r = 0; r < bound.GetLength(0); r++)
                {
                    int solid = 0;
                    for (int c = 0; c < 20; c++)
                    {
                        // For a cell of 0x0501, the code is 5 and the low byte 1 counts the cell
                        // as solid.
                        int code = bound[r, c] >> 8;
                        if ((bound[r, c] & 0xFF) != 0)
                            solid++;
                        if (code == 0)
                            continue;
                        Assert.True(spawnable.Contains(code) || pickups.Contains(code), name + " holds code " + code);
                        // A pickup shows its tile; a marker has none.
                        Assert.Equal(pickups.Contains(code), map[r, c] != 0);
                        seen.Add(code);
                    }
                    // Each row must keep at least one cell whose low byte is zero.
                    Assert.True(solid < 20, name + " closes row " + r);
                }
            }

            // xUnit's Subset takes the superset first, so these two calls require every spawnable
            // code and every pickup code to occur in some level.
            Assert.Subset(seen, spawnable);
            Assert.Subset(seen, pickups);

            MapData.GFX_BITMAP_DATA background = MapData.bmpInfo_BACKGROUND1;
            for (int n = 1; n <= 11; n++)
            {
                short[,] stars = (short[,])typeof(MapData).GetField("Map_BACKGROUND1Map" + n).GetValue(null);
                Assert.All(stars.Cast<short>(), t => Assert.InRange(t, 0, background.TileCountX * background.TileCountY));
            }
        }
    }
}
