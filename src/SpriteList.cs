/*
 * Holds every active sprite in one shared list, which sprites append to during their own updates.
 * Update walks the list from the end, dropping disabled sprites and updating the rest. Draw
 * renders the sprites in list order.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace DistantGalaxies
{
    static class SpriteList
    {
        public static List<Sprite> mSpriteList = new List<Sprite>();

        public static void Add(Sprite sprite)
        {
            mSpriteList.Add(sprite);
        }
        public static void Remove(Sprite sprite)
        {
            mSpriteList.Remove(sprite);
        }
        public static void Clear()
        {
            mSpriteList.Clear();
        }

        public static void Update(GameTime theGameTime)
        {
            Sprite sprite;
            // Walking backwards lets RemoveAt work without skipping items. Sprites added during an
            // update land past the current index, so they are first updated on the next frame.
            for (int i = mSpriteList.Count - 1; i >= 0; i--)
            {
                sprite = mSpriteList[i];

              
                if (sprite.StatusCurrent == Sprite.Status.Disabled)
                    mSpriteList.RemoveAt(i);
                else
                    sprite.Update(theGameTime);
            }
        }
        public static void Draw(SpriteBatch theSpriteBatch)
        {
            foreach (Sprite s in mSpriteList)
            {
                s.Draw(theSpriteBatch);
            }
        }

    }
}
