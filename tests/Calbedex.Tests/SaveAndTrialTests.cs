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
        }

        [Fact]
        public void TheGameIsATrialUntilATestSetsTheFullGame()
        {
            Assert.True(Guide.IsTrialMode);
        }
    }
}
