/*
 * A spinning mine that cycles between visible and hidden. After a first random wait it enters a
 * blinking stage, turns invisible, blinks again and returns to idle, and each later stage lasts
 * just over two seconds. It turns one degree per frame, so its spin speed depends on the frame
 * rate.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace DistantGalaxies
{
    class SpriteRandomInvisible : Sprite
    {
        public enum StatusCustom
        {
            sDISAPPEARING = 0,
            sINVISIBLE,
            sIDLE,
            sAPPEARING
        }
        
        StatusCustom mStatusCustom;
        double mWait;
        double mElapsed;
        int mAngle;

        public SpriteRandomInvisible()
        {
            // The int RandomBetween includes both ends, so the first wait is 1000, 2000 or 3000
            // milliseconds.
            mWait = 1000 * Utils.RandomBetween(1,3);
            mElapsed = 0;
            mStatusCustom = StatusCustom.sIDLE;
            mAngle = 0;
        }
        public void LoadContent(ContentManager theContentManager)
        {
            LoadContent(theContentManager, "Sprites/mine1", 1);
            EnergyMax = 15;
            Energy = 15;
            Damage = 8;

            // Putting the origin at the centre makes Rotation spin the mine about its middle.
            Origin = new Vector2(DisplayWidth / 2, DisplayHeight / 2);

            Stats.Enemies++;
        }
        public override void Update(GameTime theGameTime)
        {
            // The stage changes on the first frame where the elapsed time exceeds the wait. The
            // counter then resets to zero, so any time past the wait is dropped.
            if (mElapsed > mWait)
            {
                switch (mStatusCustom)
                {
                    case StatusCustom.sIDLE: 
                        mStatusCustom = StatusCustom.sDISAPPEARING;
                        SetBlinkingTime(3);
                        mWait = 2000;
                        mElapsed = 0;
                        
                        break;
                    case StatusCustom.sDISAPPEARING: 
                        mStatusCustom = StatusCustom.sINVISIBLE;
                        mStatus = Sprite.Status.Invisible;
                     mWait = 2000;
                    mElapsed = 0;
                    break;
                case StatusCustom.sINVISIBLE: 
                    mStatusCustom = StatusCustom.sAPPEARING;
                    SetBlinkingTime(3);
                    mWait = 2000;
                    mElapsed = 0;
                    break;
                case StatusCustom.sAPPEARING: 
                    mStatusCustom = StatusCustom.sIDLE;
                    mStatus = Sprite.Status.Idle;
                    mWait = 2000;
                    mElapsed = 0;
                    break;
                }
            }
            ValidatePosition(theGameTime, Position);
            // mAngle wraps at 360 degrees and is then converted to radians; for example, 90
            // becomes about 1.571.
            mAngle++; if(mAngle>=360 ) mAngle=0;
            Rotation = mAngle * (float)Math.PI/180f;

            mElapsed = mElapsed + theGameTime.ElapsedGameTime.TotalMilliseconds;

            base.Update(theGameTime);
        }
    }
}
