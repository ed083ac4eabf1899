/*
 * Moves a heavy enemy that holds the scroll while alive, sways sideways in a sine wave like
 * SpriteZigZag, and loops through idle, attacking and returning states on millisecond timers.
 * While attacking, it drops 2 pixels per frame toward the bottom of the screen; while returning,
 * it climbs 2 pixels per frame back to the camera's top. It can fire chaser bullets on every
 * frame, whatever its state.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace DistantGalaxies
{
    class SpriteZigZagAttack : Sprite
    {
        public enum StatusCustom
        {
            sIDLE,
            sATTACKING,
            sRETURNING
        }
        double mAngle;

        Vector2 mPositionOrig;

        double mOscillation;

        private StatusCustom mStatusCustom;

        /// <summary>
        /// Lengths of the states in milliseconds: idle 1000 times RandomBetween(1, 3), attacking
        /// 1000 times RandomBetween(2, 5), and returning 1000 times RandomBetween(3, 5).
        /// </summary>
        double mWait;

        double mElapsed;

        public SpriteZigZagAttack(int oscillation)
        {
            mOscillation = oscillation;
            this.mStatusCustom = StatusCustom.sIDLE;
            this.mWait = 1000 * Utils.RandomBetween(1, 3);
            this.mElapsed = 0;
        }

        public void LoadContent(ContentManager theContentManager)
        {
            LoadContent(theContentManager, "Sprites/head", 1);
            this.StopScrollUntilDies();
            EnergyMax = 40;
            Energy = 40;
            Score = 1500;
            Damage = 60;
            // Speed here sets only the sway rate, in degrees per second, from 80 plus a random 0
            // to 20.
            Speed = 80 + Utils.RandomBetween(0,20);
            mAngle = 0;
            mPositionOrig.X = -1;

            // Turns the constructor's value into a pixel amplitude of oscillation times Scale
            // divided by 2.
            mOscillation = mOscillation * Scale / 2;

            Stats.Enemies++;
        }

        public override void Update(GameTime theGameTime)
        {
            if (this.mPositionOrig.X == -1)
                this.mPositionOrig.X = Position.X;

            Vector2 v = Position;
            v.X = (int)(this.mPositionOrig.X + (Math.Sin(mAngle * Math.PI / 180) * mOscillation));
            // The angle is advanced after X is computed, so each frame uses the previous frame's
            // angle.
            this.mAngle += this.Speed * (float)theGameTime.ElapsedGameTime.TotalSeconds;

            if (this.mAngle > 360)
                this.mAngle = 0;

            if ( v.Y < Camera.Position.Y )   //It's approaching (opposite is going down because inverse the Y axis)
                    v.Y += 1;

            // On the frame a state ends, only the switch runs, so that frame has no dive or climb
            // step.
            if (mElapsed > this.mWait)
            {
                switch (mStatusCustom)
                {
                    case StatusCustom.sIDLE:
                        this.mStatusCustom = StatusCustom.sATTACKING;
                        this.mWait = 1000 * Utils.RandomBetween(2, 5);
                        this.mElapsed = 0;
                        break;
                    case StatusCustom.sATTACKING:
                        this.mStatusCustom = StatusCustom.sRETURNING;
                        this.mWait = 1000 * Utils.RandomBetween(3, 5);
                        this.mElapsed = 0;
                        break;
                    case StatusCustom.sRETURNING:
                        this.mStatusCustom = StatusCustom.sIDLE;
                        this.mWait = 1000 * Utils.RandomBetween(1, 3);
                        this.mElapsed = 0;
                        break;
                }
            }
            else
            {
                switch (mStatusCustom)
                {
                    case StatusCustom.sATTACKING:
                        // The dive stops once the bottom edge reaches the screen's bottom: with
                        // the camera at 0, a 600-pixel screen and a 64-pixel sprite, it stops at Y
                        // 536 or just past it.
                        if (v.Y < (Camera.Position.Y + GameMain.ScreenHeight) - this.DisplayHeight)
                            v.Y += 2;
                        break;
                    case StatusCustom.sRETURNING:
                        // The climb is clamped at the camera's top line, so returning never
                        // carries the sprite above the view.
                        v.Y -= 2;
                        if (v.Y < Camera.Position.Y )
                            v.Y = Camera.Position.Y;
                        break;
                }
            }
            ValidatePosition(theGameTime, v);

            if (Utils.RandomBetween(0, Constants.Settings.DifficultyBullets) < 50)
            {
                SpriteBulletChaser theBullet = new SpriteBulletChaser(true, 4);

                theBullet.LoadContent(mContentManager);
                theBullet.Position = new Vector2(this.Position.X + (this.DisplayWidth / 2), this.Position.Y + (this.DisplayHeight / 2));

                SpriteList.Add(theBullet);
            }

            // Elapsed time is added after the state checks, so a timer reset this frame already
            // counts this frame.
            this.mElapsed += theGameTime.ElapsedGameTime.TotalMilliseconds;
            
            base.Update(theGameTime);
        }
    }
}
