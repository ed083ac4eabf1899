/*
 * Implements an enemy that sways sideways around a home point, drops down while firing at random,
 * then either dives at the main sprite or flies back home. Update handles one state per frame,
 * cycling sSTOPPED, sADVANCING, then sATTACKING or sRETURNING, and back to sSTOPPED; mElapsed and
 * mWait, in milliseconds, end each timed state. After the switch, a frame in sADVANCING may also
 * fire a bullet built with false.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace DistantGalaxies
{
    class SpriteWaveUpDown : Sprite
    {
        public enum StatusCustom
        {
            sADVANCING,
            sRETURNING,
            sSTOPPED,
            sATTACKING
        };

        private StatusCustom mStatusCustom;

        double mWait;
        double mElapsed;
        int mDirectionX;
        Vector2 mPositionOrig;
        Vector2 mPositionOrigAttack;
        Vector2 mPositionDest;
        /// <summary>
        /// mt is the distance covered along the dive and mT its length in pixels;
        /// mPositionOrigAttack is where the dive began.
        /// </summary>
        double mt;
        double mT;

        public SpriteWaveUpDown()
            : base()
        {
            mDirectionX = Cons.DIRECTION_RIGHT;
            mStatusCustom = StatusCustom.sSTOPPED;
            mWait = 2000 + 1000 * Utils.RandomBetween(0, 1);
            mElapsed = 0;
        }

        public void LoadContent(ContentManager theContentManager)
        {
            LoadContent(theContentManager, "Sprites/ufo3", 10);
            EnergyMax = 3;
            Energy = 3;
            Speed = 90;
            Score = 200;
            Stats.Enemies++;
        }

        public override void Update(GameTime theGameTime)
        {
            // Vector2.Zero doubles as unset, so home is taken from Position on the first Update.
            if(mPositionOrig == Vector2.Zero) mPositionOrig = Position;

            bool theCollision;
            Vector2 nextPosition;
            switch(mStatusCustom)
            {
                case StatusCustom.sSTOPPED:
                    nextPosition = Vector2.Zero;
                    if(mElapsed > mWait)
                    {
                        mStatusCustom = StatusCustom.sADVANCING;
                        mWait = 1000 + 1000 * Utils.RandomBetween(0, 1);
                        mElapsed = 0;
                    }
                    else
                    {
                        // The swing flips once the sprite is more than 50 × Scale pixels from
                        // home, so starting at home it swings about ±50 × Scale; at Speed 90 and
                        // Scale 1 a 100-pixel leg takes about 1.1 s.
                        if (Math.Abs(Vector2.Distance(mPositionOrig, Position)) > (50 * Scale))
                        {
                            if(mDirectionX == Cons.DIRECTION_LEFT) mDirectionX = Cons.DIRECTION_RIGHT;
                            else mDirectionX = Cons.DIRECTION_LEFT;
                        }
                        if (mDirectionX == Cons.DIRECTION_LEFT) nextPosition.X--;
                        if (mDirectionX == Cons.DIRECTION_RIGHT) nextPosition.X++;
                    }

                    // On the frame the timer ends nextPosition is still zero, so the sprite is
                    // validated in place.
                    nextPosition = Position + nextPosition * Speed * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                    ValidatePosition(theGameTime, nextPosition);
                    break;

                case StatusCustom.sRETURNING:
                    nextPosition = Vector2.Zero;
                    // Each axis moves only while it is more than 5 pixels off, so the sprite
                    // settles within 5 pixels and is then placed exactly at home.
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
                    ValidatePosition(theGameTime,nextPosition, out theCollision);
                    // A collision makes the current position the new home; mWait and mElapsed are
                    // left as they were, so the stopped timer may already have run out.
                    if(theCollision) { mStatusCustom = StatusCustom.sSTOPPED; mPositionOrig = Position; }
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
                        // sRETURNING is chosen when the draw is below 2; otherwise the sprite
                        // dives at a point up to 25 pixels up and left of the main sprite.
                        if (Utils.RandomBetween(0, 5) < 2)
                        {
                            mStatusCustom = StatusCustom.sRETURNING;
                            mWait = 1000 + 1000 * Utils.RandomBetween(0, 2);
                            mElapsed = 0;
                        }
                        else
                        {
                            mPositionDest.X = GameMain.SpriteMain.Position.X - 25 + Utils.RandomBetween(0, 25);
                            mPositionDest.Y = GameMain.SpriteMain.Position.Y - 25 + Utils.RandomBetween(0, 25);
                            mt = 0;
                            mPositionOrigAttack = Position;
                            int distanceInPixelsX = (int)Math.Abs(mPositionDest.X - mPositionOrigAttack.X);
                            int distanceInPixelsY = (int)Math.Abs(mPositionDest.Y - mPositionOrigAttack.Y);
                            // mT is the larger axis distance, so the dive lasts about mT / Speed
                            // seconds; for example 300 pixels at speed 90 takes about 3.3 s. It
                            // is at least 1, so a zero distance keeps mt / mT defined.
                            if (distanceInPixelsX > distanceInPixelsY) mT = distanceInPixelsX;
                            else mT = Math.Max(distanceInPixelsY, 1);
                            mStatusCustom = StatusCustom.sATTACKING;
                            mWait = 2000 + 1000 * Utils.RandomBetween(0, 1);
                            mElapsed = 0;
                        }
                    }
                    else
                    {
                        // Moves one unit straight down, scaled by Speed and elapsed seconds.
                        nextPosition = Vector2.Zero;
                        nextPosition.Y++;
                        nextPosition = Position + nextPosition * Speed * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                        ValidatePosition(theGameTime, nextPosition);
                    }
                    break;

                case StatusCustom.sATTACKING:
                    // The dive ends on the timer alone, not on reaching the destination.
                    if(mElapsed > mWait)
                    {
                        mStatusCustom = StatusCustom.sRETURNING;
                        mWait = 1000 + 1000 * Utils.RandomBetween(0, 2);
                        mElapsed = 0;
                    }
                    else
                    {
                        // fraction is taken before mt grows, so the first dive frame stays at the
                        // start; past the destination fraction exceeds 1 and motion continues
                        // along the same line.
                        double fraction = mt / mT;
                        mt += (Speed * (float)theGameTime.ElapsedGameTime.TotalSeconds);

                        nextPosition = Vector2.Zero;
                        nextPosition.X = (int)(fraction * mPositionDest.X + (1 - fraction) * mPositionOrigAttack.X);
                        nextPosition.Y = (int)(fraction * mPositionDest.Y + (1 - fraction) * mPositionOrigAttack.Y);

                        // During a dive the draw must fall below 200, a lower threshold than the
                        // 500 the other enemies use, and the bullet gets Speed 200.
                        if(Utils.RandomBetween(0, Constants.Settings.DifficultyBullets) < 200)
                        {
                            SpriteBulletChaser sprite = new SpriteBulletChaser(true, 2);
                            sprite.LoadContent(mContentManager);
                            sprite.Speed = 200;
                            sprite.Position = new Vector2(Position.X + DisplayWidth / 2, Position.Y + DisplayHeight / 2);
                            SpriteList.Add(sprite);
                        }
                        ValidatePosition(theGameTime, nextPosition);
                    }
                    break;
            }

            mElapsed += theGameTime.ElapsedGameTime.TotalMilliseconds;

            // Tested after the switch, so the frame that enters sADVANCING from sSTOPPED can
            // already fire.
            if(mStatusCustom == StatusCustom.sADVANCING)
            {
                //  fire sometimes, no matter the distance
                if (Utils.RandomBetween(0, Constants.Settings.DifficultyBullets) < 100)
                {
                    SpriteBulletChaser sprite = new SpriteBulletChaser(false, 2);
                    sprite.LoadContent(mContentManager);
                    sprite.Position = new Vector2(Position.X + DisplayWidth / 2, Position.Y + DisplayHeight / 2);
                    SpriteList.Add(sprite);
                }
            }

            base.Update(theGameTime);
        }
    }
}
