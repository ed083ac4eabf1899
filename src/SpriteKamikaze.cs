/*
 * A suicide enemy that picks a target point near the player's position when it is constructed.
 * From wherever its first Update finds it, it flies in a straight line through that point and
 * onward. It stops when ValidatePosition reports an impact or when it is far enough from its
 * start, and either way it bursts into explosion and smoke. mt counts distance travelled along the
 * dominant axis, and mT is that axis's full distance to the target.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace DistantGalaxies
{
    class SpriteKamikaze : Sprite
    {

        private Vector2 mPositionDest;
        private Vector2 mPositionOrig;
        private double mt;
        private double mT;
        private int mMaxDistance;

        public SpriteKamikaze()
        {
            mt = 0;
            mPositionOrig.X = -1;
            mPositionOrig.Y = -1;

            // When RandomBetween(0, 4) gives 0 it aims straight at the player; otherwise it aims
            // at a point 0 to 25 units above and left of the player.
            if (Utils.RandomBetween(0, 4) == 0)
            {
                //Me lanzo contra el tio
                mPositionDest.X = GameMain.SpriteMain.Position.X;
                mPositionDest.Y = GameMain.SpriteMain.Position.Y;
            }
            else
            {
                //Me lanzo cerca del tio
                mPositionDest.X = GameMain.SpriteMain.Position.X - 25 + Utils.RandomBetween(0, 25);
                mPositionDest.Y = GameMain.SpriteMain.Position.Y - 25 + Utils.RandomBetween(0, 25);
            }
        }

        public void LoadContent(ContentManager theContentManager)
        {
            base.LoadContent(theContentManager, "Sprites/ufo6", 1);
            Speed = Utils.RandomBetween(150, 300);
            Damage = 1;
            Energy = 1;
            mMaxDistance = (int)(2000 * Scale);
            Stats.Enemies++;

        }

        public override void Update(GameTime theGameTime)
        {

            int aX;
            int aY;

            // (-1, -1) marks the start as unset; it is captured on the first Update because
            // Position is set after construction.
            if (mPositionOrig.X == -1 && mPositionOrig.Y == -1)
            {
                mPositionOrig = Position;
                aX = (int)Math.Abs(mPositionDest.X - mPositionOrig.X);
                aY = (int)Math.Abs(mPositionDest.Y - mPositionOrig.Y);
                // mT is the larger axis distance and is never below 1, so the division below never
                // divides by zero.
                if (aX > aY)
                    mT = aX;
                else
                    mT = Math.Max(aY, 1);
            }

            // The fraction is taken before mt grows, so the first frame sits at the start, and
            // values above 1 carry the sprite past the target. E.g. start (100, 0) and target
            // (100, 300) give mT = 300; at Speed 150 the fraction reaches 0.5 after one second, at
            // (100, 150).
            double fraction = mt / mT;

            mt += Speed * (float)theGameTime.ElapsedGameTime.TotalSeconds;

            Vector2 aPossiblePosition = Vector2.Zero;
            // Cast to int, so positions truncate to whole units.
            aPossiblePosition.X = (int)(fraction * mPositionDest.X + (1 - fraction) * mPositionOrig.X);
            aPossiblePosition.Y = (int)(fraction * mPositionDest.Y + (1 - fraction) * mPositionOrig.Y);

            bool aImpact;
            ValidatePosition(theGameTime, aPossiblePosition, out aImpact);

            if (aImpact || Vector2.Distance(mPositionOrig, Position) > mMaxDistance)
            {
                Vector2 aVector = Vector2.Zero;
                aVector.X = Position.X + DisplayWidth / 2;
                aVector.Y = Position.Y + DisplayHeight / 2;

                GameMain.Explosion.SetSmall();
                GameMain.Explosion.AddParticles(aVector);

                GameMain.Smoke.SetSmall();
                GameMain.Smoke.AddParticles(aVector);

                mStatus = Status.Disabled;
            }

            base.Update(theGameTime);


        }



    }
}
