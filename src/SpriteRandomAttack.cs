/*
 * Implements an enemy that alternates between flying in a straight line to a random target and
 * pausing, and fires chaser bullets while the main sprite is close. LoadContent sets its stats,
 * counts it in Stats.Enemies and picks the first target, so it must run before Update.
 * CalculateTarget picks destination and speed and marks the origin unset with (-1,-1); the next
 * attacking Update then captures the origin and the trip length mT. A collision or arrival starts
 * a timed stop, after which CalculateTarget picks a new trip.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace DistantGalaxies
{
    class SpriteRandomAttack : Sprite
    {
        public enum StatusCustom
        {
            sATTACKING,
            sSTOPPED
        };

        private StatusCustom mStatusCustom;

        Vector2 mPositionDest;
        /// <summary>
        /// (-1,-1) is a sentinel meaning the origin must be taken from Position on the next
        /// attacking frame.
        /// </summary>
        Vector2 mPositionOrig;
        /// <summary>
        /// mt is the distance covered so far and mT the trip length, both in pixels; mWait and
        /// mElapsed are milliseconds.
        /// </summary>
        double mt;
        double mT;
        double mWait;
        double mElapsed;

        public SpriteRandomAttack()
            : base()
        {
            mStatusCustom = StatusCustom.sATTACKING;
        }

        public void LoadContent(ContentManager theContentManager)
        {
            LoadContent(theContentManager, "Sprites/bigsphere", 3);
            StopScrollUntilDies();
            EnergyMax = 20;
            Energy = 20;
            Score = 1500;
            Damage = 60;
            Stats.Enemies++;
            CalculateTarget();
        }

        private void CalculateTarget()
        {
            //  sometimes calculate a position near the main character
            if (Utils.RandomBetween(0, 4) == 0)
            {
                //  goes fast because is very dangerous
                Speed = Utils.RandomBetween(200, 300);
                // The -25 plus a 0 to 25 draw puts the target at the main sprite's position or up
                // to 25 pixels up and left of it.
                mPositionDest.X = GameMain.SpriteMain.Position.X - 25 + Utils.RandomBetween(0, 25);
                mPositionDest.Y = GameMain.SpriteMain.Position.Y - 25 + Utils.RandomBetween(0, 25);
            }
            else
            {
                //  otherwise go a bit slower
                Speed = Utils.RandomBetween(150, 200);
                mPositionDest.X = Utils.RandomBetween(0, GameMain.ScreenWidth - 1);
                mPositionDest.Y = Camera.Position.Y + Utils.RandomBetween(0, GameMain.ScreenHeight);
            }
            mt = 0;
            mPositionOrig.X = -1;
            mPositionOrig.Y = -1;
        }

        public override void Update(GameTime theGameTime)
        {
            float x = Position.X;
            float y = Position.Y;

            switch (mStatusCustom)
            {
                case StatusCustom.sATTACKING:
                    if (mPositionOrig.X == -1 && mPositionOrig.Y == -1)
                    {
                        mPositionOrig = Position;
                        int distanceInPixelsX = (int)Math.Abs(mPositionDest.X - mPositionOrig.X);
                        int distanceInPixelsY = (int)Math.Abs(mPositionDest.Y - mPositionOrig.Y);
                        // mT is the larger axis distance, so the trip takes about mT / Speed
                        // seconds; for example 400 pixels at speed 200 takes 2 s. It is at least 1,
                        // so a zero distance keeps mt / mT defined.
                        if (distanceInPixelsX > distanceInPixelsY) mT = distanceInPixelsX;
                        else mT = Math.Max(distanceInPixelsY, 1);
                    }

                    // fraction is read before mt grows, so the first frame of a trip stays at the
                    // origin; fraction can pass 1, and the sprite then keeps moving along the same
                    // line past the destination until the arrival test or a collision stops it.
                    double fraction = mt / mT;
                    mt += (Speed * (float)theGameTime.ElapsedGameTime.TotalSeconds);

                    x = (int)(fraction * mPositionDest.X + (1 - fraction) * mPositionOrig.X);
                    y = (int)(fraction * mPositionDest.Y + (1 - fraction) * mPositionOrig.Y);
                    break;
            }

            Vector2 nextPosition = Vector2.Zero;
            nextPosition.X = x;
            nextPosition.Y = y;
            bool theCollision;
            // In sSTOPPED the first switch leaves x and y at Position, so the sprite is validated
            // in place.
            ValidatePosition(theGameTime, nextPosition, out theCollision);
            if (theCollision)
            {
                mStatusCustom = StatusCustom.sSTOPPED;
                mWait = 1000 + 1000 * Utils.RandomBetween(0, 1);
                mElapsed = 0;
            }

            switch (mStatusCustom)
            {
                case StatusCustom.sATTACKING:
                    //  if collided with the target then wait for a bit
                    if (Vector2.Distance(mPositionDest, Position) < 10 * Scale)
                    {
                        mStatusCustom = StatusCustom.sSTOPPED;
                        mWait = 1000 + 1000 * Utils.RandomBetween(0, 1);
                        mElapsed = 0;
                    }

                    break;

                case StatusCustom.sSTOPPED:
                    // mElapsed counts milliseconds since the stop began; once it passes mWait,
                    // which is 1000 ms plus 1000 per unit of the random draw, a new trip starts.
                    if (mElapsed > mWait)
                    {
                        mStatusCustom = StatusCustom.sATTACKING;
                        CalculateTarget();
                    }
                    break;
            }

            mElapsed += theGameTime.ElapsedGameTime.TotalMilliseconds;

            //  fire 
            if (Vector2.Distance(GameMain.SpriteMain.Position, Position) < 180 * Scale)
            {
                // Firing is rolled every frame while within 180 × Scale pixels: a draw bounded by
                // DifficultyBullets must be below 500, and the bullet starts at the sprite's
                // centre.
                if (Utils.RandomBetween(0, Constants.Settings.DifficultyBullets) < 500)
                {
                    SpriteBulletChaser sprite = new SpriteBulletChaser(true,2);
                    sprite.LoadContent(mContentManager);
                    sprite.Position = new Vector2(Position.X + DisplayWidth / 2, Position.Y + DisplayHeight / 2);
                    SpriteList.Add(sprite);
                }
            }
            base.Update(theGameTime);
        }
    }
}
