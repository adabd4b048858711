/*
 * Runs the boss fights. initBoss fills the shared Gestion boss fields and the GameObject array for
 * one boss type. doBoss is called every update and dispatches on boss_type to that boss's
 * behaviour method, and drawBoss renders the live entries. Slot 1 of the array is always the main
 * body, slots from 2 upward hold extra segments or projectiles, and slot 0 is not touched here.
 * jeu.boss_parts counts how many slots from 1 are live, so spawning raises it and removal lowers
 * it. Behaviour methods move their entities, pass boss[1] to Map.checkMonsterToMap, then resolve
 * sword, fireball and player contact with an invincibility window between hits.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Calbedex
{
    /// <summary>
    /// Every member except the empty constructor is static, and all boss state lives in the Gestion
    /// instance and the GameObject array passed in.
    /// </summary>
    internal class Boss
    {
        /// <summary>
        /// Swaps the entity's sprite sheet and rebuilds its frame data. Frame height is the whole
        /// texture height, and the frame count is texture width divided by the given width using
        /// integer division: a 320-pixel strip with width 64 gives 5 frames, and a 330-pixel strip
        /// also gives 5, with the extra columns ignored. width must be non-zero, since integer
        /// division by 0 throws. The frame resets to 0 so an index from a longer earlier strip
        /// cannot run past the new one.
        /// </summary>
        public static void changeAnimation(Texture2D animation, GameObject entity, int width)
        {
            entity.sprite = animation;
            entity.w = width;
            entity.h = entity.sprite.Height;
            entity.numberOfFrames = entity.sprite.Width / entity.w;
            entity.currentFrame = 0;
        }

        /// <summary>
        /// Sets boss_exists, boss_type and boss_etape for any type. It then sets life and entities
        /// only for types 1, 2, 3, 4 and 6; any other value, including 5, leaves the life fields
        /// and slots as they were. x and y are the spawn anchor, and each type shifts y up by its
        /// own amount.
        /// </summary>
        public static void initBoss(Gestion jeu, GameObject[] boss, ContentManager Content, int x, int y, int type)
        {
            jeu.boss_exists = 1;
            jeu.boss_type = type;
            jeu.boss_etape = 1;

            if (jeu.boss_type == 1)
            {
                jeu.boss_parts = 1;
                jeu.boss_life = 100;
                jeu.boss_maxlife = jeu.boss_life;
                jeu.boss_invincible = 0;
                boss[1].x = boss[1].beginx = x;
                boss[1].y = boss[1].beginy = y - 32;
                // savex is set one pixel away from x so the behaviour methods' stop test (savex ==
                // x) cannot fire on the first update, before the boss has moved.
                boss[1].savex = x + 1;
                boss[1].savey = y - 31;
                boss[1].jump1 = false;
                boss[1].dirX = boss[1].dirY = 0f;
                boss[1].velocity = 6f;
                boss[1].thinkTime = 0;
                boss[1].face = 0;
                boss[1].direction = 1;
                boss[1].state = 1;
                // changeAnimation also sets w and h, which the collision and off-map checks read.
                changeAnimation(Content.Load<Texture2D>("Boss//boss5"), boss[1], 64);
                boss[1].timer = 0;
            }
            else if (jeu.boss_type == 2)
            {
                jeu.boss_parts = 1;
                jeu.boss_life = 25;
                jeu.boss_maxlife = jeu.boss_life;
                jeu.boss_invincible = 0;
                boss[1].x = boss[1].beginx = x;
                boss[1].y = boss[1].beginy = y - 60;
                boss[1].savex = x + 1;
                boss[1].savey = y - 59;
                boss[1].jump1 = false;
                boss[1].dirX = boss[1].dirY = 0f;
                // For type 2, velocity is not a speed: doBoss2 uses it as the number of frames
                // between acceleration steps.
                boss[1].velocity = 15f;
                boss[1].thinkTime = 0;
                boss[1].face = 0;
                boss[1].direction = 1;
                boss[1].state = 1;
                changeAnimation(Content.Load<Texture2D>("Boss//boss4"), boss[1], 50);
                boss[1].timer = 0;
            }
            else if (jeu.boss_type == 3)
            {
                jeu.boss_parts = 1;
                jeu.boss_etape = 1;
                jeu.boss_life = 150;
                jeu.boss_maxlife = jeu.boss_life;
                jeu.boss_invincible = 0;
                boss[1].x = boss[1].beginx = x;
                boss[1].y = boss[1].beginy = y - 28;
                boss[1].savex = x + 1;
                boss[1].savey = y - 59;
                boss[1].jump1 = false;
                boss[1].dirX = boss[1].dirY = 0f;
                boss[1].velocity = 5f;
                boss[1].thinkTime = 0;
                boss[1].face = 0;
                boss[1].direction = 1;
                boss[1].state = 1;
                changeAnimation(Content.Load<Texture2D>("Boss//boss6"), boss[1], 40);
                boss[1].timer = 0;
            }
            else if (jeu.boss_type == 4)
            {
                // Type 4 is four stacked segments in slots 1 to 4 plus nine bullet slots 5 to 13.
                // The bullets stay undrawn until doBoss4 raises boss_parts above 4, so this type
                // writes slots up to 13 and needs an array of at least 14.
                jeu.boss_parts = 4;
                jeu.boss_etape = 1;
                jeu.boss_life = 250;
                jeu.boss_maxlife = jeu.boss_life;
                jeu.boss_invincible = 0;
                boss[1].timer = 50;
                for (int i = 1; i < jeu.boss_parts + 1; i++)
                {
                    boss[i].x = boss[i].beginx = x;
                    // Each segment sits 64 pixels above the one before: with y = 480 the segments
                    // get y 448, 384, 320 and 256.
                    boss[i].y = boss[i].beginy = y - 32 - (i - 1) * 64;
                    boss[i].savex = x + 1;
                    boss[i].savey = y - 47;
                    boss[i].jump1 = false;
                    boss[i].dirX = boss[i].dirY = 0f;
                    boss[i].velocity = 4f;
                    boss[i].thinkTime = 0;
                    boss[i].face = 0;
                    boss[i].direction = 1;
                    boss[i].state = 1;
                }
                changeAnimation(Content.Load<Texture2D>("Boss//boss1"), boss[1], 64);
                changeAnimation(Content.Load<Texture2D>("Boss//boss1"), boss[2], 64);
                changeAnimation(Content.Load<Texture2D>("Boss//boss1"), boss[3], 64);
                changeAnimation(Content.Load<Texture2D>("Boss//boss1B"), boss[4], 64);
                // Bullet sprites are loaded once here, so doBoss4 only has to reposition them for
                // each volley.
                for (int j = 5; j < 14; j++)
                {
                    changeAnimation(Content.Load<Texture2D>("Gestion//bullet2"), boss[j], 16);
                }
            }
            else if (jeu.boss_type == 6)
            {
                jeu.boss_parts = 1;
                jeu.boss_life = 5;
                jeu.boss_maxlife = jeu.boss_life;
                jeu.boss_invincible = 0;
                jeu.boss_etape = 1;
                // limiteBasse and limiteHaute bound the vertical patrol in doBoss6; 80 is the
                // resting lower bound that doBoss6 raises while releasing minions.
                boss[1].limiteBasse = 80;
                boss[1].limiteHaute = 0;
                // monstres is the monster type that doBoss6 passes to Monster.initMonster when it
                // spawns minions.
                boss[1].monstres = 1;
                // With boss_parts at 1, this loop body runs only for slot 1.
                for (int i = 1; i < jeu.boss_parts + 1; i++)
                {
                    boss[i].x = boss[i].beginx = x;
                    boss[1].y = boss[1].beginy = y;
                    boss[1].savex = x + 1;
                    boss[1].savey = y + 1;
                    boss[i].jump1 = false;
                    boss[i].dirX = boss[i].dirY = 0f;
                    boss[i].velocity = 4f;
                    boss[i].thinkTime = 0;
                    boss[i].face = 0;
                    boss[i].direction = 1;
                    boss[i].direction2 = 1;
                    boss[i].state = 1;
                    // timer holds a millisecond tick stamp that doBoss6 compares with
                    // Environment.TickCount to time the pause after a turn.
                    boss[i].timer = Environment.TickCount;
                }
                changeAnimation(Content.Load<Texture2D>("Boss//boss5"), boss[1], 80);
                // Slot 2 gets its projectile sprite now but is not drawn until doBoss6 sets
                // boss_parts to 2.
                changeAnimation(Content.Load<Texture2D>("Boss//projectile"), boss[2], 15);
            }
        }

        /// <summary>
        /// Per-update dispatcher; types outside 1 to 6 do nothing. Types 5 and 6 handle their own
        /// collisions, so they take fewer arguments, and type 6 also needs the monsters array to
        /// spawn minions.
        /// </summary>
        public static void doBoss(Gestion jeu, GameObject[] boss, ContentManager Content, Map map, Sword sword, GameObject player, Stars stars, GameObject[] monsters, Particles explosion, GameTime gameTime, Sword[] fireballs)
        {
            switch (jeu.boss_type)
            {
                case 1:
                    doBoss1(jeu, boss, Content, map, sword, player, stars, explosion, gameTime, fireballs);
                    break;
                case 2:
                    doBoss2(jeu, boss, Content, map, sword, player, stars, explosion, gameTime, fireballs);
                    break;
                case 3:
                    doBoss3(jeu, boss, Content, map, sword, player, stars, explosion, gameTime, fireballs);
                    break;
                case 4:
                    doBoss4(jeu, boss, Content, map, sword, player, stars, explosion, gameTime, fireballs);
                    break;
                case 5:
                    doBoss5(jeu, boss, Content, map, sword, player, stars);
                    break;
                case 6:
                    doBoss6(jeu, boss, Content, map, sword, player, stars, monsters);
                    break;
            }
        }

        /// <summary>
        /// Alternates two phases on boss[1].jump1. While walking, gravity and horizontal speed are
        /// applied and the map step moves the boss; a frame that ends with x unchanged leaves savex
        /// == x, which reverses the boss and starts the firing phase. While firing, it shoots a
        /// bullet every 300 ms into slots 2 to 6. Once five shots are fired and every bullet has
        /// left the map, it walks again. Walking runs only while thinkTime is 0.
        /// </summary>
        public static void doBoss1(Gestion jeu, GameObject[] boss, ContentManager Content, Map map, Sword sword, GameObject player, Stars stars, Particles explosion, GameTime gameTime, Sword[] fireballs)
        {
            if (boss[1].savex == boss[1].x && !boss[1].jump1)
            {
                boss[1].timer = Environment.TickCount;
                boss[1].jump1 = true;
                // Moving savex to x - 1 breaks the equality, so the stop test does not fire again
                // as soon as walking resumes.
                boss[1].savex = boss[1].x - 1f;
                if (boss[1].direction == 1)
                    boss[1].direction = 2;
                else
                    boss[1].direction = 1;
            }

            if (boss[1].jump1)
            {
                if (boss[1].direction == 1)
                    boss[1].face = 0;
                else if (boss[1].direction == 2)
                    boss[1].face = 1;

                // boss_etape counts shots, starting at 1, so each firing phase fires at most five
                // bullets (stages 2 to 6). The 300 ms gap is measured from the stamp set when the
                // phase began or when the last shot was fired.
                if (jeu.boss_etape < 6 && jeu.boss_parts < 7 && boss[1].timer + 300 < Environment.TickCount)
                {
                    jeu.boss_etape++;
                    jeu.boss_parts++;
                    boss[1].timer = Environment.TickCount;
                    if (jeu.son == 1) jeu.destroy_sound.Play();
                    // The new bullet takes its slot number as its direction, and the movement loop
                    // below uses that direction to pick its climb rate.
                    changeAnimation(Content.Load<Texture2D>("Gestion//bullet2"), boss[jeu.boss_etape], 15);
                    boss[jeu.boss_etape].direction = jeu.boss_etape;
                    if (boss[1].face == 1)
                    {
                        // When facing right (face 1), the shot starts 64 pixels to the right, at
                        // the body's far edge.
                        boss[jeu.boss_etape].x = boss[1].x + 64f;
                        boss[jeu.boss_etape].face = 1;
                    }
                    else
                    {
                        boss[jeu.boss_etape].x = boss[1].x;
                        boss[jeu.boss_etape].face = 0;
                    }
                    boss[jeu.boss_etape].y = boss[1].y + 10f;
                }

                // Bullets move 6 pixels a frame toward their face. Direction 2 stays level, and
                // directions 3 to 6 climb 1 to 4 pixels a frame. sin(x/6) lies between -1 and 1,
                // so it adds at most one pixel of wave either way each frame.
                for (int i = 2; i <= jeu.boss_parts; i++)
                {
                    if (boss[i].face == 0)
                        boss[i].x -= 6f;
                    else
                        boss[i].x += 6f;

                    if (boss[i].direction == 2) boss[i].y -= 0f;
                    else if (boss[i].direction == 3) boss[i].y--;
                    else if (boss[i].direction == 4) boss[i].y -= 2f;
                    else if (boss[i].direction == 5) boss[i].y -= 3f;
                    else if (boss[i].direction == 6) boss[i].y -= 4f;

                    boss[i].y += (float)Math.Sin(boss[i].x / 6f);
                }

                // An off-map bullet is removed by copying the last live slot into slot i and
                // lowering boss_parts, which keeps slots 2..boss_parts packed for drawing and
                // collision. The entry moved into slot i is next checked on the following frame.
                for (int i = 2; i <= jeu.boss_parts; i++)
                {
                    if (boss[i].x < map.GetstartX() - boss[i].w || boss[i].x > map.GetMaxX())
                    {
                        boss[i].x = boss[jeu.boss_parts].x;
                        boss[i].y = boss[jeu.boss_parts].y;
                        boss[i].state = boss[jeu.boss_parts].state;
                        boss[i].direction = boss[jeu.boss_parts].direction;
                        jeu.boss_parts--;
                    }
                }

                // Firing ends only when all five shots are spent and no bullet is left.
                if (jeu.boss_etape == 6 && jeu.boss_parts == 1)
                {
                    jeu.boss_etape = 1;
                    boss[1].jump1 = false;
                }
            }
            else if (boss[1].thinkTime == 0)
            {
                // timer2 limits the engine sound to at most one play per 2000 ms.
                if (boss[1].timer2 + 2000 < Environment.TickCount)
                {
                    if (jeu.son == 1) jeu.car.Play();
                    boss[1].timer2 = Environment.TickCount;
                }
                // dirX is rebuilt from zero every frame, so horizontal speed is exactly velocity.
                // dirY gains 0.9 of gravity per frame and is clamped at 15 as a fall limit.
                boss[1].dirX = 0f;
                boss[1].dirY += 0.9f;
                if (boss[1].dirY >= 15f)
                    boss[1].dirY = 15f;

                if (boss[1].direction == 1)
                    boss[1].dirX -= boss[1].velocity;
                else if (boss[1].direction == 2)
                    boss[1].dirX += boss[1].velocity;

                // This pre-move position is what the next frame's stop test compares x against.
                boss[1].savex = boss[1].x;
                boss[1].savey = boss[1].y;
                Map.checkMonsterToMap(boss[1], jeu, Content, stars);
            }

            // Collision and the death countdown run every frame, whatever the phase.
            doCollisionMerePart(jeu, boss, Content, map, sword, player, stars, explosion, gameTime, fireballs);
        }

        /// <summary>
        /// Keeps boss[1] roaming inside a box, x from 192 to 352 and y from 160 to 224. Outside it,
        /// the boss switches direction (0 left, 1 right) and direction2 (2 up, 3 down). dirX and
        /// dirY change by one unit only on frames where timer is 0, and this method never zeroes
        /// them, so speed builds up in the current heading.
        /// </summary>
        public static void doBoss2(Gestion jeu, GameObject[] boss, ContentManager Content, Map map, Sword sword, GameObject player, Stars stars, Particles explosion, GameTime gameTime, Sword[] fireballs)
        {
            if (boss[1].x < 192f)
                boss[1].direction = 1;
            else if (boss[1].x > 352f)
                boss[1].direction = 0;

            if (boss[1].y < 160f)
                boss[1].direction2 = 3;
            else if (boss[1].y > 224f)
                boss[1].direction2 = 2;

            // On a nudge frame timer goes from 0 to 1, then rises by one each frame until it
            // exceeds velocity and drops back to 0. With velocity 15 it counts 1 to 16 and resets,
            // so a nudge happens every 16 frames.
            if (boss[1].timer == 0)
            {
                if (boss[1].direction == 0)
                {
                    boss[1].dirX--;
                    boss[1].face = 0;
                }
                else if (boss[1].direction == 1)
                {
                    boss[1].dirX++;
                    boss[1].face = 1;
                }

                if (boss[1].direction2 == 2)
                    boss[1].dirY--;
                else if (boss[1].direction2 == 3)
                    boss[1].dirY++;

                boss[1].timer++;
            }
            else
            {
                boss[1].timer++;
                if (boss[1].timer > boss[1].velocity) boss[1].timer = 0;
            }

            boss[1].savex = boss[1].x;
            boss[1].savey = boss[1].y;
            Map.checkMonsterToMap(boss[1], jeu, Content, stars);
            // This boss never spawns extra slots, so the single-part collision pass is enough.
            doCollisionOnePart(jeu, boss, Content, map, sword, player, stars, explosion, gameTime, fireballs);
        }

        /// <summary>
        /// Deals one point of damage unless the invincibility window is still running; a hit
        /// restarts the window at Constantes.Boss_Invincible_Timer, and the collision methods count
        /// it down. Several hits in one frame therefore cost one point. hit places the particle
        /// burst, while explodeAt gives the rectangle for bossExplode, so on the segmented boss a
        /// hit on any segment explodes over boss[1].
        /// </summary>
        private static void damageBoss(Gestion jeu, GameObject hit, GameObject explodeAt, Particles explosion, GameTime gameTime)
        {
            if (jeu.boss_invincible == 0)
            {
                jeu.boss_invincible = Constantes.Boss_Invincible_Timer;
                if (jeu.vibrations) jeu.AddVibrations(5f, 20f);
                jeu.boss_life--;
                explosion.AddExplosion((int)hit.x, (int)hit.y, 8, 30f, 1000f, gameTime);
                if (jeu.son == 1) jeu.destroy_sound.Play();
                // Life is clamped at 0, and death flag 1 makes bossExplode set explodeToDeath.
                if (jeu.boss_life <= 0)
                {
                    jeu.boss_life = 0;
                    bossExplode(jeu, (int)explodeAt.x, (int)explodeAt.y, explodeAt.w, explodeAt.h, 1);
                }
            }
        }

        /// <summary>
        /// The bounce is applied on every contact, and a negative value such as -8 pushes the
        /// player upward, since gravity in this code adds to dirY. A heart is lost only when
        /// jeu.invincible is 0; it is then set to 1 and bonusTime is stamped with the current tick.
        /// At zero hearts, the player's thinkTime is set to 1.
        /// </summary>
        private static void hurtPlayer(Gestion jeu, GameObject player, float bounce)
        {
            player.dirY = bounce;
            if (jeu.invincible == 0)
            {
                jeu.invincible = 1;
                jeu.coeurs--;
                if (jeu.son == 1) jeu.hurt_sound.Play();
                if (jeu.vibrations) jeu.AddVibrations(5f, 20f);
                jeu.bonusTime = Environment.TickCount;
                if (jeu.coeurs <= 0)
                {
                    jeu.coeurs = 0;
                    player.thinkTime = 1;
                }
            }
        }

        /// <summary>
        /// Removes a fireball by overwriting it with the last live one (x, y and direction only)
        /// and shrinking sword.nombreFireballs, so order is not kept. If index is already the last
        /// one, it copies onto itself and the count still drops.
        /// </summary>
        private static void removeFireball(Sword sword, Sword[] fireballs, int index)
        {
            fireballs[index].x = fireballs[sword.nombreFireballs - 1].x;
            fireballs[index].y = fireballs[sword.nombreFireballs - 1].y;
            fireballs[index].direction = fireballs[sword.nombreFireballs - 1].direction;
            sword.nombreFireballs--;
        }

        /// <summary>
        /// Collision pass for a body in slot 1 with projectiles in slots 2..boss_parts. Only the
        /// body can be damaged, and any contact with a projectile hurts the player. This pass also
        /// owns the per-frame invincibility countdown and the thinkTime countdown that ends the
        /// fight.
        /// </summary>
        public static void doCollisionMerePart(Gestion jeu, GameObject[] boss, ContentManager Content, Map map, Sword sword, GameObject player, Stars stars, Particles explosion, GameTime gameTime, Sword[] fireballs)
        {
            // The sword counts only while active is 1 and the body's type is not 3.
            if (sword.active == 1 && boss[1].type != 3 && Monster.collide(boss[1], sword) == 1)
                damageBoss(jeu, boss[1], boss[1], explosion, gameTime);

            // Each fireball touching the body deals damage and is removed. Removal moves the last
            // fireball into slot i, which this loop then skips for the current frame.
            for (int i = 0; i < sword.nombreFireballs; i++)
            {
                if (Monster.collide(boss[1], fireballs[i]) == 1)
                {
                    damageBoss(jeu, boss[1], boss[1], explosion, gameTime);
                    removeFireball(sword, fireballs, i);
                }
            }

            // A collide2 result of 1 hurts the player with a -8 bounce, and 2 damages the boss
            // instead; collide2 is evaluated separately in each branch.
            if (Monster.collide2(player, boss[1]) == 1)
                hurtPlayer(jeu, player, -8f);
            else if (Monster.collide2(player, boss[1]) == 2)
                damageBoss(jeu, boss[1], boss[1], explosion, gameTime);

            // Any non-zero contact with a projectile hurts, whatever side it comes from.
            for (int j = 2; j <= jeu.boss_parts; j++)
            {
                if (Monster.collide2(player, boss[j]) > 0)
                    hurtPlayer(jeu, player, -8f);
            }

            // This counts down once per frame, so Boss_Invincible_Timer is a number of frames.
            if (jeu.boss_invincible > 0) jeu.boss_invincible--;

            // While positive, the body's thinkTime ticks down each frame; on the frame it reaches
            // 0, the boss is removed and closeDoors is raised.
            if (boss[1].thinkTime > 0)
            {
                boss[1].thinkTime--;
                if (boss[1].thinkTime == 0)
                {
                    jeu.boss_exists = 0;
                    jeu.closeDoors = true;
                }
            }
        }

        /// <summary>
        /// Collision pass for the four-segment boss. A result of 1 with any segment hurts. A result
        /// of 2 with boss[1] damages when boss_etape is 2 and hurts when it is 1; that test repeats
        /// on every pass of the loop. A result of 2 with an upper segment hurts. The invincibility
        /// and thinkTime countdowns sit inside the loop, so they advance once per segment per call.
        /// </summary>
        public static void doCollisionTankBoss4(Gestion jeu, GameObject[] boss, ContentManager Content, Map map, Sword sword, GameObject player, Stars stars, Particles explosion, GameTime gameTime)
        {
            for (int i = 1; i <= jeu.boss_parts; i++)
            {
                if (Monster.collide2(player, boss[i]) == 1)
                    hurtPlayer(jeu, player, -8f);
                else if (Monster.collide2(player, boss[1]) == 2 && jeu.boss_etape == 2)
                    damageBoss(jeu, boss[i], boss[i], explosion, gameTime);
                else if (Monster.collide2(player, boss[1]) == 2 && jeu.boss_etape == 1)
                    hurtPlayer(jeu, player, -8f);
                else if (Monster.collide2(player, boss[i]) == 2 && i > 1)
                    hurtPlayer(jeu, player, -8f);

                if (jeu.boss_invincible > 0) jeu.boss_invincible--;

                if (boss[i].thinkTime > 0)
                {
                    boss[i].thinkTime--;
                    if (boss[i].thinkTime == 0)
                    {
                        jeu.boss_exists = 0;
                        // When a segment's countdown ends, the boss is removed and the map is
                        // changed through Map.AddTile.
                        Map.AddTile(12, 10, 1, 53);
                    }
                }
            }
        }

        /// <summary>
        /// Same checks as doCollisionMerePart, but for a boss that is only boss[1], so there is no
        /// projectile loop.
        /// </summary>
        public static void doCollisionOnePart(Gestion jeu, GameObject[] boss, ContentManager Content, Map map, Sword sword, GameObject player, Stars stars, Particles explosion, GameTime gameTime, Sword[] fireballs)
        {
            if (sword.active == 1 && boss[1].type != 3 && Monster.collide(boss[1], sword) == 1)
                damageBoss(jeu, boss[1], boss[1], explosion, gameTime);

            for (int i = 0; i < sword.nombreFireballs; i++)
            {
                if (Monster.collide(boss[1], fireballs[i]) == 1)
                {
                    damageBoss(jeu, boss[1], boss[1], explosion, gameTime);
                    removeFireball(sword, fireballs, i);
                }
            }

            if (Monster.collide2(player, boss[1]) == 1)
                hurtPlayer(jeu, player, -8f);
            else if (Monster.collide2(player, boss[1]) == 2)
                damageBoss(jeu, boss[1], boss[1], explosion, gameTime);

            if (jeu.boss_invincible > 0) jeu.boss_invincible--;

            if (boss[1].thinkTime > 0)
            {
                boss[1].thinkTime--;
                if (boss[1].thinkTime == 0)
                {
                    jeu.boss_exists = 0;
                    jeu.closeDoors = true;
                }
            }
        }

        /// <summary>
        /// Walks without stopping and reverses whenever a frame ends with no horizontal movement.
        /// It fires a fireball every 500 ms while fewer than five are live, and it hops when the
        /// player is in the air. Unlike doBoss1 there is no separate firing phase: shooting,
        /// walking and jumping are all evaluated each frame.
        /// </summary>
        public static void doBoss3(Gestion jeu, GameObject[] boss, ContentManager Content, Map map, Sword sword, GameObject player, Stars stars, Particles explosion, GameTime gameTime, Sword[] fireballs)
        {
            if (boss[1].savex == boss[1].x)
            {
                boss[1].savex = boss[1].x - 1f;
                if (boss[1].direction == 1) boss[1].direction = 2; else boss[1].direction = 1;
            }

            if (boss[1].direction == 1)
                boss[1].face = 0;
            else if (boss[1].direction == 2)
                boss[1].face = 1;

            // boss_parts counts the body plus live fireballs, so the cap of 6 allows five
            // fireballs. A removed fireball frees a slot for the next shot.
            if (boss[1].timer + 500 < Environment.TickCount && jeu.boss_parts < 6)
            {
                jeu.boss_parts++;
                boss[1].timer = Environment.TickCount;
                if (jeu.son == 1) jeu.destroy_sound.Play();
                // The fireball's face is set opposite the boss's because the movement loop below
                // sends face 1 leftward, while the boss uses face 1 when walking right; the shot
                // therefore flies the way the boss walks.
                changeAnimation(Content.Load<Texture2D>("Gestion//fireball"), boss[jeu.boss_parts], 20);
                boss[jeu.boss_parts].direction = jeu.boss_parts;
                if (boss[1].face == 1)
                {
                    // Spawn point: 30 pixels right of the body's x when facing right, 10 pixels
                    // left of it when facing left, and 30 pixels down.
                    boss[jeu.boss_parts].x = boss[1].x + 30f;
                    boss[jeu.boss_parts].face = 0;
                }
                else
                {
                    boss[jeu.boss_parts].x = boss[1].x - 10f;
                    boss[jeu.boss_parts].face = 1;
                }
                boss[jeu.boss_parts].y = boss[1].y + 30f;
            }

            // Fireballs travel 10 pixels a frame.
            for (int i = 2; i <= jeu.boss_parts; i++)
            {
                if (boss[i].face == 1)
                    boss[i].x -= 10f;
                else
                    boss[i].x += 10f;
            }

            // Same swap-with-last removal as doBoss1, but face is copied as well, since here face
            // sets the direction of travel.
            for (int i = 2; i <= jeu.boss_parts; i++)
            {
                if (boss[i].x < map.GetstartX() - boss[i].w || boss[i].x > map.GetMaxX())
                {
                    boss[i].x = boss[jeu.boss_parts].x;
                    boss[i].y = boss[jeu.boss_parts].y;
                    boss[i].state = boss[jeu.boss_parts].state;
                    boss[i].direction = boss[jeu.boss_parts].direction;
                    boss[i].face = boss[jeu.boss_parts].face;
                    jeu.boss_parts--;
                }
            }

            boss[1].dirX = 0f;
            boss[1].dirY += 0.9f;
            if (boss[1].dirY >= 15f)
                boss[1].dirY = 15f;

            // A jump (dirY -16 against gravity of 0.9 per frame) is allowed at most once per 1500
            // ms, and only while the boss is on the ground and the player is airborne, so the boss
            // answers the player's jumps.
            if (boss[1].timer2 + 1500 < Environment.TickCount && boss[1].onGround && !player.onGround)
            {
                boss[1].timer2 = Environment.TickCount;
                boss[1].dirY = -16f;
                boss[1].onGround = false;
                if (jeu.son == 1) jeu.jump_sound.Play();
            }

            if (boss[1].direction == 1)
                boss[1].dirX -= boss[1].velocity;
            else if (boss[1].direction == 2)
                boss[1].dirX += boss[1].velocity;

            boss[1].savex = boss[1].x;
            boss[1].savey = boss[1].y;
            Map.checkMonsterToMap(boss[1], jeu, Content, stars);
            doCollisionMerePart(jeu, boss, Content, map, sword, player, stars, explosion, gameTime, fireballs);
        }

        /// <summary>
        /// The body does not move here; the fight is driven by life thresholds and bullet volleys.
        /// At fixed life values, explosions play and Map.AddTile changes the map. Bullets fire in
        /// volleys whose size depends on whether life is above 150. Collision goes through
        /// doCollisionPartOneFour.
        /// </summary>
        public static void doBoss4(Gestion jeu, GameObject[] boss, ContentManager Content, Map map, Sword sword, GameObject player, Stars stars, Particles explosion, GameTime gameTime, Sword[] fireballs)
        {
            // A new Random is built on every call, and it is used only to pick the volley row.
            Random random = new Random();

            // Each threshold branch matches an exact life value and then takes one extra point
            // off, so it cannot match again on the next frame. This works because damageBoss
            // lowers life by exactly one per hit; starting from 250, the first event comes after
            // 25 hits.
            if (jeu.boss_life == 225)
            {
                explosion.AddExplosion(96f, 416f, 8, 30f, 1000f, gameTime);
                explosion.AddExplosion(64f, 416f, 8, 30f, 1000f, gameTime);
                if (jeu.son == 1)
                {
                    jeu.destroy_sound.Play();
                    jeu.rire_sound.Play();
                }
                Map.AddTile(3, 13, 1, 0);
                Map.AddTile(2, 13, 1, 0);
                jeu.boss_life--;
            }
            else if (jeu.boss_life == 200)
            {
                explosion.AddExplosion(448f, 416f, 8, 30f, 1000f, gameTime);
                explosion.AddExplosion(416f, 416f, 8, 30f, 1000f, gameTime);
                if (jeu.son == 1)
                {
                    jeu.destroy_sound.Play();
                    jeu.rire_sound.Play();
                }
                Map.AddTile(14, 13, 1, 0);
                Map.AddTile(13, 13, 1, 0);
                jeu.boss_life--;
            }
            else if (jeu.boss_life == 175)
            {
                explosion.AddExplosion(160f, 416f, 8, 30f, 1000f, gameTime);
                explosion.AddExplosion(128f, 416f, 8, 30f, 1000f, gameTime);
                if (jeu.son == 1)
                {
                    jeu.destroy_sound.Play();
                    jeu.rire_sound.Play();
                }
                Map.AddTile(5, 13, 1, 0);
                Map.AddTile(4, 13, 1, 0);
                jeu.boss_life--;
            }
            else if (jeu.boss_life == 100)
            {
                explosion.AddExplosion(384f, 416f, 8, 30f, 1000f, gameTime);
                explosion.AddExplosion(352f, 416f, 8, 30f, 1000f, gameTime);
                if (jeu.son == 1)
                {
                    jeu.destroy_sound.Play();
                    jeu.rire_sound.Play();
                }
                Map.AddTile(12, 13, 1, 0);
                Map.AddTile(11, 13, 1, 0);
                jeu.boss_life--;
            }
            else if (jeu.boss_life == 50)
            {
                explosion.AddExplosion(224f, 416f, 8, 30f, 1000f, gameTime);
                explosion.AddExplosion(192f, 416f, 8, 30f, 1000f, gameTime);
                explosion.AddExplosion(320f, 416f, 8, 30f, 1000f, gameTime);
                if (jeu.son == 1)
                {
                    jeu.destroy_sound.Play();
                    jeu.rire_sound.Play();
                }
                Map.AddTile(6, 13, 1, 0);
                Map.AddTile(7, 13, 1, 0);
                Map.AddTile(10, 13, 1, 0);
                jeu.boss_life--;
            }

            // boss_parts equal to 4 means no bullets are live, so a new volley starts. Above 150
            // life, three bullets come from one random row 0 to 2, each row 64 pixels higher: row
            // 2 puts them at boss[1].y + 15 - 128. At 150 or less, nine bullets come out, three
            // from each row.
            if (jeu.boss_parts == 4)
            {
                if (jeu.boss_life > 150)
                {
                    int row = random.Next(0, 3);
                    jeu.boss_parts = 7;
                    if (jeu.son == 1) jeu.destroy_sound.Play();
                    boss[5].x = boss[1].x;
                    boss[5].y = boss[1].y + 15f - row * 64;
                    boss[6].x = boss[1].x;
                    boss[6].y = boss[1].y + 15f - row * 64;
                    boss[7].x = boss[1].x;
                    boss[7].y = boss[1].y + 15f - row * 64;
                }
                else
                {
                    jeu.boss_parts = 13;
                    if (jeu.son == 1) jeu.destroy_sound.Play();
                    boss[5].x = boss[1].x;
                    boss[5].y = boss[1].y + 15f;
                    boss[6].x = boss[1].x;
                    boss[6].y = boss[1].y + 15f;
                    boss[7].x = boss[1].x;
                    boss[7].y = boss[1].y + 15f;
                    boss[8].x = boss[1].x;
                    boss[8].y = boss[1].y + 15f - 64f;
                    boss[9].x = boss[1].x;
                    boss[9].y = boss[1].y + 15f - 64f;
                    boss[10].x = boss[1].x;
                    boss[10].y = boss[1].y + 15f - 64f;
                    boss[11].x = boss[1].x;
                    boss[11].y = boss[1].y + 15f - 128f;
                    boss[12].x = boss[1].x;
                    boss[12].y = boss[1].y + 15f - 128f;
                    boss[13].x = boss[1].x;
                    boss[13].y = boss[1].y + 15f - 128f;
                }
            }
            else
            {
                // In each row of three, one bullet flies straight left, one up-left and one
                // down-left. The extra rows used at 150 life or less move faster, at 8 and 9
                // pixels a frame.
                if (jeu.boss_life > 150)
                {
                    boss[5].x -= 6f;
                    boss[6].x -= 6f;
                    boss[6].y -= 6f;
                    boss[7].x -= 6f;
                    boss[7].y += 6f;
                }
                else
                {
                    boss[5].x -= 6f;
                    boss[6].x -= 6f;
                    boss[6].y -= 6f;
                    boss[7].x -= 6f;
                    boss[7].y += 6f;
                    boss[8].x -= 8f;
                    boss[9].x -= 8f;
                    boss[9].y -= 8f;
                    boss[10].x -= 8f;
                    boss[10].y += 8f;
                    boss[11].x -= 9f;
                    boss[12].x -= 9f;
                    boss[12].y -= 9f;
                    boss[13].x -= 9f;
                    boss[13].y += 9f;
                }

                // Every frame, boss_parts drops by one for each slot 5 to 13 whose x is left of
                // the map start by more than its width; this is how the count returns toward 4.
                for (int i = 5; i < 14; i++)
                {
                    if (boss[i].x < map.GetstartX() - boss[i].w)
                        jeu.boss_parts--;
                }
            }

            doCollisionPartOneFour(jeu, boss, Content, map, sword, player, stars, explosion, gameTime, fireballs);
        }

        /// <summary>
        /// A walker with no damage handling: it turns when blocked, waits 800 ms, then moves on.
        /// Any contact of type 1 with a live slot sets hearts to 0 and starts the player's
        /// thinkTime. When boss[1].thinkTime counts down to 0 while the player is alive,
        /// Player.playerWin is called.
        /// </summary>
        public static void doBoss5(Gestion jeu, GameObject[] boss, ContentManager Content, Map map, Sword sword, GameObject player, Stars stars)
        {
            if (boss[1].savex == boss[1].x && !boss[1].jump1)
            {
                boss[1].timer = Environment.TickCount;
                boss[1].jump1 = true;
                if (boss[1].direction == 1)
                    boss[1].direction = 2;
                else
                    boss[1].direction = 1;
            }

            // Movement resumes only 800 ms after the turn stamped timer. Clearing jump1 re-arms
            // the stop test for the next wall, and during the pause jump1 stays true so the test
            // does not fire again.
            if (boss[1].thinkTime == 0 && boss[1].timer + 800 < Environment.TickCount)
            {
                if (boss[1].timer2 + 2000 < Environment.TickCount)
                    boss[1].timer2 = Environment.TickCount;

                boss[1].jump1 = false;
                boss[1].dirX = 0f;
                boss[1].dirY += 0.9f;
                if (boss[1].dirY >= 15f)
                    boss[1].dirY = 15f;

                if (boss[1].direction == 1)
                    boss[1].face = 0;
                else if (boss[1].direction == 2)
                    boss[1].face = 1;

                if (boss[1].direction == 1)
                    boss[1].dirX -= boss[1].velocity;
                else if (boss[1].direction == 2)
                    boss[1].dirX += boss[1].velocity;

                boss[1].savex = boss[1].x;
                boss[1].savey = boss[1].y;
                Map.checkMonsterToMap(boss[1], jeu, Content, stars);
            }

            if (jeu.boss_invincible > 0) jeu.boss_invincible--;

            for (int i = 1; i <= jeu.boss_parts; i++)
            {
                if (Monster.collide2(player, boss[i]) == 1)
                {
                    jeu.coeurs = 0;
                    if (jeu.vibrations) jeu.AddVibrations(5f, 20f);
                    player.thinkTime = 1;
                }
            }

            if (boss[1].thinkTime > 0)
            {
                boss[1].thinkTime--;
                if (boss[1].thinkTime == 0 && player.alive)
                {
                    jeu.boss_exists = 0;
                    Player.playerWin(jeu, Content, player);
                }
            }
        }

        /// <summary>
        /// A flying boss that patrols left and right between walls and up and down between
        /// limiteHaute and limiteBasse. While no minions are alive and boss_etape is below 4, it
        /// dives and releases two monsters whose type depends on the stage. Each sword hit raises
        /// boss_etape. From stage 4 it drops a falling projectile instead, and each later hit also
        /// lowers its patrol and makes it faster.
        /// </summary>
        public static void doBoss6(Gestion jeu, GameObject[] boss, ContentManager Content, Map map, Sword sword, GameObject player, Stars stars, GameObject[] monsters)
        {
            if (boss[1].savex == boss[1].x && !boss[1].jump1)
            {
                boss[1].timer = Environment.TickCount;
                boss[1].jump1 = true;
                if (boss[1].direction == 1)
                    boss[1].direction = 2;
                else
                    boss[1].direction = 1;
            }

            // Raising limiteBasse to 280 lets the vertical patrol carry the boss down; on arrival
            // it spawns minions and restores 80 so it climbs back. limiteBasse is set to 280 again
            // on any frame where this condition still holds.
            if (jeu.nombreMonstres == 0 && jeu.boss_etape < 4)
            {
                boss[1].limiteBasse = 280;
                if (boss[1].y >= boss[1].limiteBasse)
                {
                    boss[1].timer = Environment.TickCount;
                    // Minion type by stage: stage 1 gives type 1, stage 2 gives 10, stage 3 gives
                    // 4.
                    if (jeu.boss_etape == 1) boss[1].monstres = 1;
                    else if (jeu.boss_etape == 2) boss[1].monstres = 10;
                    else if (jeu.boss_etape == 3) boss[1].monstres = 4;

                    for (int i = 0; i < 2; i++)
                    {
                        // Two minions are spawned, the second 20 pixels right of and 10 pixels
                        // below the first. Each pass uses jeu.nombreMonstres as it stands at that
                        // moment as the slot index.
                        Monster.initMonster(jeu, monsters, Content, jeu.nombreMonstres, (int)boss[1].x + 10 + i * 20, (int)boss[1].y + 40 + i * 10, boss[1].monstres);
                    }
                    boss[1].limiteBasse = 80;
                }
            }

            if (boss[1].thinkTime == 0 && boss[1].timer + 800 < Environment.TickCount)
            {
                boss[1].jump1 = false;
                boss[1].dirX = 0f;
                // Both components are rebuilt every frame: there is no gravity, and vertical speed
                // equals velocity.
                boss[1].dirY = 0f;

                if (boss[1].direction == 1)
                    boss[1].face = 0;
                else if (boss[1].direction == 2)
                    boss[1].face = 1;

                if (boss[1].direction == 1)
                    boss[1].dirX -= boss[1].velocity;
                else if (boss[1].direction == 2)
                    boss[1].dirX += boss[1].velocity;

                // direction2 1 moves up (negative dirY) and 2 moves down. It flips to up at or
                // below limiteBasse and to down at or above limiteHaute.
                if (boss[1].y >= boss[1].limiteBasse) boss[1].direction2 = 1;
                if (boss[1].y <= boss[1].limiteHaute) boss[1].direction2 = 2;
                if (boss[1].direction2 == 1) boss[1].dirY -= boss[1].velocity; else boss[1].dirY += boss[1].velocity;

                boss[1].savex = boss[1].x;
                boss[1].savey = boss[1].y;
                Map.checkMonsterToMap(boss[1], jeu, Content, stars);
            }

            // From stage 4, with no minions alive, one projectile at a time falls at 6 pixels a
            // frame, starting 30 pixels right of and 40 pixels below the body. Once it passes
            // GetstartY() + 480 plus its height, boss_parts returns to 1 and the next frame
            // launches another.
            if (jeu.boss_etape > 3 && jeu.nombreMonstres == 0)
            {
                if (jeu.boss_parts == 1)
                {
                    jeu.boss_parts = 2;
                    if (jeu.son == 1) jeu.wings_sound.Play();
                    changeAnimation(Content.Load<Texture2D>("Boss//projectile"), boss[2], 15);
                    boss[2].x = boss[1].x + 30f;
                    boss[2].y = boss[1].y + 40f;
                }
                else
                {
                    boss[2].y += 6f;
                    if (boss[2].y > map.GetstartY() + 480 + boss[2].h)
                        jeu.boss_parts = 1;
                }
            }

            // Here the countdown runs before the sword test, and it ticks once per frame.
            if (jeu.boss_invincible > 0) jeu.boss_invincible--;

            // Damage is handled inline, and only the sword hurts this boss. Each hit also advances
            // boss_etape: stage 1 becomes 4 on the third hit, leaving 2 of 5 life. From then on
            // each hit sets the floor to 300 and adds 1 to velocity.
            if (sword.active == 1 && Monster.collide(boss[1], sword) == 1 && jeu.boss_invincible == 0)
            {
                jeu.boss_invincible = Constantes.Boss_Invincible_Timer;
                if (jeu.vibrations) jeu.AddVibrations(5f, 20f);
                jeu.boss_life--;
                jeu.boss_etape++;
                if (jeu.boss_etape > 3)
                {
                    boss[1].limiteBasse = 300;
                    boss[1].velocity++;
                }
                // Stars burst at the body's x when it faces left (direction 1), and 40 pixels
                // right of it otherwise.
                if (boss[1].direction == 1) stars.setdead(jeu, (int)boss[1].x, (int)boss[1].y, 2); else stars.setdead(jeu, (int)boss[1].x + 40, (int)boss[1].y, 2);
                if (jeu.boss_life <= 0)
                {
                    jeu.boss_life = 0;
                    bossExplode(jeu, (int)boss[1].x, (int)boss[1].y, boss[1].w, boss[1].h, 1);
                }
            }

            // Contact of type 1 with the body or the projectile bounces the player with -10, and
            // costs a heart if the player is not invincible.
            for (int i = 1; i <= jeu.boss_parts; i++)
            {
                if (Monster.collide2(player, boss[i]) == 1)
                    hurtPlayer(jeu, player, -10f);
            }

            // This fight ends with Player.playerWin, whereas bosses 1 to 4 end by setting
            // closeDoors in their collision passes.
            if (boss[1].thinkTime > 0)
            {
                boss[1].thinkTime--;
                if (boss[1].thinkTime == 0)
                {
                    jeu.boss_exists = 0;
                    Player.playerWin(jeu, Content, player);
                }
            }
        }

        /// <summary>
        /// Draws slots 1 to boss_parts only, so spawning or removing a projectile is just a change
        /// to boss_parts. Slots beyond it keep their data but are not drawn.
        /// </summary>
        public static void drawBoss(GameObject[] boss, SpriteBatch spriteBatch, Gestion jeu)
        {
            for (int i = 1; i <= jeu.boss_parts; i++)
            {
                Animations.DrawAnimatedEntity(spriteBatch, boss[i], false, jeu);
            }
        }

        /// <summary>
        /// Records an explosion for the rest of the game to play. It clears the monster count, adds
        /// 10 to score_monstres, starts explode at 100 and explodeTimer at 20, and stores the
        /// rectangle to explode over. death 1 sets explodeToDeath and any other value sets
        /// explodeToNext; every call in this class passes 1.
        /// </summary>
        public static void bossExplode(Gestion jeu, int x, int y, int w, int h, int death)
        {
            jeu.nombreMonstres = 0;
            jeu.score_monstres += 10;
            jeu.explode = 100;
            jeu.explodeTimer = 20;
            jeu.explodeRectangle = new Rectangle(x, y, w, h);
            if (death == 1) jeu.explodeToDeath = 1; else jeu.explodeToNext = 1;
        }

        /// <summary>
        /// Plays the impact sound when sound is on, and sets shakeItBaby to 100.
        /// </summary>
        public static void shakeScreen(Gestion jeu)
        {
            if (jeu.son == 1) jeu.choc.Play();
            jeu.shakeItBaby = 100;
        }

        /// <summary>
        /// Collision pass for the four-segment boss. Segments 1 to 4 take damage from the sword or
        /// fireballs. Touching any segment with a collide2 result of 1 or 2 sets hearts to 0 and
        /// the player's thinkTime to 1, skipping hurtPlayer's invincibility check. Bullets in slots
        /// 5..boss_parts hurt through hurtPlayer.
        /// </summary>
        public static void doCollisionPartOneFour(Gestion jeu, GameObject[] boss, ContentManager Content, Map map, Sword sword, GameObject player, Stars stars, Particles explosion, GameTime gameTime, Sword[] fireballs)
        {
            if (sword.active == 1)
            {
                for (int i = 1; i <= 4; i++)
                {
                    if (boss[i].type != 3 && Monster.collide(boss[i], sword) == 1)
                        damageBoss(jeu, boss[i], boss[1], explosion, gameTime);
                }
            }

            // The inner break stops one fireball from damaging several overlapping segments. After
            // a removal the outer index f still advances, so the fireball moved into slot f is
            // checked on the next frame.
            for (int f = 0; f < sword.nombreFireballs; f++)
            {
                for (int i = 1; i <= 4; i++)
                {
                    if (Monster.collide(boss[i], fireballs[f]) == 1)
                    {
                        damageBoss(jeu, boss[i], boss[1], explosion, gameTime);
                        removeFireball(sword, fireballs, f);
                        break;
                    }
                }
            }

            for (int i = 1; i <= 4; i++)
            {
                if (Monster.collide2(player, boss[i]) == 1)
                {
                    jeu.coeurs = 0;
                    player.thinkTime = 1;
                }
                else if (Monster.collide2(player, boss[i]) == 2)
                {
                    jeu.coeurs = 0;
                    player.thinkTime = 1;
                }
            }

            for (int i = 5; i <= jeu.boss_parts; i++)
            {
                if (Monster.collide2(player, boss[i]) > 0)
                    hurtPlayer(jeu, player, -8f);
            }

            if (jeu.boss_invincible > 0) jeu.boss_invincible--;

            if (boss[1].thinkTime > 0)
            {
                boss[1].thinkTime--;
                if (boss[1].thinkTime == 0)
                {
                    jeu.boss_exists = 0;
                    jeu.closeDoors = true;
                }
            }
        }

        /// <summary>
        /// Empty; all the behaviour is static, so an instance holds no state.
        /// </summary>
        public Boss()
        {
        }
    }
}
