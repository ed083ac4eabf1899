/*
 * Implements a formation enemy that sways at home, drops downward, then either lunges at the main
 * sprite while firing or flies back home. Update runs one state per frame: sIDLE records the
 * current position as home and enters sSTOPPED, which sways until its timer ends and then enters
 * sADVANCING; after its timer that picks sATTACK or sRETURNING, sATTACK ends in sRETURNING, and
 * sRETURNING ends in sSTOPPED once home. A collision reported by ValidatePosition while moving
 * sends it to sIDLE, so the place where it hit becomes the new home. mElapsed grows by the frame
 * time in milliseconds after every state.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace DistantGalaxies
{
    class SpriteWaveAttack : Sprite
    {
        public enum StatusCustom
        {
            sIDLE,
            sSTOPPED,
            sADVANCING,
            sRETURNING,
            sATTACK
        };

        private StatusCustom mStatusCustom;

        double mWait;
        double mElapsed;
        /// <summary>
        /// mPositionOrig is home, set in sIDLE; mPositionOrigAttack is where the current dive
        /// began.
        /// </summary>
        Vector2 mPositionOrig;
        Vector2 mPositionOrigAttack;
        Vector2 mPositionDest;
        /// <summary>
        /// mt and mT drive the straight-line dive; mDistance counts sway frames and mDirection is
        /// the sway side.
        /// </summary>
        double mt;
        double mT;
        int mDistance;
        int mDirection;

        public SpriteWaveAttack()
            : base()
        {
            mDistance = 0;
            mStatusCustom = StatusCustom.sIDLE;
            mWait = 2000 + 1000 * Utils.RandomBetween(0, 3);
            mElapsed = 0;
            mDirection = Cons.DIRECTION_RIGHT;
        }

        public void LoadContent(ContentManager theContentManager)
        {
            LoadContent(theContentManager, "Sprites/ufo9", 10);
            Damage = 5;
            EnergyMax = 5;
            Energy = 5;
            Speed = 150;
            Stats.Enemies++;
        }

        public override void Update(GameTime theGameTime)
        {
            bool theCollision;
            Vector2 nextPosition;
            switch (mStatusCustom)
            {
                case StatusCustom.sIDLE:
                    mPositionOrig = Position;
                    mStatusCustom = StatusCustom.sSTOPPED;
                    mElapsed = 0;
                    break;

                case StatusCustom.sSTOPPED:
                    if(mElapsed > mWait)
                    {
                        mStatusCustom = StatusCustom.sADVANCING;
                        mWait = 2000 + 1000 * Utils.RandomBetween(0, 1);
                        mElapsed = 0;
                    }
                    else
                    {
                        nextPosition = Vector2.Zero;
                        // The sway is counted in frames: a step is taken on every third frame and
                        // the side flips after 100 frames, so each leg has 34 moving frames (0, 3,
                        // …, 99) whatever the frame rate.
                        if((mDistance % 3) == 0)
                        {
                            if(mDirection == Cons.DIRECTION_LEFT) nextPosition.X--;
                            else nextPosition.X++;
                        }
                        mDistance++;
                        if(mDistance == 100)
                        {
                            if(mDirection == Cons.DIRECTION_LEFT) mDirection = Cons.DIRECTION_RIGHT;
                            else mDirection = Cons.DIRECTION_LEFT;
                            mDistance = 0;
                        }

                        // The unit step is scaled by Speed and elapsed seconds, so at Speed 150
                        // and 1/60 s a step moves 2.5 pixels.
                        nextPosition = Position + nextPosition * Speed * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                        ValidatePosition(theGameTime, nextPosition);
                    }
                    break;

                case StatusCustom.sRETURNING:
                    nextPosition = Vector2.Zero;
                    // Each axis steps toward home only while it is more than 5 pixels off; once
                    // both axes are within 5 pixels the sprite is placed exactly at home.
                    if (Math.Abs(Position.X - mPositionOrig.X) > 5)
                    {
                        if(Position.X < mPositionOrig.X) nextPosition.X++;
                        if(Position.X > mPositionOrig.X) nextPosition.X--;
                    }
                    if (Math.Abs(Position.Y - mPositionOrig.Y) > 5)
                    {
                        if (Position.Y < mPositionOrig.Y) nextPosition.Y++;
                        if (Position.Y > mPositionOrig.Y) nextPosition.Y--;
                    }

                    nextPosition = Position + nextPosition * Speed * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                    ValidatePosition(theGameTime, nextPosition, out theCollision);
                    if(theCollision) mStatusCustom = StatusCustom.sIDLE;
                    else if (Math.Abs(Position.X - mPositionOrig.X) <= 5 &&
                             Math.Abs(Position.Y - mPositionOrig.Y) <= 5)
                    {
                        ValidatePosition(theGameTime, mPositionOrig);
                        mStatusCustom = StatusCustom.sSTOPPED;
                        mWait = 2000 + 1000 * Utils.RandomBetween(0, 3);
                        mElapsed = 0;
                    }

                    break;

                case StatusCustom.sADVANCING:
                    if (mElapsed > mWait)
                    {
                        // Most draws choose a dive at a point up to 25 pixels up and left of the
                        // main sprite; the rest go straight to sRETURNING without resetting the
                        // timer.
                        if (Utils.RandomBetween(0, 3) > 0)
                        {
                            mPositionDest.X = GameMain.SpriteMain.Position.X - 25 + Utils.RandomBetween(0, 25);
                            mPositionDest.Y = GameMain.SpriteMain.Position.Y - 25 + Utils.RandomBetween(0, 25);
                            mt = 0;
                            mPositionOrigAttack = Position;
                            int distanceInPixelsX = (int)Math.Abs(mPositionDest.X - mPositionOrigAttack.X);
                            int distanceInPixelsY = (int)Math.Abs(mPositionDest.Y - mPositionOrigAttack.Y);
                            // mT is the larger axis distance, so the dive lasts about mT / Speed
                            // seconds; for example 450 pixels at speed 150 takes 3 s. It is at
                            // least 1, so a zero distance keeps mt / mT defined.
                            if (distanceInPixelsX > distanceInPixelsY) mT = distanceInPixelsX;
                            else mT = Math.Max(distanceInPixelsY, 1);

                            // The dive lasts for this new mWait whether or not the destination has
                            // been reached.
                            mWait = 2000 + 1000 * Utils.RandomBetween(0, 2);
                            mElapsed = 0;
                            mStatusCustom = StatusCustom.sATTACK;
                        }
                        else mStatusCustom = StatusCustom.sRETURNING;
                    }
                    else
                    {
                        // Moves straight down until the timer ends; a collision returns it to
                        // sIDLE and a new home.
                        nextPosition = Vector2.Zero;
                        nextPosition.Y++;
                        nextPosition = Position + nextPosition * Speed * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                        ValidatePosition(theGameTime, nextPosition, out theCollision);
                        if (theCollision) mStatusCustom = StatusCustom.sIDLE;
                    }
                    break;

                case StatusCustom.sATTACK:
                    if (mElapsed > mWait) mStatusCustom = StatusCustom.sRETURNING;
                    else
                    {
                        // fraction uses mt before it grows, and beyond 1 the sprite keeps moving
                        // past the destination along the same line until the timer ends.
                        double fraction = mt / mT;
                        mt += (Speed * (float)theGameTime.ElapsedGameTime.TotalSeconds);

                        nextPosition = Vector2.Zero;
                        nextPosition.X = (int)(fraction * mPositionDest.X + (1 - fraction) * mPositionOrigAttack.X);
                        nextPosition.Y = (int)(fraction * mPositionDest.Y + (1 - fraction) * mPositionOrigAttack.Y);
                        ValidatePosition(theGameTime, nextPosition, out theCollision);
                        if (theCollision) mStatusCustom = StatusCustom.sIDLE;

                        // Firing here has no distance test: each attack frame rolls against
                        // DifficultyBullets, and the bullet starts at the centre with Speed 200.
                        if (Utils.RandomBetween(0, Constants.Settings.DifficultyBullets) < 500)
                        {
                            SpriteBulletChaser sprite = new SpriteBulletChaser(true, 2);
                            sprite.LoadContent(mContentManager);
                            sprite.Speed = 200;
                            sprite.Position = new Vector2(Position.X + DisplayWidth / 2, Position.Y + DisplayHeight / 2);
                            SpriteList.Add(sprite);
                        }
                    }
                    break;
            }

            mElapsed += theGameTime.ElapsedGameTime.TotalMilliseconds;
            base.Update(theGameTime);
        }


    }
}
