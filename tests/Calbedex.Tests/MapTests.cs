/*
 * Drives Map with the game's own objects against the shipped level files; positions are in pixels,
 * with 32-pixel tiles. Load sets the level and resets scene state, hearts and invincibility before
 * rechargeLevel and reinitPlayer. Step places the hero, sets his speed and runs one
 * checkEntityToMap, so each assert sees a single collision pass. DrawnFrame and RunBoss go through
 * Game.RunOneFrame with the menu hidden, because spawns and bosses come from a full frame. RunBoss
 * then calls Boss.doBoss directly. Tests put back the menu fields and levelMax they change.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Xunit;

namespace Calbedex.Tests
{
    /// <summary>
    /// Map through the game's own objects: each test loads a shipped level file, then moves the
    /// player with Map.checkEntityToMap or runs a game frame.
    /// </summary>
    [Collection("game")]
    public class MapTests
    {
        readonly GameFixture fixture;
        readonly Gestion jeu;
        readonly GameObject player;
        readonly Map map;
        readonly Menu menu;
        readonly Plateformes[] plateformes;
        readonly ContentManager content;

        public MapTests(GameFixture fixture)
        {
            this.fixture = fixture;
            jeu = fixture.Get<Gestion>("jeu");
            player = fixture.Get<GameObject>("player");
            map = fixture.Get<Map>("map");
            menu = fixture.Get<Menu>("menu");
            plateformes = fixture.Get<Plateformes[]>("plateformes");
            content = fixture.Game.Content;
        }

        void Load(int level, int scriptnumberMax = 0)
        {
            jeu.Level = level;
            // scriptnumberMax marks scenes as seen: with 0 every scene may start, and the tests
            // below show that a scene at or below it is not started.
            jeu.scriptnumberMax = scriptnumberMax;
            jeu.onScript = jeu.onScriptGlobal = false;
            jeu.coeurs = jeu.coeursMax = 3;
            jeu.invincible = 0;
            map.rechargeLevel(jeu, player, content, fixture.Get<Lights>("lumiere"), fixture.Get<Projectiles>("projectilesAction"), fixture.Get<GameObject[]>("PNJ"), plateformes);
            // The player is reset after the level, which puts him at that level's start (x 64 on
            // level 1).
            Player.reinitPlayer(content, jeu, player, fixture.Get<Sword>("sword"), fixture.Get<Animations>("playerAnimations"), null);
        }

        // Puts the player's feet on a tile's top (the ground of level 1 is row 13) and moves him.
        void Step(float x, float y, float dirX, float dirY)
        {
            player.x = x;
            player.y = y;
            player.dirX = dirX;
            player.dirY = dirY;
            Map.checkEntityToMap(player, jeu, content, plateformes, menu);
        }

        [Fact]
        public void ALevelLoadsFromItsFileAndTheHeroStandsOnItsGround()
        {
            // Loading from 9 down to 1 parses every file and leaves level 1 loaded for the asserts
            // below.
            for (int level = 9; level >= 1; level--)
            {
                Load(level);
                // Every level is at least 20 tiles wide, which is 640 px.
                Assert.True(Map.MaxX >= 20 * 32);
            }
            // Level 1 is 70 tiles wide, 2240 px.
            Assert.Equal(70 * 32, Map.MaxX);
            Assert.Equal(1, Map.backgroundNumber);
            Assert.Equal(16, jeu.musicNumber);
            Assert.Equal(64f, player.x);

            Input input = new Input();
            for (int i = 0; i < 30; i++)
                Player.Update(player, jeu, input, fixture.Get<Animations>("playerAnimations"), fixture.Get<Sword>("sword"), content, plateformes, fixture.Get<Spikeballs[]>("spikeballs"), map, fixture.Get<Sword[]>("fireballs"), fixture.Get<Saw[]>("saws"), fixture.Get<FallingRocks[]>("rocks"), menu, fixture.Get<GameObject[]>("PNJ"), fixture.Get<Projectiles>("projectilesAction"), fixture.Get<Projectiles[]>("projectiles"), fixture.Get<Particles>("explosion"), new GameTime());

            // After 30 idle updates he rests on row 13: 13 * 32 = 416, minus his 50 px height,
            // gives y 366.
            Assert.Equal(13 * 32 - 50f, player.y);
            Assert.True(player.onGround);
        }

        [Fact]
        public void AFallEndsFlushOnGroundOrOnAPlatformReachedFromAbove()
        {
            Load(1);
            // From y 355 his feet are at 405, and a fall of 15 would take them to 420, past the
            // ground at 416; the pass stops him flush at 416 - h and zeroes dirY.
            Step(64, 355, 0, 15);
            Assert.Equal(416f - player.h, player.y);
            Assert.True(player.onGround);
            Assert.Equal(0f, player.dirY);

            // Type 149 at (320, 256); inits fill from slot 1, which is why slot 1 is checked
            // below.
            Plateformes.initPlateforme(jeu, plateformes, 320, 256, 149);
            // From 5 px above the platform's top, a fall of 10 lands him on it: feet at 256 and
            // player_dessus set.
            Step(330, 256 - player.h - 5, 0, 10);
            Assert.Equal(256f - player.h, player.y);
            Assert.Equal(1, plateformes[1].player_dessus);
            // Moving up at -5 from 4 px below the top clears player_dessus, and he is no longer on
            // ground.
            Step(330, 260 - player.h, 0, -5);
            Assert.Equal(0, plateformes[1].player_dessus);
            Assert.False(player.onGround);
        }

        [Fact]
        public void AWallStopsTheHeroFlushAndOnlyWhileHePushesIt()
        {
            Load(1);
            // Feet at 366 + 50 = 416, on the ground. The asserts put his right side 40 px past x,
            // so he starts 3 px short of the wall at column 36 (1152); the step of 6 would pass
            // it, so he is stopped at 1152 - 40.
            Step(36 * 32 - 43, 366, 6, 0.9f);
            Assert.Equal(36 * 32 - 40f, player.x);
            Assert.True(player.stopped);
            // Moving away at -6 is not blocked: x falls by 6 to 1106, and stopped clears.
            Step(player.x, 366, -6, 0.9f);
            Assert.Equal(36 * 32 - 46f, player.x);
            Assert.False(player.stopped);
        }

        [Fact]
        public void APitKillsOnceTheHeroDropsBelowTheMapAndSpikesHurt()
        {
            Load(1);
            // Column 19 is a pit: the first pass still leaves thinkTime 0, so falls of 15 are
            // repeated, at most 10 times, until he drops below the map.
            Step(19 * 32, 400, 0, 15);
            Assert.Equal(0, player.thinkTime);
            for (int i = 0; i < 10 && player.thinkTime == 0; i++)
                Step(player.x, player.y, 0, 15);
            // The pit empties every heart and sets thinkTime to 1 at once.
            Assert.Equal(0, jeu.coeurs);
            Assert.Equal(1, player.thinkTime);

            Load(1);
            // Standing on column 28 costs one of 3 hearts and throws him up with dirY -8.
            Step(28 * 32, 366, 0, 0.9f);
            Assert.Equal(2, jeu.coeurs);
            Assert.Equal(-8f, player.dirY);
        }

        [Fact]
        public void ItemsGoToGetItemOnceAndTheSceneTileStartsItsSceneUntilSeen()
        {
            Load(1);
            // Column 5 holds the tile for scene 10, which starts because scriptnumberMax is 0.
            Step(5 * 32, 366, 0, 0.9f);
            Assert.True(jeu.onScript);
            Assert.Equal(10, jeu.scriptnumber);

            jeu.onScript = false;
            // Once 10 is marked as seen, the same tile starts nothing.
            jeu.scriptnumberMax = 10;
            Step(5 * 32, 366, 0, 0.9f);
            Assert.False(jeu.onScript);

            // Column 8's item starts scene 16 and raises scriptnumberMax to 16 at once; taking it
            // again leaves 16.
            Step(8 * 32, 366, 0, 0.9f);
            Assert.True(jeu.onScript);
            Assert.Equal(16, jeu.scriptnumber);
            Assert.Equal(16, jeu.scriptnumberMax);
            jeu.onScript = false;
            Step(8 * 32, 366, 0, 0.9f);
            Assert.Equal(16, jeu.scriptnumberMax);
        }

        [Fact]
        public void AStoneTakenAgainAfterAReloadLeavesTheNextLevelsSceneToPlay()
        {
            // Level 1 is loaded with 16 already seen, as after a reload. Taking the stone again
            // must leave 16, so that level 2's scene 17, at column 5, still plays.
            Load(1, 16);
            Step(8 * 32, 366, 0, 0.9f);
            Assert.Equal(16, jeu.scriptnumberMax);

            Load(2, jeu.scriptnumberMax);
            Step(5 * 32, 366, 0, 0.9f);
            Assert.True(jeu.onScript);
            Assert.Equal(17, jeu.scriptnumber);
            jeu.onScript = false;
        }

        [Fact]
        public void TheExitDoorEndsTheLevelAndChangeLevelLoadsTheNextOne()
        {
            Load(1);
            player.x = 20 * 32;
            // doWarpDoors returns 0 at column 20 and 1 at the exit door at column 68.
            Assert.Equal(0, map.doWarpDoors(player));
            player.x = 68 * 32;
            Assert.Equal(1, map.doWarpDoors(player));

            // Level 5: the stone behind door 33 closes the doors, and scene 30 further on opens them.
            Load(5);
            // On level 5, column 28 sends him to door 33, centred on it: 33 * 32 + 16 - w / 2.
            player.x = 28 * 32;
            Assert.Equal(0, map.doWarpDoors(player));
            Assert.Equal(33 * 32 + 16 - player.w / 2f, player.x);
            // Column 36 holds the stone; after it, door 33 stays shut and he is not moved.
            Step(36 * 32, 366, 0, 0.9f);
            Step(33 * 32 + 16 - player.w / 2f, 366, 0, 0.9f);
            Assert.Equal(0, map.doWarpDoors(player));
            Assert.Equal(33 * 32 + 16 - player.w / 2f, player.x);
            // Column 46 starts scene 30. activeDoors is set by hand after it, and door 33 then
            // leads back to door 28.
            Step(46 * 32, 366, 0, 0.9f);
            Assert.True(jeu.onScript);
            Assert.Equal(30, jeu.scriptnumber);
            jeu.onScript = false;
            jeu.activeDoors = true;
            Step(33 * 32 + 16 - player.w / 2f, 366, 0, 0.9f);
            map.doWarpDoors(player);
            Assert.Equal(28 * 32 + 16 - player.w / 2f, player.x);

            Load(1);

            // levelMax is kept because changeLevel can raise it; it is put back at the end.
            int levelMax = jeu.levelMax;
            map.changeLevel(jeu, player, content, fixture.Get<Sword>("sword"), fixture.Get<Animations>("playerAnimations"), fixture.Get<Lights>("lumiere"), fixture.Get<Projectiles>("projectilesAction"), fixture.Get<GameObject[]>("PNJ"), fixture.Get<CountDown>("countDown"), plateformes);
            Assert.Equal(2, jeu.Level);
            Assert.True(jeu.levelMax >= 2);
            // From level 1, changeLevel loads level 2 with tileset 2.
            Assert.Equal(2, Map.tileset);

            Load(9);
            // The menu fields are saved because finishing level 9 opens the end menu.
            bool onMenu = menu.onMenu;
            int menuType = menu.menuType;
            map.changeLevel(jeu, player, content, fixture.Get<Sword>("sword"), fixture.Get<Animations>("playerAnimations"), fixture.Get<Lights>("lumiere"), fixture.Get<Projectiles>("projectilesAction"), fixture.Get<GameObject[]>("PNJ"), fixture.Get<CountDown>("countDown"), plateformes);
            // On the last level, changeLevel keeps Level at 9, and the next collision pass opens
            // the end menu.
            Assert.Equal(9, jeu.Level);
            Step(player.x, player.y, 0, 0.9f);
            Assert.True(menu.onMenu);
            Assert.Equal(Constantes.endMenu, menu.menuType);
            menu.onMenu = onMenu;
            menu.menuType = menuType;
            jeu.levelMax = levelMax;
        }

        // Loads the level and runs one game frame, drawn, with the living hero at x.
        void DrawnFrame(int level, float x)
        {
            Load(level);
            player.x = x;
            player.alive = true;
            bool onMenu = menu.onMenu;
            menu.onMenu = false;
            fixture.Game.RunOneFrame();
            menu.onMenu = onMenu;
        }

        // Spawns the level's boss through a drawn frame with the hero at x, then runs the boss's
        // own update for the given frames (the hero kept alive), calling each after every frame.
        void RunBoss(int level, float x, int frames, Action<GameObject> each)
        {
            DrawnFrame(level, x);
            GameObject[] boss = fixture.Get<GameObject[]>("boss");
            Assert.Equal(1, jeu.boss_exists);
            for (int i = 0; i < frames; i++)
            {
                // Hearts are refilled before every doBoss, so the boss's hits never end the run.
                jeu.coeurs = 3;
                Boss.doBoss(jeu, boss, content, map, fixture.Get<Sword>("sword"), player, fixture.Get<Stars>("stars"), fixture.Get<GameObject[]>("enemies"), fixture.Get<Particles>("explosion"), new GameTime(), fixture.Get<Sword[]>("fireballs"));
                each(boss[1]);
            }
            // boss_exists is cleared so the next RunBoss or test starts without this boss.
            jeu.boss_exists = 0;
        }

        [Fact]
        public void BossesStayInTheirArenasAndComeWithinReach()
        {
            // Boss 2 bobs down to the floor of its closed arena and never passes its right wall.
            float right = 0, bottom = 0;
            // Level 3 with the hero at x 600. The right edge must stay within 14 tiles (448), and
            // the lowest bottom must reach the floor at row 13, 416, exactly.
            RunBoss(3, 600, 1200, b => { right = Math.Max(right, b.x + b.w); bottom = Math.Max(bottom, b.y + b.h); });
            Assert.Equal(2, jeu.boss_type);
            Assert.True(right <= 14 * 32);
            Assert.Equal(13 * 32f, bottom);

            // Boss 3 jumps whenever the hero is in the air (timer2 is set back past its 1.5 s wait
            // each frame), and its arena walls still hold it.
            float left = 9999, top = 9999;
            right = 0;
            RunBoss(5, 94 * 32, 900, b =>
            {
                left = Math.Min(left, b.x);
                right = Math.Max(right, b.x + b.w);
                top = Math.Min(top, b.y);
                b.timer2 = Environment.TickCount - 2000;
                player.onGround = false;
            });
            Assert.Equal(3, jeu.boss_type);
            // 13 * 32 - 50 - 100 = 266, so a top above y 266 means the boss rose more than 100 px
            // above that height.
            Assert.True(top < 13 * 32 - 50 - 100);
            // The arena spans column 96 (3072 px) to column 113 (3616 px).
            Assert.True(left >= 96 * 32 && right <= 113 * 32);

            // Boss 4 has a level of one screen: the camera stays put, so its four parts stay
            // drawn and it fires volley after volley.
            int volleys = 0, fewest = 99, parts = 0;
            RunBoss(7, 560, 400, b =>
            {
                // doScrolling is run every frame so the camera can move if it would, and the
                // assert below finds startX still 0.
                Map.doScrolling(player);
                // A rise of more than one part between frames counts as a volley; the first frame,
                // which starts from parts 0, counts too.
                if (jeu.boss_parts > parts + 1) volleys++;
                parts = jeu.boss_parts;
                fewest = Math.Min(fewest, parts);
            });
            Assert.Equal(0, Map.startX);
            Assert.True(fewest >= 4);
            Assert.True(volleys >= 3);
        }

        [Fact]
        public void NoPitWaterLavaOrSpikesLieWithinABossTilesWindow()
        {
            // A death there would end the run as a boss fight's does: a drawn frame with the hero
            // at either edge of such a column must spawn no boss.
            for (int level = 1; level <= 9; level++)
            {
                // Reads the first layer from the copied Content file: every line after "layer 1"
                // up to the next line starting with "layer", each split on spaces into tile
                // numbers.
                string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Content", "Levels", "level" + level + ".txt"));
                int first = Array.IndexOf(lines, "layer 1") + 1;
                int[][] rows = lines.Skip(first).TakeWhile(l => !l.StartsWith("layer")).Select(l => l.Split(' ').Select(int.Parse).ToArray()).ToArray();
                for (int x = 0; x < rows[0].Length; x++)
                {
                    // Columns with a tile from 1 to 40 and none from 87 to 92 are skipped; every
                    // other column is tried with the hero at x * 32 - 39 and at x * 32 + 31, for
                    // column 10 at 281 and 351.
                    if (rows.Any(r => r[x] >= 1 && r[x] <= 40) && !rows.Any(r => r[x] >= 87 && r[x] <= 92))
                        continue;
                    foreach (int edge in new[] { x * 32 - 39, x * 32 + 31 })
                    {
                        DrawnFrame(level, edge);
                        Assert.True(jeu.boss_exists == 0, "level " + level + ", column " + x);
                    }
                }
            }
            // The frames may leave the hero dead, so he is set alive for later tests.
            player.alive = true;
        }

        [Fact]
        public void EntityTilesSpawnOnceWhenTheViewComesWithinReach()
        {
            Load(1);
            bool onMenu = menu.onMenu;
            int menuType = menu.menuType;
            menu.onMenu = false;
            fixture.Game.RunOneFrame();
            // Monsters at columns 14, 24 and 32 lie within startX + 1280; the one at 60 does not.
            Assert.Equal(3, jeu.nombreMonstres);

            // With startX 1400 the reach ends at 2680, which covers column 60 (1920). The count
            // goes to 4, not 7, so the three monsters already spawned are not spawned again; two
            // frames are run with the same view.
            for (int i = 0; i < 2; i++)
            {
                player.x = 1700;
                Map.startX = 1400;
                menu.onMenu = false;
                fixture.Game.RunOneFrame();
            }
            Assert.Equal(4, jeu.nombreMonstres);

            menu.onMenu = onMenu;
            menu.menuType = menuType;
        }
    }
}
