/*
 * Runs the countdown to zero under a flood of sounds and checks that the hero's next update kills
 * him. One update first brings the count to 200 ms short of five minutes. Then 39 updates pass no
 * time and a last one carries the remaining 200 ms. The test then puts back the hero, the
 * no-respawn flag and the life count it changed.
 */
using System;
using Microsoft.Xna.Framework;
using Xunit;

namespace Calbedex.Tests
{
    [Collection("game")]
    public class CountDownTests
    {
        readonly GameFixture fixture;

        public CountDownTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void TheFinalFramesPlayMoreSoundsThanTheVoicesAllowAndTheHeroStillDies()
        {
            Gestion jeu = fixture.Get<Gestion>("jeu");
            GameObject player = fixture.Get<GameObject>("player");
            Particles explosion = fixture.Get<Particles>("explosion");
            var countDown = new CountDown();
            countDown.InitCountDown();
            // son is set to 1 so that these updates play the sounds the comment below counts.
            jeu.son = 1;
            countDown.UpdateCountDown(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(5 * 60 * 1000 - 200)), player, jeu, explosion, fixture.Game.Content);

            // 40 frames of 20 sounds with no time for any to end: more than OpenAL's sources. The
            // last one reaches zero, and the hero's update that follows it in a frame kills him.
            for (int frame = 0; frame < 40; frame++)
                countDown.UpdateCountDown(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(frame == 39 ? 200 : 0)), player, jeu, explosion, fixture.Game.Content);
            // The flag is already set after the countdown's own updates, before the hero's update
            // runs.
            Assert.True(jeu.norespawn);
            Player.Update(player, jeu, new Input(), fixture.Get<Animations>("playerAnimations"), fixture.Get<Sword>("sword"), fixture.Game.Content, fixture.Get<Plateformes[]>("plateformes"), fixture.Get<Spikeballs[]>("spikeballs"), fixture.Get<Map>("map"), fixture.Get<Sword[]>("fireballs"), fixture.Get<Saw[]>("saws"), fixture.Get<FallingRocks[]>("rocks"), fixture.Get<Menu>("menu"), fixture.Get<GameObject[]>("PNJ"), fixture.Get<Projectiles>("projectilesAction"), fixture.Get<Projectiles[]>("projectiles"), explosion, new GameTime());

            Assert.False(player.alive);
            // Puts back norespawn, alive and the life count, so later tests in the collection
            // start with a living hero and the same lives.
            jeu.norespawn = false;
            player.alive = true;
            jeu.vies++;
        }
    }
}
