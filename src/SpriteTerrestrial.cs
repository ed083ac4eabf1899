/*
 * Runs a ground tank that alternates between driving in a straight line and turning on the spot. A
 * direction change is triggered after 2000 ms of driving or when ValidatePosition reports a block;
 * it picks a new random mDirection and sets mChange. While mChange is set, the tank rotates one
 * degree per frame toward the angle for that direction and neither moves nor shoots. Once aligned
 * it drives again, may drop up to seven mines in total and fires bullets along its heading.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace DistantGalaxies
{
    class SpriteTerrestrial : Sprite

    {
        #region Internal variables
        private bool mChange;
        /// <summary>
        /// Each component uses its own code: 1 moves in the positive direction, 0 in the negative
        /// direction and -1 not at all. So (-1, -1) means standing still and is never chosen.
        /// </summary>
        private Vector2 mDirection;
        private int mFinalAngle;
        private int mAngle;
        private double mElapsed;
        private double mWait;
        private int mMines;
        private int mType;
        #endregion

        #region Constructors
        public SpriteTerrestrial(int type)
            : base()
        {                
            mType = type;
            mMines = 7;
            mWait = 2000;
            mChange = false;
            // The starting direction (-1, 1) drives along positive Y only, which matches the
            // starting angle of 180.
            mDirection = new Vector2(-1, 1);
            mFinalAngle = 180;
            mAngle = 180;
            mElapsed = 0;
        }
        #endregion

        #region Public methods
        public void LoadContent(ContentManager theContentManager)
        {
            // Type 2 is the tougher tank, with higher speed, energy and score, and it also calls
            // StopScrollUntilDies. Any other value gives the weak default tank.
            switch (mType)
            {
                case 2:
                    {
                        LoadContent(theContentManager, "Sprites/tank2", 1);
                        Speed = 250;
                        EnergyMax = 25;
                        Energy = 25;
                        Score = 2000;
                        Damage = 60;
                        StopScrollUntilDies();
                        break;
                    }
                default:
                    {
                        LoadContent(theContentManager, "Sprites/tank1", 1);
                        Speed = 50;
                        EnergyMax = 3;
                        Energy = 3;
                        Damage = 3;
                        break;
                    }
            }
            // Centring the origin makes Rotation pivot around the middle of the sprite. The angle
            // is kept in degrees and converted to radians.
            this.Origin = new Vector2(DisplayWidth / 2, DisplayHeight / 2);
            this.Rotation = mAngle * (float)(Math.PI / 180);

            Stats.Enemies++;
        }
        #endregion

        #region Overriden methods
        public override void Update(GameTime theGameTime)
        {
            SpriteStatic mine;
            Vector2 spawnPosition;
            SpriteBulletDirect bullet;
            Vector2 bulletDirection;

            #region Rotate sprite if changing
            if (mChange == true)
            {
                // Target angles in degrees: (1, 0) 45, (1, -1) 90, (1, 1) 135, (0, 0) 315, (0, -1)
                // 270, (0, 1) 225, (-1, 0) 0, (-1, 1) 180.
                if (mDirection.X == 1) // Left / Right / Up
                {
                    if (mDirection.Y == 0)
                        mFinalAngle = 45;
                    else if (mDirection.Y == -1)
                        mFinalAngle = 90;
                    else if (mDirection.Y == 1)
                        mFinalAngle = 135;
                }
                else if (mDirection.X == 0) // Down
                {

                    if (mDirection.Y == 0)
                        mFinalAngle = 315;
                    else if (mDirection.Y == -1)
                        mFinalAngle = 270;
                    else if (mDirection.Y == 1)
                        mFinalAngle = 225;
                }
                else if (mDirection.X == -1) // Left / Right / Up
                {
                    if (mDirection.Y == 0)
                        mFinalAngle = 0;
                    else if (mDirection.Y == 1)
                        mFinalAngle = 180;

                    else
                        mFinalAngle = 0;
                }
                // Angles are not wrapped, so a turn from 315 to 0 steps down through all 315
                // degrees, one per frame. When the angle matches, turning ends and the 2000 ms
                // driving timer restarts.
                if (mAngle < mFinalAngle)
                {
                    mAngle ++;
                    Rotation = mAngle * (float)(Math.PI / 180);
                }
                else if (mAngle > mFinalAngle)
                {
                    mAngle --;
                    this.Rotation = mAngle * (float)(Math.PI / 180);
                }
                else
                {
                    mChange = false;
                    mElapsed = 0;
                    mWait = 2000;
                }
            }
            #endregion

            #region Calculate final Position
            Vector2 nextPosition = Vector2.Zero;
            if (mChange == false)
            {
                if (mDirection.X == 1)
                    nextPosition.X += 1;
                if (mDirection.X == 0)
                    nextPosition.X += -1;
                if (mDirection.Y == 1)
                    nextPosition.Y += 1;
                if (mDirection.Y == 0)
                    nextPosition.Y += -1;

                // After the wait, both components are rerolled until the pair is not (-1, -1), so
                // the new direction moves the tank along at least one axis.
                if (mElapsed > mWait)
                {
                    mChange = true;
                    this.mDirection.X = -1;
                    mDirection.Y = -1;
                    while (mDirection.X == -1 && mDirection.Y == -1)
                    {
                        mDirection.X = -1 + Utils.RandomBetween(0, 2);
                        mDirection.Y = -1 + Utils.RandomBetween(0, 2);
                    }
                }
                mElapsed += theGameTime.ElapsedGameTime.TotalMilliseconds;
            }
            // Speed is in pixels per second. While turning, nextPosition is zero, so the position
            // stays the same.
            nextPosition = this.Position + nextPosition * Speed * (float)theGameTime.ElapsedGameTime.TotalSeconds;
            #endregion

            #region Update and check for blocking
            bool blocked;
            // When ValidatePosition reports the move as blocked, a new direction is drawn the same
            // way as after the timer, and the tank turns before moving again.
            ValidatePosition(theGameTime, nextPosition, out blocked);
            if (blocked)
            {                
                mChange = true;
                mDirection.X = -1;
                mDirection.Y = -1;
                while (mDirection.X == -1 && mDirection.Y == -1)
                {
                    mDirection.X = -1 + Utils.RandomBetween(0, 2);
                    mDirection.Y = -1 + Utils.RandomBetween(0, 2);
                }                
            }
            #endregion
            
            #region Generate block
            if (!mChange)
            { 
                // A mine drops at the tank's centre only when a draw up to
                // Constants.Settings.DifficultyBullets is below 25, and at most seven drop over
                // the tank's life.
                if (mMines > 0)
                { 
                    if (Utils.RandomBetween(0, Constants.Settings.DifficultyBullets)<25)
                    {
                        mine = new SpriteStatic(false);
                        mine.LoadContent(this.mContentManager);
                                    
                        spawnPosition = Vector2.Zero;

                        spawnPosition.X = this.Position.X + (DisplayWidth / 2);
                        spawnPosition.Y = this.Position.Y + (DisplayHeight / 2);

                        mine.Position = spawnPosition;

                        SpriteList.Add(mine);
                        mMines--;
                    }
                }
            }
            if (!mChange)
            {
                if (Utils.RandomBetween(0, Constants.Settings.DifficultyBullets)<250)
                {
                    // Converts the direction codes into a real vector. For mDirection (0, 1) the
                    // bullet flies along (-1, 1), and a -1 component leaves that axis at 0.
                    bulletDirection = Vector2.Zero;
                    if (mDirection.X == 1)
                        bulletDirection.X = 1;
                    else if (mDirection.X == 0)
                        bulletDirection.X = -1;
                    if (mDirection.Y == 1)
                        bulletDirection.Y = 1;
                    else if (mDirection.Y == 0)
                        bulletDirection.Y = -1;

                    bullet = new SpriteBulletDirect(bulletDirection, 2);
                    bullet.LoadContent(this.mContentManager);

                    // The bullet spawns centred on the tank's centre.
                    spawnPosition.X = this.Position.X + (DisplayWidth / 2) - (bullet.DisplayWidth / 2);
                    spawnPosition.Y = this.Position.Y + (DisplayHeight / 2) - (bullet.DisplayHeight / 2);

                    bullet.Position = spawnPosition;

                    SpriteList.Add(bullet);
                }
            }
            #endregion

            base.Update(theGameTime);
        }
        #endregion
    }
}
