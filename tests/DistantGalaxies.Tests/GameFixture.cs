using System;
using Xunit;

namespace DistantGalaxies.Tests
{
    /// <summary>
    /// One GameMain for the whole run, made and started as Program does; the tests share its
    /// static state, so they run one after another in the "Game" collection.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        public GameMain Game { get; }
        public Menu.Screen ScreenAtStart { get; }
        public string PlayerNameAtStart { get; }

        public GameFixture()
        {
            Game = new GameMain();
            Frames(3);
            ScreenAtStart = Menu.CurrentScreen;
            PlayerNameAtStart = Config.PlayerName;
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Game.RunOneFrame();
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
