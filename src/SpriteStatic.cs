/*
 * A stationary hazard. With follow off it stays at its world position; with follow on it keeps a
 * fixed offset from the camera, so it stays at the same spot on screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace DistantGalaxies
{
    class SpriteStatic : Sprite
    {
        private bool mFollow;
        private Vector2 mPosOrig;

        public SpriteStatic(bool follow)
        {
            mFollow = follow;
            mPosOrig = Vector2.Zero;
        }
        public void LoadContent(ContentManager theContentManager)
        {
            LoadContent(theContentManager, "Sprites/bullet3", 10);
            EnergyMax = 2;
            Energy = 2;
            Damage = 4;
            Score = 0;

        }
        public override void Update(GameTime theGameTime)
        {
           
           Vector2 position = Vector2.Zero;

            if (mFollow)
            {
                // The offset is taken on the first update, after the creator has placed the
                // sprite. A zero offset counts as not yet taken, so it is worked out again on
                // every frame.
                if (mPosOrig == Vector2.Zero) mPosOrig = Position - Camera.Position;

                position = Camera.Position + mPosOrig;
            }
            else
                position = Position;
           
            ValidatePosition(theGameTime,position);
            base.Update(theGameTime);
        }
    }
}
