/*
 * Runs a carrier boss that holds the scroll while alive and loops through a cycle of states. While
 * idle, it waits out mWait and then either moves to near the player to fire chaser bullets, or
 * stays put and launches SpriteSlowFollow ships. After either, it returns to a random X at the
 * camera's top before idling again. Movement between states is a straight-line interpolation from
 * an origin captured on the first moving frame to mPositionDest. CalculateTarget must be called
 * whenever an attack or return begins, because it picks the target and speed and resets that
 * interpolation. The mWait and mElapsed timers, in milliseconds, control the idle and firing
 * periods, while arrival within 10 pixels times Scale ends each move.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace DistantGalaxies
{
    class SpriteUFOLauncher2 : Sprite
    {

        public enum StatusCustom
        {
            SRETURNING,
            sATTACKING,
            sIDLE,
            sFIRINGBULLETS,
            sFIRINGUFOS
        }

        /// <summary>
        /// Starts as sIDLE with mWait and mElapsed both at zero, so the first idle timeout fires on
        /// the second Update.
        /// </summary>
        StatusCustom mStatusCustom;

        double mWait;

        double mElapsed;

        Vector2 mPositionDest;

        /// <summary>
        /// (-1, -1) means the origin has not been captured yet; the first moving frame replaces it
        /// with the current Position.
        /// </summary>
        Vector2 mPositionOrig;

        /// <summary>
        /// mt is the progress so far, advanced by Speed times seconds; mT is the length of the move
        /// along its longer axis, never less than 1, so the division below cannot be by zero.
        /// </summary>
        double mt;
        double mT;

        public SpriteUFOLauncher2()
        {
            this.mStatusCustom = StatusCustom.sIDLE;
        }


        public void LoadContent(ContentManager theContentManager)
        {
            LoadContent(theContentManager, "Sprites/carrier2", 6);
            this.AutoIncreaseFrame = false;
            StopScrollUntilDies();

            EnergyMax = 50;
            Energy = 50;
            Score = 3000;
            Damage = 40;

            Stats.Enemies++;

            // Called while still idle, so this picks a return-style target and speed that take
            // effect only once a move state starts.
            CalculateTarget();
        }

        void CalculateTarget()
        {
            if (this.mStatusCustom == StatusCustom.sATTACKING)
            {
                // The attack target is the player's position moved by -25 plus RandomBetween(0,
                // 25) on each axis, at a speed of 200 to 300.
                Speed = Utils.RandomBetween(200, 300);
                mPositionDest.X = GameMain.SpriteMain.Position.X - 25 + Utils.RandomBetween(0, 25);
                mPositionDest.Y = GameMain.SpriteMain.Position.Y - 25 + Utils.RandomBetween(0, 25);
            }
            else
            {
                Speed = Utils.RandomBetween(150, 200);
                // The return target is a random X within the screen width, on the camera's top
                // line.
                mPositionDest.X = Utils.RandomBetween(0, GameMain.ScreenWidth - 1);
                mPositionDest.Y = Camera.Position.Y;
            }

            // Clearing mt and the origin marker makes the next moving frame restart the
            // interpolation from wherever the carrier is.
            mt = 0;

            mPositionOrig.X = -1;
            mPositionOrig.Y = -1;
        }

        public override void Update(GameTime theGameTime)
        {
            // Every state other than attacking or returning keeps the current position here.
            float newX = Position.X;
            float newY = Position.Y;

            switch (this.mStatusCustom)
            {
                case StatusCustom.SRETURNING:
                case StatusCustom.sATTACKING:

                    if (this.mPositionOrig.X == -1 && this.mPositionOrig.Y == -1)
                    {
                        this.mPositionOrig = Position;

                        int difX = (int)Math.Abs(this.mPositionDest.X - this.mPositionOrig.X);
                        int difY = (int)Math.Abs(this.mPositionDest.Y - this.mPositionOrig.Y);

                        // Using the longer axis lets mt advance at about Speed pixels per second
                        // along the main direction: from (100, 0) to (400, 100), mT is 300, and at
                        // Speed 200 after 0.75 s the fraction is 0.5, giving (250, 50).
                        if (difX > difY)
                            mT = difX;
                        else
                            mT = Math.Max(difY, 1);
                    }

                    // The fraction goes from 0 to 1 and is not clamped; if the target is missed the
                    // carrier keeps going past it until the edge check stops it.
                    double fraction = mt / mT;
                    
                    // The fraction is taken before mt grows, so the first moving frame stays at
                    // the origin and each frame lags one step behind.
                    this.mt += this.Speed  * (float) theGameTime.ElapsedGameTime.TotalSeconds;

                    newX = (int)(fraction * this.mPositionDest.X + (1 - fraction) * this.mPositionOrig.X);
                    newY = (int)(fraction * this.mPositionDest.Y + (1 - fraction) * this.mPositionOrig.Y);

                    break;
            }

            Vector2 v = Vector2.Zero;
            v.X = newX;
            v.Y = newY;

            if (this.Position.Y < Camera.Position.Y)   //It's approaching (opposite is going down because inverse the Y axis)
                v.Y += 1;

            bool outside;
            this.ValidatePosition(theGameTime, v, out outside);

            // Any out-of-bounds move, in whatever state, drops the carrier back to idle for 1000
            // ms plus 1000 times a random draw.
            if (outside)
            {
                this.mStatusCustom = StatusCustom.sIDLE;
                this.mWait = 1000 + (1000 * Utils.RandomBetween(0, 1));
                this.mElapsed = 0;
            }

            switch (this.mStatusCustom)
            {
                case StatusCustom.sATTACKING:
                    // Arriving within 10 pixels times Scale of the attack target starts bullet
                    // firing for 2000 ms plus 1000 times a random draw.
                    if (Vector2.Distance(this.mPositionDest, this.Position) < 10 * Scale)
                    {
                        this.mStatusCustom = StatusCustom.sFIRINGBULLETS;
                        this.mWait = 2000 + (1000 * Utils.RandomBetween(0, 1));
                        this.mElapsed = 0;
                    }
                    break;
                case StatusCustom.SRETURNING:
                    // Arriving at the return target starts an idle period of 2000 ms plus 1000
                    // times a random draw.
                    if (Vector2.Distance(this.mPositionDest, this.Position) < 10 * Scale)
                    {
                        this.mStatusCustom = StatusCustom.sIDLE;
                        this.mWait = 2000 + (1000 * Utils.RandomBetween(0, 1));
                        this.mElapsed = 0;
                    }
                    break;
            }

            if (this.mStatusCustom == StatusCustom.sFIRINGBULLETS)
            {
                AutoIncreaseFrame = true;

                // A bullet spawns on frames when RandomBetween(0, DifficultyBullets) is below 500,
                // centred by taking half the bullet's size off the carrier's centre.
                if (Utils.RandomBetween(0, Constants.Settings.DifficultyBullets) < 500)
                {
                    SpriteBulletChaser theBullet = new SpriteBulletChaser(true, 7);

                    theBullet.LoadContent(mContentManager);
                    theBullet.Speed = Utils.RandomBetween(150, 200);
                    theBullet.Position = new Vector2(
                        this.Position.X + (this.DisplayWidth / 2) - (theBullet.DisplayWidth / 2),
                        this.Position.Y + (this.DisplayHeight / 2) - (theBullet.DisplayHeight / 2)
                    );

                    SpriteList.Add(theBullet);
                }

                // When the firing period ends, the animation stops and CalculateTarget sends the
                // carrier back toward a new return point.
                if (this.mElapsed > this.mWait)
                {
                    AutoIncreaseFrame = false;
                    this.mStatusCustom = StatusCustom.SRETURNING;
                    CalculateTarget();
                }
            }

            if (this.mStatusCustom == StatusCustom.sFIRINGUFOS)
            {
                AutoIncreaseFrame = true;

                if (Utils.RandomBetween(0, Constants.Settings.DifficultyBullets) < 100)
                {
                    SpriteSlowFollow theSpriteUFO = new SpriteSlowFollow();

                    theSpriteUFO.LoadContent(mContentManager);
                    // Ships launched by the carrier are set to score 0.
                    theSpriteUFO.Score = 0;
                    theSpriteUFO.Position = new Vector2(
                        this.Position.X + (this.DisplayWidth / 2) - (theSpriteUFO.DisplayWidth / 2),
                        this.Position.Y + (this.DisplayHeight / 2) - (theSpriteUFO.DisplayHeight / 2)
                    );

                    SpriteList.Add(theSpriteUFO);
                }

                if (this.mElapsed > this.mWait)
                {
                    AutoIncreaseFrame = false;
                    this.mStatusCustom = StatusCustom.SRETURNING;
                    CalculateTarget();
                }
            }

            if (mStatusCustom == StatusCustom.sIDLE)
            {
                // While idle, the animation is held on frame 0.
                FrameNumber = 0;
                AutoIncreaseFrame = false;

                if (this.mElapsed > this.mWait)
                {
                    // Draws below 3 choose an attack, which ends on arrival rather than on a
                    // timer; any other draw launches ships for 2000 ms plus 1000 times a random
                    // draw.
                    if (Utils.RandomBetween(0, 4) < 3)
                    {
                        this.mStatusCustom = StatusCustom.sATTACKING;
                        CalculateTarget();
                    }
                    else
                    {
                        this.mStatusCustom = StatusCustom.sFIRINGUFOS;
                        this.mWait = 2000 + (1000 * Utils.RandomBetween(0, 1));
                            this.mElapsed = 0;
                    }
                }
            }

            // Elapsed time is added after the state checks, so a timer reset to zero this frame
            // already counts this frame's time.
            this.mElapsed += theGameTime.ElapsedGameTime.TotalMilliseconds;

            base.Update(theGameTime);
        }
    }
}
