/*
 * Runs the enemies of a level, held in the first jeu.nombreMonstres slots of a GameObject array.
 * initMonster fills a slot from a numeric type, doMonster moves each enemy once per frame and
 * resolves hits from the sword, the fireballs and the hero, and drawMonster blits the current
 * animation frame from jeu.monsterSprites. Types 2, 6 and 12 patrol horizontally, 13 patrols
 * vertically, 8 to 10 shoot when near the camera, 3 bounces in place, and the rest walk under
 * gravity. A defeated monster drops a piece and is removed in that same frame by copying the last
 * slot over it, so slot order is not kept.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input.Touch;
using System;


namespace Calbedex
{
    class Monster
    {
        /// <summary>
        /// Sets height and frame count from the type's sprite sheet, which holds its frames side by
        /// side in one row; w must be set first, e.g. a 160-pixel-wide sheet with w 40 gives 4
        /// frames, and the animation restarts at frame 0.
        /// </summary>
        public static void changeAnimation(GameObject entity,Gestion jeu)
        {
            entity.h = jeu.monsterSprites[entity.type].Height;
            entity.numberOfFrames = jeu.monsterSprites[entity.type].Width / entity.w;
            entity.currentFrame = 0;
        }
        /// <summary>
        /// Fills slot i only while jeu.nombreMonstres is below Constantes.MONSTRES_MAX, then counts
        /// it; the caller picks i, and doMonster and drawMonster only walk slots below the count.
        /// </summary>
        public static void initMonster(Gestion jeu,GameObject[] monster,ContentManager Content,int i,int x,int y,int type)
        {
            if (jeu.nombreMonstres < Constantes.MONSTRES_MAX)
            {
                monster[i].type = type;
                monster[i].dirY = monster[i].dirX = 0;
                monster[i].velocity = Constantes.MONSTER_SPEED;
                monster[i].thinkTime=0;
                monster[i].face = 0;
                // Type 3 gets direction 4, the bouncing mode handled in doMonster; every other
                // type starts with direction 1, which moves left.
                if (type == 3)
                    monster[i].direction = 4;
                else
                {
                    monster[i].direction = 1;
                    monster[i].state = 1;
                }
                // w is the width of one animation frame and must be set before changeAnimation
                // divides the sheet width by it.
                if (type == 3)
                    monster[i].w = 20;
                else if (type == 6)
                    monster[i].w = 60;
                else if (type == 7)
                    monster[i].w = 34;
                else if(type==13 || type==12)
                    monster[i].w =50;
                else monster[i].w = 40;
                // Type 5 survives one hit, since each hit removes one PV.
                if (type == 5)
                    monster[i].PV = 2;
                else monster[i].PV = 1;
                changeAnimation(monster[i], jeu);
                monster[i].timer = Environment.TickCount;
                // beginx and beginy anchor the patrol bands used in doMonster, and savex and savey
                // start equal to the position.
                monster[i].beginx =monster[i].savex= monster[i].x =x;
                // Puts the sprite's bottom edge 32 pixels below the given y, so taller sprites
                // grow upward, e.g. y 320 with h 50 gives a top at 302 and a bottom at 352.
                monster[i].beginy =monster[i].savey= monster[i].y = y - monster[i].h + 32;
                jeu.nombreMonstres++;
            }
        }
        /// <summary>
        /// Per frame, each live monster moves and meets the map while thinkTime is 0, then takes
        /// damage from the sword and fireballs, then meets the hero, then is removed if its
        /// countdown just reached zero. Movement is built in dirX and dirY and then handed to
        /// Map.checkMonsterToMap.
        /// </summary>
        public static void doMonster(Gestion jeu,GameObject[] monster,ContentManager Content,Map map,Sword sword,GameObject player, Sword[] fireballs, Stars stars,Particles explosion,GameTime gameTime,Projectiles projectilesAction,Projectiles[] projectiles,GameObject[] piece)
        {
            int i, j;
            // fireBallSoundTimer counts down once per frame and limits the bounce sound of type 3
            // monsters to once every 10 frames across all of them.
            if (jeu.fireBallSoundTimer > 0)
            {
                jeu.fireBallSoundTimer--;
            }
            for (i = 0; i < jeu.nombreMonstres; i++)
            {
                // Type 3 is reset to direction 4 every frame, which ends the direction 0 it takes
                // while airborne.
                if (monster[i].type == 3)
                    monster[i].direction = 4;
                // Walkers and horizontal flyers turn around when x is unchanged since savex was
                // stored before last frame's map step, that is when they were blocked.
                if (monster[i].type != 3 && monster[i].type != 8 && monster[i].type != 9 && monster[i].type!=10 && monster[i].type!=13)
                {
                    if (monster[i].savex == monster[i].x)
                    {
                        if (monster[i].direction == 1)
                        {
                            monster[i].direction = 2;
                        }
                        else
                        {
                            monster[i].direction = 1;
                        }
                    }
                }
                else if(monster[i].type==13)
                {
                    // Type 13 turns around in the same way when its vertical move was blocked.
                    if (monster[i].savey == monster[i].y)
                    {
                        if (monster[i].direction == 1)
                        {
                            monster[i].direction = 2;
                        }
                        else
                        {
                            monster[i].direction = 1;
                        }
                    }
                }
                // thinkTime 0 means alive and acting; a positive value is the death countdown
                // handled at the end of the loop.
                if (monster[i].thinkTime == 0)
                {
                    // Horizontal speed is rebuilt from zero each frame, while vertical speed
                    // builds up under gravity.
                    monster[i].dirX = 0;

                    if (monster[i].type == 2 || monster[i].type == 6 || monster[i].type==13 || monster[i].type==12)
                    {
                        monster[i].dirY =0;
                    }
                    else
                    {
                        // Gravity adds 0.9 per frame, or 0.5 for type 3, capped at a fall speed of
                        // 15; from rest a normal monster reaches the cap on the 17th frame.
                        if (monster[i].type != 3)
                            monster[i].dirY += 0.9f;
                        else monster[i].dirY += 0.5f;
                        if (monster[i].dirY >= 15)
                        {
                            monster[i].dirY = 15;
                        }
                    }
                    if (monster[i].type == 2 || monster[i].type == 6 || monster[i].type==12)
                    {
                        // Horizontal flyers reverse once they are outside the band from beginx to
                        // beginx+320; this test runs before the move, so they cross the edge by
                        // one step before turning.
                        if (monster[i].x < monster[i].beginx || monster[i].x > monster[i].beginx+320)
                        {
                            if (monster[i].direction == 1)
                                monster[i].direction = 2;
                            else
                                monster[i].direction = 1;
                        }
                    }
                    else if(monster[i].type==13)
                    {
                        // Type 13 reverses outside the band from beginy to beginy+160, where
                        // direction 1 moves it up.
                        if ( monster[i].y < monster[i].beginy || monster[i].y > monster[i].beginy + 160)
                        {
                            if (monster[i].direction == 1)
                                monster[i].direction = 2;
                            else
                                monster[i].direction = 1;
                        }
                    }
                    if (monster[i].type != 13)
                    {
                        if (monster[i].direction == 1)
                        {
                            monster[i].face = 0;
                        }

                        else if (monster[i].direction == 2)
                        {
                            monster[i].face = 1;
                        }
                    }
                    else if (monster[i].type == 13)
                    {
                        // Type 13 faces the hero instead of its travel direction, with face 0
                        // while the hero's x is left of the monster's right edge.
                        if (player.x < monster[i].x+monster[i].w)
                        {
                            monster[i].face = 0;
                        }

                        else 
                        {
                            monster[i].face = 1;
                        }
                    }

                    if (monster[i].type == 2 || monster[i].type == 6 || monster[i].type==12)
                    {
                        if (monster[i].direction == 1)
                        {
                            monster[i].dirX -= monster[i].velocity;
                        }
                        else if (monster[i].direction == 2)
                        {
                            monster[i].dirX += monster[i].velocity;
                        }
                    }
                    else if (monster[i].type == 13)
                    {
                        if (monster[i].direction == 1)
                        {
                            monster[i].dirY -= monster[i].velocity;
                        }
                        else if (monster[i].direction == 2)
                        {
                            monster[i].dirY += monster[i].velocity;
                        }
                    }
                    else if (monster[i].type != 3 && monster[i].type != 8 && monster[i].type != 9 && monster[i].type != 10)
                    {
                        if (monster[i].direction == 1)
                        {
                            monster[i].dirX -= monster[i].velocity;
                            // When a step would walk off a ledge, checkFall returns 1 and the step
                            // is replaced by one the other way, e.g. dirX goes -v, then 0, then
                            // +v; types 4 and 7 skip this check.
                            if (monster[i].direction != 3 && monster[i].type != 4 && monster[i].type != 7)
                            {
                                if (Map.checkFall(monster[i], jeu, Content)==1)
                                {
                                    monster[i].dirX += monster[i].velocity;
                                    monster[i].direction = 2;
                                    monster[i].face = 1;
                                    monster[i].dirX += monster[i].velocity;
                                }
                            }
                        }
                        else if (monster[i].direction == 2)
                        {
                            monster[i].dirX += monster[i].velocity;
                            if (monster[i].direction != 3 && monster[i].type != 4 && monster[i].type != 7)
                            {
                                if (Map.checkFall(monster[i], jeu, Content) == 1)
                                {
                                    monster[i].dirX -= monster[i].velocity;
                                    monster[i].direction = 1;
                                    monster[i].face = 0;
                                    monster[i].dirX -= monster[i].velocity;
                                }
                            }
                        }
                    }
                    else if (monster[i].type == 8 || monster[i].type == 9 || monster[i].type== 10)
                    {
                        // Shooters act only inside the narrower monsterOnScreen2 window. They turn
                        // toward the hero and fire a projectile whose kind is type minus 7, so
                        // types 8, 9 and 10 give kinds 1, 2 and 3.
                        if (monsterOnScreen2(monster[i], map.GetstartX(), map.GetstartY()) == 1)
                        {
                            if (player.x < monster[i].x + monster[i].w)
                            {
                                monster[i].direction = 1;
                                monster[i].face = 0;
                            }
                            else 
                            {
                                monster[i].direction = 2;
                                monster[i].face = 1;
                            }
                            // projectileTimer drops by one every frame, so a shot comes at most
                            // once per Constantes.Time_Between_2Projectiles frames while the
                            // shooter is in range.
                            if (monster[i].projectileTimer<=0)
                            {
                                projectilesAction.createProjectile(jeu, monster[i], projectiles, monster[i].type-7);
                                monster[i].projectileTimer = Constantes.Time_Between_2Projectiles;
                            }
                        }
                    }
                    monster[i].projectileTimer--;
                    // Types 4 and 7 jump at speed -14 whenever they stand on ground, so they hop
                    // without pause.
                    if (monster[i].direction == 3 || monster[i].type == 4 || monster[i].type == 7)
                    {
                        if (monster[i].onGround == true)
                        {
                            monster[i].dirY = -14;
                        }
                    }
                    if (monster[i].direction == 4)
                    {
                        // A grounded bouncer jumps and resets its timer. The fireball sound plays
                        // only when the monster is inside the monsterOnScreen window, sound is on
                        // and the shared cooldown has run out.
                        if (monster[i].onGround == true)
                        {
                            if (monsterOnScreen(monster[i], map.GetstartX(), map.GetstartY()) == 1)
                            {
                                if (jeu.son == 1 && jeu.fireBallSoundTimer <= 0)
                                {
                                    jeu.fireball_sound.Play();
                                    jeu.fireBallSoundTimer = 10;
                                }
                            }
                            monster[i].dirY = -14;
                            // Direction 0 marks the monster as in the air until the type 3 check at
                            // the top of the loop sets it back to 4.
                            monster[i].direction = 0;
                            monster[i].timer = Environment.TickCount;
                        }
                    }
                    // The position is saved before the map step so that next frame's blocked test
                    // can compare against it.
                    monster[i].savex = monster[i].x;
                    monster[i].savey =monster[i].y;
                    Map.checkMonsterToMap(monster[i], jeu, Content, stars);
                   
                    // Type 3 lands at its spawn height beginy rather than on the map, so it keeps
                    // bouncing from the same level.
                    if (monster[i].type==3)
                    {
                        if (monster[i].y >= monster[i].beginy)
                        {
                            monster[i].dirY = 0;
                            monster[i].onGround = true;

                        }
                    }
                }
                // An active sword removes one PV for each frame it overlaps a monster, so a two-PV
                // monster can die from one swing that lasts two frames; type 3 is immune.
                if (sword.active == 1)
                {
                    if (monster[i].type != 3)
                    {
                        if (collide(monster[i], sword) == 1)
                        {
                            monster[i].PV--;
                            if (monster[i].PV <= 0)
                            {
                                explosion.AddExplosion(monster[i].x + monster[i].w / 2, monster[i].y + monster[i].h / 2, 8, 30, 1000, gameTime);
                                // thinkTime 1 starts the death countdown, which ends in this same
                                // pass at the bottom of the loop.
                                monster[i].thinkTime = 1;
                                if (jeu.son == 1)
                                    jeu.destroy_sound.Play();
                            }
                        }

                    }
                }
                if (monster[i].type != 3)
                {
                    // Fireballs hit every type except 3, and each fireball that hits is used up.
                    for (j = 0; j < sword.nombreFireballs; j++)
                    {
                        if (collide(monster[i], fireballs[j]) == 1)
                        {
                            monster[i].PV--;
                            if (monster[i].PV <= 0)
                            {
                                explosion.AddExplosion(monster[i].x + monster[i].w / 2, monster[i].y + monster[i].h / 2, 8, 30, 1000, gameTime);
                                monster[i].thinkTime = 1;
                                if (jeu.son == 1)
                                    jeu.destroy_sound.Play();
                            }
                            // The hit fireball is removed by copying the last fireball into its
                            // slot, so fireball order is not kept; that slot is checked next.
                            fireballs[j].x = fireballs[sword.nombreFireballs - 1].x;
                            fireballs[j].y = fireballs[sword.nombreFireballs - 1].y;
                            fireballs[j].direction = fireballs[sword.nombreFireballs - 1].direction;
                            sword.nombreFireballs--;
                            j--;
                        }
                    }
                }
                // collide2 returns 1 for a side hit and 2 when the hero lands from above. A
                // landing also sets the hero's dirY to -14, and this chain can call collide2 up to
                // three times.
                if (collide2(player, monster[i]) == 1)
                {
                    // A side hit knocks the hero up with dirY -8 and costs life through
                    // hurtPlayer, which ignores hits while the hero is invincible.
                    player.dirY = -8;
                    hurtPlayer(jeu, player);


                }

                else if (collide2(player, monster[i]) == 2 && monster[i].type != 3 && monster[i].type != 4 && monster[i].type != 5 && jeu.persoControlle!=9)
                {
                    // Landing on a stompable monster costs it one PV, and the hero keeps the -14
                    // bounce set by collide2. Only stomp kills add to score_monstres, while the
                    // sound and vibration play on every stomp.
                    monster[i].PV--;
                    if (monster[i].PV <= 0)
                    {
                        explosion.AddExplosion(monster[i].x + monster[i].w / 2, monster[i].y + monster[i].h / 2, 8, 30, 1000, gameTime);
                        monster[i].thinkTime = 1;
                        jeu.score_monstres++;
                    }
                    if (jeu.son == 1)
                        jeu.destroy_sound.Play();
                    if (jeu.vibrations)
                        jeu.AddVibrations(5, 20);
                }

                else if (collide2(player, monster[i]) == 2 && (monster[i].type == 3 || monster[i].type == 4 || monster[i].type == 5 || jeu.persoControlle==9))
                {
                    // Types 3, 4 and 5, or any monster while persoControlle is 9, hurt the hero
                    // even from above; -8 replaces the -14 bounce set by collide2.
                    player.dirY = -8;
                    hurtPlayer(jeu, player);
                }
                
                if (monster[i].thinkTime > 0)
                {
                    monster[i].thinkTime--;
                    // When the countdown reaches 0, a piece drops at the monster's position and
                    // the last monster's fields are copied into slot i before the count drops.
                    if (monster[i].thinkTime == 0)
                    {
                        jeu.initPiece(jeu, piece, Content, (int)monster[i].x, (int)monster[i].y);
                        // The monster copied into slot i is not updated again this frame, because
                        // the loop then moves on to i+1.
                        monster[i].type = monster[jeu.nombreMonstres - 1].type;
                        monster[i].x = monster[jeu.nombreMonstres - 1].x;
                        monster[i].y = monster[jeu.nombreMonstres - 1].y;
                        monster[i].dirY = monster[jeu.nombreMonstres - 1].dirY;
                        monster[i].dirX = monster[jeu.nombreMonstres - 1].dirX;
                        monster[i].savex = monster[jeu.nombreMonstres - 1].savex;
                        monster[i].savey = monster[jeu.nombreMonstres - 1].savey;
                        monster[i].beginx = monster[jeu.nombreMonstres - 1].beginx;
                        monster[i].beginy = monster[jeu.nombreMonstres - 1].beginy;
                        monster[i].face = monster[jeu.nombreMonstres - 1].face;
                        monster[i].direction = monster[jeu.nombreMonstres - 1].direction;
                        monster[i].state = monster[jeu.nombreMonstres - 1].state;
                        monster[i].w = monster[jeu.nombreMonstres - 1].w;
                        monster[i].h = monster[jeu.nombreMonstres - 1].h;
                        monster[i].timer = monster[jeu.nombreMonstres - 1].timer;
                        monster[i].onGround = monster[jeu.nombreMonstres - 1].onGround;
                        monster[i].PV = monster[jeu.nombreMonstres - 1].PV;
                        monster[i].projectileTimer = monster[jeu.nombreMonstres - 1].projectileTimer;
                        // Recomputes h and frame count for the copied type and restarts its
                        // animation.
                        changeAnimation(monster[i],jeu);
                        jeu.nombreMonstres--;
                    }
                }
            }
        }

        /// <summary>
        /// Axis-aligned overlap test; rectangles that only touch along an edge do not collide.
        /// </summary>
        public static int collide(GameObject monster, Sword sword)
        {
            if (monster.x >= sword.x + sword.w || monster.x + monster.w <= sword.x || monster.y >= sword.y + sword.h || monster.y + monster.h <= sword.y) return 0;
            else return 1;
        }
        /// <summary>
        /// Same overlap test, followed by a landing check: the hero stomps when its bottom is at
        /// most 16 pixels below the monster's top, e.g. monster y 100 gives 2 for a bottom of 112
        /// and 1 for a bottom of 120.
        /// </summary>
        public static int collide2(GameObject player, GameObject monster)
        {
            if (player.x >= monster.x + monster.w || player.x + player.w <= monster.x || player.y >= monster.y+monster.h || player.y + player.h <= monster.y) return 0;
            else
            {
                if (player.y + player.h <= monster.y+16)
                {
                    player.dirY = -14;
                    return 2;
                }
                return 1;
            }
        }
        /// <summary>
        /// A hit from a monster, from the side or on landing on a spiked one.
        /// </summary>
        static void hurtPlayer(Gestion jeu, GameObject player)
        {
            // Damage only lands while invincible is 0, and it is set to 1 here; the tick count of
            // the hit is kept in bonusTime.
            if (jeu.invincible == 0)
            {
                jeu.invincible = 1;
                // Inside a vehicle, the vehicle loses life instead of the hero's hearts.
                if (jeu.inVehicle)
                    jeu.VehicleLife--;
                else
                    jeu.coeurs--;
                if (jeu.son == 1)
                    jeu.hurt_sound.Play();
                if (jeu.vibrations)
                    jeu.AddVibrations(5, 20);
                jeu.bonusTime = Environment.TickCount;
                if (jeu.inVehicle)
                {
                    // At zero life the value is clamped to 0 and player.thinkTime is set to 1.
                    if (jeu.VehicleLife <= 0)
                    {
                        jeu.VehicleLife = 0;
                        player.thinkTime = 1;
                    }
                }

                else
                {
                    if (jeu.coeurs <= 0)
                    {
                        jeu.coeurs = 0;
                        player.thinkTime = 1;
                    }
                }
            }
        }
        /// <summary>
        /// Overlap test between the hero and a projectile, with the same edge rule as collide.
        /// </summary>
        public static int collide3(GameObject player,Projectiles projectile)
        {
            if (player.x >= projectile.x + projectile.w || player.x + player.w <= projectile.x || player.y >= projectile.y + projectile.h || player.y + player.h <= projectile.y) return 0;
            else return 1;
        }

        /// <summary>
        /// Draws each live monster relative to the camera origin Map.startX/startY and advances its
        /// animation here, so frame timing follows draw calls, not doMonster.
        /// </summary>
        public static void drawMonster(GameObject[] monster, SpriteBatch spriteBatch,Gestion jeu)
        {

            for (int i = 0; i < jeu.nombreMonstres; i++)
            {
                monster[i].position.X = monster[i].x -Map.startX;
                monster[i].position.Y = monster[i].y -Map.startY;
                Rectangle section;
                // Each frame is held for Constantes.timeBetweenTwoFrames draws: the timer is
                // refilled when it reaches 0 and drops after every draw, e.g. a value of 5 shows
                // each frame for 5 draws.
                if (monster[i].frameTimer<= 0)
                {
                    monster[i].frameTimer = Constantes.timeBetweenTwoFrames;

                    monster[i].currentFrame++;

                    if (monster[i].currentFrame >= monster[i].numberOfFrames) monster[i].currentFrame = 0;

                }

                // The source rectangle takes column currentFrame of the one-row sheet.
                section = new Rectangle(monster[i].currentFrame *monster[i].w, 0, monster[i].w,monster[i].h);
                // face 1 mirrors the sprite horizontally.
                if (monster[i].face==0)

                    spriteBatch.Draw(jeu.monsterSprites[monster[i].type], monster[i].position, section, Color.White, 0, new Vector2(), 1, SpriteEffects.None, 0);
                else
                {
                    spriteBatch.Draw(jeu.monsterSprites[monster[i].type], monster[i].position, section, Color.White, 0, new Vector2(), 1, SpriteEffects.FlipHorizontally, 0);

                }
                monster[i].frameTimer--;
            }

        }
        /// <summary>
        /// Wide window around the camera: 640 pixels left, 1280 right, 480 up and 960 down of the
        /// origin, tested on the monster's top-left corner only.
        /// </summary>
        public static int monsterOnScreen(GameObject monster,int startX,int startY)
        {
            if (monster.x > startX - 640 && monster.x < startX + 1280 && monster.y > startY - 480 && monster.y < startY + 960)
                return 1;
            else
                return 0;
        }
        /// <summary>
        /// Narrower window used by shooters: 320 left, 960 right, 240 up and 720 down of the camera
        /// origin.
        /// </summary>
        public static int monsterOnScreen2(GameObject monster, int startX, int startY)
        {
            if (monster.x > startX -320 && monster.x < startX + 960 && monster.y > startY -240 && monster.y < startY + 720)
                return 1;
            else
                return 0;
        }
    }
}
