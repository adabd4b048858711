/*
 * Runs scenes, villager talk and shop frames the way the game's update does, through Script and
 * Dialogues with the fixture's shared input. RunScene calls doScript while no dialog is open and
 * doDialog with A pressed while one is. It records each dialog number the script opens and
 * requires the scene to end with no dialog drawn. Each test saves and puts back the
 * scriptnumberMax, switchPersos, gold, shop, equipment and menu fields it changes.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Xunit;

namespace Calbedex.Tests
{
    [Collection("game")]
    public class ScriptAndDialoguesTests
    {
        readonly GameFixture fixture;
        readonly Gestion jeu;
        readonly Input input;
        readonly Menu menu;

        public ScriptAndDialoguesTests(GameFixture fixture)
        {
            this.fixture = fixture;
            jeu = fixture.Get<Gestion>("jeu");
            input = fixture.Get<Input>("input");
            menu = fixture.Get<Menu>("menu");
        }

        /// <summary>
        /// Starts a scene and runs its frames as UpdateGame does, pressing A on every dialog frame;
        /// returns the dialog numbers it opened.
        /// </summary>
        List<int> RunScene(int number)
        {
            Script script = fixture.Get<Script>("script");
            Dialogues dialogues = fixture.Get<Dialogues>("dialogues");
            var opened = new List<int>();
            jeu.onScript = true;
            jeu.scriptnumber = number;
            // 1000 frames bound a scene that never ends; the asserts after the loop then fail on
            // onScript.
            for (int frame = 0; frame < 1000 && jeu.onScript; frame++)
            {
                if (!jeu.onDialog)
                {
                    script.doScript(jeu, input, fixture.Game.Content, fixture.Get<Particles>("explosion"), new GameTime(),
                        fixture.Get<GameObject>("player"), fixture.Get<GameObject[]>("PNJ"), fixture.Get<CountDown>("countDown"));
                    if (jeu.onDialog)
                        opened.Add(jeu.dialogNumber);
                }
                else
                {
                    input.A = true;
                    dialogues.doDialog(input, jeu);
                    // doDialog must consume the press by setting A back to false, so that one
                    // press never advances two lines.
                    Assert.False(input.A);
                }
            }
            Assert.False(jeu.onScript);
            Assert.False(jeu.drawDialog);
            return opened;
        }

        [Fact]
        public void ItemSceneShowsItsLinesAndGivesBackControlEachTime()
        {
            int max = jeu.scriptnumberMax;
            // With 11 seen, scene 16 is new: it opens dialog 161 with the startled head and raises
            // scriptnumberMax to 16. A second run plays 161 again, so this item scene is not
            // skipped once seen.
            jeu.scriptnumberMax = 11;

            Assert.Equal(new List<int> { 161 }, RunScene(16));
            Assert.Equal(Constantes.Calbedex_etonne, jeu.dialogHead);
            Assert.Equal(16, jeu.scriptnumberMax);
            Assert.Equal(new List<int> { 161 }, RunScene(16));

            jeu.scriptnumberMax = max;
        }

        [Fact]
        public void WiwiJoinsAndASeenOrUnknownSceneEndsAtOnce()
        {
            int max = jeu.scriptnumberMax, persos = jeu.switchPersos;
            jeu.scriptnumberMax = 16;
            jeu.switchPersos = 0;

            // Scene 17 opens 172, 173 and 174 in order, sets switchPersos to 1 and marks 17 seen.
            // Runs of 17 again, of the older 10 and of the unknown 99 open nothing and leave the
            // mark at 17.
            Assert.Equal(new List<int> { 172, 173, 174 }, RunScene(17));
            Assert.Equal(1, jeu.switchPersos);
            Assert.Equal(17, jeu.scriptnumberMax);
            Assert.Empty(RunScene(17));
            Assert.Empty(RunScene(10));
            Assert.Empty(RunScene(99));
            Assert.Equal(17, jeu.scriptnumberMax);

            jeu.scriptnumberMax = max;
            jeu.switchPersos = persos;
        }

        [Fact]
        public void VillagerTalkShowsEachLineAndClosesOnAUsingThePress()
        {
            Dialogues dialogues = fixture.Get<Dialogues>("dialogues");
            jeu.onDialogPNJ = true;
            jeu.dialogPNJ = 4;

            // With A up the talk stays open. The first press keeps it open, and the second closes
            // it and clears A.
            input.A = false;
            dialogues.doDialogPNJ(input, jeu);
            Assert.True(jeu.onDialogPNJ);
            input.A = true;
            dialogues.doDialogPNJ(input, jeu);
            Assert.True(jeu.onDialogPNJ);
            input.A = true;
            dialogues.doDialogPNJ(input, jeu);
            Assert.False(jeu.onDialogPNJ);
            Assert.False(input.A);
        }

        void ShopFrame(bool a, bool b, bool start)
        {
            menu.menuTempo = 0;
            input.A = a;
            input.B = b;
            input.start = start;
            fixture.Get<Dialogues>("dialogues").doShop(input, jeu, menu);
        }

        [Fact]
        public void ShopSellsWhenTheGoldSufficesOnlyAndOnce()
        {
            int gold = jeu.gold, type = jeu.shopType;
            Gestion.Equipement equipement = jeu.equipement;
            // Shop type 2 sells the fire sword for 120: at 119 nothing changes, at 200 it is
            // bought leaving 80, and pressing A again takes no more gold.
            menu.initialisation = false;
            jeu.shopType = 2;
            jeu.equipement.fireSword = false;

            jeu.gold = 119;
            ShopFrame(true, false, false);
            Assert.False(jeu.equipement.fireSword);
            Assert.Equal(119, jeu.gold);
            jeu.gold = 200;
            ShopFrame(true, false, false);
            Assert.True(jeu.equipement.fireSword);
            Assert.Equal(80, jeu.gold);
            ShopFrame(true, false, false);
            Assert.Equal(80, jeu.gold);

            jeu.gold = gold;
            jeu.shopType = type;
            jeu.equipement = equipement;
            menu.initialisation = false;
        }

        [Fact]
        public void ShopGoesBackToPlayOnBOrStartWithoutOpeningThePause()
        {
            bool onMenu = menu.onMenu;
            int type = menu.menuType;
            // B on the first pass and Start on the second must each close the shop, consume Start
            // so the pause menu does not open, and leave initialisation cleared.
            foreach (bool start in new[] { false, true })
            {
                menu.onMenu = true;
                menu.menuType = Constantes.shopMenu;
                ShopFrame(false, !start, start);
                Assert.False(menu.onMenu);
                Assert.False(input.start);
                Assert.False(menu.initialisation);
            }
            menu.onMenu = onMenu;
            menu.menuType = type;
        }
    }
}
