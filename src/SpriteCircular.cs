/*
 * Drives an enemy that circles a centre point fixed at the spot where it stands on its first
 * update. When mExpand is set, it also pulses its orbit radius through an idle, expanding, fixed
 * and collapsing cycle timed in milliseconds. Each Update captures the centre if needed, steps the
 * angle, runs that cycle, and places the sprite on the circle through ValidatePosition. A reported
 * out-of-bounds move reverses the orbit and forces a collapse. While mMines is above zero, it may
 * also drop a SpriteStatic at its centre.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace DistantGalaxies
{
    class SpriteCircular : Sprite
    {
        public enum StatusCustom
        {
            sIDLE,
            sEXPANDING,
            sCOLLAPSING,
            sFIXED
        }

        /// <summary>
        /// Vector2.Zero marks a centre that has not been captured yet; Update replaces it with the
        /// current Position.
        /// </summary>
        Vector2 mPosCenter;

        /// <summary>
        /// A value of 1 increases mDegree each frame, and any other value decreases it; hitting the
        /// bounds toggles it between 1 and 0.
        /// </summary>
        int mDirection;

        /// <summary>
        /// Mines left to drop; each spawn decrements it, and none are dropped at zero.
        /// </summary>
        int mMines;

        double mDegree;

        float mRadius;

        private StatusCustom mStatusCustom;

        bool mExpand;

        /// <summary>
        /// Milliseconds the current radius state lasts, measured against mElapsed, which Update
        /// builds up only while mExpand is set.
        /// </summary>
        double mWait;

        double mElapsed;

        /// <summary>
        /// Baseline radius; it is used on the first update, and collapsing stops at it.
        /// </summary>
        float mRadiusSource;

        /// <summary>
        /// Selects the texture in LoadContent: 4 loads bullet4, and every other value loads ufo8.
        /// </summary>
        int mType;

        public SpriteCircular(float radius, bool expand, int mines, int type)
        {
            this.mType = type;
            this.mMines = mines;
            this.mExpand = expand;

            this.mDegree = 0;
            this.mPosCenter = Vector2.Zero;
            this.mDirection = Utils.RandomBetween(0, 1);
            this.mStatusCustom = StatusCustom.sIDLE;
            this.mRadiusSource = radius;
            this.mWait = 3000 + (1000 * Utils.RandomBetween(0, 1));
            this.mElapsed = 0;
        }

        public void LoadContent(ContentManager theContentManager)
        {
            switch (this.mType)
            {
                case 4:
                    LoadContent(theContentManager, "Sprites/bullet4", 3);
                    break;
                case 8:
                default:
                    LoadContent(theContentManager, "Sprites/ufo8", 3);
                    break;
            }

            this.EnergyMax = 4;

            this.Energy = 4;

            this.Speed = 100;

            this.Damage = 2;

            Stats.Enemies++;
        }

        public override void Update(GameTime theGameTime)
        {
            // The centre and radius are taken from wherever Position is on the first Update, not
            // in the constructor.
            if (this.mPosCenter == Vector2.Zero)
            {
                this.mPosCenter = this.Position;
                this.mRadius = this.mRadiusSource;
            }

            if (mDirection == 1)
                mDegree += 1;
            else
                mDegree -= 1;

            if (this.mExpand)
            {
                // State changes happen only once the wait has run out; until then, only the
                // expanding state changes the radius.
                if (this.mElapsed >= this.mWait)
                {
                    switch (this.mStatusCustom)
                    {
                        case StatusCustom.sIDLE:
                            this.mStatusCustom = StatusCustom.sEXPANDING;
                            // Expanding lasts 1000 ms plus 1000 times a random draw, growing 0.5
                            // per frame, so at 60 frames per second one second adds about 30 to
                            // the radius.
                            this.mWait = 1000 + (1000 * Utils.RandomBetween(0, 1));
                            this.mElapsed = 0;
                            break;

                        case StatusCustom.sEXPANDING:
                            this.mStatusCustom = StatusCustom.sFIXED;
                            // The fixed state's wait can be 0 ms, in which case collapsing starts
                            // on the next frame.
                            this.mWait = (1000 * Utils.RandomBetween(0, 1));
                            this.mElapsed = 0;
                            break;

                        case StatusCustom.sFIXED:
                            this.mWait = 2000 + (1000 * Utils.RandomBetween(0, 1));
                            this.mElapsed = 0;
                            this.mStatusCustom = StatusCustom.sCOLLAPSING;
                            break;

                        case StatusCustom.sCOLLAPSING:
                            // Collapse shrinks 0.5 per frame only once the wait has run out, so it
                            // continues every frame until the radius is back to mRadiusSource.
                            this.mRadius -= 0.5f;

                            if (this.mRadius <= this.mRadiusSource)
                            {
                                this.mRadius = this.mRadiusSource;
                                this.mStatusCustom = StatusCustom.sIDLE;
                                this.mWait = 3000 + (1000 * Utils.RandomBetween(0, 1));
                                this.mElapsed = 0;
                            }
                            break;
                    }
                }
                else
                {
                    switch (this.mStatusCustom)
                    {
                        case StatusCustom.sEXPANDING:
                            // Growth is per frame rather than per second, so the final radius
                            // depends on the frame rate.
                            this.mRadius += 0.5f;
                            break;
                    }
                }
                this.mElapsed += theGameTime.ElapsedGameTime.TotalMilliseconds;
            }

            // Turns mDegree into radians and scales it by Speed and by this frame's length:
            // mDegree 90, Speed 100 and a 1/60 s frame give about 2.618 radians.
            double theta = this.mDegree / 180 * Math.PI * this.Speed * (float)theGameTime.ElapsedGameTime.TotalSeconds;

            Vector2 nextPosition = Vector2.Zero;

            // The orbit radius is multiplied by the sprite Scale, and Y is subtracted because
            // screen Y grows downward; the casts truncate to whole pixels.
            nextPosition.X = (int)(this.mPosCenter.X + (Math.Cos(theta) * (this.mRadius * Scale)));
            nextPosition.Y = (int)(this.mPosCenter.Y - (Math.Sin(theta) * (this.mRadius * Scale)));
            bool outside;
            ValidatePosition(theGameTime, nextPosition, out outside);

            // Leaving the bounds reverses the orbit; with expansion on, setting elapsed equal to
            // the wait in sFIXED makes the next frame switch straight to collapsing.
            if (outside)
            {
                if (this.mDirection == 1)
                    this.mDirection = 0;
                else
                    this.mDirection = 1;

                if (this.mExpand)
                {
                    this.mStatusCustom = StatusCustom.sFIXED;
                    this.mElapsed = this.mWait;
                }
            }

            // A mine drops on a frame when RandomBetween(0, DifficultyBullets) comes out below 25.
            if (mMines>0 && Utils.RandomBetween(0, Constants.Settings.DifficultyBullets) < 25)
            {
                SpriteStatic theSpriteStatic = new SpriteStatic(false);
                theSpriteStatic.LoadContent(mContentManager);
                // Position is the top-left corner, so adding half the display size places the mine
                // at the sprite's centre.
                theSpriteStatic.Position = new Vector2(this.Position.X + (this.DisplayWidth / 2), this.Position.Y + (this.DisplayHeight / 2));
                SpriteList.Add(theSpriteStatic);
                mMines--;
            }
            
            // The base update runs last, after the new position and any spawned mine are in place.
            base.Update(theGameTime);
        }
    }
}
