/*
 * Round-trips the save file through the game's DoSaveGame and DoLoadGame, using a StorageDevice
 * taken from the selector. Values are written, overwritten and expected back after the load, and
 * each request flag must be cleared once it is served. The same test then cuts the file to make a
 * load fail and restores it. The second test expects the game to run as a trial.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using Xunit;

namespace Calbedex.Tests
{
    [Collection("game")]
    public class SaveAndTrialTests
    {
        readonly GameFixture fixture;

        public SaveAndTrialTests(GameFixture fixture) { this.fixture = fixture; }

        [Fact]
        public void GameSavedThroughSavePathIsLoadedBackByLoadPath()
        {
            Gestion jeu = fixture.Get<Gestion>("jeu");
            StorageDevice device = StorageDevice.EndShowSelector(StorageDevice.BeginShowSelector(PlayerIndex.One, null, null));
            jeu.level2 = 4;
            jeu.gold2 = 321;
            jeu.saveEquipement2.helmet = true;
            jeu.GameSaveRequested = true;
            fixture.Game.DoSaveGame(device);
            // A served save clears GameSaveRequested; a served load clears GameLoadRequested.
            Assert.False(jeu.GameSaveRequested);

            jeu.level2 = 1;
            jeu.gold2 = 0;
            jeu.saveEquipement2.helmet = false;
            jeu.GameLoadRequested = true;
            fixture.Game.DoLoadGame(device);

            Assert.False(jeu.GameLoadRequested);
            Assert.Equal(4, jeu.level2);
            Assert.Equal(321, jeu.gold2);
            Assert.True(jeu.saveEquipement2.helmet);

            // A file that can't be read fails the load, which is retried, and is let go so that
            // the retry reads it once it is whole again.
            string file = Path.Combine(Environment.GetEnvironmentVariable("XNA_SAVE_ROOT"), "Calbedex 2", "savegame.sav");
            string whole = File.ReadAllText(file);
            File.WriteAllText(file, whole.Substring(0, 700));
            jeu.GameLoadRequested = true;
            Assert.ThrowsAny<InvalidOperationException>(() => fixture.Game.DoLoadGame(device));
            Assert.True(jeu.GameLoadRequested);
            jeu.level2 = 1;
            // level2 was set to 1 first, so the 4 read back can come only from the restored file.
            File.WriteAllText(file, whole);
            fixture.Game.DoLoadGame(device);
            Assert.Equal(4, jeu.level2);
        }

        [Fact]
        public void TheGameIsATrialUntilATestSetsTheFullGame()
        {
            Assert.True(Guide.IsTrialMode);
        }
    }
}
