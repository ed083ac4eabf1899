/*
 * An enemy that bounces around inside the visible camera area, reversing at the view edges or when
 * its move is changed by ValidatePosition. It randomly fires chaser bullets and drops a limited
 * supply of mines at its centre. The direction fields hold 1 for right or down and 0 for left or
 * up.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace DistantGalaxies
{
    class SpriteBouncerScreen : Sprite
    {

        private int mXDirection;
        private int mYDirection;
        /// <summary>
        /// Mines left to drop; each drop decrements it, so none appear once it reaches 0.
        /// </summary>
        private int mMines;

        public SpriteBouncerScreen(int mines)
        {
            mMines = mines;
            mXDirection = Utils.RandomBetween(0, 1);
            mYDirection = 1;
        }

        public void LoadContent(ContentManager theContentManager)
        {
            base.LoadContent(theContentManager, "Sprites/ufo2", 4);
            Speed = 50;
            EnergyMax = 3;
            Energy = 1;
            // Counted at load, so each loaded bouncer adds one to the enemy total.
            Stats.Enemies++;

        }

        public override void Update(GameTime theGameTime)
        {
            Vector2 aVelocity = Vector2.Zero;

            // Edge checks use the camera's top-left corner and the screen size less the sprite
            // size, so the whole sprite stays in view.
            if (Position.Y >= Camera.Position.Y + GameMain.ScreenHeight - DisplayHeight)
                mYDirection = 0;

            if (Position.Y <= Camera.Position.Y)
                mYDirection = 1;

            if (Position.X <= Camera.Position.X)
                mXDirection = 1;

            if (Position.X >= Camera.Position.X + GameMain.ScreenWidth - DisplayWidth)
                mXDirection = 0;

            if (mXDirection == 1)
                aVelocity.X += 1.0f;
            else
                aVelocity.X -= 1.0f;

            // Vertical speed adds the camera's upward speed, in units of Speed, so the sprite keeps
            // its place on screen while the camera scrolls.
            if (mYDirection == 1)
                aVelocity.Y += 1.0f - Camera.Speed / Speed;
            else
                aVelocity.Y -= 1.0f + Camera.Speed / Speed;

            Vector2 aPossiblePosition = Position + aVelocity * Speed * (float)theGameTime.ElapsedGameTime.TotalSeconds;
            ValidatePosition(theGameTime, aPossiblePosition);

            // If Position differs from the requested position after ValidatePosition, the move was
            // changed, so that axis reverses.
            if (Position.X != aPossiblePosition.X)
            {
                if (mXDirection == 1)
                    mXDirection = 0;
                else
                    mXDirection = 1;
            }

            if (Position.Y != aPossiblePosition.Y)
            {
                if (mYDirection == 1)
                    mYDirection = 0;
                else
                    mYDirection = 1;

                // A vertical bounce also rerolls the horizontal direction, so the path doesn't
                // settle into a fixed loop.
                mXDirection = Utils.RandomBetween(0, 1);
            }

            // Rolled on every Update; a larger DifficultyBullets makes a result under 25 rarer, so
            // it fires fewer shots.
            if (Utils.RandomBetween(0, Constants.Settings.DifficultyBullets)<25)
            {
                SpriteBulletChaser aBullet = new SpriteBulletChaser(false,2);
                aBullet.LoadContent(mContentManager);
                aBullet.Position = new Vector2(Position.X + DisplayWidth/2, Position.Y + DisplayHeight/2);
                SpriteList.Add(aBullet);
            }

            if (mMines > 0 && Utils.RandomBetween(0, Constants.Settings.DifficultyBullets) < 10)
            {
                mMines--;
                SpriteStatic aSprite = new SpriteStatic(false);
                aSprite.LoadContent(mContentManager);
                aSprite.Position = new Vector2(Position.X + DisplayWidth / 2, Position.Y + DisplayHeight / 2);
                SpriteList.Add(aSprite);
            }

           base.Update(theGameTime);

        }

    }
}
