/*
 * Implements a carrier enemy driven by a four-step cycle: drift for a random time, hold for one
 * second, spin and jitter while launching SpriteBouncerScreen children one per second, then pick
 * new drift directions and count down a wave. When the wave count reaches zero it spawns explosion
 * and smoke at its centre and sets mStatus to Disabled. mElapsed and mWait, in milliseconds, time
 * the steps, and each step resets them as it hands over. Every frame it is nudged back toward the
 * visible vertical band, spins by mAngle and may fire chaser bullets when the main sprite is near.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace DistantGalaxies
{
    class SpriteUFOLauncher1 : Sprite
    {
        public enum StatusCustom
        {
            sSTEP1,
            sSTEP2,
            sSTEP3,
            sSTEP4
        };

        private StatusCustom mStatusCustom;

        double mWait;
        double mElapsed;
        /// <summary>
        /// The directions are compared with Cons direction values; mDirectionY keeps its default
        /// until step 4 first sets it.
        /// </summary>
        int mDirectionX;
        int mDirectionY;
        int mAngle;
        int mAngleSpeed;

        /// <summary>
        /// mMines is passed to each launched child, mWaves counts the cycles left, and mUFOLaunched
        /// counts children in the current wave against mTotalUFO.
        /// </summary>
        int mMines;
        int mWaves;
        int mTotalUFO;
        int mUFOLaunched;

        public SpriteUFOLauncher1(int totalUFO, int waves, int mines)
            : base()
        {
            mMines = mines;
            mTotalUFO = totalUFO;
            mWaves = waves;
            mElapsed = 0;
            mWait = 1000 + 1000 * Utils.RandomBetween(0, 3);
            mUFOLaunched = 0;
            mStatusCustom = StatusCustom.sSTEP1;
            mDirectionX = -1 + Utils.RandomBetween(0, 2);
            mAngle = 0;
            mAngleSpeed = 1;
        }

        public void LoadContent(ContentManager theContentManager)
        {
            LoadContent(theContentManager, "Sprites/carrier1", 1);
            AutoIncreaseFrame = false;      //  is only 1 frame, do not need increase it
            StopScrollUntilDies();
            Speed = 100;
            EnergyMax = 20;
            Energy = 20;
            Damage = 10;
            Origin = new Vector2(DisplayWidth / 2, DisplayHeight / 2);
            Stats.Enemies++;
        }

        public override void Update(GameTime theGameTime)
        {
            Vector2 nextPosition = Vector2.Zero;

            switch(mStatusCustom)
            {
                case StatusCustom.sSTEP1:
                    // nextPosition holds a per-axis direction of -1, 0 or +1 that is scaled by
                    // Speed and elapsed seconds after the switch; vertical drift stops at the top
                    // or bottom of the visible band.
                    if (mDirectionY == 1 && Position.Y <= (Camera.Position.Y + GameMain.ScreenHeight - DisplayHeight)) nextPosition.Y++;
                    if (mDirectionY == Cons.DIRECTION_UP && Position.Y > Camera.Position.Y) nextPosition.Y--;
                    if (mDirectionX == Cons.DIRECTION_LEFT) nextPosition.X--;
                    if (mDirectionX == Cons.DIRECTION_RIGHT) nextPosition.X++;
                    if (mElapsed > mWait)
                    {
                        mStatusCustom = StatusCustom.sSTEP2;
                        mWait = 1000.0;
                        mElapsed = 0;
                        mUFOLaunched = 0;
                    }
                    break;

                case StatusCustom.sSTEP2:
                    if (mElapsed > mWait)
                    {
                        // Step 2 only waits; the 2000 ms set here is the delay before the first
                        // launch, and the spin rises to 15 degrees per frame.
                        mWait = 2000.0f;
                        mElapsed = 0;
                        mAngleSpeed = 15;
                        mStatusCustom = StatusCustom.sSTEP3;
                    }
                    break;

                case StatusCustom.sSTEP3:
                    nextPosition.X += Utils.RandomBetween(-1, 1);
                    nextPosition.Y += Utils.RandomBetween(-1, 1);
                    if (mElapsed > mWait)
                    {
                        mWait = 1000.0f;
                        mElapsed = 0;

                        // Trace with mTotalUFO 3: children launch about 2, 3 and 4 seconds into
                        // step 3, then mUFOLaunched equals 3 and step 4 follows. With mTotalUFO 0
                        // nothing launches and the equality moves on after the first 2000 ms.
                        if (mTotalUFO > 0)
                        {
                            mUFOLaunched++;
                            SpriteBouncerScreen sprite = new SpriteBouncerScreen(mMines);
                            sprite.LoadContent(mContentManager);
                            sprite.Speed = 100;
                            // Centres the child on the launcher by subtracting half of each
                            // sprite's display size.
                            sprite.Position = new Vector2(Position.X + DisplayWidth / 2 - sprite.DisplayWidth / 2, Position.Y + DisplayHeight / 2 - sprite.DisplayHeight / 2);
                            sprite.StopScrollUntilDies();
                            SpriteList.Add(sprite);
                        }
                        if (mTotalUFO == mUFOLaunched)
                        {
                            mUFOLaunched = 0;
                            mStatusCustom = StatusCustom.sSTEP4;
                        }
                    }
                    break;
         
                // Step 4 lasts one frame and leaves mElapsed running from the last launch; a
                // positive mWaves drops by one, while zero or a negative count is left unchanged.
                case StatusCustom.sSTEP4:
                    mAngleSpeed = 1;
                    mWait = 2000 + Utils.RandomBetween(0, 2);
                    mDirectionX = -1 + Utils.RandomBetween(0, 2); 
                    mDirectionY = -1 + Utils.RandomBetween(0, 2);
                    if (mWaves > 0) mWaves--;
                    mStatusCustom = StatusCustom.sSTEP1;
                    break;
            }

            nextPosition = Position + nextPosition * Speed * (float)theGameTime.ElapsedGameTime.TotalSeconds;
            // A position outside the band is moved back by one pixel per frame rather than
            // clamped.
            if (nextPosition.Y < Camera.Position.Y) nextPosition.Y++;
            if (nextPosition.Y > Camera.Position.Y + GameMain.ScreenHeight - DisplayHeight) nextPosition.Y--;
            ValidatePosition(theGameTime, nextPosition);

            mElapsed += theGameTime.ElapsedGameTime.TotalMilliseconds;

            if (Vector2.Distance(GameMain.SpriteMain.Position, Position) < 180 * Scale)
            {
                if (Utils.RandomBetween(0, Constants.Settings.DifficultyBullets) < 500)
                {
                    SpriteBulletChaser sprite = new SpriteBulletChaser(true, 2);
                    sprite.LoadContent(mContentManager);
                    sprite.Position = new Vector2(Position.X + DisplayWidth / 2, Position.Y + DisplayHeight / 2);
                    SpriteList.Add(sprite);
                }
            }

            // Checked every frame, so a launcher built with zero waves is destroyed on its first
            // Update.
            if(mWaves == 0)
            {
                Vector2 theCentre = Vector2.Zero;
                theCentre.X = Position.X + DisplayWidth / 2;
                theCentre.Y = Position.Y + DisplayHeight / 2;
                GameMain.Explosion.SetMedium();
                GameMain.Explosion.AddParticles(theCentre);
                GameMain.Smoke.SetMedium();
                GameMain.Smoke.AddParticles(theCentre);
                mStatus = Status.Disabled;
            }

            mAngle += mAngleSpeed;
            // mAngle wraps at 360 degrees and is converted to radians for Rotation.
            if (!(mAngle < 360)) mAngle = 0;
            Rotation = mAngle * (float)Math.PI / 180;

            base.Update(theGameTime);
        }
    }
}
