/*
 * An eye enemy that holds scrolling until it dies and runs a timed state machine driven by the
 * wait and elapsed counters, in milliseconds. While idle it creeps toward the main sprite and
 * watches for bullets near it. A nearby bullet makes it blink, vanish and drift diagonally, blink
 * back in, then fire chaser bullets for three seconds before idling again. Movement for every
 * state is gathered into one direction vector, which is scaled by Speed at the end of Update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace DistantGalaxies
{
    class SpriteSkipper : Sprite
    {
        public enum StatusCustom
        {
            sDISAPPEARING = 0,
            sINVISIBLE,
            sAPPEARING,
            sIDLE,
            sFIRINGBULLETS
        }

        StatusCustom mStatusCustom;
        double mWait;
        double mElapsed;
        int mDirectionX, mDirectionY;
        

        public SpriteSkipper()
        {
            mElapsed = 0;
            mStatusCustom = StatusCustom.sIDLE;
            // The idle state starts with a three-second wait.
            mWait = 3000;
        }
        public void LoadContent(ContentManager theContentManager)
        {
            LoadContent(theContentManager, "Sprites/eye", 7);
           
            StopScrollUntilDies();
           
            Speed = 100;
            EnergyMax = 30;
            Energy = 30;
            Score = 5000;
            Damage = 10;
            AutoIncreaseFrame = false;

            Stats.Enemies++;
        }
        
        public override void Update(GameTime theGameTime)
        {
            Vector2 val = Vector2.Zero;
            
            // When the eye is above the camera's top edge it is always pushed down, on top of any
            // other vertical move.
            if (Position.Y < Camera.Position.Y) val.Y = val.Y + 1;
            
           
            // No sIDLE case is needed here: while idle with no bullet nearby, the timer is reset
            // every frame below, so idle never times out.
            if (mElapsed > mWait)
            {
                switch (mStatusCustom)
                {
                    case StatusCustom.sDISAPPEARING:
                        mStatusCustom = StatusCustom.sINVISIBLE; mWait = 2000; mStatus = Sprite.Status.Invisible; mElapsed = 0;
                        // For each axis, 0 means decreasing and 1 means increasing. Both are
                        // picked with equal odds for the hidden drift.
                        if (Utils.RandomBetween(0, 1) == 0) mDirectionX = 0; else mDirectionX = 1;
                        if (Utils.RandomBetween(0, 1) == 0) mDirectionY = 0; else mDirectionY = 1; 
                        break;
                    case StatusCustom.sINVISIBLE:
                        mStatusCustom = StatusCustom.sAPPEARING; mElapsed = 0; mWait = 2000; mStatus = Sprite.Status.Blinking;
                        break;
                    case StatusCustom.sAPPEARING:
                        // Frame 3 starts the firing animation, which cycles through frames 3 to 6.
                        // Idle uses frames 0 to 2.
                        mStatusCustom = StatusCustom.sFIRINGBULLETS; mElapsed = 0; mStatus = Sprite.Status.Idle; mWait = 3000; FrameNumber = 3;
                        break;
                    case StatusCustom.sFIRINGBULLETS:
                        mStatusCustom = StatusCustom.sIDLE; mElapsed = 0; mWait = 3000;
                        break;
                }
            }
            else
            {
                switch (mStatusCustom)
                {
                    case StatusCustom.sIDLE:

                        Sprite sprite;
                        bool wait = false;
                        for (int i = SpriteList.mSpriteList.Count - 1; i >= 0 && !wait; i--)
                        {
                            sprite = SpriteList.mSpriteList[i];
                            // Only sprites whose exact type is SpriteBullet and whose status is
                            // Idle count. Chaser bullets and any subclasses are ignored.
                            if (sprite.GetType() == typeof(SpriteBullet) && sprite.StatusCurrent == Sprite.Status.Idle)
                            {
                                // A bullet over the eye's width, from its top to a line 20 pixels
                                // below its bottom, triggers the disappearance.
                                if (sprite.Position.X + sprite.DisplayWidth > Position.X && sprite.Position.X < Position.X + DisplayWidth &&
                                    sprite.Position.Y > Position.Y && sprite.Position.Y < Position.Y + DisplayHeight + 20)
                                {
                                    mStatusCustom = StatusCustom.sDISAPPEARING;
                                    mStatus = Sprite.Status.Blinking;
                                    mWait = 2000;
                                    mElapsed = 0;
                                    // Setting wait ends the scan at the first bullet found and
                                    // stops the timer reset that follows from cancelling the
                                    // change.
                                    wait = true;
                                }
                            }
                        }

                        // With no bullet nearby, the elapsed time goes back to zero every frame,
                        // so only a bullet ends the idle state.
                        if (!wait) { mWait = 3000; mElapsed = 0; }

                        // On one frame in four, the eye steps toward the main sprite on both axes
                        // and advances its idle animation.
                        if (Utils.RandomBetween(0, 3) == 0)
                        {
                            if (Position.X < GameMain.SpriteMain.Position.X) val.X = val.X + 1; else val.X = val.X - 1;
                            if (Position.Y < GameMain.SpriteMain.Position.Y) val.Y = val.Y + 1; else val.Y = val.Y - 1;
                            
                            FrameNumber = FrameNumber + 1; if (FrameNumber > 2) FrameNumber = 0;
                        }
                        break;
                    case StatusCustom.sINVISIBLE:
                        if(mDirectionX==0)  val.X = val.X - 1; else val.X = val.X + 1;
                        if(mDirectionY==0)  val.Y = val.Y - 1; else val.Y = val.Y + 1;
                        // While the eye is hidden, an extra vertical step pushes it back into view
                        // when it is above the top edge or lower than the screen bottom minus its
                        // height. This step can cancel its own drift.
                        if (Position.Y<Camera.Position.Y) val.Y =val.Y+ 1;
                        if (Position.Y >= Camera.Position.Y+GameMain.ScreenHeight - DisplayHeight) val.Y = val.Y - 1;

                        break;
                    case StatusCustom.sFIRINGBULLETS:
                        // Firing uses the same odds as the cannon, a draw under 200 out of 0 to
                        // DifficultyBullets. Each shot is a following type 7 chaser at speed 300,
                        // launched from the eye's centre.
                        if (Utils.RandomBetween(0, Constants.Settings.DifficultyBullets) < 200)
                        {
                            SpriteBulletChaser bullet = new SpriteBulletChaser(true,7);
                            bullet.LoadContent(mContentManager);
                            bullet.Speed = 300;
                            bullet.Position = new Vector2(Position.X + DisplayWidth / 2 - bullet.DisplayWidth / 2,
                                                 Position.Y + DisplayHeight / 2  );
                            SpriteList.Add(bullet);
                        }

                        FrameNumber = FrameNumber + 1; if (FrameNumber > 6) FrameNumber = 3;
 			            break;
                }
            }
           
            // Example: a val of (1,-1) at Speed 100 over a 0.02 second frame moves the eye 2
            // pixels right and 2 pixels up. The vertical part can reach 2 when the above-camera
            // push adds to another step.
            val = Position + val * this.Speed * (float)theGameTime.ElapsedGameTime.TotalSeconds;
            ValidatePosition(theGameTime, val);

            mElapsed = mElapsed + theGameTime.ElapsedGameTime.TotalMilliseconds;

            base.Update(theGameTime);
        }

    }
}
