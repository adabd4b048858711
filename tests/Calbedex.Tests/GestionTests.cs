/*
 * Checks item pickup through getItem and how the options menu and a save interact. The first test
 * feeds stones 1 to 6 and expects evolution to climb one per stone, coeursMax to gain a heart on
 * every other stone and hearts to be refilled. The second sets bloom through the options menu and
 * file one's evolution through the save menu. It then saves and loads through a storage device
 * from the selector and restores the menu and input fields it touched.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Xunit;

namespace Calbedex.Tests
{
    [Collection("game")]
    public class GestionTests
    {
        readonly GameFixture fixture;
        readonly Gestion jeu;
        readonly Menu menu;
        readonly Input input;

        public GestionTests(GameFixture fixture)
        {
            this.fixture = fixture;
            jeu = fixture.Get<Gestion>("jeu");
            menu = fixture.Get<Menu>("menu");
            input = fixture.Get<Input>("input");
        }

        [Fact]
        public void EachStoneInTurnRaisesEvolutionFromANewSlotAndEveryOtherStageTheHearts()
        {
            jeu.evolution = 0;
            jeu.coeurs = 1;
            jeu.coeursMax = 3;
            // Starting from coeursMax 3: stone 1 gives 4, stone 3 gives 5 and stone 5 gives 6,
            // while stones 2, 4 and 6 leave it unchanged.
            int[] hearts = { 4, 4, 5, 5, 6, 6 };
            for (int stone = 1; stone <= 6; stone++)
            {
                jeu.getItem(stone, menu);
                Assert.Equal(stone + 1, jeu.evolution);
                Assert.Equal(hearts[stone - 1], jeu.coeursMax);
            }
            Assert.Equal(6, jeu.coeurs);

            // Taking stone 1 again still raises evolution, to 7, so the count does not follow the
            // stone's number.
            jeu.getItem(1, menu);
            Assert.Equal(7, jeu.evolution);
            // Clears the scene, flash and door flags so later tests start without them.
            jeu.onScript = jeu.eclair = jeu.closeDoors = false;
        }

        [Fact]
        public void TheBloomOptionAndFileOnesEvolutionSurviveEachOtherThroughASave()
        {
            int choice = menu.choice;
            bool onMenu = menu.onMenu;
            // Choice 4 with A down and menuTempo 0 lets this one options frame act, and it must
            // leave bloomFx at 1.
            menu.choice = 4;
            menu.menuTempo = 0;
            input.A = true;
            menu.doOptionsMenu(input, jeu, fixture.Game.Content, fixture.Get<GraphicsDeviceManager>("graphics"));
            Assert.Equal(1, jeu.bloomFx);

            jeu.evolution1 = 0;
            jeu.evolution = 2;
            jeu.SaveFileChosen = 1;
            menu.initialisation = true;
            jeu.question = true;
            menu.menuTempo = 0;
            menu.doSaveMenu(input, jeu);
            StorageDevice device = StorageDevice.EndShowSelector(StorageDevice.BeginShowSelector(PlayerIndex.One, null, null));
            fixture.Game.DoSaveGame(device);
            jeu.GameLoadRequested = true;
            fixture.Game.DoLoadGame(device);

            // evolution1 took file one's evolution of 2 through the save menu, and bloomFx still
            // reads 1 after the load.
            Assert.Equal(2, jeu.evolution1);
            Assert.Equal(1, jeu.bloomFx);
            jeu.bloomFx = 0;
            input.A = false;
            menu.choice = choice;
            menu.onMenu = onMenu;
            menu.initialisation = false;
        }
    }
}
