using System;
using System.IO;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Calbedex.Tests
{
    /// <summary>
    /// One running Game1 for all tests (MonoGame allows one game at a time): it is built and its
    /// first frame run as the program does, then its private parts are reached by name.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        public readonly Game1 Game;

        public GameFixture()
        {
            Environment.SetEnvironmentVariable("XNA_SAVE_ROOT", Path.Combine(Path.GetTempPath(), "calbedex-tests-" + Guid.NewGuid()));
            Game = new Game1();
            Game.RunOneFrame();
        }

        public T Get<T>(string field)
        {
            return (T)typeof(Game1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }
}
