/*
 * Tests moving and falling platforms and saws through their own update methods, with no level
 * loaded. The constructor zeroes the platform, saw and spikeball counts and puts the view at (0,
 * 0), so inits fill from slot 1. Frames runs n platform updates with the shared hero. The last
 * test overfills all three arrays and checks that the counts stop and an update still runs.
 */
using Xunit;

namespace Calbedex.Tests
{
    [Collection("game")]
    public class PlateformesAndSawTests
    {
        readonly GameFixture fixture;
        readonly Gestion jeu;
        readonly Plateformes[] plateformes;
        readonly GameObject player;

        public PlateformesAndSawTests(GameFixture fixture)
        {
            this.fixture = fixture;
            jeu = fixture.Get<Gestion>("jeu");
            plateformes = fixture.Get<Plateformes[]>("plateformes");
            player = fixture.Get<GameObject>("player");
            jeu.nombrePlateformes = jeu.nombreSaws = jeu.nombreSpikeballs = 0;
            Map.startX = Map.startY = 0;
        }

        void Frames(int n)
        {
            for (int i = 0; i < n; i++)
                Plateformes.doPlateforme(jeu, plateformes, player, null);
        }

        [Fact]
        public void ThePlatformUnderThePlayerCarriesHimAndTheOthersDoNot()
        {
            // Type 61 at (320, 320) goes to slot 1 and type 69 at (640, 320) to slot 2.
            Plateformes.initPlateforme(jeu, plateformes, 320, 320, 61);
            Plateformes.initPlateforme(jeu, plateformes, 640, 320, 69);
            plateformes[1].player_dessus = 1;
            player.x = 330;
            player.y = 0;

            // Ten frames move slot 1 2 px right per frame, 320 to 340, carrying the hero from 330
            // to 350 with his feet on its top at 320. Slot 2 moves down the same way to 340
            // without him.
            Frames(10);

            Assert.Equal(340f, plateformes[1].x);
            Assert.Equal(350f, player.x);
            Assert.Equal(320f - player.h, player.y);
            Assert.Equal(340f, plateformes[2].y);

            plateformes[1].player_dessus = 0;
            plateformes[2].player_dessus = 1;
            // With the hero on slot 2, one frame carries him down with it to 342 - h while x stays
            // 350.
            Frames(1);
            Assert.Equal(350f, player.x);
            Assert.Equal(342f - player.h, player.y);
        }

        [Fact]
        public void TheFallingPlatformDropsOnlyAfterThePlayerStoodOnItForTheFrameCount()
        {
            // The asserts below show that 15 frames of standing leave the platform in place and
            // the 16th drops it 5 px.
            jeu.plateforme_tombante = Constantes.PLATEFORME_FALLING_TIME;
            Plateformes.initPlateforme(jeu, plateformes, 320, 320, 149);
            Frames(30);
            Assert.Equal(320f, plateformes[1].y);

            plateformes[1].player_dessus = 1;
            Frames(15);
            Assert.Equal(320f, plateformes[1].y);
            Frames(1);
            Assert.Equal(325f, plateformes[1].y);

            plateformes[1].player_dessus = 0;
            // After he steps off, 31 more frames keep it counted and the 32nd removes it.
            Frames(31);
            Assert.Equal(1, jeu.nombrePlateformes);
            Frames(1);
            Assert.Equal(0, jeu.nombrePlateformes);
        }

        [Fact]
        public void ASawTurnsAtTheEndOfItsRangeAndAtItsStart()
        {
            Saw[] saws = fixture.Get<Saw[]>("saws");
            // Type 160 moves along x from 320 and type 161 along y; over 170 frames both must stay
            // within 320 to 640.
            Saw.initSaws(jeu, saws, 320, 320, 160);
            Saw.initSaws(jeu, saws, 320, 320, 161);
            float max = 0;
            for (int i = 0; i < 170; i++)
            {
                Saw.doSaws(jeu, saws, null);
                max = System.Math.Max(max, saws[1].x);
                Assert.InRange(saws[1].x, 320f, 640f);
                Assert.InRange(saws[2].y, 320f, 640f);
            }
            // x reaches 640 and turns back, standing at 360 after 170 frames.
            Assert.Equal(640f, max);
            Assert.Equal(360f, saws[1].x);
        }

        [Fact]
        public void InitsStopAtTheLastSlotSoTheLoopsStayInTheArrays()
        {
            Saw[] saws = fixture.Get<Saw[]>("saws");
            Spikeballs[] spikeballs = fixture.Get<Spikeballs[]>("spikeballs");
            for (int i = 0; i < 60; i++)
            {
                Plateformes.initPlateforme(jeu, plateformes, 0, 0, 62);
                Saw.initSaws(jeu, saws, 0, 0, 162);
                Spikeballs.initSpikeballs(jeu, spikeballs, 0, 0, 1);
            }
            // After 60 inits of each, counts stop at 49 platforms, 24 saws and 24 spikeballs, and
            // one update of each must then run with those full counts.
            Assert.Equal(49, jeu.nombrePlateformes);
            Assert.Equal(24, jeu.nombreSaws);
            Assert.Equal(24, jeu.nombreSpikeballs);
            Frames(1);
            Saw.doSaws(jeu, saws, null);
        }
    }
}
