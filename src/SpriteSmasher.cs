/*
 * A boss that halts scrolling until it dies and runs a timed cycle. From idle it either smashes
 * down and returns up, or winds up and then fires volleys of chaser bullets. mElapsed gathers
 * milliseconds against mWait. When the wait is passed, the phase switches with no phase motion
 * that frame; otherwise the current phase applies its movement or firing. It also sinks down
 * whenever it sits above the camera's top edge.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace DistantGalaxies
{
    class SpriteSmasher : Sprite
    {

        public enum StatusCustom : int
        {

            sPREPARETOFIRE,
            sSMASHING,
            sIDLE,
            sFIRINGBULLETS,
            sRETURNING

        }

        private StatusCustom mStatusCustom;
        private double mWait;
        private double mElapsed;

        public SpriteSmasher()
        {
            mElapsed = 0;
            mStatusCustom = StatusCustom.sIDLE;
            // The first idle phase lasts 3 seconds; later idle phases last 1 second after a smash
            // and 3 seconds after firing.
            mWait = 3000;
        }

        public void LoadContent(ContentManager theContentManager)
        {
            base.LoadContent(theContentManager, "Sprites/skull", 2);
            StopScrollUntilDies();
            Speed = 300;
            EnergyMax = 100;
            Energy = 100;
            Score = 10000;
            Damage = 10;
            // Frames are set by hand: 1 during wind-up and firing, and 0 back at idle.
            AutoIncreaseFrame = false;
            Stats.Enemies++;

        }

        public override void Update(GameTime theGameTime)
        {

            Vector2 aVelocity = Vector2.Zero;

            // Adds to any smash velocity, so a smash that starts above the camera moves faster
            // that frame.
            if (Position.Y < Camera.Position.Y)
                aVelocity.Y += 1;

            if (mElapsed > mWait)
            {
                switch (mStatusCustom)
                {
                    case StatusCustom.sIDLE:
                        // A roll of 0 starts a smash; otherwise the boss winds up to fire.
                        if (Utils.RandomBetween(0, 2) == 0)
                            mStatusCustom = StatusCustom.sSMASHING;
                        else
                        {
                            mStatusCustom = StatusCustom.sPREPARETOFIRE;
                            FrameNumber = 1;
                        }
                            
                        mElapsed = 0;
                        mWait = 2000;
                        break;
                    case StatusCustom.sRETURNING:
                        mStatusCustom = StatusCustom.sIDLE;
                        mElapsed = 0;
                        mWait = 1000;
                        break;
                    case StatusCustom.sPREPARETOFIRE:
                        FrameNumber = 1;
                        mStatusCustom = StatusCustom.sFIRINGBULLETS;
                        mWait = 3000;
                        mElapsed = 0;
                        break;
                    case StatusCustom.sSMASHING:
                        mStatusCustom = StatusCustom.sRETURNING;
                        mElapsed = 0;
                        mWait = 2000;
                        break;
                    case StatusCustom.sFIRINGBULLETS:
                        mStatusCustom = StatusCustom.sIDLE;
                        mWait = 3000;
                        FrameNumber = 0;
                        mElapsed = 0;
                        break;

                }

            }
            else 
            {
                switch (mStatusCustom)
                {
                    // Smashing and returning each run 2 seconds at Speed 300, about 600 units down
                    // and 600 back, unless ValidatePosition changes the moves.
                    case StatusCustom.sSMASHING:
                        aVelocity.Y += 1;
                        break;
                    case StatusCustom.sRETURNING:
                        aVelocity.Y -= 1;
                        break;
                    case StatusCustom.sFIRINGBULLETS:
                        // Each successful roll launches three chasers at speeds 100, 200 and 300;
                        // a larger DifficultyBullets makes volleys rarer.
                        if (Utils.RandomBetween(0, Constants.Settings.DifficultyBullets) < 200)
                        {
                            SpriteBulletChaser aSprite = new SpriteBulletChaser(true, 7);
                            aSprite.LoadContent(mContentManager);
                            aSprite.Speed = 100;
                            // Subtracting half the bullet's width centres it horizontally on the
                            // boss.
                            aSprite.Position = new Vector2(Position.X + DisplayWidth / 2 - aSprite.DisplayWidth / 2, Position.Y + DisplayHeight / 2);
                            SpriteList.Add(aSprite);

                            aSprite = new SpriteBulletChaser(false, 4);
                            aSprite.LoadContent(mContentManager);
                            aSprite.Speed = 200;
                            aSprite.Position = new Vector2(Position.X + DisplayWidth / 2 - aSprite.DisplayWidth / 2, Position.Y + DisplayHeight / 2);
                            SpriteList.Add(aSprite);

                            aSprite = new SpriteBulletChaser(false, 2);
                            aSprite.LoadContent(mContentManager);
                            aSprite.Speed = 300;
                            aSprite.Position = new Vector2(Position.X + DisplayWidth / 2 - aSprite.DisplayWidth / 2, Position.Y + DisplayHeight / 2);
                            SpriteList.Add(aSprite);
                        }

                        break;
                }

            }


            Vector2 aPossiblePosition = Position + aVelocity * Speed * (float)theGameTime.ElapsedGameTime.TotalSeconds;
            ValidatePosition(theGameTime, aPossiblePosition);
            // The timer grows after the phase check, so a wait that runs out is acted on in the
            // next Update.
            mElapsed += theGameTime.ElapsedGameTime.TotalMilliseconds;
            base.Update(theGameTime);

        }

    }
}
