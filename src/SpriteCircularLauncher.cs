/*
 * Runs an enemy that drifts down into view and then cycles through timed attack phases. Update
 * first checks whether the current phase's wait has run out; if so, it moves to the next phase and
 * resets the timer, and otherwise it spawns projectiles for the current phase. It then slides the
 * sprite down until it reaches the camera's top edge, adds the frame time to the phase timer and
 * hands off to Sprite.Update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace DistantGalaxies
{
    class SpriteCircularLauncher : Sprite 
    
    {

        /// <summary>
        /// Phase cycle: idle for 3000 ms, launching for 4000 ms, then a 5000 ms wait. After the
        /// wait a random pick chooses firing or launching for 4000 ms, and firing always returns to
        /// the wait.
        /// </summary>
        public enum StatusCustom
        {
            sIDLE,
            sLAUNCHING,
            sLAUNCHINGWAIT,
            sFIRINGBULLETS
        }

        #region Internal variables
        private double mElapsed;
        private double mWait;
        /// <summary>
        /// Total circular projectiles the launcher may ever release. It starts at 25 and is never
        /// refilled, so later launching phases can spawn nothing.
        /// </summary>
        private int mCircularBullets;
        private StatusCustom mStatusCustom;
        #endregion

        #region Constructors
        public SpriteCircularLauncher():base()
        {
            mElapsed = 0;
            mStatusCustom = StatusCustom.sIDLE;
            mWait = 3000;
            mCircularBullets = 25;
        }
        #endregion

        #region Public methods
        public void LoadContent(ContentManager theContentManager)
        {
            LoadContent(theContentManager, "Sprites/bigjaws", 1); 
            AutoIncreaseFrame = false;
            StopScrollUntilDies();

            Speed = 50;
            EnergyMax = 65;
            Energy = 65;
            Score = 5000;
            Damage = 10;

            Stats.Enemies++;
        }
        #endregion

        #region Overriden methods
        public override void Update(GameTime theGameTime)
        {
            SpriteBulletChaser bulletChaser;
            SpriteCircular circular;

            #region Calculate custom status
            // Spawning happens only in the else branch, so the frame that switches phase fires
            // nothing.
            if (mElapsed > mWait)
            {
                switch (mStatusCustom)
                {
                    case StatusCustom.sIDLE:
                        mStatusCustom = StatusCustom.sLAUNCHING;
                        mWait = 4000;
                        mElapsed = 0;
                        break;

                    case StatusCustom.sLAUNCHING:
                        mStatusCustom = StatusCustom.sLAUNCHINGWAIT;
                        mElapsed = 0;
                        mWait = 5000;
                        break;

                    case StatusCustom.sLAUNCHINGWAIT:
                        if (Utils.RandomBetween(0, 1) == 0)
                            mStatusCustom = StatusCustom.sFIRINGBULLETS;
                        else
                            mStatusCustom = StatusCustom.sLAUNCHING;
                        mElapsed = 0;
                        mWait = 4000;
                        break;

                    case StatusCustom.sFIRINGBULLETS:
                        mStatusCustom = StatusCustom.sLAUNCHINGWAIT;
                        mElapsed = 0;
                        mWait = 5000;
                        break;
                }
            }
            else
            {
                switch (mStatusCustom)
                {
                    case StatusCustom.sFIRINGBULLETS:
                        // A chaser spawns on any frame whose random draw up to
                        // Constants.Settings.DifficultyBullets is below 250, so that setting
                        // governs the fire rate.
                        if (Utils.RandomBetween(0, Constants.Settings.DifficultyBullets) < 250)
                        {
                            bulletChaser = new SpriteBulletChaser(true, 7);
                            bulletChaser.LoadContent(this.mContentManager);
                            bulletChaser.Speed = Utils.RandomBetween(300, 350);
                            // Centres the projectile horizontally on the launcher and starts it at
                            // the launcher's vertical middle.
                            bulletChaser.Position = new Vector2(this.Position.X + (DisplayWidth / 2) - (bulletChaser.DisplayWidth / 2),
                                                                this.Position.Y + (DisplayHeight / 2));
                            SpriteList.Add(bulletChaser);
                        }
                        break;

                    case StatusCustom.sLAUNCHING:
                        if (mCircularBullets > 0)
                        {
                            if (Utils.RandomBetween(0, Constants.Settings.DifficultyBullets) < 300)
                            {
                                mCircularBullets--;
                                // Each circular projectile deals 2 damage and carries a Score of
                                // 0.
                                circular = new SpriteCircular(Utils.RandomBetween(45, 180), true, 0, 4);
                                circular.LoadContent(this.mContentManager);
                                circular.Damage = 2;
                                circular.Score = 0;
                                circular.Position = new Vector2(this.Position.X + (DisplayWidth / 2) - (circular.DisplayWidth / 2),
                                                                this.Position.Y + (DisplayHeight / 2));
                                SpriteList.Add(circular);
                            }
                        }
                        break;


                }
            }
            #endregion

            #region Slide to the center of the screen

            Vector2 nextPosition = Vector2.Zero;

            // Moves down at Speed, 50 per second, only while the sprite's Y is above the camera's
            // Y, so it settles at that line.
            if (this.Position.Y < Camera.Position.Y)
                nextPosition.Y += 1;

            nextPosition = this.Position + nextPosition * Speed * (float)theGameTime.ElapsedGameTime.TotalSeconds;

            ValidatePosition(theGameTime, nextPosition);
            #endregion

            // The timer advances after the phase check, so a new phase's wait starts counting on
            // the next frame.
            mElapsed += theGameTime.ElapsedGameTime.TotalMilliseconds;

            base.Update(theGameTime);
        }
        #endregion
    }
}
