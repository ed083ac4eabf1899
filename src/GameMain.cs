/*
 * Runs the game as a state machine over the static GameStatus. Update dispatches on it each frame,
 * and Menu, the tests and this class all write it. NEWGAME and LEVELCOMPLETED last a single frame:
 * they reset or score, then switch to PLAYING or MENU. LoadLevel picks the maps by Stats.Level,
 * zeroes the per-level counters and puts the camera at the map's bottom. UpdatePlaying then
 * scrolls the camera upward, toward smaller Y, until Y reaches 0, which ends the level. Draw shows
 * the scene only while playing or on the Options pause screen, puts the HUD over it, and draws the
 * menu in every other state.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using DistantGalaxies.Constants;

namespace DistantGalaxies
{
    /// <summary>
    /// The game: it creates the parts, runs the menu phase and the play phase, loads the levels and
    /// draws the scene, the HUD and the menu.
    /// </summary>
    public class GameMain : Game
    {
        /// <summary>
        /// MENU runs the menu screens (Options is the pause menu over the frozen scene); Menu sets
        /// NEWGAME, PLAYING, LEVELCOMPLETED and EXITING.
        /// </summary>
        public enum Status
        {
            /// <summary>
            /// The Start, Main and results screens all run under MENU; the screens themselves are
            /// told apart by Menu.CurrentScreen.
            /// </summary>
            MENU,
            NEWGAME,
            PLAYING,
            LEVELCOMPLETED,
            EXITING
        }

        #region Public fields

        public static readonly int ScreenWidth = Settings.ResolutionWidth;
        public static readonly int ScreenHeight = Settings.ResolutionHeight;

        /// <summary>
        /// The player ship, shared statically with the other classes; it is null until LoadContent
        /// creates it, so NewGame and Draw depend on LoadContent having run.
        /// </summary>
        public static SpriteMain SpriteMain;
        /// <summary>
        /// Other classes start effects through these statics with AddParticles; both systems are
        /// registered as components in the constructor.
        /// </summary>
        public static ExplosionParticleSystem Explosion;
        public static ExplosionSmokeParticleSystem Smoke;
        public static Status GameStatus = Status.MENU;

        #endregion

        #region Internal variables

        /// <summary>
        /// Seconds the explosion of the last life is shown before the game goes back to the menu.
        /// </summary>
        const double GameOverDelay = 2;

        /// <summary>
        /// Indexed by Stats.Level in LoadLevel, so every level up to Settings.LastLevel needs an
        /// entry here; an index past the last entry throws IndexOutOfRangeException.
        /// </summary>
        static readonly short[][,] mLevelMaps =
        {
            MapData.Map_BLOCKS1Level0, MapData.Map_BLOCKS1Level1, MapData.Map_BLOCKS1Level2,
            MapData.Map_BLOCKS1Level3, MapData.Map_BLOCKS1Level4, MapData.Map_BLOCKS1Level5,
            MapData.Map_BLOCKS1Level6, MapData.Map_BLOCKS1Level7, MapData.Map_BLOCKS1Level8,
            MapData.Map_BLOCKS1Level9, MapData.Map_BLOCKS1Level10, MapData.Map_BLOCKS1Level11,
            MapData.Map_BLOCKS1Level12, MapData.Map_BLOCKS1Level13, MapData.Map_BLOCKS1Level14,
            MapData.Map_BLOCKS1Level15, MapData.Map_BLOCKS1Level16, MapData.Map_BLOCKS1Level17,
            MapData.Map_BLOCKS1Level18, MapData.Map_BLOCKS1Level19
        };
        /// <summary>
        /// Paired by index with mLevelMaps, so the two arrays must keep the same order and length.
        /// </summary>
        static readonly ushort[][,] mLevelBoundMaps =
        {
            MapData.BoundMap_BLOCKS1Level0, MapData.BoundMap_BLOCKS1Level1, MapData.BoundMap_BLOCKS1Level2,
            MapData.BoundMap_BLOCKS1Level3, MapData.BoundMap_BLOCKS1Level4, MapData.BoundMap_BLOCKS1Level5,
            MapData.BoundMap_BLOCKS1Level6, MapData.BoundMap_BLOCKS1Level7, MapData.BoundMap_BLOCKS1Level8,
            MapData.BoundMap_BLOCKS1Level9, MapData.BoundMap_BLOCKS1Level10, MapData.BoundMap_BLOCKS1Level11,
            MapData.BoundMap_BLOCKS1Level12, MapData.BoundMap_BLOCKS1Level13, MapData.BoundMap_BLOCKS1Level14,
            MapData.BoundMap_BLOCKS1Level15, MapData.BoundMap_BLOCKS1Level16, MapData.BoundMap_BLOCKS1Level17,
            MapData.BoundMap_BLOCKS1Level18, MapData.BoundMap_BLOCKS1Level19
        };
        /// <summary>
        /// Reused in a cycle through Stats.Level % Length: with these 11 maps, Level 11 gets index
        /// 0 again and Level 13 gets index 2.
        /// </summary>
        static readonly short[][,] mBackgroundMaps =
        {
            MapData.Map_BACKGROUND1Map1, MapData.Map_BACKGROUND1Map2, MapData.Map_BACKGROUND1Map3,
            MapData.Map_BACKGROUND1Map4, MapData.Map_BACKGROUND1Map5, MapData.Map_BACKGROUND1Map6,
            MapData.Map_BACKGROUND1Map7, MapData.Map_BACKGROUND1Map8, MapData.Map_BACKGROUND1Map9,
            MapData.Map_BACKGROUND1Map10, MapData.Map_BACKGROUND1Map11
        };

        GraphicsDeviceManager mGraphics;
        SpriteBatch mSpriteBatch;
        SpriteFont mFont;
        Texture2D mHealthBar;
        FadingText mFadingText;
        /// <summary>
        /// Stays null unless Settings.Debug is set; Draw checks for that before touching it.
        /// </summary>
        Debug mDebug;
        /// <summary>
        /// Seconds counted since the ship became Disabled; LoadLevel resets it.
        /// </summary>
        double mGameOverElapsed;

        #endregion

        #region Constructors

        public GameMain()
        {
            mGraphics = new GraphicsDeviceManager(this);
            mGraphics.PreferredBackBufferWidth = ScreenWidth;
            mGraphics.PreferredBackBufferHeight = ScreenHeight;
            mGraphics.IsFullScreen = Settings.FullScreen;

            Content.RootDirectory = "Content";

            // With 10 as howManyEffects, the pool holds ten times the system's maxNumParticles,
            // and AddParticles starts no particles once the pool is empty.
            Explosion = new ExplosionParticleSystem(this, 10);
            Components.Add(Explosion);
            Smoke = new ExplosionSmokeParticleSystem(this, 10);
            Components.Add(Smoke);
            mFadingText = new FadingText(this);
            Components.Add(mFadingText);
            if (Settings.Debug)
            {
                Components.Add(new FrameRateComponent(this));
                mDebug = new Debug(this);
                Components.Add(mDebug);
            }

            // GameStatus is static, so its value outlives any one GameMain; this puts every new
            // instance back on the menu.
            GameStatus = Status.MENU;
        }

        #endregion

        #region Overriden methods

        protected override void LoadContent()
        {
            mSpriteBatch = new SpriteBatch(GraphicsDevice);

            // Must run before SetAudio and SetMusic, which take the saved switches from Config.
            Config.Load();
            Audio.SetAudio(Config.Audio);
            Music.SetMusic(Config.Music);
            Highscores.Load();

            // The songs load before the menu, whose Start screen plays the menu song at once.
            Music.LoadContent(Content);
            Menu.LoadContent(Content);
            Audio.LoadContent(Content);
            // Only the tile bitmaps load here; the maps themselves are set per level in LoadLevel.
            Surface.LoadContent(Content, MapData.bmpInfo_BLOCKS1.BitmapIdentifier);
            Background.LoadContent(Content, MapData.bmpInfo_BACKGROUND1.BitmapIdentifier);

            mFont = Content.Load<SpriteFont>("BlackHole");
            mHealthBar = Content.Load<Texture2D>("HealthBar");

            SpriteMain = new SpriteMain();
            SpriteMain.LoadContent(Content);
        }

        protected override void Update(GameTime gameTime)
        {
            // Each frame runs exactly one branch. NewGame and LevelCompleted change GameStatus
            // themselves, so they never run twice in a row.
            switch (GameStatus)
            {
                case Status.MENU:
                    Menu.Update(gameTime);
                    break;
                case Status.NEWGAME:
                    NewGame();
                    break;
                case Status.PLAYING:
                    UpdatePlaying(gameTime);
                    break;
                case Status.LEVELCOMPLETED:
                    LevelCompleted();
                    break;
                case Status.EXITING:
                    Exit();
                    break;
            }

            // Updates the registered components (particles, fading text) whatever the state; this
            // still runs in the frame that calls Exit.
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            // Other menu screens draw over a plain black screen. On the Options pause screen the
            // frozen scene stays visible behind the menu.
            bool scene = GameStatus == Status.PLAYING ||
                         (GameStatus == Status.MENU && Menu.CurrentScreen == Menu.Screen.Options);
            if (scene)
            {
                Background.Draw(mSpriteBatch, GraphicsDevice);
                Surface.Draw(mSpriteBatch, GraphicsDevice);

                // PointClamp samples the sprite textures without filtering between pixels.
                mSpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null);
                SpriteList.Draw(mSpriteBatch);
                SpriteMain.Draw(mSpriteBatch);
                mSpriteBatch.End();
            }

            // The debug overlay reads the loaded level's tile size, so it shows only with the scene.
            if (mDebug != null)
                mDebug.Visible = scene;

            // Particles and the fading level text.
            base.Draw(gameTime);

            // Drawn after base.Draw, so the HUD sits on top of the particles and the fading text.
            if (scene)
                DrawHud();

            if (GameStatus != Status.PLAYING)
                Menu.Draw(mSpriteBatch, GraphicsDevice);
        }

        #endregion

        #region Game flow

        void NewGame()
        {
            // SpriteMain reads it to keep trial scores out of the high-score table.
            Config.IsTrialStarted = Guide.IsTrialMode;

            // Only the whole-game values are reset here; LoadLevel zeroes the per-level counters.
            Stats.Level = 0;
            Stats.Score = 0;
            Stats.TotalBullets = 0;
            Stats.TotalBulletsImpact = 0;

            SpriteMain.LoadDefaults();
            LoadLevel();
            GameStatus = Status.PLAYING;
        }

        /// <summary>
        /// Loads the trial layout in a trial game, else the layout of Stats.Level, and puts the
        /// camera and the ship at its bottom.
        /// </summary>
        void LoadLevel()
        {
            // Clears the previous level's sprites so none of them carry into the new layout.
            SpriteList.Clear();

            // A trial game always gets the one trial layout whatever Stats.Level is, but the
            // background below is still chosen by Stats.Level.
            if (Config.IsTrialStarted)
                Surface.Load(MapData.Map_BLOCKS1Trial, MapData.BoundMap_BLOCKS1Trial, MapData.bmpInfo_BLOCKS1);
            else
                Surface.Load(mLevelMaps[Stats.Level], mLevelBoundMaps[Stats.Level], MapData.bmpInfo_BLOCKS1);
            Surface.Scale = Settings.Scale;
            Background.Load(mBackgroundMaps[Stats.Level % mBackgroundMaps.Length], MapData.bmpInfo_BACKGROUND1);
            Background.Scale = Settings.Scale;

            // Camera Y is the top edge of the view. With a 4800-pixel map and a 720-pixel screen,
            // Y starts at 4080, so the view shows the bottom of the map.
            Camera.Position = new Vector2(0, Surface.MapHeightInPixels - ScreenHeight);
            // A hold left over from the last level would otherwise freeze the start of this one.
            Camera.Pause = 0;

            // Enemies starts at zero and is counted up as enemies load (SpriteWaveStatic adds one
            // in its LoadContent); LevelCompleted divides by it.
            Stats.Enemies = 0;
            Stats.EnemiesKilled = 0;
            Stats.Bullets = 0;
            Stats.BulletsImpact = 0;

            // Centres the ship across the screen and places it two ship heights above the bottom
            // of the view.
            SpriteMain.Position = new Vector2(ScreenWidth / 2 - SpriteMain.DisplayWidth / 2,
                                              Camera.Position.Y + ScreenHeight - SpriteMain.DisplayHeight * 2);
            mGameOverElapsed = 0;

            mFadingText.Clear();
            mFadingText.AddText(String.Format("Level {0}", Stats.Level + 1));
            Music.Play("Music\\game");
        }

        void UpdatePlaying(GameTime gameTime)
        {
            // Returns before the camera or any sprite updates, so the scene stays frozen while the
            // Options screen is open.
            if (Keyboard.GetState().IsKeyDown(Keys.Escape) ||
                GamePad.GetState(Config.PlayerIndex).Buttons.Start == ButtonState.Pressed)
            {
                Menu.CurrentScreen = Menu.Screen.Options;
                GameStatus = Status.MENU;
                return;
            }

            // Pause markers and living scroll-holding enemies hold the scroll.
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Camera.Pause holds seconds and loses the frame time on each update; while it is
            // above zero the camera stands still and the boss song plays.
            if (Camera.Pause > 0)
            {
                Camera.Pause -= elapsed;
                Camera.Speed = 0;
                Music.Play("Music\\boss");
            }
            else
            {
                Camera.Speed = Settings.CameraSpeed * Settings.Scale;
                // Scrolling moves Y down by Speed times the frame time: at 60 pixels per second
                // and 1/60 s per frame, Y falls by 1.
                Camera.Position = new Vector2(Camera.Position.X, Camera.Position.Y - Camera.Speed * elapsed);
                Music.Play("Music\\game");
            }

            Camera.CheckForNewSprites(Content);
            SpriteMain.Update(gameTime);
            SpriteList.Update(gameTime);

            // Game over is checked first, so a ship destroyed at the top of the map never
            // completes the level.
            if (SpriteMain.StatusCurrent == Sprite.Status.Disabled)
            {
                // Game over: SpriteMain has already recorded the high score.
                mGameOverElapsed += elapsed;
                // With GameOverDelay at 2, the explosion runs for just over two seconds of frames
                // before the main menu appears.
                if (mGameOverElapsed > GameOverDelay)
                {
                    Menu.CurrentScreen = Menu.Screen.Main;
                    GameStatus = Status.MENU;
                }
            }
            else if (Camera.Position.Y == 0 && Camera.Pause <= 0)
            {
                if (Config.IsTrialStarted)
                    Menu.CurrentScreen = Menu.Screen.TrialCompleted;
                else
                    Menu.CurrentScreen = Menu.Screen.LevelCompleted;
                GameStatus = Status.MENU;
            }
        }

        /// <summary>
        /// Adds the bonuses the results screen showed, then loads the next level or ends the game.
        /// </summary>
        void LevelCompleted()
        {
            // Both values are whole percentages from 0 to 100, and 0 when there is nothing to
            // divide by. For example, 5 of 10 enemies killed gives kills 50.
            int kills = (Stats.Enemies > 0) ? Stats.EnemiesKilled * 100 / Stats.Enemies : 0;
            int accuracy = (Stats.Bullets > 0) ? Stats.BulletsImpact * 100 / Stats.Bullets : 0;

            // The integer division truncates: kills 33 at accuracy 50 gives 660 + 1650 / 5 = 660 +
            // 330 = 990.
            Stats.Score += kills * 20 + kills * accuracy / 5;
            if (kills == 100 && accuracy == 100)
                Stats.Score += 5000;

            // The totals take this level's counts before LoadLevel zeroes them.
            Stats.TotalBullets += Stats.Bullets;
            Stats.TotalBulletsImpact += Stats.BulletsImpact;
            Stats.Level++;

            if (Stats.Level > Settings.LastLevel)
            {
                int totalAccuracy = (Stats.TotalBullets > 0) ? Stats.TotalBulletsImpact * 100 / Stats.TotalBullets : 0;
                // Trial games and zero scores go into no table; the entry uses the accuracy over
                // the whole game and Settings.LastLevel as the level reached.
                if ((Config.IsTrialStarted == false) && (Stats.Score > 0))
                    Highscores.AddHighscore(Stats.Score, totalAccuracy, Settings.LastLevel);

                Menu.CurrentScreen = Menu.Screen.GameCompleted;
                GameStatus = Status.MENU;
            }
            else
            {
                // The results screen has already been shown by the menu, so play goes straight on
                // into the next level.
                LoadLevel();
                GameStatus = Status.PLAYING;
            }
        }

        #endregion

        #region Drawing

        /// <summary>
        /// Score, lives, energy bar and level inside the title-safe area.
        /// </summary>
        void DrawHud()
        {
            int left = Settings.TitleSafeArea;
            int right = ScreenWidth - Settings.TitleSafeArea;
            int top = Settings.TitleSafeArea;
            int barWidth = 200;
            int barHeight = 16;

            mSpriteBatch.Begin();
            mSpriteBatch.DrawString(mFont, String.Format("Score {0}", Stats.Score), new Vector2(left, top), Color.White);
            mSpriteBatch.DrawString(mFont, String.Format("Lives {0}", SpriteMain.Lives), new Vector2(left + 250, top), Color.White);
            mSpriteBatch.DrawString(mFont, String.Format("Level {0}", Stats.Level + 1), new Vector2(left + 400, top), Color.White);

            Rectangle bar = new Rectangle(right - barWidth, top + 6, barWidth, barHeight);
            mSpriteBatch.Draw(mHealthBar, bar, Color.DimGray);
            // Multiplying before dividing keeps the integer result exact enough: Energy 3 of
            // EnergyMax 5 gives 200 * 3 / 5 = 120 pixels of red over the grey bar.
            bar.Width = barWidth * SpriteMain.Energy / SpriteMain.EnergyMax;
            mSpriteBatch.Draw(mHealthBar, bar, Color.Red);
            mSpriteBatch.End();
        }

        #endregion
    }
}
