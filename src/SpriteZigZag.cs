/*
 * Moves an enemy in a horizontal sine sway around the X where it stood on its first update, while
 * it creeps down one pixel per frame as long as it is above the camera's top. Each frame, it may
 * also fire a SpriteBulletChaser from its centre. mType picks the texture and the score.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace DistantGalaxies
{
    class SpriteZigZag : Sprite
    {
        double mAngle;

        Vector2 mPositionOrig;

        /// <summary>
        /// Given as a constructor value, then turned by LoadContent into a pixel amplitude of
        /// oscillation times Scale divided by 2: 40 at Scale 2 gives 40.
        /// </summary>
        double mOscillation;

        int mType;

        public SpriteZigZag(int oscillation, int type)
        {
            mOscillation = oscillation;
            mType = type;
        }


        public void LoadContent(ContentManager theContentManager)
        {
            switch (this.mType)
            {
                // Type 5 has 2 energy and a score of 250; type 6 keeps the base energy and scores
                // 200.
                case 5:
                    LoadContent(theContentManager, "Sprites/ufo5", 1);
                    Score = 250;
                    EnergyMax = 2;
                    Energy = 2;
                    break;
                case 6:
                    LoadContent(theContentManager, "Sprites/ufo6", 1);
                    Score = 200;
                    break;
            }
            Speed = 100;
            mAngle = 0;

            Stats.Enemies++;

            // -1 marks an unset sway centre, which Update fills from Position on its first call.
            mPositionOrig.X = -1;

            mOscillation = mOscillation * Scale / 2;
        }

        public override void Update(GameTime theGameTime)
        {
            if (this.mPositionOrig.X == -1)
                this.mPositionOrig.X = Position.X;

            Vector2 v = Position;
            // mAngle is in degrees: at 90 degrees with an amplitude of 40, X is the centre plus
            // 40, truncated to a whole pixel.
            v.X = (int)(this.mPositionOrig.X + (Math.Sin(mAngle * Math.PI / 180) * mOscillation));

            if (v.Y < Camera.Position.Y)   //It's approaching (opposite is going down because inverse the Y axis)
                v.Y += 1;

            // The angle advances by Speed degrees per second, so at 100 a full sway takes about
            // 3.6 s; resetting to 0 past 360 drops the overshoot.
            mAngle += this.Speed  * (float) theGameTime.ElapsedGameTime.TotalSeconds;
            if (mAngle > 360)
                mAngle = 0;

            ValidatePosition(theGameTime, v);
            
            // Fires on frames when RandomBetween(0, DifficultyBullets) comes out below 50.
            if (Utils.RandomBetween(0, Constants.Settings.DifficultyBullets) < 50)
            {
                SpriteBulletChaser theBullet = new SpriteBulletChaser(true, 2);

                theBullet.LoadContent(mContentManager);
                theBullet.Position = new Vector2(this.Position.X + (this.DisplayWidth / 2), this.Position.Y + (this.DisplayHeight / 2));
                
                SpriteList.Add(theBullet);
            }

            base.Update(theGameTime);

        }
    }
}
