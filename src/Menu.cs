/*
 * Runs the game's menu and between-level screens as one static state machine. Each frame, Update
 * reads the keyboard, one gamepad and touch input, moves a shared selection index, and either
 * switches screens or sets GameMain's status; Draw then renders whichever screen is current. Every
 * screen change goes through the CurrentScreen setter, which restarts a fade-in, resets the
 * level-summary counters and picks music. Most screens ignore input until the fade-in reaches full
 * opacity. Starting a game and leaving the level summary both work by reversing the fade and
 * acting once opacity falls to zero.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.GamerServices;

namespace DistantGalaxies
{
    /// <summary>
    /// All state is static and shared by every screen; mSelectedOption in particular is reused by
    /// Main, Settings and Options with a different meaning on each.
    /// </summary>
    public static class Menu
    {
        /// <summary>
        /// Update and Draw each switch on this value, so a screen with no case in one of those
        /// switches handles no input or draws nothing there.
        /// </summary>
        public enum Screen
        {
            Start,
            Main,
            Help,
            Settings,
            Credits,
            Credits2,
            WorldRanking,
            Sound,
            Options,
            LevelCompleted,
            GameCompleted,
            Promo,
            TrialCompleted,
            ErrorPurchase
        }

        /// <summary>
        /// Backing field for CurrentScreen. Draw reads it directly, but any screen change should go
        /// through the property so the fade, counters and music are reset.
        /// </summary>
        static Screen mCurrentScreen;

        /// <summary>
        /// Full-screen backgrounds, stretched to ScreenWidth by ScreenHeight in Draw, except
        /// mScreenOptions, which is drawn at its own size and centered as a pause panel.
        /// </summary>
        static Texture2D mScreenMain;
        static Texture2D mScreenInformation;
        static Texture2D mScreenCredits;
        static Texture2D mScreenOptions;
        static Texture2D mScreenLevelCompleted;
        static Texture2D mScreenGameCompleted;

        /// <summary>
        /// mHealthBar is stretched and tinted as the box behind DrawBoxed labels; mBlocks is the
        /// tile sheet that GetSourcePosition cuts icons from for the Help screen.
        /// </summary>
        static Texture2D mHealthBar;
        static Texture2D mBlocks;

        /// <summary>
        /// Input from the previous Update call. Every "just pressed" test compares against these,
        /// so an action fires once per press rather than on every frame a key or button is held.
        /// </summary>
        static KeyboardState mPreviousKeyboardState;
        static GamePadState mPreviousGamePadState;

        /// <summary>
        /// Index of the highlighted row. On Main it runs 0 to 4, or 0 to 5 in trial mode. On
        /// Settings it runs 0 to 4 and skips 3. On Options it runs 0 to 5, and key navigation skips
        /// 4.
        /// </summary>
        static int mSelectedOption = 0;

        /// <summary>
        /// Current fade opacity. The setter starts it at 1 and Update clamps it at 255 on the way
        /// up; on the way down it can go below zero, which is why Draw clamps it before building a
        /// color.
        /// </summary>
        static int mAlphaValue = 0;
        /// <summary>
        /// Step added to mAlphaValue at each fade tick: +20 fades in, and Update negates it to -20
        /// to fade out before starting a game or leaving the level summary.
        /// </summary>
        static int mFadeIncrement = 0;
        /// <summary>
        /// Seconds left before the next fade tick. The setter waits 0.075 s before the first step,
        /// and Update then resets it to 0.025 s after each step.
        /// </summary>
        static double mFadeDelay = 0;

        static SpriteFont mFont;

        /// <summary>
        /// Animated percentages shown on the level summary. They count up from zero at 15 per
        /// second toward the real kill and hit ratios, and the setter zeroes them on every screen
        /// change.
        /// </summary>
        static double mKillsLevel = 0;
        static double mAccuracyLevel = 0;

        /// <summary>
        /// The setter runs on every assignment, even when the new value equals the current screen.
        /// Setting Main again after opening the marketplace therefore restarts its fade and its
        /// music.
        /// </summary>
        public static Screen CurrentScreen
        {
            get { return mCurrentScreen; }
            set
            {
                mCurrentScreen = value;

                // Restarts the fade-in. From 1 with +20 steps the alpha goes 21, 41, ... 241, then
                // 261, which is clamped to 255. That takes 13 ticks, about 0.075 + 12 x 0.025 =
                // 0.375 s, during which most screens ignore input.
                mAlphaValue = 1;
                mFadeIncrement = 20;
                mFadeDelay = 0.075;

                // Resets the summary counters so each visit to LevelCompleted animates from zero.
                mKillsLevel = 0;
                mAccuracyLevel = 0;

                switch (mCurrentScreen)
                {
                    // Only the listed screens change music; any other screen leaves the current
                    // track playing.
                    case Screen.Start:
                    case Screen.Main:
                        Music.SetVolume(1);
                        Music.Play("Music\\menu");
                        break;
                    case Screen.LevelCompleted:
                    case Screen.TrialCompleted:
                        Music.Play("Music\\levelcompleted");
                        break;
                    case Screen.GameCompleted:
                        Music.Play("Music\\gamecompleted");
                        break;
                    // Options is the pause panel; its highlight always starts on Resume (index 0)
                    // when it opens.
                    case Screen.Options:
                        mSelectedOption = 0;
                        break;
                    case Screen.Promo:
                        break;
                }
            }
        }

        /// <summary>
        /// Loads the font and every texture the menu uses, then enters the Start screen through the
        /// setter so its fade and menu music begin. It must run before Update or Draw, both of
        /// which call MeasureString on mFont.
        /// </summary>
        public static void LoadContent(ContentManager Content)
        {
            mFont = Content.Load<SpriteFont>("BlackHole");
            mScreenMain = Content.Load<Texture2D>("menu/menumain");
            mScreenInformation = Content.Load<Texture2D>("menu/menuinformation");
            mScreenOptions = Content.Load<Texture2D>("menu/menuoptions");
            mScreenCredits = Content.Load<Texture2D>("menu/menucredits");
            mScreenLevelCompleted = Content.Load<Texture2D>("menu/menulevelcompleted");
            mScreenGameCompleted = Content.Load<Texture2D>("menu/menugamecompleted");
            mHealthBar = Content.Load<Texture2D>("HealthBar");
            mBlocks = Content.Load<Texture2D>("Blocks1");
            CurrentScreen = Screen.Start;
        }

        /// <summary>
        /// Draws text over a box exactly as wide as the text, by measuring it and passing that
        /// width to the boxLength overload.
        /// </summary>
        private static void DrawBoxed(SpriteBatch spriteBatch, string text, int x, int y, Color color)
        {
            // Size of the text
            Vector2 vTemp = mFont.MeasureString(text);

            DrawBoxed(spriteBatch, text, x, y, (int)vTemp.X, color);
        }

        /// <summary>
        /// Stretches the mHealthBar texture into a box boxLength wide and two pixels shorter than
        /// the line height. The box is tinted by color at alpha 115 so the background shows
        /// through. The text on top is always gold with a black outline, whatever color is passed.
        /// </summary>
        private static void DrawBoxed(SpriteBatch spriteBatch, string text, int x, int y, int boxLength, Color color)
        {
            // Size of the text
            Vector2 vTemp = mFont.MeasureString(text);

            spriteBatch.Draw(mHealthBar, new Rectangle(x, y, boxLength, (int)vTemp.Y - 2), new Color(color.R, color.G, color.B, (byte)115));
            DrawTextOutline(spriteBatch, text, new Vector2(x, y), Color.Gold);
        }

        /// <summary>
        /// Centers text horizontally: x is half the screen width minus half the measured text
        /// width. On an 800-pixel-wide screen, a 300-pixel string starts at x = 400 - 150 = 250.
        /// </summary>
        private static void DrawCentered(SpriteBatch spriteBatch, string text, float y, Color color)
        {
            // Size of the text
            Vector2 vTemp = mFont.MeasureString(text);

            // Draw the text centered in the screen, in the y desired
            float x = GameMain.ScreenWidth / 2 - vTemp.X / 2;
            DrawTextOutline(spriteBatch, text, new Vector2(x, y), color);
        }

        /// <summary>
        /// Black outline, the default used by most menu text.
        /// </summary>
        private static void DrawTextOutline(SpriteBatch sb, string text, Vector2 position, Color frontColor)
        {
            DrawTextOutline(sb, text, position, frontColor, Color.Black);
        }

        /// <summary>
        /// Draws the text four times in backColor, each copy shifted one pixel along a diagonal,
        /// then once in frontColor at the true position. Draw begins the batch in Immediate mode,
        /// so later calls land on top and the front copy covers the middle of the shadows, leaving
        /// only the outline.
        /// </summary>
        private static void DrawTextOutline(SpriteBatch sb, string text, Vector2 position, Color frontColor, Color backColor)
        {
            float rotation = 0f;
            float scale = 1.0f;
            const int renderOffset = 1;

            Vector2 origin = Vector2.Zero;

            sb.DrawString(mFont, text, position + new Vector2(renderOffset * scale, renderOffset * scale),
                backColor, rotation, origin, scale, SpriteEffects.None, 1.0f);

            sb.DrawString(mFont, text, position + new Vector2(-renderOffset * scale, -renderOffset * scale),
                backColor, rotation, origin, scale, SpriteEffects.None, 1.0f);

            sb.DrawString(mFont, text, position + new Vector2(-renderOffset * scale, renderOffset * scale),
                backColor, rotation, origin, scale, SpriteEffects.None, 1.0f);

            sb.DrawString(mFont, text, position + new Vector2(renderOffset * scale, -renderOffset * scale),
                backColor, rotation, origin, scale, SpriteEffects.None, 1.0f);

            sb.DrawString(mFont, text, position,
                frontColor, rotation, origin, scale, SpriteEffects.None, 1.0f);

        }

        private static void AddOption(SpriteBatch spriteBatch, string text, float y, Color color)
        {
            DrawCentered(spriteBatch, text, y, Color.Gray);
        }

        /// <summary>
        /// Menu row helper: the text is centered at height y, gold when selected and white
        /// otherwise.
        /// </summary>
        private static void AddOption(SpriteBatch spriteBatch, string text, float y, bool selected)
        {
            if (selected)
                DrawCentered(spriteBatch, text, y, Color.Gold);
            else
                DrawCentered(spriteBatch, text, y, Color.White);
        }

        /// <summary>
        /// Converts a tile's column and row in the Blocks1 sheet into its source rectangle, using
        /// the tile size from MapData. Tile (8, 0) starts 8 tile widths in on the top row; tile (0,
        /// 1) starts at the left edge, one tile height down.
        /// </summary>
        private static Rectangle GetSourcePosition(int x, int y)
        {
            return new Rectangle(x * MapData.bmpInfo_BLOCKS1.TileWidth, y * MapData.bmpInfo_BLOCKS1.TileHeight,
                                 MapData.bmpInfo_BLOCKS1.TileWidth, MapData.bmpInfo_BLOCKS1.TileHeight);
        }

        /// <summary>
        /// Runs one frame of menu logic for the current screen: reads input, handles it, advances
        /// the fade, then stores this frame's input for the next frame's edge tests. A screen
        /// change made inside a case takes effect on the next Draw and Update.
        /// </summary>
        public static void Update(GameTime gameTime)
        {
            KeyboardState keyboardState = Keyboard.GetState();
            // Reads the pad at Config.PlayerIndex, which the Start screen sets to whichever pad
            // pressed Start.
            GamePadState gamePadState = GamePad.GetState(Config.PlayerIndex);
            TouchCollection touchCollection = TouchPanel.GetState();
            bool TouchUsed = false;
            TouchLocation touchLocation;
            // Height of one text line, measured on "W". Draw stacks menu rows using the same
            // measurement, so the touch row math here matches the row positions drawn there.
            Vector2 vTemp = mFont.MeasureString("W");

            switch (CurrentScreen)
            {
                #region Start
                // Start does not wait for the fade. Space is edge-triggered, but the pad loop
                // tests the current state only and takes the first pad, checked from One to Four,
                // that holds Start; that pad becomes the controller for the rest of the menu.
                case Screen.Start:
                    // Press SPACE / START to start the game
                    if (keyboardState.IsKeyDown(Keys.Space) && mPreviousKeyboardState.IsKeyDown(Keys.Space) == false)
                    {
                        CurrentScreen = Screen.Main;
                    }
                    else
                    {
                        for (PlayerIndex px = PlayerIndex.One; px <= PlayerIndex.Four; px++)
                        {
                            if (GamePad.GetState(px).Buttons.Start == ButtonState.Pressed)
                            {
                                Config.PlayerIndex = px;
                                CurrentScreen = Screen.Main;
                                break;
                            }
                        }
                    }
                    break;
                #endregion
                #region Main
                // Main's rows are drawn upward from the bottom of the title-safe area, with option
                // 0 on the top row. Input waits for the fade-in, and it is blocked again once a
                // fade-out to start the game begins, because alpha then drops below 255.
                case Screen.Main:
                    // Wait until screen is totally visible
                    if (mAlphaValue != 255) break;

                    // Touch!
                    if (touchCollection.Count > 0)
                    {
                        touchLocation = touchCollection[0];
                        if (touchLocation.State == TouchLocationState.Pressed)
                        {
                            // The touch's distance above the bottom line, d = ScreenHeight -
                            // TitleSafeArea - 1 - touchY, is split into a row y = d / lineHeight
                            // and an offset x = d % lineHeight. With a 30-pixel line, d = 40 gives
                            // y = 1 and x = 10. For a touch just below the line, d = -10: y
                            // truncates to 0 but x is -10, so the x >= 0 test rejects it.
                            int y = (int)((GameMain.ScreenHeight - Constants.Settings.TitleSafeArea - 1 - touchLocation.Position.Y) / vTemp.Y);
                            int x = (int)((GameMain.ScreenHeight - Constants.Settings.TitleSafeArea - 1 - touchLocation.Position.Y) % vTemp.Y);
                            // The row order is flipped relative to the option numbers, so bottom
                            // row 0 is the highest option (Exit). A touch above the top line is
                            // rejected like one below the bottom line.
                            if (x < vTemp.Y && x >= 0 && y <= (Guide.IsTrialMode ? 5 : 4))
                            {
                                // Rows count up from the bottom while options count down from the
                                // top, so the option is the last index minus the row. With six
                                // trial rows, row 0 is Exit (5) and row 5 is Start (0); in the
                                // full game, row 1 is Help & Credits (3).
                                if (!Guide.IsTrialMode)
                                    mSelectedOption = 4 - y;
                                else
                                    mSelectedOption = 5 - y;
                                // TouchUsed lets the confirm branch below fire in the same frame,
                                // as long as no navigation input arrives, so a tap both selects
                                // and activates a row.
                                TouchUsed = true;
                            }
                        }
                    }

                    // Select options (down)
                    if (keyboardState.IsKeyDown(Keys.Down) && mPreviousKeyboardState.IsKeyDown(Keys.Down) == false ||
                        gamePadState.ThumbSticks.Left.Y < 0 && mPreviousGamePadState.ThumbSticks.Left.Y == 0 ||
                        gamePadState.DPad.Down == ButtonState.Pressed && mPreviousGamePadState.DPad.Down == ButtonState.Released)
                    {
                        // Down wraps from the last row back to 0: after 4 in the full game, or
                        // after 5 in trial mode, where there is an extra Buy row.
                        mSelectedOption++;
                        if (!Guide.IsTrialMode)
                        {
                            if (mSelectedOption == 5)
                                mSelectedOption = 0;
                        }
                        else
                        {
                            if (mSelectedOption == 6)
                                mSelectedOption = 0;
                        }
                    }
                    // Select options (up)
                    else if (keyboardState.IsKeyDown(Keys.Up) && mPreviousKeyboardState.IsKeyDown(Keys.Up) == false ||
                        gamePadState.ThumbSticks.Left.Y > 0 && mPreviousGamePadState.ThumbSticks.Left.Y == 0 ||
                        gamePadState.DPad.Up == ButtonState.Pressed && mPreviousGamePadState.DPad.Up == ButtonState.Released)
                    {
                        // Up wraps from 0 to the last row, which is 4 or 5 depending on trial
                        // mode.
                        mSelectedOption--;
                        if (mSelectedOption < 0)
                        {
                            if (!Guide.IsTrialMode)
                                mSelectedOption = 4;
                            else
                                mSelectedOption = 5;
                        }
                    }
                    // Exit game?
                    else if (gamePadState.Buttons.Back == ButtonState.Pressed && mPreviousGamePadState.Buttons.Back == ButtonState.Released)
                    {
                        // The gamepad Back button sets the status to EXITING directly, with no
                        // fade.
                        GameMain.GameStatus = GameMain.Status.EXITING;
                    }
                    else
                    {
                        // Confirm is checked only when no navigation or Back happened this frame,
                        // because all these tests form one else-if chain.
                        if ((keyboardState.IsKeyDown(Keys.Space) && mPreviousKeyboardState.IsKeyDown(Keys.Space) == false) ||
                            (gamePadState.Buttons.A == ButtonState.Pressed && mPreviousGamePadState.Buttons.A == ButtonState.Released) ||
                            TouchUsed)
                        {
                            switch (mSelectedOption)
                            {
                                // Start
                                case 0:
                                    // Start does not switch screens here. Negating the increment
                                    // fades Main out, and the fade code at the end of Update sets
                                    // NEWGAME once alpha reaches zero: from 255 it steps 235, ...,
                                    // 15, then -5, which takes 13 ticks.
                                    mFadeIncrement *= -1;
                                    break;
                                // Settings
                                case 1:
                                    CurrentScreen = Screen.Settings;
                                    // Assigned after the setter, which does not reset the index
                                    // for Settings, so the highlight starts on Auto-Fire.
                                    mSelectedOption = 0;
                                    break;
                                // Ranking
                                case 2:
                                    CurrentScreen = Screen.WorldRanking;
                                    break;
                                // Instructions
                                case 3:
                                    CurrentScreen = Screen.Help;
                                    break;
                                // Buy/Exit
                                case 4:
                                    // Index 4 means Buy in trial mode and Exit in the full game,
                                    // matching the labels Draw uses for each mode.
                                    if (Guide.IsTrialMode)
                                    {
                                        // Active profile?
                                        SignedInGamer signedInGamer = Gamer.SignedInGamers[Config.PlayerIndex];
                                        // Buying needs a signed-in profile on the active
                                        // controller with purchase privileges; without one,
                                        // ErrorPurchase explains why. After the marketplace opens,
                                        // the screen is set to Main again, which restarts its
                                        // fade.
                                        if (signedInGamer != null && signedInGamer.Privileges.AllowPurchaseContent)
                                        {
                                            Guide.ShowMarketplace(Config.PlayerIndex);
                                            CurrentScreen = Screen.Main;
                                        }
                                        else
                                            CurrentScreen = Screen.ErrorPurchase;
                                    }
                                    else
                                        GameMain.GameStatus = GameMain.Status.EXITING;
                                    break;
                                // Exit game (on trial mode)
                                case 5:
                                    GameMain.GameStatus = GameMain.Status.EXITING;
                                    break;
                            }
                        }
                    }
                    break;
                #endregion
                #region Settings
                case Screen.Settings:
                    // Wait until screen is totally visible
                    if (mAlphaValue != 255) break;

                    // Touch!
                    if (touchCollection.Count > 0)
                    {
                        touchLocation = touchCollection[0];
                        if (touchLocation.State == TouchLocationState.Pressed)
                        {
                            // Same touch math as Main with five lines: y = 0 is Back (index 4) and
                            // y = 4 is Auto-Fire (index 0). A touch on the empty line selects
                            // index 3, which does nothing when confirmed.
                            int y = (int)((GameMain.ScreenHeight - Constants.Settings.TitleSafeArea - 1 - touchLocation.Position.Y) / vTemp.Y);
                            int x = (int)((GameMain.ScreenHeight - Constants.Settings.TitleSafeArea - 1 - touchLocation.Position.Y) % vTemp.Y);
                            if (x < vTemp.Y && x >= 0 && y <= 4)
                            {
                                mSelectedOption = 4 - y;
                                TouchUsed = true;
                            }
                        }
                    }

                    // Select options (down)
                    if (keyboardState.IsKeyDown(Keys.Down) && mPreviousKeyboardState.IsKeyDown(Keys.Down) == false ||
                        gamePadState.ThumbSticks.Left.Y < 0 && mPreviousGamePadState.ThumbSticks.Left.Y == 0 ||
                        gamePadState.DPad.Down == ButtonState.Pressed && mPreviousGamePadState.DPad.Down == ButtonState.Released)
                    {
                        // Down skips index 3: from 2 it goes to 3, then 4. From 4 it goes to 5,
                        // then wraps to 0.
                        mSelectedOption++;
                        if (mSelectedOption == 3)
                            mSelectedOption = 4;
                        if (mSelectedOption == 5)
                            mSelectedOption = 0;
                    }
                    // Select options (up)
                    else if (keyboardState.IsKeyDown(Keys.Up) && mPreviousKeyboardState.IsKeyDown(Keys.Up) == false ||
                        gamePadState.ThumbSticks.Left.Y > 0 && mPreviousGamePadState.ThumbSticks.Left.Y == 0 ||
                        gamePadState.DPad.Up == ButtonState.Pressed && mPreviousGamePadState.DPad.Up == ButtonState.Released)
                    {
                        // Up skips index 3 the other way: from 4 it goes to 3, then 2. From 0 it
                        // goes to -1, then wraps to 4.
                        mSelectedOption--;
                        if (mSelectedOption == 3)
                            mSelectedOption = 2;
                        if (mSelectedOption < 0)
                            mSelectedOption = 4;
                    }
                    else
                    {
                        if ((keyboardState.IsKeyDown(Keys.Space) && mPreviousKeyboardState.IsKeyDown(Keys.Space) == false) ||
                            (gamePadState.Buttons.A == ButtonState.Pressed && mPreviousGamePadState.Buttons.A == ButtonState.Released) ||
                            TouchUsed)
                        {
                            switch (mSelectedOption)
                            {
                                // Autofire
                                case 0:
                                    Config.AutoFire = !Config.AutoFire;
                                    break;
                                // Sound
                                case 1:
                                    // Copies the new audio state into Config so that Config.Save
                                    // on Back stores it; the music toggle below does the same.
                                    Audio.SetAudio(!Audio.Enabled);
                                    Config.Audio = Audio.Enabled;
                                    break;
                                // Music
                                case 2:
                                    Music.SetMusic(!Music.Enabled);
                                    Config.Music = Music.Enabled;
                                    // Turning music back on restarts the menu track at full
                                    // volume.
                                    if (Music.Enabled)
                                    {
                                        Music.SetVolume(1);
                                        Music.Play("Music\\menu");
                                    }
                                    break;
                                // Back
                                case 4:
                                    // Returning puts the highlight on Main's Settings row (index
                                    // 1). Config.Save runs once here rather than after every
                                    // toggle.
                                    CurrentScreen = Screen.Main;
                                    mSelectedOption = 1;
                                    Config.Save();
                                    break;
                            }
                        }
                    }
                    break;
                #endregion
                #region Help
                // Help, Credits and Credits2 are shown in sequence, each advancing on Space, A, B
                // or a new touch, and the last returns to Main.
                case Screen.Help:
                    // Wait until screen is totally visible
                    if (mAlphaValue != 255) break;

                    // Only the first touch point counts, and only in its Pressed state, so a
                    // finger still down from the previous screen does not skip this one.
                    if ((keyboardState.IsKeyDown(Keys.Space) && mPreviousKeyboardState.IsKeyDown(Keys.Space) == false) ||
                        (gamePadState.Buttons.A == ButtonState.Pressed && mPreviousGamePadState.Buttons.A == ButtonState.Released) ||
                        (gamePadState.Buttons.B == ButtonState.Pressed && mPreviousGamePadState.Buttons.B == ButtonState.Released) ||
                        touchCollection.Count > 0 && touchCollection[0].State == TouchLocationState.Pressed)
                    {
                        CurrentScreen = Screen.Credits;
                    }
                    break;
                #endregion
                #region WorldRanking
                // The high-score table returns straight to Main on any confirm, cancel or tap.
                case Screen.WorldRanking:
                    // Wait until screen is totally visible
                    if (mAlphaValue != 255) break;

                    if ((keyboardState.IsKeyDown(Keys.Space) && mPreviousKeyboardState.IsKeyDown(Keys.Space) == false) ||
                        (gamePadState.Buttons.A == ButtonState.Pressed && mPreviousGamePadState.Buttons.A == ButtonState.Released) ||
                        (gamePadState.Buttons.B == ButtonState.Pressed && mPreviousGamePadState.Buttons.B == ButtonState.Released) ||
                        touchCollection.Count > 0 && touchCollection[0].State == TouchLocationState.Pressed)
                    {
                        CurrentScreen = Screen.Main;
                    }
                    break;
                #endregion
                #region Credits
                case Screen.Credits:
                    // Wait until screen is totally visible
                    if (mAlphaValue != 255) break;

                    if ((keyboardState.IsKeyDown(Keys.Space) && mPreviousKeyboardState.IsKeyDown(Keys.Space) == false) ||
                        (gamePadState.Buttons.A == ButtonState.Pressed && mPreviousGamePadState.Buttons.A == ButtonState.Released) ||
                        (gamePadState.Buttons.B == ButtonState.Pressed && mPreviousGamePadState.Buttons.B == ButtonState.Released) ||
                        touchCollection.Count > 0 && touchCollection[0].State == TouchLocationState.Pressed)
                    {
                        CurrentScreen = Screen.Credits2;
                    }
                    break;
                #endregion
                #region Credits2
                case Screen.Credits2:
                    // Wait until screen is totally visible
                    if (mAlphaValue != 255) break;

                    if ((keyboardState.IsKeyDown(Keys.Space) && mPreviousKeyboardState.IsKeyDown(Keys.Space) == false) ||
                        (gamePadState.Buttons.A == ButtonState.Pressed && mPreviousGamePadState.Buttons.A == ButtonState.Released) ||
                        (gamePadState.Buttons.B == ButtonState.Pressed && mPreviousGamePadState.Buttons.B == ButtonState.Released) ||
                        touchCollection.Count > 0 && touchCollection[0].State == TouchLocationState.Pressed)
                    {
                        CurrentScreen = Screen.Main;
                    }
                    break;
                #endregion
                #region GameCompleted
                // GameCompleted leads to Promo, which returns to Main; unlike the Help sequence, B
                // does not advance these screens.
                case Screen.GameCompleted:
                    // Wait until screen is totally visible
                    if (mAlphaValue != 255) break;

                    if ((keyboardState.IsKeyDown(Keys.Space) && mPreviousKeyboardState.IsKeyDown(Keys.Space) == false) ||
                        (gamePadState.Buttons.A == ButtonState.Pressed && mPreviousGamePadState.Buttons.A == ButtonState.Released) ||
                        touchCollection.Count > 0 && touchCollection[0].State == TouchLocationState.Pressed)
                    {
                        CurrentScreen = Screen.Promo;
                    }
                    break;
                #endregion
                #region Promo
                case Screen.Promo:
                    // Wait until screen is totally visible
                    if (mAlphaValue != 255) break;

                    if ((keyboardState.IsKeyDown(Keys.Space) && mPreviousKeyboardState.IsKeyDown(Keys.Space) == false) ||
                        (gamePadState.Buttons.A == ButtonState.Pressed && mPreviousGamePadState.Buttons.A == ButtonState.Released) ||
                        touchCollection.Count > 0 && touchCollection[0].State == TouchLocationState.Pressed)
                    {
                        CurrentScreen = Screen.Main;
                    }
                    break;
                #endregion
                #region TrialCompleted
                // Confirm offers the marketplace only while still in trial mode with a privileged
                // profile; in every case the menu then returns to Main.
                case Screen.TrialCompleted:
                    // Wait until screen is totally visible
                    if (mAlphaValue != 255) break;

                    if ((keyboardState.IsKeyDown(Keys.Space) && mPreviousKeyboardState.IsKeyDown(Keys.Space) == false) ||
                        (gamePadState.Buttons.A == ButtonState.Pressed && mPreviousGamePadState.Buttons.A == ButtonState.Released) ||
                        touchCollection.Count > 0 && touchCollection[0].State == TouchLocationState.Pressed)
                    {
                        if (Guide.IsTrialMode)
                        {
                            // Active profile?
                            SignedInGamer signedInGamer = Gamer.SignedInGamers[Config.PlayerIndex];
                            if (signedInGamer != null && signedInGamer.Privileges.AllowPurchaseContent)
                                Guide.ShowMarketplace(Config.PlayerIndex);
                        }
                        CurrentScreen = Screen.Main;
                    }
                    break;
                #endregion
                #region LevelCompleted
                // The counters below rise only while alpha is 255, so once confirm starts the
                // fade-out, the figures freeze where they are.
                case Screen.LevelCompleted:
                    // Wait until screen is totally visible
                    if (mAlphaValue != 255) break;

                    // The figures count up one after the other. Kills rise at 15 per second until
                    // they reach EnemiesKilled * 100 / Enemies, and only then does accuracy rise
                    // toward BulletsImpact * 100 / Bullets. For 30 kills of 40 enemies, the kill
                    // figure climbs to 75 in 5 s. The Enemies and Bullets checks avoid dividing by
                    // zero; with zero enemies, accuracy starts at once.
                    if (Stats.Enemies > 0 && mKillsLevel < (Stats.EnemiesKilled * 100 / Stats.Enemies))
                        mKillsLevel += 15 * gameTime.ElapsedGameTime.TotalSeconds;
                    else if (Stats.Bullets > 0 && mAccuracyLevel < (Stats.BulletsImpact * 100 / Stats.Bullets))
                        mAccuracyLevel += 15 * gameTime.ElapsedGameTime.TotalSeconds;

                    if ((keyboardState.IsKeyDown(Keys.Space) && mPreviousKeyboardState.IsKeyDown(Keys.Space) == false) ||
                        (gamePadState.Buttons.A == ButtonState.Pressed && mPreviousGamePadState.Buttons.A == ButtonState.Released) ||
                        touchCollection.Count > 0 && touchCollection[0].State == TouchLocationState.Pressed)
                    {
                        // Confirm reverses the fade, even if the figures are still counting. When
                        // alpha reaches zero, the end of Update sets LEVELCOMPLETED.
                        mFadeIncrement *= -1;
                    }
                    break;
                #endregion
                #region ErrorPurchase
                case Screen.ErrorPurchase:
                    // Wait until screen is totally visible
                    if (mAlphaValue != 255) break;

                    if ((keyboardState.IsKeyDown(Keys.Space) && mPreviousKeyboardState.IsKeyDown(Keys.Space) == false) ||
                        (gamePadState.Buttons.A == ButtonState.Pressed && mPreviousGamePadState.Buttons.A == ButtonState.Released) ||
                        (gamePadState.Buttons.B == ButtonState.Pressed && mPreviousGamePadState.Buttons.B == ButtonState.Released) ||
                        touchCollection.Count > 0 && touchCollection[0].State == TouchLocationState.Pressed)
                    {
                        CurrentScreen = Screen.Main;
                    }
                    break;
                #endregion
                #region Options
                // Unlike the other screens, the pause panel handles input even while alpha is
                // below 255.
                case Screen.Options:

                    // Touch!
                    if (touchCollection.Count > 0)
                    {
                        touchLocation = touchCollection[0];
                        // Uses the same top edge Draw uses for the panel, plus its 45-pixel
                        // offset. Row i spans from min + 40 * i to one line height below that, so
                        // row 2 covers min + 80 to min + 80 + lineHeight.
                        int min = GameMain.ScreenHeight / 2 - mScreenOptions.Height / 2;
                        min += 45;
                        if (touchLocation.State == TouchLocationState.Pressed)
                        {
                            // Check options
                            for (int i = 0; i < 6; i++)
                            {
                                if (touchLocation.Position.Y > (min + 40 * i) && touchLocation.Position.Y < ((min + 40 * i) + vTemp.Y))
                                {
                                    TouchUsed = true;
                                    mSelectedOption = i;
                                    break;
                                }
                            }
                        }
                    }

                    if (keyboardState.IsKeyDown(Keys.Down) && mPreviousKeyboardState.IsKeyDown(Keys.Down) == false ||
                        gamePadState.ThumbSticks.Left.Y < 0 && mPreviousGamePadState.ThumbSticks.Left.Y == 0 ||
                        gamePadState.DPad.Down == ButtonState.Pressed && mPreviousGamePadState.DPad.Down == ButtonState.Released)
                    {
                        // Down skips index 4: from 3 it goes to 4, then 5; from 5 it wraps to 0.
                        // Up mirrors this, so from 5 it goes to 4, then 3.
                        mSelectedOption++;
                        if (mSelectedOption == 4)
                            mSelectedOption = 5;
                        if (mSelectedOption == 6)
                            mSelectedOption = 0;
                    }
                    else if (keyboardState.IsKeyDown(Keys.Up) && mPreviousKeyboardState.IsKeyDown(Keys.Up) == false ||
                        gamePadState.ThumbSticks.Left.Y > 0 && mPreviousGamePadState.ThumbSticks.Left.Y == 0 ||
                        gamePadState.DPad.Up == ButtonState.Pressed && mPreviousGamePadState.DPad.Up == ButtonState.Released)
                    {
                        mSelectedOption--;
                        if (mSelectedOption == 4)
                            mSelectedOption = 3;
                        if (mSelectedOption < 0)
                            mSelectedOption = 5;
                    }
                    else if (gamePadState.Buttons.B == ButtonState.Pressed && mPreviousGamePadState.Buttons.B == ButtonState.Released)
                    {
                        // B resumes play immediately, the same as choosing Resume.
                        GameMain.GameStatus = GameMain.Status.PLAYING;
                    }
                    else
                    {
                        if ((keyboardState.IsKeyDown(Keys.Space) && mPreviousKeyboardState.IsKeyDown(Keys.Space) == false) ||
                            (gamePadState.Buttons.A == ButtonState.Pressed && mPreviousGamePadState.Buttons.A == ButtonState.Released) ||
                            TouchUsed)
                        {
                            switch (mSelectedOption)
                            {
                                // Resume
                                case 0:
                                    GameMain.GameStatus = GameMain.Status.PLAYING;
                                    break;
                                // Auto
                                case 1:
                                    Config.AutoFire = !Config.AutoFire;
                                    break;
                                // Sound
                                case 2:
                                    Audio.SetAudio(!Audio.Enabled);
                                    break;
                                // Music
                                case 3:
                                    Music.SetMusic(!Music.Enabled);
                                    // Turning music back on here starts the in-game track rather
                                    // than the menu one, since Resume returns to PLAYING.
                                    if (Music.Enabled) Music.Play("Music\\game");
                                    break;
                                //Calibrate
                                case 4:
                                    GameMain.SpriteMain.Calibrate();
                                    GameMain.GameStatus = GameMain.Status.PLAYING;
                                    break;
                                // Main menu
                                case 5:
                                    // The index is cleared before the setter so Main opens with
                                    // Start highlighted; the setter does not reset it for Main.
                                    mSelectedOption = 0;
                                    CurrentScreen = Screen.Main;
                                    break;
                            }
                        }
                    }
                    break;
                #endregion
            }

            // The fade moves in 20-unit steps at most once per Update call, and the delay is reset
            // to 0.025 s rather than carrying the remainder over. On frames longer than 0.025 s,
            // the fade therefore runs slower in real time.
            mFadeDelay -= gameTime.ElapsedGameTime.TotalSeconds;
            if (mFadeDelay <= 0)
            {
                mFadeDelay = 0.025;

                mAlphaValue += mFadeIncrement;
                if (mAlphaValue > 255) mAlphaValue = 255;

                // Only Main and LevelCompleted ever negate mFadeIncrement, so only their fade-outs
                // can reach zero and hand control to GameMain through its status.
                if (mAlphaValue <= 0)
                {
                    switch (CurrentScreen)
                    {
                        case Screen.Main:
                            GameMain.GameStatus = GameMain.Status.NEWGAME;
                            break;
                        case Screen.LevelCompleted:
                            GameMain.GameStatus = GameMain.Status.LEVELCOMPLETED;
                            break;
                    }
                }
            }

            // Saved last so the next frame's edge tests compare against this frame, including on
            // frames where the screen changed.
            mPreviousKeyboardState = keyboardState;
            mPreviousGamePadState = gamePadState;
        }

        /// <summary>
        /// Draws the current screen inside its own Begin/End pair. The background fades through the
        /// alpha of color under non-premultiplied blending, while most text uses fixed colors and
        /// stays at full strength as the background fades.
        /// </summary>
        public static void Draw(SpriteBatch spriteBatch, GraphicsDevice gd) 
        {
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied);
            // mAlphaValue can be -5 on the last fade-out tick, so it is clamped to 0..255 before
            // use.
            Color color = new Color(255, 255, 255,
                (int)(MathHelper.Clamp(mAlphaValue, 0, 255)));
            // Line height used to stack rows. Screens that measure another string reassign vTemp,
            // and WorldRanking restores it to the "W" height before spacing its rows.
            Vector2 vTemp = mFont.MeasureString("W");
            switch (mCurrentScreen)
            {
                #region Start
                case Screen.Start:
                    spriteBatch.Draw(mScreenMain, new Rectangle(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight), color);
                    // The prompt sits one line above the bottom of the title-safe area.
                    DrawCentered(spriteBatch, "PRESS START", GameMain.ScreenHeight - Constants.Settings.TitleSafeArea - (int)vTemp.Y, Color.Gold);
                    break;
                #endregion
                #region Main
                case Screen.Main:
                    spriteBatch.Draw(mScreenMain, new Rectangle(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight), color);
                    // y is the bottom of the title-safe area. The row k lines up from there starts
                    // at y - k * lineHeight, which is the layout that Update's touch math inverts.
                    // In trial mode, the extra Buy row pushes Start up one line.
                    int y = GameMain.ScreenHeight - Constants.Settings.TitleSafeArea;
                    if (Guide.IsTrialMode)
                    {
                        AddOption(spriteBatch, "Exit", y - vTemp.Y, mSelectedOption == 5);
                        AddOption(spriteBatch, "BUY FULL GAME!", y - vTemp.Y * 2, mSelectedOption == 4);
                        AddOption(spriteBatch, "Help & Credits", y - vTemp.Y * 3, mSelectedOption == 3);
                        AddOption(spriteBatch, "High scores", y - vTemp.Y * 4, mSelectedOption == 2);
                        AddOption(spriteBatch, "Settings", y - vTemp.Y * 5, mSelectedOption == 1);
                        AddOption(spriteBatch, "Start Trial Mode", y - vTemp.Y * 6, mSelectedOption == 0);
                    }
                    else
                    {
                        AddOption(spriteBatch, "Exit", y - vTemp.Y, mSelectedOption == 4);
                        AddOption(spriteBatch, "Help & Credits", y - vTemp.Y * 2, mSelectedOption == 3);
                        AddOption(spriteBatch, "High scores", y - vTemp.Y * 3, mSelectedOption == 2);
                        AddOption(spriteBatch, "Settings", y - vTemp.Y * 4, mSelectedOption == 1);
                        AddOption(spriteBatch, "Start", y - vTemp.Y * 5, mSelectedOption == 0);
                    }
                    // The footer and the version share the bottom line with the Exit row, on the
                    // left and right. The version is read from the running assembly as Major.Minor
                    // and placed 50 pixels left of the right safe edge.
                    DrawTextOutline(spriteBatch, "(C) 2011 SRV", new Vector2(Constants.Settings.TitleSafeArea, GameMain.ScreenHeight - vTemp.Y - Constants.Settings.TitleSafeArea), Color.DarkCyan);
                    Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                    DrawTextOutline(spriteBatch, "V" + version.Major + "." + version.Minor,
                        new Vector2(GameMain.ScreenWidth - 50 - Constants.Settings.TitleSafeArea, GameMain.ScreenHeight - vTemp.Y - Constants.Settings.TitleSafeArea), Color.White);
                    break;
                #endregion
                #region Settings
                case Screen.Settings:
                    spriteBatch.Draw(mScreenMain, new Rectangle(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight), color);
                    y = GameMain.ScreenHeight - Constants.Settings.TitleSafeArea;

                    if (Config.AutoFire)
                        AddOption(spriteBatch, "Auto-Fire On", y - vTemp.Y * 5, mSelectedOption == 0);
                    else
                        AddOption(spriteBatch, "Auto-Fire Off", y - vTemp.Y * 5, mSelectedOption == 0);

                    if (Audio.Enabled)
                        AddOption(spriteBatch, "Sound On", y - vTemp.Y * 4, mSelectedOption == 1);
                    else
                        AddOption(spriteBatch, "Sound Off", y - vTemp.Y * 4, mSelectedOption == 1);

                    if (Music.Enabled)
                        AddOption(spriteBatch, "Music On", y - vTemp.Y * 3, mSelectedOption == 2);
                    else
                        AddOption(spriteBatch, "Music Off", y - vTemp.Y * 3, mSelectedOption == 2);

                    AddOption(spriteBatch, "Back", y - vTemp.Y, mSelectedOption == 4);
                    break;
                #endregion
                #region Help
                case Screen.Help:
                    spriteBatch.Draw(mScreenInformation, new Rectangle(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight), color);

                    // The Help column starts 150 pixels left of center, with red boxed headings
                    // 320 pixels wide. Each row has a tile icon at x, drawn 5 pixels above its
                    // line, with the label 80 pixels to the right.
                    int x = GameMain.ScreenWidth / 2 - 150;
                    y = Constants.Settings.TitleSafeArea;

                    // POWERUPS
                    DrawBoxed(spriteBatch, "SCORE", x, y, 320, new Color(255, 0, 0));
                    spriteBatch.Draw(mBlocks, new Vector2(x, (int)(y + vTemp.Y - 5)),
                                     GetSourcePosition(8, 0), Color.White);
                    DrawTextOutline(spriteBatch, "100 points", new Vector2(x + 80, (int)(y + vTemp.Y)), Color.White);

                    spriteBatch.Draw(mBlocks, new Vector2(x, (int)(y + vTemp.Y * 2 - 5)),
                                     GetSourcePosition(7, 0), Color.White);
                    DrawTextOutline(spriteBatch, "250 points", new Vector2(x + 80, (int)(y + vTemp.Y * 2)), Color.White);

                    spriteBatch.Draw(mBlocks, new Vector2(x, (int)(y + vTemp.Y * 3 - 5)),
                                     GetSourcePosition(0, 1), Color.White);
                    DrawTextOutline(spriteBatch, "500 points", new Vector2(x + 80, (int)(y + vTemp.Y * 3)), Color.White);

                    DrawBoxed(spriteBatch, "SHOOTING POWER-UPS", x, (int)(y + vTemp.Y * 4), 320, new Color(255, 0, 0));
                    spriteBatch.Draw(mBlocks, new Vector2(x, (int)(y + vTemp.Y * 5 - 5)),
                                     GetSourcePosition(5, 0), Color.White);
                    DrawTextOutline(spriteBatch, "Increase speed", new Vector2(x + 80, (int)(y + vTemp.Y * 5)), Color.White);

                    spriteBatch.Draw(mBlocks, new Vector2(x, (int)(y + vTemp.Y * 6 - 5)),
                                     GetSourcePosition(6, 0), Color.White);
                    DrawTextOutline(spriteBatch, "Increase damage", new Vector2(x + 80, (int)(y + vTemp.Y * 6)), Color.White);

                    spriteBatch.Draw(mBlocks, new Vector2(x, (int)(y + vTemp.Y * 7 - 5)),
                                     GetSourcePosition(9, 0), Color.White);
                    DrawTextOutline(spriteBatch, "Increase distance", new Vector2(x + 80, (int)(y + vTemp.Y * 7)), Color.White);

                    // OTHERS POWERUPS
                    DrawBoxed(spriteBatch, "OTHER ITEMS", x, (int)(y + vTemp.Y * 8), 320, new Color(255, 0, 0));
                    spriteBatch.Draw(mBlocks, new Vector2(x, (int)(y + vTemp.Y * 9 - 5)),
                                     GetSourcePosition(4, 0), Color.White);
                    // This row shows two tiles side by side, so its label moves to x + 100; the
                    // next row uses the same offset.
                    spriteBatch.Draw(mBlocks, new Vector2(x + 40, (int)(y + vTemp.Y * 9 - 5 +1)),
                                     GetSourcePosition(2, 1), Color.White);
                    DrawTextOutline(spriteBatch, "Energy Up", new Vector2(x + 100, (int)(y + vTemp.Y * 9)), Color.White);

                    spriteBatch.Draw(mBlocks, new Vector2(x, (int)(y + vTemp.Y * 10 - 5)),
                                     GetSourcePosition(1, 1), Color.White);
                    DrawTextOutline(spriteBatch, "Extra life", new Vector2(x + 100, (int)(y + vTemp.Y * 10)), Color.White);

                    break;
                #endregion
                #region WorldRanking
                case Screen.WorldRanking:
                    spriteBatch.Draw(mScreenInformation, new Rectangle(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight), color);

                    // The header string is measured only to center the table; its width sets xf,
                    // the left edge of every column.
                    vTemp = mFont.MeasureString("Gamertag         Score    Lvl   Accur.");
                    float xf = GameMain.ScreenWidth / 2 - vTemp.X / 2;
                    if(Highscores.HighscoreList.Count > 0)
                        DrawBoxed(spriteBatch, "Gamertag         Score    Lvl   Accur.", (int)xf, Constants.Settings.TitleSafeArea, new Color(255, 0, 0));
                    vTemp = mFont.MeasureString("W");
                    y = Constants.Settings.TitleSafeArea + (int)vTemp.Y;
                    Highscore highscore;
                    // Columns sit at fixed multiples of the width of "W" from xf: name at 0, score
                    // at 10, level at 15 and accuracy at 19. Names longer than 14 characters are
                    // cut to 14. The first three rows get gold tones and the rest are white, and
                    // the level is shown as Level + 1.
                    for (int i = 0; i < Highscores.HighscoreList.Count; i++)
                    {
                        highscore = Highscores.HighscoreList[i];
                        if (i == 0) color = Color.Yellow;
                        else if (i == 1) color = Color.DarkGoldenrod;
                        else if (i == 2) color = Color.Goldenrod;
                        else color = Color.White;

                        DrawTextOutline(spriteBatch, String.Format("{0}",
                            (highscore.Gamertag.Length <= 14)?highscore.Gamertag:
                            highscore.Gamertag.Substring(0,14)), new Vector2(xf, y), color);
                        DrawTextOutline(spriteBatch, String.Format("{0}", highscore.Score), new Vector2(xf + vTemp.X * 10, y), color);
                        DrawTextOutline(spriteBatch, String.Format("{0}", highscore.Level + 1), new Vector2(xf + vTemp.X * 15, y), color);
                        DrawTextOutline(spriteBatch, String.Format("{0}%", highscore.Accuracy), new Vector2(xf + vTemp.X * 19, y), color);
                        y += (int)vTemp.Y;
                    }
                    // An empty list shows a message in place of the header and rows; its wording
                    // depends on trial mode.
                    if (Highscores.HighscoreList.Count == 0)
                    {
                        if (Guide.IsTrialMode)
                            DrawCentered(spriteBatch, "High scores not available in trial", GameMain.ScreenHeight / 2 - vTemp.Y, Color.Gold);
                        else
                            DrawCentered(spriteBatch, "No high scores found", GameMain.ScreenHeight / 2 - vTemp.Y, Color.Gold);
                    }
                    
                    break;
                #endregion
                #region GameCompleted
                case Screen.GameCompleted:
                    spriteBatch.Draw(mScreenGameCompleted, new Rectangle(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight), color);

                    x = GameMain.ScreenWidth / 2 - 150;
                    y = Constants.Settings.TitleSafeArea;

                    // These lines are drawn with color, so unlike text on other screens they fade
                    // in along with the background.
                    DrawTextOutline(spriteBatch, "Am I drifted away?", new Vector2(x + 5, (int)(y + vTemp.Y)), color);
                    DrawTextOutline(spriteBatch, "I got too far...", new Vector2(x + 5, (int)(y + vTemp.Y * 2)), color);
                    DrawTextOutline(spriteBatch, "Only space", new Vector2(x + 5, (int)(y + vTemp.Y * 3)), color);
                    DrawTextOutline(spriteBatch, "emptiness around me", new Vector2(x + 5, (int)(y + vTemp.Y * 4)), color);
                    DrawTextOutline(spriteBatch, "Will you look for me", new Vector2(x + 5, (int)(y + vTemp.Y * 5)), color);
                    DrawTextOutline(spriteBatch, "again?", new Vector2(x + 5, (int)(y + vTemp.Y * 6)), color);
                    DrawTextOutline(spriteBatch, "Will anybody hear", new Vector2(x + 5, (int)(y + vTemp.Y * 7)), color);
                    DrawTextOutline(spriteBatch, "my voice?", new Vector2(x + 5, (int)(y + vTemp.Y * 8)), color);
                    DrawTextOutline(spriteBatch, "I think I like it here", new Vector2(x + 5, (int)(y + vTemp.Y * 9)), color);
                    DrawTextOutline(spriteBatch, "But I still need you", new Vector2(x + 5, (int)(y + vTemp.Y * 10)), color);
                    break;
                #endregion
                #region Promo
                case Screen.Promo:
                    spriteBatch.Draw(mScreenGameCompleted, new Rectangle(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight), color);
                    x = GameMain.ScreenWidth / 2 - 200;
                    y = Constants.Settings.TitleSafeArea;
                    DrawTextOutline(spriteBatch, "Don't miss...", new Vector2(x + 5, (int)(y + vTemp.Y)), Color.BlueViolet, Color.Black);
                    DrawTextOutline(spriteBatch, "Distant Galaxies Episode 2", new Vector2(x + 5, (int)(y + vTemp.Y * 2)), new Color(255, 0, 0), Color.Black);
                    DrawTextOutline(spriteBatch, "With new missions and enemies", new Vector2(x + 5, (int)(y + vTemp.Y * 3)), Color.BlueViolet, Color.Black);
                    DrawTextOutline(spriteBatch, "Check twitter for updates!", new Vector2(x + 5, (int)(y + vTemp.Y * 4)), Color.BlueViolet, Color.Black);
                    DrawTextOutline(spriteBatch, "Thanks for playing!", new Vector2(x + 5, (int)(y + vTemp.Y * 6)), Color.BlueViolet, Color.Black);
                    DrawTextOutline(spriteBatch, "I hope you enjoyed playing", new Vector2(x + 5, (int)(y + vTemp.Y * 7)), Color.BlueViolet, Color.Black);
                    DrawTextOutline(spriteBatch, "this classic space shooter", new Vector2(x + 5, (int)(y + vTemp.Y * 8)), Color.BlueViolet, Color.Black);
                    break;
                #endregion
                #region TrialCompleted
                case Screen.TrialCompleted:
                    spriteBatch.Draw(mScreenLevelCompleted, new Rectangle(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight), color);
                    x = GameMain.ScreenWidth / 2 - 120;
                    y = Constants.Settings.TitleSafeArea;
                    // Trial mode is checked on every draw, so if the game is bought while this
                    // screen is up, the text switches from the trial offer to the restart notice.
                    if (Guide.IsTrialMode)
                    {
                        DrawCentered(spriteBatch, "Thanks for playing the trial mode of", (int)(y + vTemp.Y), Color.White);
                        DrawCentered(spriteBatch, "Distant Galaxies!", (int)(y + vTemp.Y * 2), Color.White);

                        DrawCentered(spriteBatch, "Enjoy the full version of the game", (int)(y + vTemp.Y * 4), Color.Yellow);
                        DrawCentered(spriteBatch, "with 20 new levels, final bosses", (int)(y + vTemp.Y * 5), Color.Yellow);
                        DrawCentered(spriteBatch, "and extra weapons!", (int)(y + vTemp.Y * 6), Color.Yellow);

                        DrawCentered(spriteBatch, "BUY NOW for only 80 MP!!", (int)(y + vTemp.Y * 8), Color.Red);
                    }
                    else
                    {
                        DrawCentered(spriteBatch, "Thanks for buying Distant Galaxies!", (int)(y + vTemp.Y * 2), Color.White);
                        DrawCentered(spriteBatch, "Please start the game again to play", (int)(y + vTemp.Y * 4), Color.Yellow);
                        DrawCentered(spriteBatch, "the full version of the game!", (int)(y + vTemp.Y * 5), Color.Yellow);
                    }
                    break;
                #endregion
                #region LevelCompleted
                case Screen.LevelCompleted:
                    spriteBatch.Draw(mScreenLevelCompleted, new Rectangle(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight), color);
                    x = GameMain.ScreenWidth / 2 - 120;
                    y = Constants.Settings.TitleSafeArea;
                    // Draws the figures animated in Update. The kill bonus is kills x 20 and the
                    // accuracy bonus is accuracy x kills / 5, each truncated, so 75% kills and 60%
                    // accuracy show 1500 and 900. Each section appears once its counter rises
                    // above zero. The perfect line needs both truncated figures to be exactly 100.
                    DrawBoxed(spriteBatch, String.Format("Level {0} completed!", Stats.Level + 1), x, y, 320, new Color(255, 0, 0));

                    if (mKillsLevel > 0)
                    {
                        DrawTextOutline(spriteBatch, String.Format("Enemies killed: {0}%", (int)mKillsLevel), new Vector2(x, y + vTemp.Y * 2), Color.White);
                        DrawBoxed(spriteBatch, String.Format("BONUS {0} points!", (int)(mKillsLevel * 20)), x, (int)(y + vTemp.Y * 4), 320, new Color(0, 0, 255));
                    }

                    if (mAccuracyLevel > 0)
                    {
                        DrawTextOutline(spriteBatch, String.Format("Accuracy: {0}%", (int)mAccuracyLevel), new Vector2(x, y + vTemp.Y * 6), Color.White);
                        DrawBoxed(spriteBatch, String.Format("BONUS {0} points!", (int)((mAccuracyLevel * mKillsLevel) / 5)), x, (int)(y + vTemp.Y * 8), 320, new Color(0, 0, 255));
                    }

                    if ((int)mKillsLevel == 100 && (int)mAccuracyLevel == 100)
                    {
                        DrawBoxed(spriteBatch, "PERFECT! BONUS 5000!!", x, (int)(y + vTemp.Y * 10), 320, new Color(0, 255, 0));
                    }

                    break;
                #endregion
                #region Credits
                case Screen.Credits:
                    spriteBatch.Draw(mScreenCredits, new Rectangle(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight), color);

                    vTemp = mFont.MeasureString("GAME PROGRAMMING");
                    // The column is placed from the width of its first heading and shifted 50
                    // pixels left. Headings are red boxes 320 pixels wide, each with its entries
                    // on the lines below.
                    x = (int)(GameMain.ScreenWidth / 2 - vTemp.X / 2) - 50;
                    y = Constants.Settings.TitleSafeArea;

                    DrawBoxed(spriteBatch, "GAME PROGRAMMING", x, y, 320, new Color(255, 0, 0));
                    DrawTextOutline(spriteBatch, "Sam Rivera (samrivera.example)", new Vector2(x + 5, y + vTemp.Y), Color.White);

                    DrawBoxed(spriteBatch, "GRAPHICS", x, (int)(y + vTemp.Y * 2), 320, new Color(255, 0, 0));
                    DrawTextOutline(spriteBatch, "Alex Morgan (alexmorgan.example)", new Vector2(x + 5, (int)(y + vTemp.Y * 3)), Color.White);

                    DrawBoxed(spriteBatch, "MUSIC", x, (int)(y + vTemp.Y * 4), 320, new Color(255, 0, 0));
                    DrawTextOutline(spriteBatch, "Nova Tune | Kite Beat", new Vector2(x + 5, (int)(y + vTemp.Y * 5)), Color.White);
                    DrawTextOutline(spriteBatch, "Pixel Drift | Moon Loop", new Vector2(x + 5, (int)(y + vTemp.Y * 6)), Color.White);

                    DrawBoxed(spriteBatch, "TITLE SCREENS", x, (int)(y + vTemp.Y * 7), 320, new Color(255, 0, 0));
                    DrawTextOutline(spriteBatch, "Orbit Arts | Jay Lane", new Vector2(x + 5, (int)(y + vTemp.Y * 8)), Color.White);
                    DrawTextOutline(spriteBatch, "Kim Porter | Lee Hayes", new Vector2(x + 5, (int)(y + vTemp.Y * 9)), Color.White);

                    break;
                #endregion
                #region Credits2
                case Screen.Credits2:
                    spriteBatch.Draw(mScreenCredits, new Rectangle(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight), color);
                    // vTemp still holds the "W" measurement here, so x is 190 pixels left of
                    // center minus half a character width. The contact boxes below are 410 pixels
                    // wide.
                    x = (int)(GameMain.ScreenWidth / 2 - vTemp.X / 2) - 190;
                    y = Constants.Settings.TitleSafeArea;

                    Color textColor = Color.White;

                    DrawCentered(spriteBatch, "Is the game too easy? Too difficult?", y, textColor);
                    DrawCentered(spriteBatch, "What would you change?", (int)(y + vTemp.Y * 2), textColor);
                    DrawCentered(spriteBatch, "Want to design your own levels?", (int)(y + vTemp.Y * 3), textColor);
                    DrawCentered(spriteBatch, "Post your comments on:", (int)(y + vTemp.Y * 5), textColor);

                    DrawBoxed(spriteBatch, "Twitter: @spaceshooter_news", x, (int)(y + vTemp.Y * 7), 410, new Color(255, 0, 0));
                    DrawBoxed(spriteBatch, "Xbox gamertag: StarPilot42", x, (int)(y + vTemp.Y * 8), 410, new Color(255, 0, 0));
                    DrawBoxed(spriteBatch, "Forum: samrivera.example/forum", x, (int)(y + vTemp.Y * 9), 410, new Color(255, 0, 0));
                    break;
                #endregion
                #region ErrorPurchase
                case Screen.ErrorPurchase:
                    spriteBatch.Draw(mScreenInformation, new Rectangle(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight), color);

                    // The three lines end one line above the vertical middle of the screen.
                    DrawCentered(spriteBatch, "In order to buy the game", GameMain.ScreenHeight / 2 - vTemp.Y * 3, Color.Gold);
                    DrawCentered(spriteBatch, "you need to use a profile", GameMain.ScreenHeight / 2 - vTemp.Y * 2, Color.Gold);
                    DrawCentered(spriteBatch, "with purchase privileges.", GameMain.ScreenHeight / 2 - vTemp.Y * 1, Color.Gold);
                    break;
                #endregion
                #region Options
                // The panel is drawn at its own size, centered, at alpha 70 and without the fade.
                // Rows start 45 pixels below its top in 40-pixel steps, and Update's touch test
                // uses the same numbers, so both must change together. Index 4 has no row, which
                // is why Main Menu sits at +200.
                case Screen.Options:
                    Color panelColor = new Color(255, 255, 255, 70);
                    y = GameMain.ScreenHeight / 2 - mScreenOptions.Height / 2;
                    spriteBatch.Draw(mScreenOptions, new Vector2(GameMain.ScreenWidth / 2 - mScreenOptions.Width / 2, (int)y), panelColor);
                    y += 45;
                    AddOption(spriteBatch, "Resume", y, mSelectedOption == 0);

                    if (Config.AutoFire)
                        AddOption(spriteBatch, "Auto-Fire On", y + 40, mSelectedOption == 1);
                    else
                        AddOption(spriteBatch, "Auto-Fire Off", y + 40, mSelectedOption == 1);

                    if (Audio.Enabled)
                        AddOption(spriteBatch, "Sound On", y + 80, mSelectedOption == 2);
                    else
                        AddOption(spriteBatch, "Sound Off", y + 80, mSelectedOption == 2);

                    if (Music.Enabled)
                        AddOption(spriteBatch, "Music On", y + 120, mSelectedOption == 3);
                    else
                        AddOption(spriteBatch, "Music Off", y + 120, mSelectedOption == 3);

                    AddOption(spriteBatch, "Main Menu", y + 200, mSelectedOption == 5);

                    break;
                #endregion
            }

            spriteBatch.End();
        }
    }
}
