/*
 * Controls the player's ship. Each frame, Update stops timed rumble, decays power-ups and reads
 * keyboard, gamepad and touch input. It fires bullets on fresh presses or auto-fire, moves the
 * ship and clamps it to the scrolling screen, and resolves collisions, spending lives and
 * recording a high score when the last life is gone. The previous input states saved at the end of
 * Update make presses edge-triggered, so they must be written after all input checks.
 * ProcessObject applies map pickups, and the SP fields hold bullet range, speed and damage.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input.Touch;


namespace DistantGalaxies
{
    public class SpriteMain : Sprite

    {
        #region Internal variables

        /// <summary>
        /// Milliseconds since the last shot. Every shot needs more than 200, and auto-fire needs
        /// more than 280.
        /// </summary>
        private double mLastShot = 0;
        private GamePadState mPreviousGamePadState;
        private KeyboardState mPreviousKeyboardState;
        private TouchCollection mPreviousTouchCollection;
        private int mSPSpeed;
        private int mSPMaxDistance;
        private int mSPDamage;
        private int mLives;

        private double mElapsedTimeVibrate = 0;
        /// <summary>
        /// Minutes since the last damage pickup or power-down. A value above 2 triggers a
        /// power-down while damage is above 1.
        /// </summary>
        private double mElapsedSP = 0;
        #endregion

        #region Constructors
        public SpriteMain() : base()
        {
            LoadDefaults();
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Get the number of the lives
        /// </summary>

        public int Lives { get { return mLives; } }
        #endregion

        #region Public methods
        public void LoadContent(ContentManager theContentManager)
        {
            LoadContent(theContentManager, "Sprites/mainship", 4);
           
            Speed = 130;
        }

        /// <summary>
        /// Called by the constructor. Resets energy, lives, the bullet range, speed and damage, and
        /// status to a fresh start.
        /// </summary>
        public void LoadDefaults()
        {
            EnergyMax = 15;
            Energy = 15;

            mLives = 5;
            Damage = 2;
            mSPSpeed = 250;
            mSPMaxDistance = 180;
            mSPDamage = 1;

            mStatus = Status.Idle;

            Calibrate();
        }

        public void Calibrate()
        {
        }

        /// <summary>
        /// Steps each bullet stat down one pickup level and clamps it at its starting value. For
        /// example, range 240 becomes 210, while 180 would become 150 and is held at 180.
        /// </summary>
        private void SPDecrease()
        {
            mSPMaxDistance -= 30;
            if (mSPMaxDistance < 180)
                mSPMaxDistance = 180;
            mSPSpeed -= 50;
            if (mSPSpeed < 250)
                mSPSpeed = 250;
            mSPDamage--;
            if (mSPDamage < 1)
                mSPDamage = 1;
            mElapsedSP = 0;
        }

        /// <summary>
        /// Both motors get the same strength. Update counts the given milliseconds down and
        /// switches the motors off at zero.
        /// </summary>
        private void SetVibration(float motor, int milliseconds)
        {
            GamePad.SetVibration(Config.PlayerIndex, motor, motor);
            mElapsedTimeVibrate = milliseconds;
        }
        #endregion

        #region Overriden methods

        public override void Update(GameTime theGameTime)
        {
            #region Stop vibration after time check
            // This countdown runs before the disabled check, so rumble still stops while the ship
            // is disabled.
            if (mElapsedTimeVibrate > 0)
            {
                mElapsedTimeVibrate -= theGameTime.ElapsedGameTime.TotalMilliseconds;
                if (mElapsedTimeVibrate <= 0)
                {
                    mElapsedTimeVibrate = 0;
                    GamePad.SetVibration(Config.PlayerIndex, 0, 0);
                }
            }
            if (this.mStatus == Status.Disabled)
                return;
            #endregion

            #region Internal var
            Vector2 valoraux = Vector2.Zero;
            Vector2 direction = Vector2.Zero;
            int totalAccuracy;
            #endregion

            #region Check PU SP down
            // TotalMinutes is used, so the threshold of 2 means two minutes. mElapsedSP is cleared
            // here and again inside SPDecrease.
            mElapsedSP += theGameTime.ElapsedGameTime.TotalMinutes;
            if ((mElapsedSP > 2) && (mSPDamage > 1))
            {
                mElapsedSP = 0;
                SPDecrease();
                Audio.Play("powerdown");
            }
            #endregion

            #region Introduce keyboard, touch and gamepad controls

            KeyboardState keyboardState = Keyboard.GetState();
            GamePadState gamePadState = GamePad.GetState(Config.PlayerIndex);
            TouchCollection touchState = TouchPanel.GetState();

            #endregion

            #region BULLET SHOOTING
            // Each input below fires only on the frame it goes from released to pressed, compared
            // with the saved previous state; only auto-fire needs no press. A touch counts when
            // the first touch is newly Pressed and the previous frame had no touch or a released
            // one. A trigger counts when it moves off 0. Every path still needs mLastShot above
            // 200.
            mLastShot += theGameTime.ElapsedGameTime.TotalMilliseconds;
            if (((((Config.AutoFire == true) && (mLastShot > 280)) || ((keyboardState.IsKeyDown(Keys.Space) == true) && (mPreviousKeyboardState.IsKeyDown(Keys.Space) == false)) ||
            ((gamePadState.Buttons.A == ButtonState.Pressed) && (mPreviousGamePadState.Buttons.A == ButtonState.Released)) || 
            ((((mPreviousTouchCollection.Count == 0) || ((mPreviousTouchCollection.Count > 0) && (mPreviousTouchCollection[0].State == TouchLocationState.Released)))) && (touchState.Count > 0) && (touchState[0].State == TouchLocationState.Pressed))
            ) ||
            ((gamePadState.Triggers.Left > 0) && (mPreviousGamePadState.Triggers.Left == 0)) ||
            ((gamePadState.Triggers.Right > 0) && (mPreviousGamePadState.Triggers.Right == 0))
            ) && (mLastShot > 200))
            {
                Audio.Play("laser");
                SpriteBullet bullet = new SpriteBullet(mSPMaxDistance, mSPDamage);

                bullet.LoadContent(this.mContentManager);
                bullet.Speed = mSPSpeed;

                // Centres the bullet horizontally on the ship and places it one bullet width above
                // the ship's top.
                valoraux.X = this.Position.X + (DisplayWidth / 2) - (bullet.DisplayWidth / 2);
                valoraux.Y = this.Position.Y - bullet.DisplayWidth;

                bullet.Position = valoraux;
                bullet.mStartPosition = bullet.Position;

                SpriteList.Add(bullet);


                Stats.Bullets++;
                mLastShot = 0;
            }
            #endregion

            #region Add left movement check
            // valoraux holds the speed on each axis and direction holds the sign, and the two are
            // multiplied component-wise. The X left over from the shot spawn does no harm, because
            // direction.X stays 0 without horizontal input.
            if (((keyboardState.IsKeyDown(Keys.Left) == true) || (gamePadState.ThumbSticks.Left.X < 0) || (gamePadState.DPad.Left == ButtonState.Pressed))) // LEFT ARROW
            {
                valoraux.X = Speed;
                direction.X = -1;
            }
            else if (((keyboardState.IsKeyDown(Keys.Right) == true) || (gamePadState.ThumbSticks.Left.X > 0) || (gamePadState.DPad.Right == ButtonState.Pressed)))
            {
                valoraux.X = Speed;
                direction.X = 1;
            }
            #endregion

            #region Add up/down movement check
            // Vertical speed includes the camera scroll. With a Camera.Speed of 30 and Speed 130,
            // up moves 160 upward, down moves 100 downward, and no input moves 30 upward, in step
            // with the camera.
            if (((keyboardState.IsKeyDown(Keys.Up) == true) || (gamePadState.ThumbSticks.Left.Y > 0) || (gamePadState.DPad.Up == ButtonState.Pressed)))
            {
                valoraux.Y = Speed + Camera.Speed;
                direction.Y = -1;
            }
            else if ((keyboardState.IsKeyDown(Keys.Down) == true) || (gamePadState.ThumbSticks.Left.Y < 0) || (gamePadState.DPad.Down == ButtonState.Pressed))
            {
                valoraux.Y = Speed - Camera.Speed;
                direction.Y = 1;
            }
            else
            {
                valoraux.Y = Camera.Speed;
                direction.Y = -1;
            }
            #endregion

            #region Calculate final position
            Vector2 nextPosition = this.Position;
            nextPosition += direction * valoraux * (float)theGameTime.ElapsedGameTime.TotalSeconds;
            #endregion

            #region Fix Y to visible part of the screen
            // Keeps the ship at least 50 pixels below the camera's top and keeps its bottom row
            // inside the screen height.
            if (nextPosition.Y < Camera.Position.Y + 50)
            {
                nextPosition.Y = Camera.Position.Y + 50;
            }
            if (nextPosition.Y + DisplayHeight - 1 >= Camera.Position.Y + GameMain.ScreenHeight)
            {
                nextPosition.Y = Camera.Position.Y + GameMain.ScreenHeight - DisplayHeight;
            }
            #endregion
            
            #region Update sprites and check for collisions
            ValidatePosition(theGameTime, nextPosition);

            Sprite sprite;
            // Scans from the last sprite backward and stops as soon as this ship's status leaves
            // Idle.
            for (int i = SpriteList.mSpriteList.Count - 1; i >= 0 && mStatus == Status.Idle; i--)
            {
                sprite = SpriteList.mSpriteList[i];

                #region Check if player touches something
                // GetType compares exact runtime types, so only sprites whose type is exactly
                // SpriteBullet are ignored. Sprites that are not Idle are skipped too.
                if (sprite.GetType() != typeof(SpriteBullet) &&
                    sprite.StatusCurrent == Status.Idle &&
                    CheckCollision(sprite))
                {
                    Vector2 centre = Vector2.Zero;

                    centre.X = this.Position.X + (DisplayWidth / 2);
                    centre.Y = this.Position.Y + (DisplayHeight / 2);

                    GameMain.Explosion.SetSmall();
                    GameMain.Explosion.AddParticles(centre);
                    GameMain.Smoke.SetSmall();
                    GameMain.Smoke.AddParticles(centre);
                        
                    // Both sides lose energy equal to the other's Damage. A hit from something
                    // dealing 1 or less rumbles more softly.
                    this.Energy -= sprite.Damage;
                    sprite.Energy -= this.Damage;
                    if (sprite.Damage <= 1)
                        SetVibration(0.3f, 200);
                    else
                        SetVibration(0.7f, 200);
                                        
                    Audio.Play("impact1");

                    // When this hit leaves the ship at 0 energy, it shows a larger burst and
                    // full-strength rumble for 500 ms, then either spends a life or ends the run.
                    if (this.Energy == 0)
                    {
                        // Explode!!!
                        GameMain.Explosion.SetMedium();
                        GameMain.Explosion.AddParticles(centre);
                        GameMain.Smoke.SetMedium();
                        GameMain.Smoke.AddParticles(centre);

                        if (Utils.RandomBetween(0, 1) == 0)
                            Audio.Play("explosion1");
                        else
                            Audio.Play("explosion2");

                        SetVibration(1f, 500);


                        #region Restore energy if more lives left
                        // Spending a life refills energy to 10 rather than EnergyMax 15, starts
                        // blinking with SetBlinkingTime(3) and also costs one power-up level.
                        if (mLives > 1)
                        {
                            SetBlinkingTime(3);
                            Energy = 10;
                            mLives--;
                            SPDecrease();
                        }
                        #endregion
                        #region No more live
                        else
                        {
                            Stats.TotalBullets += Stats.Bullets;
                            Stats.TotalBulletsImpact += Stats.BulletsImpact;

                            // Accuracy is an integer percentage of hits over shots. For example,
                            // 37 hits from 120 shots gives 3700 / 120 = 30, and zero shots gives 0
                            // instead of dividing by zero.
                            if (Stats.TotalBullets > 0)
                                totalAccuracy = (Stats.TotalBulletsImpact * 100) / Stats.TotalBullets;
                            else
                                totalAccuracy = 0;

                            // No high score is recorded in trial mode or for a score of 0.
                            if ((Config.IsTrialStarted == false) && (Stats.Score > 0))
                                Highscores.AddHighscore(Stats.Score, totalAccuracy, Stats.Level);
                        }
                        #endregion
                    }
                }
                #endregion
            }
            #endregion

            #region Save current status and call father function Sprite.Update
            // Saved last, so the next frame's edge checks compare against this frame's input.
            mPreviousTouchCollection = touchState;
            mPreviousKeyboardState = keyboardState;                        
            mPreviousGamePadState = gamePadState;

            base.Update(theGameTime);
            #endregion
        }                
        #endregion

        #region Overriden methods

        /// <summary>
        /// The upper byte of p0 selects the pickup type. Each handled pickup clears both map cells
        /// at [y, x] so it is not collected again, and unknown types fall through to the base
        /// class.
        /// </summary>
        public override void ProcessObject(ushort p0, int y, int x)
        {
            switch ((Constants.Static)(p0>>8))
            {
                case Constants.Static.oSCOREUP100:
                    Stats.Score= Stats.Score + 100;
                    Surface.mMap[y, x] = 0;
                    Surface.mBoundMap[y, x] = 0;
                    Audio.Play("object");
                    break;
                case Constants.Static.oSCOREUP250:
                    Stats.Score= Stats.Score + 250;
                    Surface.mMap[y, x] = 0;
                    Surface.mBoundMap[y, x] = 0;
                    Audio.Play("object");
                    break;

                case Constants.Static.oSCOREUP500:
                    Stats.Score = Stats.Score + 500;
                    Surface.mMap[y, x] = 0;
                    Surface.mBoundMap[y, x] = 0;
                    Audio.Play("object");
                    break;
                case Constants.Static.oSPDISTANCEUP:
                    Surface.mMap[y, x] = 0;
                    Surface.mBoundMap[y, x] = 0;
                    // Range rises by 30 only while it is below 300, so from 180 it caps at 300
                    // after four pickups.
                    if (mSPMaxDistance < 300)
                        mSPMaxDistance = mSPMaxDistance + 30;
                    Audio.Play("powerup");
                    break;
                case Constants.Static.oSPSPEEDUP:
                    Surface.mMap[y, x] = 0;
                    Surface.mBoundMap[y, x] = 0;
                    // Speed rises by 50 only while it is below 400: 250, 300, 350, 400.
                    if (mSPSpeed < 400)
                        mSPSpeed = mSPSpeed + 50;
                    Audio.Play("powerup");
                    break;
                case Constants.Static.oSPDAMAGEUP:
                    Surface.mMap[y, x] = 0;
                    Surface.mBoundMap[y, x] = 0;
                    // Damage caps at 5, and each damage pickup restarts the two-minute decay
                    // timer.
                    if (mSPDamage < 5)
                        mSPDamage++;
                    mElapsedSP = 0;
                    Audio.Play("powerup");
                    break;
                case Constants.Static.oLIFEUP:
                    Surface.mMap[y, x] = 0;
                    Surface.mBoundMap[y, x] = 0;
                    mLives++;
                    Audio.Play("lifeup");
                    break;
                default:
                    base.ProcessObject(p0, y, x);
                    break;
            }          
        }
        #endregion
    }

}
