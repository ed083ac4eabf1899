/*
 * A stationary enemy that spawns a SpriteBouncerLeftRight with three bounces each time more than
 * its pause, in milliseconds, has passed. Each child is added to the shared sprite list. The
 * launcher holds its place by validating its own position every frame, and it counts itself in
 * Stats.Enemies when its content loads.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace DistantGalaxies
{
    class SpriteBouncerLauncher : Sprite
    {
        double mElapsed;
        double mPause;

        public SpriteBouncerLauncher(double pause)
        {
            mElapsed = 0;
 			mPause=pause;
        }
        public void LoadContent(ContentManager theContentManager)
        {
            LoadContent(theContentManager, "Sprites/firebouncerlauncher", 1);
            EnergyMax = 5;
            Energy = 5;

            Damage = 100;

            Stats.Enemies++;
        }
        public override void Update(GameTime theGameTime)
        {
            ValidatePosition(theGameTime, Position);

            // The counter goes back to zero after each spawn, so with a pause of 2000 a child
            // appears about every two seconds.
            mElapsed = mElapsed + theGameTime.ElapsedGameTime.TotalMilliseconds;
            if (mElapsed > mPause)
            {
                SpriteBouncerLeftRight spriteBouncerLeftRight = new SpriteBouncerLeftRight(3);
                spriteBouncerLeftRight.LoadContent(mContentManager);
                // The child starts at the launcher's horizontal middle and top edge, not at its
                // centre.
                spriteBouncerLeftRight.Position = new Vector2(Position.X + this.DisplayWidth/2,Position.Y);
                SpriteList.Add(spriteBouncerLeftRight);
                mElapsed = 0;
            }


            base.Update(theGameTime);
        }
    }
}
