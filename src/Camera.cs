/*
 * Keeps the scrolling view's position, speed and pause count as shared static state, and turns
 * spawn markers stored in the level map into live enemies. Camera.CheckForNewSprites looks at the
 * map row under the camera's Y position. It takes the marker from the high bits of each cell and
 * clears the cell so each marker fires once. It then builds, loads, places and adds to SpriteList
 * the matching sprite. SpriteLeftRightInvisible is one of those enemies: a timer moves it through
 * a repeating hide, reappear, dive and return cycle, and it fires chasing bullets only while idle.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace DistantGalaxies
{
    /// <summary>
    /// Static, so every caller shares one camera; nothing here moves it, the property setters only
    /// store and clamp.
    /// </summary>
    public static class Camera
    {
        /// <summary>
        /// A plain counter with no clamping or reset here; CheckForNewSprites adds one for each
        /// pause marker it consumes.
        /// </summary>
        public static double Pause
        {
            get { return mPause; }
            set { mPause = value; }
        }

        // Speed
        public static float Speed
        {
            get { return speed; }
            set
            {
                // Out-of-range values are pinned rather than rejected: setting 150 stores 100,
                // setting -5 stores 0.
                speed = MathHelper.Clamp(value, 0.0f, 100.0f);
            }
        }

        // Position
        public static Vector2 Position
        {
            get { return position; }
            set
            {
                // Each axis is clamped so a screen-sized view starting at Position stays inside
                // the map, e.g. a 1000 px wide map and a 480 px screen allow X from 0 to 520; only
                // writes through this setter are clamped.
                position.X = MathHelper.Clamp(value.X,
                    0, Surface.MapWidthInPixels - GameMain.ScreenWidth);
                position.Y = MathHelper.Clamp(value.Y,
                    0, Surface.MapHeightInPixels - GameMain.ScreenHeight);
            }

        }
        /// <summary>
        /// The backing field starts at the origin, which is inside the clamp range of the setter.
        /// </summary>
        private static Vector2 position = new Vector2();
        /// <summary>
        /// The default of 58 lies inside the 0 to 100 range that the Speed setter enforces.
        /// </summary>
        private static float speed = 58.0f;
        private static double mPause = 0.0;

        /// <summary>
        /// Scans exactly one map row, the one containing the camera's Y position, and spawns
        /// whatever its cells mark; because each handled cell is zeroed, repeated calls over the
        /// same row do not spawn twice.
        /// </summary>
        public static void CheckForNewSprites(ContentManager content)
        {
            int cameraY = (int)Position.Y;        // camera position
            // Skips the scan while the camera sits within 5 px past a tile boundary, e.g. with 64
            // px tiles Y 640 to 644 return at once, and Y 645 scans row 10.
            if (cameraY % Surface.TileDisplayHeight < 5)
                return;
            // Dimension 1 of the map is columns and dimension 0 is rows, so cells are indexed
            // [row, column].
            int columns = Surface.mBoundMap.GetLength(1);
            int marker;
            // Integer division picks the row: Y 645 with 64 px tiles gives row 10.
            int row = cameraY / Surface.TileDisplayHeight;
            for (int j = 0; j < columns; j++)
            {
                // Only the bits above the lowest 8 carry the spawn marker, e.g. a cell of 773 (3 ×
                // 256 + 5) yields marker 3 and the low 5 is ignored.
                marker = Surface.mBoundMap[row, j] >> 8;
                // A marker of 0 means the cell spawns nothing.
                if (marker == 0)
                    continue;

                // A marker that matches no case falls through untouched, so its cell is not
                // cleared and is seen again on later scans.
                switch ((Constants.Live)marker)
                {
                    case Constants.Live.oPAUSE:
                        // Clears the whole cell, low bits included, and only bumps the pause
                        // counter; no sprite is created.
                        Surface.mBoundMap[row, j] = 0;
                        Pause++;
                        break;
                    case Constants.Live.oZIGZAG_UFO6:
                        Surface.mBoundMap[row, j] = 0;
                        SpriteZigZag zigzag;
                        // Each spawning case follows the same steps: clear the cell so it fires
                        // once, construct, LoadContent, set Position, add to SpriteList.
                        zigzag = new SpriteZigZag(120, 6);    // period=120, nrotype=6
                        zigzag.LoadContent(content);
                        // X is the column's left edge and Y is the camera Y minus the sprite's
                        // height, so the sprite starts just above the view's top edge: column 3
                        // with 32 px tiles gives X 96, and camera Y 645 with a 40 px sprite gives
                        // Y 605.
                        zigzag.Position = new Vector2(j * Surface.TileDisplayWidth,
                                    Position.Y - zigzag.DisplayHeight);
                        SpriteList.Add(zigzag);
                        break;

                    case Constants.Live.oZIGZAG_UFO5:
                        Surface.mBoundMap[row, j] = 0;
                        // Identical to the previous case apart from the second constructor
                        // argument, 5 instead of 6.
                        zigzag = new SpriteZigZag(120, 5);    // period=120, nrotype=5
                        zigzag.LoadContent(content);
                        zigzag.Position = new Vector2(j * Surface.TileDisplayWidth,
                                    Position.Y - zigzag.DisplayHeight);
                        SpriteList.Add(zigzag);
                        break;

                    case Constants.Live.oLEFTRIGHT_UFO1:
                        Surface.mBoundMap[row, j] = 0;
                        SpriteLeftRight left;
                        left = new SpriteLeftRight();
                        left.LoadContent(content);
                        left.Position = new Vector2(j * Surface.TileDisplayWidth,
                                     Position.Y - left.DisplayHeight);
                        SpriteList.Add(left);
                        break;

                    case Constants.Live.oBOUNCERSLOW_BUBBLE:
                        Surface.mBoundMap[row, j] = 0;
                        SpriteBouncerSlow bouncersl;
                        bouncersl = new SpriteBouncerSlow();
                        bouncersl.LoadContent(content);
                        bouncersl.Position = new Vector2(j * Surface.TileDisplayWidth,
                                     Position.Y - bouncersl.DisplayHeight);
                        SpriteList.Add(bouncersl);
                        break;

                    case Constants.Live.oSLOWFOLLOW_BUBBLE1:
                        Surface.mBoundMap[row, j] = 0;
                        SpriteSlowFollow slowfollow;
                        slowfollow = new SpriteSlowFollow();
                        slowfollow.LoadContent(content);
                        slowfollow.Position = new Vector2(j * Surface.TileDisplayWidth,
                                     Position.Y - slowfollow.DisplayHeight);
                        SpriteList.Add(slowfollow);
                        break;

                    case Constants.Live.oBOUNCER_UFO2:
                        Surface.mBoundMap[row, j] = 0;
                        SpriteBouncerScreen bouncer;
                        // The plain bouncer passes 0 here; the mine variant below differs only by
                        // passing 15.
                        bouncer = new SpriteBouncerScreen(0);
                        bouncer.LoadContent(content);
                        bouncer.Position = new Vector2(j * Surface.TileDisplayWidth,
                                     Position.Y - bouncer.DisplayHeight);
                        SpriteList.Add(bouncer);
                        break;

                    case Constants.Live.oBOUNCERSCREEN_MINES_UFO2:
                        Surface.mBoundMap[row, j] = 0;
                        bouncer = new SpriteBouncerScreen(15);   // add mines 15%
                        bouncer.LoadContent(content);
                        bouncer.Position = new Vector2(j * Surface.TileDisplayWidth,
                                     Position.Y - bouncer.DisplayHeight);
                        SpriteList.Add(bouncer);
                        break;

                    case Constants.Live.oKAMIKAZE_UFO6:
                        Surface.mBoundMap[row, j] = 0;
                        SpriteKamikaze kamikaze;
                        kamikaze = new SpriteKamikaze();
                        kamikaze.LoadContent(content);
                        kamikaze.Position = new Vector2(j * Surface.TileDisplayWidth,
                                     Position.Y - kamikaze.DisplayHeight);
                        SpriteList.Add(kamikaze);
                        break;

                    case Constants.Live.oCIRCULAR_UFO8:
                        Surface.mBoundMap[row, j] = 0;
                        SpriteCircular circular;
                        circular = new SpriteCircular(45.0f, false, 10/*shoots*/, 8/*nrotype*/);   // rad=45.0;
                        circular.LoadContent(content);
                        circular.Position = new Vector2(j * Surface.TileDisplayWidth,
                                     Position.Y - circular.DisplayHeight);
                        SpriteList.Add(circular);
                        break;

                    case Constants.Live.oCIRCULAR_EXPAND_SPIRAL:
                        Surface.mBoundMap[row, j] = 0;
                        // The spiral variant differs from the fixed circle above by a random
                        // radius of 15 plus Utils.RandomBetween(0, 40), the expanding flag set to
                        // true, and 15 shots instead of 10.
                        circular = new SpriteCircular(15.0f + Utils.RandomBetween(0, 40), true, 15/*shoots*/, 8/*nrotype*/);
                        circular.LoadContent(content);
                        circular.Position = new Vector2(j * Surface.TileDisplayWidth,
                                     Position.Y - circular.DisplayHeight);
                        SpriteList.Add(circular);
                        break;

                    case Constants.Live.oWAVESTATIC:   // static wave
                        Surface.mBoundMap[row, j] = 0;
                        SpriteWaveStatic waveStatic;
                        waveStatic = new SpriteWaveStatic();
                        waveStatic.LoadContent(content);
                        waveStatic.Position = new Vector2(j * Surface.TileDisplayWidth,
                                     Position.Y - waveStatic.DisplayHeight);
                        SpriteList.Add(waveStatic);
                        break;

                    case Constants.Live.oIMPACTKILL_WALL1:     // impact killer
                        Surface.mBoundMap[row, j] = 0;
                        SpriteImpactKill impactkill;
                        impactkill = new SpriteImpactKill();
                        impactkill.LoadContent(content);
                        impactkill.Position = new Vector2(j * Surface.TileDisplayWidth,
                                    Position.Y - impactkill.DisplayHeight);
                        SpriteList.Add(impactkill);
                        break;

                    case Constants.Live.oRANDOMINVISIBLE_MINE1:       // RandomInvisible
                        Surface.mBoundMap[row, j] = 0;
                        SpriteRandomInvisible randinvisible;
                        randinvisible = new SpriteRandomInvisible();
                        randinvisible.LoadContent(content);
                        randinvisible.Position = new Vector2(j * Surface.TileDisplayWidth,
                                      Position.Y - randinvisible.DisplayHeight);
                        SpriteList.Add(randinvisible);
                        break;

                    case Constants.Live.oWAVEUPDOWN:       // waves updown
                        Surface.mBoundMap[row, j] = 0;
                        SpriteWaveUpDown waveud;
                        waveud = new SpriteWaveUpDown();
                        waveud.LoadContent(content);
                        waveud.Position = new Vector2(j * Surface.TileDisplayWidth,
                                      Position.Y - waveud.DisplayHeight);
                        SpriteList.Add(waveud);
                        break;

                    case Constants.Live.oWAVEATTACK:       // waves attacking
                        Surface.mBoundMap[row, j] = 0;
                        SpriteWaveAttack waveatt;
                        waveatt = new SpriteWaveAttack();
                        waveatt.LoadContent(content);
                        waveatt.Position = new Vector2(j * Surface.TileDisplayWidth,
                                      Position.Y - waveatt.DisplayHeight);
                        SpriteList.Add(waveatt);
                        break;

                    case Constants.Live.oWAVEBOSS_UFO4:   // wave boss no fires
                        Surface.mBoundMap[row, j] = 0;
                        SpriteWaveBoss waveboss;
                        // The two wave-boss markers build the same sprite and differ only in this
                        // boolean, false here and true in the next case.
                        waveboss = new SpriteWaveBoss(false);
                        waveboss.LoadContent(content);
                        waveboss.Position = new Vector2(j * Surface.TileDisplayWidth,
                                      Position.Y - waveboss.DisplayHeight);
                        SpriteList.Add(waveboss);
                        break;

                    case Constants.Live.oWAVEBOSS_UFO4_FIRE:   // wave boss fires
                        Surface.mBoundMap[row, j] = 0;
                        waveboss = new SpriteWaveBoss(true);
                        waveboss.LoadContent(content);
                        waveboss.Position = new Vector2(j * Surface.TileDisplayWidth,
                                      Position.Y - waveboss.DisplayHeight);
                        SpriteList.Add(waveboss);
                        break;

                    case Constants.Live.oTERRESTRIAL_TANK1:
                        Surface.mBoundMap[row, j] = 0;
                        SpriteTerrestrial tank;
                        // Tank markers 1 and 2 build the same sprite class and differ only in the
                        // constructor argument.
                        tank = new SpriteTerrestrial(1);
                        tank.LoadContent(content);
                        tank.Position = new Vector2(j * Surface.TileDisplayWidth,
                                      Position.Y - tank.DisplayHeight);
                        SpriteList.Add(tank);
                        break;

                    case Constants.Live.oFIREBOUNCERLAUNCHERRIGHT:   // launcher from left to right
                        Surface.mBoundMap[row, j] = 0;
                        SpriteBouncerLauncher bouncerLauncher;
                        // The right- and left-facing launchers use the same class and velocity;
                        // only the left one is rotated below.
                        bouncerLauncher = new SpriteBouncerLauncher(2000);    // velocity=2000
                        bouncerLauncher.LoadContent(content);
                        bouncerLauncher.Position = new Vector2(j * Surface.TileDisplayWidth,
                                      Position.Y - bouncerLauncher.DisplayHeight);
                        SpriteList.Add(bouncerLauncher);
                        break;

                    case Constants.Live.oFIREBOUNCERLAUNCHERLEFT:  // launcher from right-to-left
                        Surface.mBoundMap[row, j] = 0;
                        bouncerLauncher = new SpriteBouncerLauncher(2000);      // velocity=2000
                        bouncerLauncher.LoadContent(content);
                        // to invert image left-to-right
                        bouncerLauncher.Rotation = (float)Math.PI;    // flip horizontally
                        // Putting the origin at the sprite's centre makes the π rotation turn the
                        // image about its middle rather than swinging it around its top-left
                        // corner.
                        bouncerLauncher.Origin = new Vector2(bouncerLauncher.DisplayWidth / 2, bouncerLauncher.DisplayHeight / 2);
                        bouncerLauncher.Position = new Vector2(j * Surface.TileDisplayWidth,
                                      Position.Y - bouncerLauncher.DisplayHeight);
                        SpriteList.Add(bouncerLauncher);
                        break;

                    case Constants.Live.oCANNON_CANNONLEFT:	    //SpriteCannon
                        Surface.mBoundMap[row, j] = 0;
                        SpriteCannon cannon;
                        cannon = new SpriteCannon(0);     // 0=left
                        cannon.LoadContent(content);
                        // Cannons are placed at their own map row, not above the camera, and
                        // nudged 10 px inward: column 0, row 10 with 32×64 px tiles gives (10,
                        // 640); the right cannon below subtracts 10 instead.
                        cannon.Position = new Vector2(j * Surface.TileDisplayWidth + 10,
                                          row * Surface.TileDisplayHeight);
                        SpriteList.Add(cannon);
                        break;

                    case Constants.Live.oCANNON_CANNONRIGHT:	//SpriteCannon
                        Surface.mBoundMap[row, j] = 0;
                        cannon = new SpriteCannon(1);     // 1=right
                        cannon.LoadContent(content);
                        cannon.Position = new Vector2(j * Surface.TileDisplayWidth - 10,
                                          row * Surface.TileDisplayHeight);
                        SpriteList.Add(cannon);
                        break;

                    case Constants.Live.oUFOLAUNCHER_CARRIER1:
                        Surface.mBoundMap[row, j] = 0;
                        SpriteUFOLauncher1 ufolauncher1;
                        ufolauncher1 = new SpriteUFOLauncher1(3, 3, 0);   // rows=3,cols=3,mines=0
                        ufolauncher1.LoadContent(content);
                        // Score is assigned after LoadContent, so this value wins over anything
                        // set while loading; the mine carrier below uses 1500.
                        ufolauncher1.Score = 1000;
                        ufolauncher1.Position = new Vector2(j * Surface.TileDisplayWidth,
                                      Position.Y - ufolauncher1.DisplayHeight);
                        SpriteList.Add(ufolauncher1);
                        break;
                       
                    case Constants.Live.oUFOLAUNCHER_MINES_CARRIER1:
                        Surface.mBoundMap[row, j] = 0;
                        // Same 3 by 3 carrier as the case above, but with a mines argument of 6
                        // instead of 0.
                        ufolauncher1 = new SpriteUFOLauncher1(3, 3, 6);   // rows=3,cols=3,mines=%
                        ufolauncher1.LoadContent(content);
                        ufolauncher1.Score = 1500;
                        ufolauncher1.Position = new Vector2(j * Surface.TileDisplayWidth,
                                      Position.Y - ufolauncher1.DisplayHeight);
                        SpriteList.Add(ufolauncher1);
                        break;

                    case Constants.Live.oLEFTRIGHTINVISIBLE_BIGCANNON1:
                        Surface.mBoundMap[row, j] = 0;
                        SpriteLeftRightInvisible leftRightInvisible;
                        leftRightInvisible = new SpriteLeftRightInvisible();
                        leftRightInvisible.LoadContent(content);
                        // Like the cannons, this sprite is placed at its map row rather than above
                        // the camera's top edge.
                        leftRightInvisible.Position = new Vector2(j * Surface.TileDisplayWidth, row * Surface.TileDisplayHeight);
                        SpriteList.Add(leftRightInvisible);
                        break;

                    case Constants.Live.oTERRESTRIAL_TANK2:
                        Surface.mBoundMap[row, j] = 0;
                        // Tank 2 is built exactly like tank 1 except for this argument.
                        tank = new SpriteTerrestrial(2);

                        tank.LoadContent(content);
                        tank.Position = new Vector2(j * Surface.TileDisplayWidth,
                                      Position.Y - tank.DisplayHeight);

                        SpriteList.Add(tank);
                        break;

                    case Constants.Live.oUFOLAUNCHER_CARRIER2:
                        Surface.mBoundMap[row, j] = 0;
                        SpriteUFOLauncher2 ufolauncher2;
                        ufolauncher2 = new SpriteUFOLauncher2();
                        ufolauncher2.LoadContent(content);
                        ufolauncher2.Position = new Vector2(j * Surface.TileDisplayWidth,
                                      Position.Y - ufolauncher2.DisplayHeight);
                        SpriteList.Add(ufolauncher2);
                        break;

                    case Constants.Live.oZIGZAGATTACK_HEAD:
                        Surface.mBoundMap[row, j] = 0;
                        SpriteZigZagAttack zigzagattack;
                        zigzagattack = new SpriteZigZagAttack(440);   // TVMAX=440
                        zigzagattack.LoadContent(content);
                        zigzagattack.Position = new Vector2(j * Surface.TileDisplayWidth,
                                          Position.Y - zigzagattack.DisplayHeight);
                        SpriteList.Add(zigzagattack);
                        break;

                    case Constants.Live.oRANDOMATTACK_BIGSPHERE:
                        Surface.mBoundMap[row, j] = 0;
                        SpriteRandomAttack randomattack;
                        randomattack = new SpriteRandomAttack();
                        randomattack.LoadContent(content);
                        randomattack.Position = new Vector2(j * Surface.TileDisplayWidth,
                                         Position.Y - randomattack.DisplayHeight);
                        SpriteList.Add(randomattack);
                        break;

                    case Constants.Live.oCIRCULARLAUNCHER_BIGJAWS:
                        Surface.mBoundMap[row, j] = 0;
                        // launch
                        SpriteCircularLauncher circularlauncher;
                        circularlauncher = new SpriteCircularLauncher();
                        circularlauncher.LoadContent(content);
                        circularlauncher.Position = new Vector2(j * Surface.TileDisplayWidth,
                                         Position.Y - circularlauncher.DisplayHeight);
                        SpriteList.Add(circularlauncher);
                        break;

                    case Constants.Live.oSKIPPER_EYE:
                        Surface.mBoundMap[row, j] = 0;
                        SpriteSkipper skipper;
                        skipper = new SpriteSkipper();
                        skipper.LoadContent(content);
                        skipper.Position = new Vector2(j * Surface.TileDisplayWidth,
                                         Position.Y - skipper.DisplayHeight);
                        SpriteList.Add(skipper);
                        break;

                    case Constants.Live.oSMASHER_SKULL:
                        Surface.mBoundMap[row, j] = 0;
                        SpriteSmasher smasher;
                        smasher = new SpriteSmasher();
                        smasher.LoadContent(content);
                        smasher.Position = new Vector2(j * Surface.TileDisplayWidth,
                                         Position.Y - smasher.DisplayHeight);
                        SpriteList.Add(smasher);
                        break;

                    case Constants.Live.oATTRACT_ALIEN:
                        Surface.mBoundMap[row, j] = 0;
                        SpriteAttrack attract;
                        attract = new SpriteAttrack();
                        attract.LoadContent(content);
                        attract.Position = new Vector2(j * Surface.TileDisplayWidth,
                                             Position.Y - attract.DisplayHeight);
                        SpriteList.Add(attract);
                        break;
        }
            }
        }
    }

    /// <summary>
    /// Enemy whose behaviour is a timed state machine: mElapsed counts milliseconds since the last
    /// state change, and once it passes mWait the sprite moves to the next StatusCustom. Each
    /// change also sets the base mStatus to drive the blinking or invisible look.
    /// </summary>
    class SpriteLeftRightInvisible : Sprite
    {
        /// <summary>
        /// States are visited in the order listed, and sRETURNING wraps back to sIDLE.
        /// </summary>
        public enum StatusCustom
        {
            sIDLE,
            sDISAPPEARING,
            sINVISIBLE,
            sAPPEARING,
            sATTACK,
            sRETURNING
        };
        /// <summary>
        /// Custom state, kept separate from the base class's mStatus, which only controls
        /// appearance.
        /// </summary>
        private StatusCustom mStatusCustom;
        /// <summary>
        /// Milliseconds the current state lasts before the next transition.
        /// </summary>
        private double mWait;
        /// <summary>
        /// Milliseconds accumulated in the current state; reset to 0 on every transition.
        /// </summary>
        private double mElapsed;
        /// <summary>
        /// Recomputed from Energy at the start of every Update, so the constructor value is only a
        /// placeholder.
        /// </summary>
        private int mBulletSpeed;
        /// <summary>
        /// Only Y is used: the height at which the dive began, which the returning state climbs
        /// back to.
        /// </summary>
        private Vector2 mPositionStart;

        public SpriteLeftRightInvisible()
        {
            mElapsed = 0;
            mStatusCustom = StatusCustom.sIDLE;
            // The first idle lasts 2000 ms plus a random number of whole seconds, e.g.
            // RandomBetween returning 3 gives 5000 ms.
            mWait = 2000 + 1000 * Utils.RandomBetween(0, 5);
            mBulletSpeed = 50;
        }

        public void LoadContent(ContentManager theContentManager)
        {
            // Update chooses frames 0, 1 and 2 itself, so automatic frame advance is switched off
            // right after loading.
            LoadContent(theContentManager,
                "Sprites/bigcannon1", 3);
            AutoIncreaseFrame = false;  // frames no automatic growing   

            StopScrollUntilDies();
            Speed = 100;
            EnergyMax = 30;
            Energy = 30;
            Score = 2000;
            Damage = 60;
            // Counts this enemy in Stats.Enemies once per LoadContent call.
            Stats.Enemies++;
        }

        /// <summary>
        /// Each frame sets bullet speed and frame from Energy, then either changes state (timer
        /// expired) or runs the current state's behaviour. It then moves, advances the timer and
        /// calls the base update last.
        /// </summary>
        public override void Update(GameTime theGameTime)
        {
            // Direction is only set in the non-transition branch, so on a frame where the state
            // changes the sprite does not move.
            Vector2 direction = Vector2.Zero;

            // bullet speeds depends on energy
            if (Energy < 5)
                mBulletSpeed = 400;
            else if (Energy < 10)
                mBulletSpeed = 300;
            else if (Energy < 15)
                mBulletSpeed = 200;
            else
                mBulletSpeed = 100;

            // Energy sets both the red or blue frame and the bullet tier above: at the starting 30
            // bullets fly at 100, at 12 at 200, at 7 at 300 with the red frame, and below 5 at
            // 400.
            if (Energy < 10)     // red canyon
                FrameNumber = 2;
            else
                FrameNumber = 0;     // blue

            // Attack Status within specified wait time
            if (mElapsed > mWait)
            {
                // One full cycle: idle (random) → disappearing, blinking 2000 ms → invisible 2000
                // ms → appearing, blinking 1000 ms → attack 2000 ms → returning 2000 ms → idle
                // again.
                switch (mStatusCustom)
                {
                    case StatusCustom.sIDLE:  // buried
                        mStatusCustom = StatusCustom.sDISAPPEARING;
                        mWait = 2000;
                        mElapsed = 0;
                        mStatus = Status.Blinking;   //(green effect)
                        break;

                    case StatusCustom.sDISAPPEARING: // hidden
                        mStatusCustom = StatusCustom.sINVISIBLE;
                        mElapsed = 0;
                        mWait = 2000;
                        mStatus = Status.Invisible;
                        break;

                    case StatusCustom.sINVISIBLE:
                        mStatusCustom = StatusCustom.sAPPEARING;
                        mElapsed = 0;
                        mWait = 1000;
                        mStatus = Status.Blinking;   //(green effect)
                        break;

                    case StatusCustom.sAPPEARING:
                        mStatusCustom = StatusCustom.sATTACK;
                        mStatus = Status.Idle;
                        mElapsed = 0;
                        mWait = 2000;    // time attack
                        // Records the height where the dive starts so sRETURNING knows where to
                        // stop climbing.
                        mPositionStart.Y = Position.Y;
                        break;

                    case StatusCustom.sATTACK:
                        mStatusCustom = StatusCustom.sRETURNING;
                        mWait = 2000;    // time returning
                        mElapsed = 0;
                        break;

                    case StatusCustom.sRETURNING:
                        mStatusCustom = StatusCustom.sIDLE;
                        mElapsed = 0;
                        // Later idle periods last 1000 ms times a random value from
                        // RandomBetween(1, 5), so they never start from the longer initial wait.
                        mWait = 1000 * Utils.RandomBetween(1, 5);    // idle
                        break;
                }
            }
            else
            {
                // state (position screen again)
                switch (mStatusCustom)
                {
                    // While hidden it chases the main sprite: one unit sideways toward it,
                    // compared from this sprite's horizontal centre. With Speed 100 that is 100
                    // px/s, about 1.7 px per frame at 60 frames per second.
                    case StatusCustom.sINVISIBLE:
                        if (Position.X + DisplayWidth / 2 < GameMain.SpriteMain.Position.X)
                            direction.X = direction.X + 1;
                        else
                            direction.X = direction.X - 1;
                        // Moves down at 3 units while its bottom plus 5 px is above the main
                        // sprite's Y; otherwise it moves up, but only while not above the camera's
                        // Y, so it does not climb out past the view's top.
                        if ((Position.Y + DisplayHeight + 5) < GameMain.SpriteMain.Position.Y)
                            direction.Y = direction.Y + 3;
                        else if (Position.Y >= Camera.Position.Y)
                            direction.Y = direction.Y - 3;
                        break;
                    case StatusCustom.sATTACK:
                        // Dives straight down at 3 × Speed, 300 px/s, so a full 2000 ms attack
                        // covers up to 600 px.
                        direction.Y = direction.Y + 3;
                        break;
                    case StatusCustom.sRETURNING:
                        // Climbs at the same rate until it is no longer below the recorded start,
                        // possibly overshooting by one frame's step; the 2000 ms window matches
                        // the dive's length.
                        if (Position.Y > mPositionStart.Y)
                            direction.Y = direction.Y - 3;
                        break;
                    case StatusCustom.sIDLE:
                        // fire bullets
                        if (Utils.RandomBetween(0, Constants.Settings.DifficultyBullets) < 200)
                        {
                            // Each idle frame fires with a chance set by how
                            // Utils.RandomBetween(0, DifficultyBullets) compares with 200, so a
                            // larger difficulty setting means fewer shots.
                            SpriteBulletChaser bullet;
                            bullet = new SpriteBulletChaser(true, 7);    // 7=type red
                            bullet.LoadContent(mContentManager);
                            bullet.Speed = mBulletSpeed;
                            bullet.Position = new Vector2(Position.X + DisplayWidth / 2,
                                        Position.Y + DisplayHeight / 2);
                            SpriteList.Add(bullet);
                            // Shows the firing frame for this Update, overriding the 0 or 2 chosen
                            // from Energy earlier in the same call.
                            FrameNumber = 1;
                        }
                        break;
                }
            }
                 // calculate next position
                 Vector2 nextPosition = Position +
                     direction * Speed * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                 // The proposed position is handed to ValidatePosition rather than written to
                 // Position directly.
                 ValidatePosition(theGameTime, nextPosition);

            // The timer advances after the state logic, so an expiry is acted on at the next
            // Update.
            mElapsed += theGameTime.ElapsedGameTime.TotalMilliseconds;
            // The base update runs last, after this frame's state, frame number and movement are
            // settled.
            base.Update(theGameTime);
        }
    }
}
