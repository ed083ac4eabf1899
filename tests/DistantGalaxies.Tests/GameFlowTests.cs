/*
 * Drives the single shared GameMain from GameFixture. Each test sets GameMain.GameStatus and
 * Guide.SimulateTrialMode, then advances the game with RunOneFrame through mGame.Frames. Results
 * are read straight from the static state: Stats, Camera, Surface, Menu, Config and Highscores.
 * Because that state is shared, each test starts its own game where it needs one, and Dispose puts
 * trial mode back after every test.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace DistantGalaxies.Tests
{
    /// <summary>
    /// The game flow as GameMain runs it: start, new game, scrolling, level end, game over,
    /// settings and exit.
    /// </summary>
    [Collection("Game")]
    public class GameFlowTests : IDisposable
    {
        readonly GameFixture mGame;

        /// <summary>
        /// xUnit passes in the collection's one fixture, so every test here works on the same game.
        /// </summary>
        public GameFlowTests(GameFixture game)
        {
            mGame = game;
        }

        public void Dispose()
        {
            // Restores the default trial answer, so a test that ran a paid game does not leak into
            // the next one.
            Guide.SimulateTrialMode = true;
        }

        void NewGame(bool trial)
        {
            Guide.SimulateTrialMode = trial;
            GameMain.GameStatus = GameMain.Status.NEWGAME;
            // One frame runs GameMain.NewGame, which loads the level and sets PLAYING; the same
            // frame may also run further updates.
            mGame.Frames(1);
        }

        static bool SameMap<T>(T[,] a, T[,] b)
        {
            // Matching the first dimension plus SequenceEqual, which also needs equal element
            // counts, forces the second dimension to match too. The elements are then compared in
            // row-major order.
            return a.GetLength(0) == b.GetLength(0) && a.Cast<T>().SequenceEqual(b.Cast<T>());
        }

        [Fact]
        public void StartsOnTheStartScreenWithConfigAndHighscoresLoaded()
        {
            // Captured by the fixture after its first three frames, before any test changed the
            // screen.
            Assert.Equal(Menu.Screen.Start, mGame.ScreenAtStart);
            Assert.NotNull(mGame.PlayerNameAtStart);
            Assert.NotNull(Highscores.HighscoreList);
        }

        [Fact]
        public void NewGameLoadsTheTrialLayoutAndScrolls()
        {
            NewGame(true);

            Assert.Equal(GameMain.Status.PLAYING, GameMain.GameStatus);
            Assert.True(Config.IsTrialStarted);
            // Trial games get the trial layout whatever Stats.Level holds.
            Assert.True(SameMap(MapData.Map_BLOCKS1Trial, Surface.mMap));
            float bottom = Surface.MapHeightInPixels - GameMain.ScreenHeight;
            // One frame may run more than one update, each of which scrolls a pixel.
            Assert.InRange(Camera.Position.Y, bottom - 5, bottom);
            // The ship must lie inside the view, which spans from the camera's Y down one screen
            // height.
            Assert.InRange(GameMain.SpriteMain.Position.Y, bottom, bottom + GameMain.ScreenHeight - GameMain.SpriteMain.DisplayHeight);
            Assert.Equal(5, GameMain.SpriteMain.Lives);

            float start = Camera.Position.Y;
            mGame.Frames(10);
            Assert.True(Camera.Position.Y < start);
        }

        [Fact]
        public void ScrollHoldStopsTheCameraUntilItRunsOut()
        {
            NewGame(true);
            Array.Clear(Surface.mBoundMap);
            // At 1/60 s per update, five frames use about 0.08 s of this 0.3 s hold, and forty
            // more run it out.
            Camera.Pause = 0.3;
            float y = Camera.Position.Y;

            mGame.Frames(5);
            Assert.Equal(y, Camera.Position.Y);
            Assert.Equal(0, Camera.Speed);

            mGame.Frames(40);
            Assert.True(Camera.Position.Y < y);
            Assert.Equal(Constants.Settings.CameraSpeed * Constants.Settings.Scale, Camera.Speed);
        }

        [Fact]
        public void LevelEndShowsTrialOrResultsAndAddsTheBonuses()
        {
            NewGame(true);
            // At Y 0 with no hold, the next playing update ends the level.
            Camera.Position = Vector2.Zero;
            mGame.Frames(1);
            Assert.Equal(Menu.Screen.TrialCompleted, Menu.CurrentScreen);
            Assert.Equal(GameMain.Status.MENU, GameMain.GameStatus);

            NewGame(false);
            Camera.Position = Vector2.Zero;
            mGame.Frames(1);
            Assert.Equal(Menu.Screen.LevelCompleted, Menu.CurrentScreen);

            // Half the enemies killed, every shot a hit: 50 * 20 + 50 * 100 / 5.
            Stats.Score = 100;
            Stats.Enemies = 10;
            Stats.EnemiesKilled = 5;
            Stats.Bullets = 10;
            Stats.BulletsImpact = 10;
            GameMain.GameStatus = GameMain.Status.LEVELCOMPLETED;
            mGame.Frames(1);
            // 100 from before, plus 1000 + 1000 for 50% kills at 100% accuracy.
            Assert.Equal(2100, Stats.Score);
            // LoadLevel loaded layout 1 and zeroed Enemies again.
            Assert.Equal(1, Stats.Level);
            Assert.Equal(10, Stats.TotalBulletsImpact);
            Assert.True(SameMap(MapData.Map_BLOCKS1Level1, Surface.mMap));
            Assert.Equal(GameMain.Status.PLAYING, GameMain.GameStatus);
            Assert.Equal(0, Stats.Enemies);

            // A perfect last level: 2000 + 2000 + 5000, then the game is won.
            Stats.Level = Constants.Settings.LastLevel;
            Stats.Score = 1000;
            Stats.Enemies = Stats.EnemiesKilled = 4;
            Stats.Bullets = Stats.BulletsImpact = 8;
            GameMain.GameStatus = GameMain.Status.LEVELCOMPLETED;
            mGame.Frames(1);
            // 1000 + 100 * 20 + 100 * 100 / 5 + 5000 = 10000.
            Assert.Equal(10000, Stats.Score);
            Assert.Equal(Menu.Screen.GameCompleted, Menu.CurrentScreen);
            // Total accuracy is 100, since 10 + 8 hits came from 10 + 8 shots.
            Assert.Contains(Highscores.HighscoreList, h => h.Score == 10000 && h.Accuracy == 100);
        }

        /// <summary>
        /// Plays until the ship loses its last life against a tough enemy, then waits for the menu.
        /// </summary>
        void LoseEveryLife(int score)
        {
            SpriteList.Clear();
            Stats.Score = score;
            Camera.Speed = 0;
            SpriteZigZag enemy = new SpriteZigZag(120, 5);
            enemy.LoadContent(mGame.Game.Content);
            // Enough energy to survive the collisions and enough damage to cost a life on each
            // hit.
            enemy.EnergyMax = 100;
            enemy.Energy = 100;
            enemy.Damage = 100;
            // Placed on the ship so the two collide at the next update.
            enemy.Position = GameMain.SpriteMain.Position;
            SpriteList.Add(enemy);

            // Each hit takes a life; three seconds of blinking pass between the hits.
            GameTime time = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(3.5));
            // Five updates, one for each of the five lives.
            for (int i = 0; i < 5; i++)
                GameMain.SpriteMain.Update(time);
            Assert.Equal(Sprite.Status.Disabled, GameMain.SpriteMain.StatusCurrent);

            // At 1/60 s per frame, 150 frames last 2.5 s, more than the 2-second delay before the
            // menu returns.
            mGame.Frames(150);
            Assert.Equal(Menu.Screen.Main, Menu.CurrentScreen);
            Assert.Equal(GameMain.Status.MENU, GameMain.GameStatus);
        }

        [Fact]
        public void GameOverReturnsToTheMenuAndRecordsOnlyAPaidScore()
        {
            NewGame(true);
            LoseEveryLife(7771);
            // The trial score never reaches the table.
            Assert.DoesNotContain(Highscores.HighscoreList, h => h.Score == 7771);

            NewGame(false);
            LoseEveryLife(7772);
            Assert.Contains(Highscores.HighscoreList, h => h.Score == 7772 && h.Gamertag == Config.PlayerName);
        }

        [Fact]
        public void SettingsAndHighscoresPersist()
        {
            Config.AutoFire = true;
            Config.Audio = false;
            Config.Music = false;
            Config.Save();
            // Changing the values in memory first shows that Load really read them back from the
            // saved file.
            Config.AutoFire = false;
            Config.Audio = true;
            Config.Music = true;
            Config.Load();
            Assert.True(Config.AutoFire);
            Assert.False(Config.Audio);
            Assert.False(Config.Music);
            // Puts the default values back and saves them, so later runs start from them.
            Config.AutoFire = false;
            Config.Audio = true;
            Config.Music = true;
            Config.Save();

            Highscores.Clear();
            for (int i = 0; i < 25; i++)
                Highscores.AddHighscore("P" + i, (i * 37) % 25 * 100, 50, 1);
            Assert.Equal(Constants.Settings.HighscoresMax, Highscores.HighscoreList.Count);
            Assert.Equal(2400, Highscores.HighscoreList[0].Score);
            // With 500 at index 19, the kept list holds the twenty best scores, from 2400 down to
            // 500.
            Assert.Equal(500, Highscores.HighscoreList[19].Score);

            Highscore[] saved = Highscores.HighscoreList.ToArray();
            Assert.False(Highscores.Load());
            Assert.Equal(saved, Highscores.HighscoreList);
        }

        [Fact]
        public void ExitingEndsTheRun()
        {
            bool exited = false;
            mGame.Game.Exiting += (sender, args) => exited = true;
            GameMain.GameStatus = GameMain.Status.EXITING;

            // The first Update sees EXITING and calls Exit, which raises Exiting and ends Run.
            mGame.Game.Run();

            Assert.True(exited);
        }
    }
}
