/*
 * Exercises monster, villager and boss-3 updates in level 1, which the constructor reloads for
 * each test. After the load it zeroes the monster and villager counts and sets three hearts with
 * no invincibility. The first test checks that when an entity leaves its array slot, the entity
 * moved into that slot keeps its own fields. The second checks that landing on a type-4 monster
 * while in a vehicle costs vehicle life, not hearts. DoMonsters runs one monster update with the
 * fixture's objects and a fresh GameTime.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Xunit;

namespace Calbedex.Tests
{
    /// <summary>
    /// Monsters, villagers and boss 3's fireballs, updated by their own classes in a loaded level.
    /// </summary>
    [Collection("game")]
    public class EntityTests
    {
        readonly GameFixture fixture;
        readonly Gestion jeu;
        readonly GameObject player;
        readonly GameObject[] enemies;
        readonly Sword[] fireballs;
        readonly ContentManager content;

        public EntityTests(GameFixture fixture)
        {
            this.fixture = fixture;
            jeu = fixture.Get<Gestion>("jeu");
            player = fixture.Get<GameObject>("player");
            enemies = fixture.Get<GameObject[]>("enemies");
            fireballs = fixture.Get<Sword[]>("fireballs");
            content = fixture.Game.Content;
            jeu.Level = 1;
            fixture.Get<Map>("map").rechargeLevel(jeu, player, content, fixture.Get<Lights>("lumiere"), fixture.Get<Projectiles>("projectilesAction"), fixture.Get<GameObject[]>("PNJ"), fixture.Get<Plateformes[]>("plateformes"));
            // Counts are zeroed after the load, so nombreMonstres and nombrePNJ count only what
            // each test creates.
            jeu.nombreMonstres = jeu.nombrePNJ = 0;
            jeu.coeurs = jeu.coeursMax = 3;
            jeu.invincible = 0;
        }

        void DoMonsters()
        {
            Monster.doMonster(jeu, enemies, content, fixture.Get<Map>("map"), fixture.Get<Sword>("sword"), player, fireballs, fixture.Get<Stars>("stars"), fixture.Get<Particles>("explosion"), new GameTime(), fixture.Get<Projectiles>("projectilesAction"), fixture.Get<Projectiles[]>("projectiles"), fixture.Get<GameObject[]>("piece"));
        }

        [Fact]
        public void WhatIsMovedIntoAFreedSlotKeepsItsOwnHealthDialogueShopAndWay()
        {
            // A fireball kills monster 0; the two-hit monster 1 moves into its slot.
            Monster.initMonster(jeu, enemies, content, 0, 20 * 32, 12 * 32, 1);
            Monster.initMonster(jeu, enemies, content, 1, 30 * 32, 12 * 32, 5);
            Sword sword = fixture.Get<Sword>("sword");
            sword.nombreFireballs = 1;
            // Fireball 0 is put on monster 0's own position so that this one update registers the
            // hit; monster 1 is 10 tiles away and out of reach.
            fireballs[0].x = (int)enemies[0].x;
            fireballs[0].y = (int)enemies[0].y;
            DoMonsters();
            // One monster is left, and slot 0 now holds type 5 with PV 2, untouched by the
            // fireball.
            Assert.Equal(1, jeu.nombreMonstres);
            Assert.Equal(5, enemies[0].type);
            Assert.Equal(2, enemies[0].PV);

            // The villager who walks off the map's end (slot 1 turned to type 13, as after bosses 1
            // and 2) leaves his slot to the shopkeeper after him.
            jeu.PNJType1 = 13;
            jeu.dialoguePNJ1 = 1;
            jeu.PNJshop1 = 0;
            jeu.PNJType2 = 5;
            jeu.dialoguePNJ2 = 2;
            jeu.PNJshop2 = jeu.PNJshopType2 = 1;
            GameObject[] PNJ = fixture.Get<GameObject[]>("PNJ");
            PNJ PNJaction = fixture.Get<PNJ>("PNJaction");
            // Villager 0 starts 45 px before Map.MaxX, at the end of the map, so this single doPNJ
            // removes him.
            PNJaction.initPNJ(jeu, PNJ, content, 0, Map.MaxX - 45, 12 * 32, 1);
            PNJaction.initPNJ(jeu, PNJ, content, 1, 10 * 32, 12 * 32, 2);
            PNJaction.doPNJ(jeu, PNJ, content, fixture.Get<Map>("map"), sword, player, fireballs, fixture.Get<Stars>("stars"), fixture.Get<Particles>("explosion"), new GameTime(), fixture.Get<Projectiles>("projectilesAction"), fixture.Get<Projectiles[]>("projectiles"));
            Assert.Equal(1, jeu.nombrePNJ);
            // Slot 0 must hold villager 1's dialogue 2 and shop 1, not the departed villager's
            // dialogue 1 and shop 0.
            Assert.Equal(2, PNJ[0].dialogue);
            Assert.Equal(1, PNJ[0].shop);

            // Boss 3 turned: a fireball flying left leaves the view and one flying right takes its
            // slot.
            GameObject[] boss = fixture.Get<GameObject[]>("boss");
            Boss.initBoss(jeu, boss, content, 10 * 32, 12 * 32, 3);
            boss[1].timer = boss[1].timer2 = Environment.TickCount;
            jeu.boss_parts = 3;
            // Three parts are counted: part 2 at x -1000 is out of view and part 3 at (384, 352)
            // is in it, so the first update drops the count from 3 to 2.
            boss[2].x = -1000;
            boss[2].face = 1;
            boss[3].x = 12 * 32;
            boss[3].y = 11 * 32;
            boss[3].face = 0;
            Boss.doBoss(jeu, boss, content, fixture.Get<Map>("map"), sword, player, fixture.Get<Stars>("stars"), enemies, fixture.Get<Particles>("explosion"), new GameTime(), fireballs);
            Assert.Equal(2, jeu.boss_parts);
            // The second update must move whatever now sits in slot 2 by +10, the step of the
            // fireball that came from slot 3.
            float x = boss[2].x;
            Boss.doBoss(jeu, boss, content, fixture.Get<Map>("map"), sword, player, fixture.Get<Stars>("stars"), enemies, fixture.Get<Particles>("explosion"), new GameTime(), fireballs);
            Assert.Equal(x + 10, boss[2].x);
            // boss_exists is cleared so that later tests do not run with this boss.
            jeu.boss_exists = 0;
        }

        [Fact]
        public void LandingOnASpikedMonsterInAVehicleCostsVehicleLifeNotHearts()
        {
            // A type-4 monster, which jumps once it has landed, stays down this frame.
            Monster.initMonster(jeu, enemies, content, 0, 20 * 32, 12 * 32, 4);
            // With onGround false, the type-4 monster does not jump this update, so the hero's
            // landing still meets it.
            enemies[0].onGround = false;
            jeu.inVehicle = true;
            jeu.VehicleLife = 3;
            player.x = enemies[0].x;
            // Puts the hero's feet 8 px into the monster's top: y + h equals the monster's y + 8.
            player.y = enemies[0].y - player.h + 8;
            DoMonsters();
            // inVehicle is cleared before the asserts, so it is off again even when an assert
            // fails.
            jeu.inVehicle = false;

            // One hit takes VehicleLife from 3 to 2, and hearts stay at the constructor's 3.
            Assert.Equal(2, jeu.VehicleLife);
            Assert.Equal(3, jeu.coeurs);
        }
    }
}
