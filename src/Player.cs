/*
 * Runs each frame for the player GameObject: movement, buttons, hazard damage and death, with a
 * separate step method for each playable form (Update, DoWiwi, DoArwell) and each vehicle
 * (DoVoiture, DoBateau, DoFusee). Every step method follows the same order: set the hitbox height,
 * refresh the invincibility timer, and while thinkTime is 0 build dirX and dirY from input, handle
 * buttons, test spikeballs, saws, projectiles and rocks, then pass the result to
 * Map.checkEntityToMap and scroll. State is shared through the Gestion object jeu (coeurs,
 * VehicleLife, invincible, bonusTime, persoControlle, hazard counts) and the player's own fields.
 * Button presses are consumed by clearing Input flags, so later steps in the same frame don't act
 * on them. A death or a vehicle wreck is signalled by setting thinkTime to 1, and the tail of the
 * same call counts it down and resolves it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;

namespace Calbedex
{
    /// <summary>
    /// Has only static methods. All state lives in the GameObject, Gestion, Input and hazard arrays
    /// passed in, so callers must pass the same objects on every frame for velocity, jump and
    /// invincibility state to carry over.
    /// </summary>
    class Player
    {
        /// <summary>
        /// Frame step for the 40 px wide, 50 px tall walking form. It covers crouch, walk ramp,
        /// push, NPC talk or shop, a -13 jump with one extra air jump, doors, vehicle entry or
        /// character switch, and potions. Hits cost coeurs, and running out leads to resurrection
        /// or playerDeath within the same call.
        /// </summary>
        public static void Update(GameObject player, Gestion jeu, Input input, Animations playerAnimations, Sword sword, ContentManager Content, Plateformes[] plateformes, Spikeballs[] spikeballs, Map map, Sword[] fireballs, Saw[] saws, FallingRocks[] rocks, Menu menu, GameObject[] PNJ, Projectiles projectilesAction, Projectiles[] projectiles, Particles explosion, GameTime gameTime)
        {
            // h is set again on every call because all forms share one GameObject and each sets
            // its own height (50 here, 40 in DoWiwi, 55 in the vehicles). The collision tests
            // later in this call read it.
            player.h = 50;
            // When both flags are set, the action has ended and the form goes back to idle state
            // 0. Both flags are cleared so this reset runs only once.
            if (player.crache && player.crachefini)
            {
                player.crache = false;
                player.crachefini = false;
                player.state = 0;
                changeAnimation(playerAnimations.idle, player, 40);
            }
            // Invincibility expiry, checked before the thinkTime test so it keeps running during a
            // countdown. superInvincible lasts SUPERBONUS and clears both flags. A plain hit
            // window lasts BONUS on difficulty 1 and BONUSNORMAL on any other difficulty. All
            // three are Environment.TickCount milliseconds counted from bonusTime, which each hit
            // stamps.
            if (jeu.superInvincible == 1)
            {
                // Example: if bonusTime is 10000 and the limit were 2000, the flags clear on the
                // first frame whose TickCount is above 12000, not at exactly 12000.
                if (jeu.bonusTime + Constantes.SUPERBONUS < Environment.TickCount)
                {
                    jeu.invincible = 0;
                    jeu.superInvincible = 0;
                }
            }
            else if (jeu.invincible == 1)
            {
                if (jeu.difficulty == 1)
                {
                    if (jeu.bonusTime + Constantes.BONUS < Environment.TickCount)
                    {
                        jeu.invincible = 0;
                    }
                }
                else
                {
                    if (jeu.bonusTime + Constantes.BONUSNORMAL < Environment.TickCount)
                    {
                        jeu.invincible = 0;
                    }
                }
            }


            // thinkTime 0 means the character is under control. Any positive value skips input,
            // physics and collision for this call and is only counted down further below.
            if (player.thinkTime == 0)
            {
                // dirX is rebuilt from zero on every frame, so horizontal motion stops as soon as
                // no direction is held. dirY accumulates instead, which gives jumps their arc.
                player.dirX = 0;
                // With Ailes 1, gravity drops to 0.3 per frame for a slower fall. The MaxFallSpeed
                // cap below applies either way.
                if (jeu.Ailes == 1)
                    player.dirY += 0.3f;
                else
                    player.dirY += Constantes.GravitySpeed;
                // Any fall speed past MaxFallSpeed is clamped to it, so a long drop never moves
                // more than that many pixels per frame.
                if (player.dirY >= Constantes.MaxFallSpeed)
                {
                    player.dirY = Constantes.MaxFallSpeed;
                }



                // Facing follows the direction pressed. Left wins when both are held, and face
                // keeps its old value when neither is.
                if (input.left)
                {
                    player.face = 0;
                }
                else if (input.right)
                {
                    player.face = 1;
                }


                // Crouching needs ground contact and down held without left or right. velocity is
                // zeroed on entry so walking restarts from rest. The state test stops
                // changeAnimation from rewinding the crouch strip to frame 0 on every frame.
                if (input.down && player.onGround && !input.right && !input.left)
                {
                    if (player.state != 2)
                    {
                        player.state = 2;
                        player.velocity = 0;
                        changeAnimation(playerAnimations.crouch, player, 40);
                    }
                }
                else
                {
                    // Walking adds 0.2 to velocity for each held frame, up to MaxPlayerVelocity.
                    // From 0 it reaches 1.0 after 5 frames. velocity is a magnitude kept across
                    // direction changes, so reversing mid-run keeps the current speed.
                    if (input.left && !input.down)
                    {
                        player.velocity += 0.2f;
                        if (player.velocity >= Constantes.MaxPlayerVelocity)
                        {
                            player.velocity = Constantes.MaxPlayerVelocity;
                        }
                        player.dirX -= player.velocity;
                        // The walk strip starts only on the ground and when not stopped. This way,
                        // holding a direction doesn't override the jump or push animation.
                        if (player.state != 1 && player.onGround && !player.stopped)
                        {
                            player.state = 1;
                            changeAnimation(playerAnimations.walk, player, 40);
                        }
                    }
                    else if (input.right && !input.down)
                    {
                        player.velocity += 0.2f;
                        if (player.velocity >= Constantes.MaxPlayerVelocity)
                        {
                            player.velocity = Constantes.MaxPlayerVelocity;
                        }
                        player.dirX += player.velocity;
                        if (player.state != 1 && player.onGround && !player.stopped)
                        {
                            player.state = 1;
                            changeAnimation(playerAnimations.walk, player, 40);
                        }
                    }
                    else
                    {
                        // velocity is zeroed only when nothing is held on the ground. In the air
                        // it is kept, so the next press resumes at that speed.
                        if (!input.left && !input.right && !input.down && player.onGround)
                        {
                            player.velocity = 0;
                            if (player.state != 0)
                            {
                                player.state = 0;
                                changeAnimation(playerAnimations.idle, player, 40);
                            }
                        }
                    }
                }
                // Checked after walking, so while stopped the push state 5 replaces walking in the
                // same frame. The walk branches already refuse state 1 when stopped.
                if (player.stopped)
                {
                    if (player.state != 5 && player.onGround)
                    {
                        player.state = 5;
                        changeAnimation(playerAnimations.push, player, 40);
                    }
                }


                //A


                if (input.A)
                {
                    // A press first goes to any NPC the player touches. Setting input.A to false
                    // consumes it, so the jump block below doesn't also fire. The loop goes on
                    // after a match, so when two NPCs overlap, the higher index's shop type or
                    // dialogue is what stays in jeu.
                    int i;
                    for (i = 0; i < jeu.nombrePNJ; i++)
                    {
                        if (PNJ[i].touchePNJ)
                        {
                            // shop 1 opens the shop menu with that NPC's shopType. Any other value
                            // shows its dialogue instead.
                            if (PNJ[i].shop == 1)
                            {
                                jeu.inShop = true;
                                menu.onMenu = true;
                                menu.menuType = Constantes.shopMenu;
                                jeu.shopType = PNJ[i].shopType;
                            }
                            else
                            {
                                jeu.onDialogPNJ = true;
                                jeu.dialogPNJ = PNJ[i].dialogue;
                            }
                            input.A = false;
                        }

                    }

                }


                //Saut


                if (input.A)
                {
                    // A ground jump sets dirY to -13 and arms jump1. One more press in the air
                    // while jump1 is set gives a second -13 and disarms it. Gravity then adds
                    // GravitySpeed per frame, so the rise lasts about 13 / GravitySpeed frames.
                    if (player.onGround)
                    {
                        player.dirY = -13;
                        player.jump1 = true;
                        player.onGround = false;
                        if (jeu.son == 1)
                            jeu.jump_sound.Play();
                    }
                    else
                    {
                        // The extra jump needs jump1 still armed. jump1 is re-armed only by ground
                        // contact further down, so at most one air jump happens per flight.
                        if (player.jump1 && !player.onGround)
                        {
                            player.dirY = -13;
                            player.jump1 = false;
                            if (jeu.son == 1)
                                jeu.jump_sound.Play();
                        }
                    }
                }



                //Porte

                if (input.up)
                { 
                    // Up is consumed whatever happens. doWarpDoors returning 1 raises the win flag
                    // through playerWin. Any other result leaves win untouched.
                    if (map.doWarpDoors(player) == 1)
                    {
                        playerWin(jeu, Content, player);
                    }
                    input.up = false;
                }

                // Y first tries to enter a vehicle, which needs it to be both touched and shown.
                // vehiculeNumber 1 to 4 map to persoControlle 6 to 9. Any other number still sets
                // inVehicle but leaves persoControlle unchanged.
                if (input.Y)
                {
                    if (jeu.toucheVehicule && jeu.afficheVehicule)
                    {
                        jeu.inVehicle = true;
                        if (jeu.vehiculeNumber == 1)
                            jeu.persoControlle = 6;
                        else if (jeu.vehiculeNumber == 2)
                            jeu.persoControlle = 7;
                        else if (jeu.vehiculeNumber == 3)
                            jeu.persoControlle = 8;
                        else if (jeu.vehiculeNumber == 4)
                            jeu.persoControlle = 9;
                        // Clearing afficheVehicule makes the entry condition above false, so
                        // another Y press can't enter again until the flag is set once more.
                        jeu.afficheVehicule = false;
                    }
                    else
                    {
                        // switchPersos 1 toggles persoControlle between 1 and 3. The 10 px shift
                        // matches the hitbox heights: this form is 50 tall and DoWiwi's is 40, so
                        // adding 10 to y keeps the bottom edge on the same floor. Example: y 300
                        // with h 50 ends at 350, and y 310 with h 40 also ends at 350.
                        if (jeu.switchPersos == 1)
                        {
                            if (jeu.persoControlle == 1)
                            {
                                jeu.persoControlle = 3;
                                player.y += 10;
                            }
                            else
                            {
                                jeu.persoControlle = 1;
                                player.y -= 10;
                            }
                        }
                        else if (jeu.switchPersos == 2)
                        {
                            if (jeu.persoControlle == 1)
                            {
                                jeu.persoControlle = 5;
                                // Here the switch to form 5 shows arwellwalk with state 1. The
                                // same switch in DoWiwi and DoArwell shows arwellidle and leaves
                                // state unchanged.
                                changeAnimation(playerAnimations.arwellwalk, player, 40);
                                player.state = 1;
                            }
                            else if (jeu.persoControlle == 5)
                            {
                                jeu.persoControlle = 3;
                                player.y += 10;
                            }
                            else
                            {
                                jeu.persoControlle = 1;
                                player.y -= 10;
                            }
                        }
                    }
                }

                //POTION

                if (input.B)
                {
                    // B is consumed even when nothing is drunk. A potion is spent only if at least
                    // one is held and coeurs is below coeursMax. It refills coeurs to coeursMax,
                    // not by a fixed amount.
                    input.B = false;
                    if (jeu.equipement.potions > 0 && jeu.coeurs < jeu.coeursMax)
                    {
                        jeu.equipement.potions--;
                        jeu.coeurs = jeu.coeursMax;
                        if (jeu.son == 1)
                            jeu.heart_sound.Play();
                        jeu.isHealing = true;
                    }
                }


                // In the air, an armed jump1 shows jump1 (state 3) and a used air jump shows jump2
                // (state 4). This runs after the jump code, so the animation matches a jump made
                // this frame.
                if (!player.onGround)
                {
                    if (player.jump1)
                    {

                        if (player.state != 3)
                        {
                            player.state = 3;
                            changeAnimation(playerAnimations.jump1, player, 40);
                        }
                    }
                    else
                    {
                        if (!player.jump1)
                        {
                            if (player.state != 4)
                            {
                                player.state = 4;
                                changeAnimation(playerAnimations.jump2, player, 40);
                            }
                        }
                    }
                }



                // onGround here is still the value from the last checkEntityToMap call, or false
                // if a jump just cleared it. So the air jump re-arms one frame after landing, not
                // during a jump.
                if (player.onGround)
                {
                    player.jump1 = true;
                }


                // Spikeballs use 1-based slots, 1 to nombreSpikeballs. Every overlapping frame
                // bounces the player with dirY -8, even while invincible. Damage needs invincible
                // at 0.
                if (jeu.nombreSpikeballs > 0)
                {
                    int i;
                    for (i = 1; i <= jeu.nombreSpikeballs; i++)
                    {
                        if (collide3(player, spikeballs[i]) == 1)
                        {

                            // The bounce is assigned, not added, so it replaces any jump or fall
                            // speed from earlier in this frame.
                            player.dirY = -8;
                            if (jeu.invincible == 0)
                            {
                                jeu.invincible = 1;
                                // One coeur per hit. Setting invincible right away stops the saws,
                                // projectiles and rocks below from also hurting in this same
                                // frame.
                                jeu.coeurs--;
                                if (jeu.son == 1)
                                    jeu.hurt_sound.Play();
                                if (jeu.vibrations)
                                    jeu.AddVibrations(5, 20);
                                // Stamping bonusTime starts the window that the expiry check at
                                // the top of later frames measures against.
                                jeu.bonusTime = Environment.TickCount;
                                // At zero, coeurs is clamped and thinkTime set to 1. The countdown
                                // after this block brings it back to 0 within this same call, so
                                // resurrection or death is resolved at once.
                                if (jeu.coeurs <= 0)
                                {
                                    jeu.coeurs = 0;
                                    player.thinkTime = 1;

                                }

                            }

                        }
                    }
                }
                // Saws use their own 1-based slots and collideSaw, with the same -8 bounce and
                // damage rules as spikeballs.
                if (jeu.nombreSaws > 0)
                {
                    int i;
                    for (i = 1; i <= jeu.nombreSaws; i++)
                    {
                        if (collideSaw(player, saws[i]) == 1)
                        {

                            player.dirY = -8;
                            if (jeu.invincible == 0)
                            {
                                jeu.invincible = 1;
                                jeu.coeurs--;
                                if (jeu.son == 1)
                                    jeu.hurt_sound.Play();
                                if (jeu.vibrations)
                                    jeu.AddVibrations(5, 20);
                                jeu.bonusTime = Environment.TickCount;
                                if (jeu.coeurs <= 0)
                                {
                                    jeu.coeurs = 0;
                                    player.thinkTime = 1;

                                }

                            }

                        }
                    }
                }

                // Projectiles are 0-based. A projectile that hits is removed whether or not damage
                // applied.
                int k;
                for (k = 0; k < projectilesAction.nombreBullets; k++)
                {
                    if (collide3(player, projectiles[k]) == 1)
                    {
                        player.dirY = -8;
                        if (jeu.invincible == 0)
                        {
                            jeu.invincible = 1;
                            jeu.coeurs--;
                            if (jeu.son == 1)
                                jeu.hurt_sound.Play();
                            if (jeu.vibrations)
                                jeu.AddVibrations(5, 20);
                            jeu.bonusTime = Environment.TickCount;
                            if (jeu.coeurs <= 0)
                            {
                                jeu.coeurs = 0;
                                player.thinkTime = 1;
                            }

                        }

                        // Swap-remove: the last live projectile (index nombreBullets - 1) has its
                        // x, y, direction and type copied into slot k, then the count drops.
                        // Example: with 3 bullets and slot 0 hit, slot 2 is copied into slot 0 and
                        // nombreBullets becomes 2.
                        projectiles[k].x = projectiles[projectilesAction.nombreBullets - 1].x;
                        projectiles[k].y = projectiles[projectilesAction.nombreBullets - 1].y;
                        projectiles[k].direction = projectiles[projectilesAction.nombreBullets - 1].direction;
                        projectiles[k].type = projectiles[projectilesAction.nombreBullets - 1].type;
                        projectilesAction.nombreBullets--;
                    }
                }
                // Rocks use 1-based slots. A falling rock that overlaps hurts and is destroyed; a
                // resting one acts as a wall.
                if (jeu.nombreRocks > 0)
                {
                    int i;
                    for (i = 1; i <= jeu.nombreRocks; i++)
                    {
                        if (collideRocks(player, rocks[i]) == 1 && rocks[i].isFalling)
                        {
                            if (jeu.son == 1)
                                jeu.hurt_sound.Play();
                            if (jeu.vibrations)
                                jeu.AddVibrations(5, 20);
                            // Without the helmet on tileset 4, a falling rock sets coeurs to 0 at
                            // once and ignores invincibility. Otherwise it costs one coeur like
                            // other hazards. The hurt sound and vibration play in both cases, even
                            // during invincibility.
                            if (jeu.equipement.helmet == false && map.GetTileset() == 4)
                            {
                                jeu.coeurs = 0;
                                player.thinkTime = 1;
                            }
                            else
                            {
                                if (jeu.invincible == 0)
                                {
                                    jeu.invincible = 1;
                                    jeu.coeurs--;
                                    jeu.bonusTime = Environment.TickCount;
                                    if (jeu.coeurs <= 0)
                                    {
                                        jeu.coeurs = 0;
                                        player.thinkTime = 1;
                                    }

                                }
                            }
                           

                            // The explosion is placed 32 px into the rock on tileset 4 and 16 px
                            // otherwise, with the same particle arguments.
                            if (map.GetTileset() == 4)
                                explosion.AddExplosion(rocks[i].x + 32, rocks[i].y + 32, 8, 30, 1000, gameTime);
                            else
                                explosion.AddExplosion(rocks[i].x + 16, rocks[i].y + 16, 8, 30, 1000, gameTime);
                            if (jeu.son == 1)
                                jeu.destroy_sound.Play();

                            // Swap-remove: rock nombreRocks overwrites slot i with its position,
                            // start point and falling flag. Example: with nombreRocks 4 and rock 2
                            // hit, rock 4's data moves into slot 2 and the count becomes 3.
                            rocks[i].x = rocks[jeu.nombreRocks].x;
                            rocks[i].y = rocks[jeu.nombreRocks].y;
                            rocks[i].beginX = rocks[jeu.nombreRocks].beginX;
                            rocks[i].beginY = rocks[jeu.nombreRocks].beginY;
                            rocks[i].isFalling = rocks[jeu.nombreRocks].isFalling;
                            // The loop bound reads nombreRocks on each pass, so the shrunken count
                            // ends the loop one slot earlier.
                            jeu.nombreRocks--;
                        }
                        else if (collideRocks(player, rocks[i]) == 1 && !rocks[i].isFalling)
                        {
                            // A resting rock blocks by snapping x. With face 1 the player's right
                            // edge lands on the rock's left side; otherwise the left edge lands on
                            // its right side. The side depends on facing, not on movement
                            // direction.
                            if (player.face == 1)
                                player.x = rocks[i].x - player.w;
                            else
                                player.x = rocks[i].x + rocks[i].w;
                        }

                    }
                }
                // Map.checkEntityToMap runs last so it receives the dirX and dirY chosen above,
                // including jumps and hazard bounces. Scrolling then follows the resulting
                // position.
                Map.checkEntityToMap(player, jeu, Content, plateformes, menu);
                Map.doScrolling(player);
            }
            // The countdown sits outside the control block so it proceeds while input is frozen.
            if (player.thinkTime > 0)
            {
                player.thinkTime--;
                if (player.thinkTime == 0)
                {
                    // When the countdown hits 0, a held resurPotion is spent: coeurs refill and
                    // isHealing is set instead of a death.
                    if (jeu.equipement.resurPotion)
                    {
                        jeu.equipement.resurPotion = false;
                        jeu.isHealing = true;
                        jeu.coeurs = jeu.coeursMax;
                        if (jeu.son == 1)
                            try { jeu.heart_sound.Play(); } catch (InstancePlayLimitException) { }

                    }
                    else
                    {
                        // Without a resurPotion, playerDeath switches to the death strip, and one
                        // of vies is taken here because playerDeath itself leaves vies alone.
                        playerDeath(player, jeu, playerAnimations, sword);
                        jeu.vies--;
                    }

                }

            }


        }

        /// <summary>
        /// Keeps a position trail in player.positionFollowers. Each call shifts entries 1 to 49
        /// down one slot and then writes the current position into slot 15, so slot 15 - n holds
        /// the position from n calls ago, and slot 0 is 15 calls old. The array must hold at least
        /// 50 entries.
        /// </summary>
        public static void DoFollowers(GameObject player, Gestion jeu, Input input, ContentManager Content, Plateformes[] plateforme)
        {
            // onPlatform is recomputed on each call from the 1-based platform slots. Only a
            // platform with type above 2 and player_dessus 1 counts.
            jeu.onPlatform = false;
            if (jeu.nombrePlateformes > 0)
            {
                int i;
                for (i = 1; i <= jeu.nombrePlateformes; i++)
                {
                    if (plateforme[i].player_dessus == 1 && plateforme[i].type > 2)
                        jeu.onPlatform = true;
                }
            }

            // On such a platform the shifted entries keep their lagging x but all take the
            // player's current y, so the trail rides up and down with the player. Elsewhere both
            // coordinates lag.
            if (jeu.onPlatform)
            {

                for (int i = 0; i < 49; i++)
                {
                    player.positionFollowers[i].X = player.positionFollowers[i + 1].X;
                    player.positionFollowers[i].Y = player.y;
                }
            }
            else
            {
                for (int i = 0; i < 49; i++)
                {
                    player.positionFollowers[i].X = player.positionFollowers[i + 1].X;
                    player.positionFollowers[i].Y = player.positionFollowers[i + 1].Y;
                }
            }


            // Written after the shift, so this frame's position only moves down a slot on the next
            // call. Entries above 15 are shifted but not refreshed by this method.
            player.positionFollowers[15].X = player.x;
            player.positionFollowers[15].Y = player.y;
        }

        /// <summary>
        /// Axis-aligned box overlap test that returns 1 or 0. Edges that only touch don't count.
        /// Example: a player at x 0 with width 40 and a spikeball at x 40 gives 0 + 40 &lt;= 40, so
        /// no hit. The player box uses the w set by changeAnimation and the h set at the top of
        /// each step method.
        /// </summary>
        public static int collide3(GameObject player, Spikeballs spikeball)
        {
            if ((player.x >= spikeball.x + spikeball.w) || (player.x + player.w <= spikeball.x) ||
(player.y >= spikeball.y + spikeball.h) || (player.y + player.h <= spikeball.y))
                return 0;
            else
                return 1;

        }

        /// <summary>
        /// The same edge-exclusive box test as collide3, applied to a saw's x, y, w and h.
        /// </summary>
        public static int collideSaw(GameObject player, Saw saw)
        {
            if ((player.x >= saw.x + saw.w) || (player.x + player.w <= saw.x) ||
(player.y >= saw.y + saw.h) || (player.y + player.h <= saw.y))
                return 0;
            else
                return 1;

        }

        /// <summary>
        /// The same edge-exclusive box test, for rocks. Its result is used both to hurt with
        /// falling rocks and to block with resting ones.
        /// </summary>
        public static int collideRocks(GameObject player, FallingRocks rock)
        {
            if ((player.x >= rock.x + rock.w) || (player.x + player.w <= rock.x) ||
(player.y >= rock.y + rock.h) || (player.y + player.h <= rock.y))
                return 0;
            else
                return 1;

        }


        /// <summary>
        /// Swaps the sprite strip and sets the frame count by integer division of the texture width
        /// by the frame width. Example: a 200 px strip at 40 gives 5 frames, and so does a 210 px
        /// strip. It rewinds to frame 0, which is why callers guard with a state check. It also
        /// sets w, so a new animation changes the collision width.
        /// </summary>
        public static void changeAnimation(Texture2D animation, GameObject entity, int width)
        {
            entity.sprite = animation;
            entity.w = width;
            // Integer division drops any leftover pixels. A strip narrower than width gives 0
            // frames.
            entity.numberOfFrames = entity.sprite.Width / width;
            entity.currentFrame = 0;
        }

        /// <summary>
        /// Picks the death strip and frame width from persoControlle: 1 gives death at 40 px, 3
        /// gives wiwideath at 25, 5 gives arwelldeath at 40, and any other value gives wagondeath
        /// at 80. vies is not changed here.
        /// </summary>
        public static void playerDeath(GameObject player, Gestion jeu, Animations playerAnimations,Sword sword)
        {
            if (jeu.persoControlle == 1)
                changeAnimation(playerAnimations.death, player, 40);
            else if (jeu.persoControlle == 3)
                changeAnimation(playerAnimations.wiwideath, player, 25);
            else if (jeu.persoControlle == 5)
                changeAnimation(playerAnimations.arwelldeath, player, 40);
            else
                changeAnimation(playerAnimations.wagondeath, player, 80);
            // The sword is turned off so it is no longer active after death.
            sword.active = 0;

            // alive false and timer 100 mark the player as dead for whatever reads them.
            player.alive = false;
            // timer starts at 100 on each death.
            player.timer = 100;
            if (jeu.son == 1)
                MediaPlayer.Stop();
            // The countdown's last frames can leave no voice free for the death and resurrection
            // sounds; they are skipped then.
            if (jeu.son == 1)
                try { jeu.death_sound.Play(); } catch (InstancePlayLimitException) { }
        }



        /// <summary>
        /// Clears per-level hazard counts and the water and splash flags, resets the
        /// falling-platform timer and speed, and ends any thinkTime countdown. Unlike reinitPlayer,
        /// it leaves position, coeurs, velocity and animation as they are.
        /// </summary>
        public static void initPlayer(ContentManager Content, Gestion jeu, GameObject player, Sword sword, Animations playerAnimations, Lights lumiere)
        {
            sword.nombreFireballs = 0;

            jeu.nombreSpikeballs = 0;
            jeu.nombreSaws = 0;
            jeu.nombreRocks = 0;
            jeu.nombreSmokeEmitter = 0;
            jeu.plateforme_tombante = Constantes.PLATEFORME_FALLING_TIME;
            jeu.onwater = jeu.onfirewater = jeu.splashactive = jeu.firesplashactive = 0;
            jeu.speed = 1;
            player.thinkTime = 0;
        }

        /// <summary>
        /// Returns the player to beginx and beginy with full coeurs and no motion, clears the same
        /// counters as initPlayer, and resets facing, height, animation, vehicle state and the
        /// follower trail. persoControlle keeps its value.
        /// </summary>
        public static void reinitPlayer(ContentManager Content, Gestion jeu, GameObject player, Sword sword, Animations playerAnimations, Lights lumiere)
        {
            player.x = player.beginx;
            player.y = player.beginy;
            // savex and savey start one pixel off x and y, so they never equal the position right
            // after a reset.
            player.savex = player.x - 1;
            player.savey = player.y - 1;
            player.dirX = player.dirY = 0;

            sword.nombreFireballs = 0;

            jeu.nombreSpikeballs = 0;
            jeu.nombreSaws = 0;
            jeu.nombreRocks = 0;
            jeu.nombreSmokeEmitter = 0;
            jeu.plateforme_tombante = Constantes.PLATEFORME_FALLING_TIME;
            jeu.onwater = jeu.onfirewater = jeu.splashactive = jeu.firesplashactive = 0;
            jeu.speed = 1;
            // Unlike initPlayer, coeurs is refilled here.
            jeu.coeurs = jeu.coeursMax;
            player.thinkTime = 0;
            // velocity starts at 3, not 0. DoWiwi's flight thrust is -2 while velocity is exactly
            // 3 and -4 otherwise.
            player.velocity = 3;

            player.face = 1;
            player.h = 50;

            // The walk strip at 40 px sets w, and h is 50 just above, so the hitbox matches
            // Update's form from the first frame.
            changeAnimation(playerAnimations.walk, player, 40);
            jeu.norespawn = false;
            jeu.inVehicle = false;
            // Fills follower slots 0 to 48 with the start point, so the trail doesn't stretch back
            // to positions from before the reset.
            for (int i = 0; i < 49; i++)
            {
                player.positionFollowers[i].X = player.x;
                player.positionFollowers[i].Y = player.y;
            }
        }

        /// <summary>
        /// Computes a wing origin only when Ailes is 1. With face 1 it is 5 px left of x, otherwise
        /// 15 px right of x, and 15 px below y either way.
        /// </summary>
        public static void drawWings(GameObject player, Gestion jeu, SpriteBatch spriteBatch, int startX, int startY)
        {
            int startWingsX, startWingsY;
            if (jeu.Ailes == 1)
            {
                if (player.face == 1)
                {
                    startWingsX = (int)player.x - 5;
                    startWingsY = (int)player.y + 15;

                }
                else
                {
                    startWingsX = (int)player.x + 15;
                    startWingsY = (int)player.y + 15;
                }

            }
        }



        /// <summary>
        /// Shared damage entry with the same one-coeur hit, invincibility stamp and death trigger
        /// as the hazard loops. When direction is 1, dirY is first set to jumpHeight; a negative
        /// value moves the player up, since jumps use negative dirY.
        /// </summary>
        public static void playerHurt(Gestion jeu, GameObject player, int jump, int jumpHeight, int direction)
        {
            if (direction == 1)
                player.dirY = jumpHeight;
            // The damage is skipped while invincible, but the dirY change above still applies.
            if (jeu.invincible == 0)
            {
                jeu.invincible = 1;
                jeu.coeurs--;
                if (jeu.son == 1)
                    jeu.hurt_sound.Play();
                if (jeu.vibrations)
                    jeu.AddVibrations(5, 20);
                jeu.bonusTime = Environment.TickCount;
                if (jeu.coeurs <= 0)
                {
                    jeu.coeurs = 0;
                    player.thinkTime = 1;

                }

            }
        }

        public static void playerWin(Gestion jeu, ContentManager Content, GameObject player)
        {

            // Only raises jeu.win to 1.
            jeu.win = 1;

        }



        /// <summary>
        /// Frame step for the 25 px wide, 40 px tall form. It differs from Update in a 0.3 walk
        /// ramp, no push state, crouch showing the idle strip, potions handled before NPCs, and a
        /// jump of -14 - botte * 2. With Ailes 1, A gives repeated flight thrust instead of a jump.
        /// </summary>
        public static void DoWiwi(GameObject player, Gestion jeu, Input input, Animations playerAnimations, Sword sword, ContentManager Content, Plateformes[] plateformes, Spikeballs[] spikeballs, Map map, Saw[] saws, FallingRocks[] rocks, Menu menu, GameObject[] PNJ, Projectiles projectilesAction, Projectiles[] projectiles,Particles explosion,GameTime gameTime)
        {
            // h 40 is the height the 10 px shifts in the character switch rely on.
            player.h = 40;
            if (player.crache && player.crachefini)
            {
                player.crache = false;
                player.crachefini = false;
                player.state = 0;
                changeAnimation(playerAnimations.wiwiidle, player, 25);
            }
            if (jeu.superInvincible == 1)
            {
                if (jeu.bonusTime + Constantes.SUPERBONUS < Environment.TickCount)
                {
                    jeu.invincible = 0;
                    jeu.superInvincible = 0;
                }
            }
            else if (jeu.invincible == 1)
            {
                if (jeu.difficulty == 1)
                {
                    if (jeu.bonusTime + Constantes.BONUS < Environment.TickCount)
                    {
                        jeu.invincible = 0;
                    }
                }
                else
                {
                    if (jeu.bonusTime + Constantes.BONUSNORMAL < Environment.TickCount)
                    {
                        jeu.invincible = 0;
                    }
                }
            }


            if (player.thinkTime == 0)
            {
                player.dirX = 0;
                if (jeu.Ailes == 1)
                    player.dirY += 0.3f;
                else
                    player.dirY += Constantes.GravitySpeed;
                if (player.dirY >= Constantes.MaxFallSpeed)
                {
                    player.dirY = Constantes.MaxFallSpeed;
                }



                if (input.left)
                {
                    player.face = 0;
                }
                else if (input.right)
                {
                    player.face = 1;
                }


                // Down alone shows the idle strip under state 2. velocity is not zeroed here,
                // unlike Update.
                if (input.down && player.onGround && !input.right && !input.left)
                {
                    if (player.state != 2)
                    {
                        player.state = 2;
                        changeAnimation(playerAnimations.wiwiidle, player, 25);
                    }
                }
                else
                {
                    // The ramp is 0.3 per frame, so from 0 it reaches 1.5 after 5 frames. The walk
                    // strip starts without checking stopped.
                    if (input.left && !input.down)
                    {
                        player.velocity += 0.3f;
                        if (player.velocity >= Constantes.MaxPlayerVelocity)
                        {
                            player.velocity = Constantes.MaxPlayerVelocity;
                        }
                        player.dirX -= player.velocity;
                        if (player.state != 1 && player.onGround)
                        {
                            player.state = 1;
                            changeAnimation(playerAnimations.wiwiwalk, player, 25);
                        }
                    }
                    else if (input.right && !input.down)
                    {
                        player.velocity += 0.3f;
                        if (player.velocity >= Constantes.MaxPlayerVelocity)
                        {
                            player.velocity = Constantes.MaxPlayerVelocity;
                        }
                        player.dirX += player.velocity;
                        if (player.state != 1 && player.onGround)
                        {
                            player.state = 1;
                            changeAnimation(playerAnimations.wiwiwalk, player, 25);
                        }
                    }
                    else
                    {
                        // Releasing everything on the ground only changes the animation. velocity
                        // is kept, so the next press continues from the earlier speed.
                        if (!input.left && !input.right && !input.down && player.onGround)
                        {
                            if (player.state != 0)
                            {
                                player.state = 0;
                                changeAnimation(playerAnimations.wiwiidle, player, 25);
                            }
                        }
                    }
                }



                //POTION

                if (input.B)
                {
                    // Potions are handled before NPCs and the jump here, but B and A are separate
                    // flags, so the order doesn't change the outcome.
                    input.B = false;
                    if (jeu.equipement.potions > 0 && jeu.coeurs < jeu.coeursMax)
                    {
                        jeu.equipement.potions--;
                        jeu.coeurs = jeu.coeursMax;
                        if (jeu.son == 1)
                            jeu.heart_sound.Play();
                        jeu.isHealing = true;
                    }
                }

                //A


                if (input.A)
                {
                    // Same NPC dispatch as Update. Consuming A stops the flight or jump code below
                    // from firing on the same press.
                    int i;
                    for (i = 0; i < jeu.nombrePNJ; i++)
                    {
                        if (PNJ[i].touchePNJ)
                        {
                            if (PNJ[i].shop == 1)
                            {
                                jeu.inShop = true;
                                menu.onMenu = true;
                                menu.menuType = Constantes.shopMenu;
                                jeu.shopType = PNJ[i].shopType;
                            }
                            else
                            {
                                jeu.onDialogPNJ = true;
                                jeu.dialogPNJ = PNJ[i].dialogue;
                            }
                            input.A = false;
                        }

                    }

                }


                //Saut


                if (input.A)
                {
                    // With Ailes 1, every frame with A gives thrust instead of a jump: dirY -2
                    // when velocity is exactly 3, else -4, and none once y is -100 or less. jump1
                    // stays armed and no sound plays.
                    if (jeu.Ailes == 1)
                    {
                        if (player.y > -100)
                        {
                            if (player.velocity == 3)
                                player.dirY = -2;
                            else
                                player.dirY = -4;
                        }
                        player.jump1 = true;
                        player.onGround = false;
                    }
                    else
                    {
                        if (player.onGround)
                        {
                            // Jump strength grows with botte: 0 gives -14, 1 gives -16 and 2 gives
                            // -18. The air jump below uses the same value.
                            player.dirY = -14 - jeu.botte * 2;
                            player.jump1 = true;
                            player.onGround = false;
                            if (jeu.son == 1)
                                jeu.jump_sound.Play();
                        }
                        else
                        {
                            if (player.jump1 && !player.onGround)
                            {
                                player.dirY = -14 - jeu.botte * 2;
                                player.jump1 = false;
                                if (jeu.son == 1)
                                    jeu.jump_sound.Play();
                            }
                        }
                    }
                }

                //Porte

                if (input.up)
                {
                    // Same door handling as Update: up is consumed, and only a doWarpDoors result
                    // of 1 sets win.
                    if (map.doWarpDoors(player) == 1)
                    {
                        playerWin(jeu, Content, player);
                    }
                    input.up = false;
                }


                //VEHICULE

                if (input.Y)
                {
                    if (jeu.toucheVehicule && jeu.afficheVehicule)
                    {
                        jeu.inVehicle = true;
                        if (jeu.vehiculeNumber == 1)
                            jeu.persoControlle = 6;
                        else if (jeu.vehiculeNumber == 2)
                            jeu.persoControlle = 7;
                        else if (jeu.vehiculeNumber == 3)
                            jeu.persoControlle = 8;
                        else if (jeu.vehiculeNumber == 4)
                            jeu.persoControlle = 9;
                        jeu.afficheVehicule = false;
                    }
                    else
                    {
                        // Same switch order and 10 px shifts as Update, because this form's 40 px
                        // height is the reason for them.
                        if (jeu.switchPersos == 1)
                        {
                            if (jeu.persoControlle == 1)
                            {
                                jeu.persoControlle = 3;
                                player.y += 10;
                            }
                            else
                            {
                                jeu.persoControlle = 1;
                                player.y -= 10;
                            }
                        }
                        else if (jeu.switchPersos == 2)
                        {
                            if (jeu.persoControlle == 1)
                            {
                                jeu.persoControlle = 5;
                                // The switch to form 5 sets arwellidle at 40 px but keeps state,
                                // so DoArwell's own state tests decide the next animation.
                                changeAnimation(playerAnimations.arwellidle, player, 40);
                            }
                            else if (jeu.persoControlle == 5)
                            {
                                jeu.persoControlle = 3;
                                player.y += 10;
                            }
                            else
                            {
                                jeu.persoControlle = 1;
                                player.y -= 10;
                            }
                        }
                    }
                }



                // The jump strips at 25 px keep w at this form's width while airborne.
                if (!player.onGround)
                {
                    if (player.jump1)
                    {

                        if (player.state != 3)
                        {
                            player.state = 3;
                            changeAnimation(playerAnimations.wiwijump1, player, 25);
                        }
                    }
                    else
                    {
                        if (!player.jump1)
                        {
                            if (player.state != 4)
                            {
                                player.state = 4;
                                changeAnimation(playerAnimations.wiwijump2, player, 25);
                            }
                        }
                    }
                }



                // Ground contact re-arms the air jump, as in Update.
                if (player.onGround)
                {
                    player.jump1 = true;
                }


                // Spikeballs, saws, projectiles and rocks are handled exactly as in Update, with
                // coeurs as the health value.
                if (jeu.nombreSpikeballs > 0)
                {
                    int i;
                    for (i = 1; i <= jeu.nombreSpikeballs; i++)
                    {
                        if (collide3(player, spikeballs[i]) == 1)
                        {

                            player.dirY = -8;
                            if (jeu.invincible == 0)
                            {
                                jeu.invincible = 1;
                                jeu.coeurs--;
                                if (jeu.son == 1)
                                    jeu.hurt_sound.Play();
                                if (jeu.vibrations)
                                    jeu.AddVibrations(5, 20);
                                jeu.bonusTime = Environment.TickCount;
                                if (jeu.coeurs <= 0)
                                {
                                    jeu.coeurs = 0;
                                    player.thinkTime = 1;

                                }

                            }

                        }
                    }
                }
                if (jeu.nombreSaws > 0)
                {
                    int i;
                    for (i = 1; i <= jeu.nombreSaws; i++)
                    {
                        if (collideSaw(player, saws[i]) == 1)
                        {

                            player.dirY = -8;
                            if (jeu.invincible == 0)
                            {
                                jeu.invincible = 1;
                                jeu.coeurs--;
                                if (jeu.son == 1)
                                    jeu.hurt_sound.Play();
                                if (jeu.vibrations)
                                    jeu.AddVibrations(5, 20);
                                jeu.bonusTime = Environment.TickCount;
                                if (jeu.coeurs <= 0)
                                {
                                    jeu.coeurs = 0;
                                    player.thinkTime = 1;

                                }

                            }

                        }
                    }
                }

                // Same 0-based projectile loop and swap-remove as in Update.
                int k;
                for (k = 0; k < projectilesAction.nombreBullets; k++)
                {
                    if (collide3(player, projectiles[k]) == 1)
                    {
                        player.dirY = -8;
                        if (jeu.invincible == 0)
                        {
                            jeu.invincible = 1;
                            jeu.coeurs--;
                            if (jeu.son == 1)
                                jeu.hurt_sound.Play();
                            if (jeu.vibrations)
                                jeu.AddVibrations(5, 20);
                            jeu.bonusTime = Environment.TickCount;
                            if (jeu.coeurs <= 0)
                            {
                                jeu.coeurs = 0;
                                player.thinkTime = 1;
                            }

                        }

                        // The last live projectile moves into slot k, and nombreBullets shrinks by
                        // one.
                        projectiles[k].x = projectiles[projectilesAction.nombreBullets - 1].x;
                        projectiles[k].y = projectiles[projectilesAction.nombreBullets - 1].y;
                        projectiles[k].direction = projectiles[projectilesAction.nombreBullets - 1].direction;
                        projectiles[k].type = projectiles[projectilesAction.nombreBullets - 1].type;
                        projectilesAction.nombreBullets--;
                    }
                }

                // Falling rocks hurt and vanish; resting rocks block by facing, as in Update.
                if (jeu.nombreRocks > 0)
                {
                    int i;
                    for (i = 1; i <= jeu.nombreRocks; i++)
                    {
                        if (collideRocks(player, rocks[i]) == 1 && rocks[i].isFalling)
                        {
                            if (jeu.son == 1)
                                jeu.hurt_sound.Play();
                            if (jeu.vibrations)
                                jeu.AddVibrations(5, 20);
                            // Without the helmet on tileset 4, a falling rock empties coeurs at
                            // once, even during invincibility.
                            if (jeu.equipement.helmet == false && map.GetTileset() == 4)
                            {
                                jeu.coeurs = 0;
                                player.thinkTime = 1;
                            }
                            else
                            {
                                if (jeu.invincible == 0)
                                {
                                    jeu.invincible = 1;
                                    jeu.coeurs--;
                                    jeu.bonusTime = Environment.TickCount;
                                    if (jeu.coeurs <= 0)
                                    {
                                        jeu.coeurs = 0;
                                        player.thinkTime = 1;
                                    }

                                }
                            }

                            if (map.GetTileset() == 4)
                                explosion.AddExplosion(rocks[i].x + 32, rocks[i].y + 32, 8, 30, 1000, gameTime);
                            else
                                explosion.AddExplosion(rocks[i].x + 16, rocks[i].y + 16, 8, 30, 1000, gameTime);

                            if (jeu.son == 1)
                                jeu.destroy_sound.Play();

                            // Swap-remove from the 1-based rock slots, the same as in Update.
                            rocks[i].x = rocks[jeu.nombreRocks].x;
                            rocks[i].y = rocks[jeu.nombreRocks].y;
                            rocks[i].beginX = rocks[jeu.nombreRocks].beginX;
                            rocks[i].beginY = rocks[jeu.nombreRocks].beginY;
                            rocks[i].isFalling = rocks[jeu.nombreRocks].isFalling;
                            jeu.nombreRocks--;
                        }
                        else if (collideRocks(player, rocks[i]) == 1 && !rocks[i].isFalling)
                        {
                            // The push-out uses this form's w, which is 25 while a 25 px strip is
                            // showing.
                            if (player.face == 1)
                                player.x = rocks[i].x - player.w;
                            else
                                player.x = rocks[i].x + rocks[i].w;
                        }

                    }
                }

                // The map check and scroll run last, on the dirX and dirY built above.
                Map.checkEntityToMap(player, jeu, Content, plateformes, menu);
                Map.doScrolling(player);
            }
            // Same countdown as Update: at 0, a resurPotion refills coeurs; otherwise playerDeath
            // runs and vies drops.
            if (player.thinkTime > 0)
            {
                player.thinkTime--;
                if (player.thinkTime == 0)
                {
                    if (jeu.equipement.resurPotion)
                    {
                        jeu.equipement.resurPotion = false;
                        jeu.isHealing = true;
                        jeu.coeurs = jeu.coeursMax;
                        if (jeu.son == 1)
                            try { jeu.heart_sound.Play(); } catch (InstancePlayLimitException) { }

                    }
                    else
                    {
                        playerDeath(player, jeu, playerAnimations,sword);
                        jeu.vies--;
                    }

                }

            }


        }

        /// <summary>
        /// Vehicle step for the car or moto. Hits cost VehicleLife instead of coeurs, and a wreck
        /// ends the ride without killing the rider. Physics: gravity 0.9 capped at 15, acceleration
        /// 0.6 up to 12, and a single -12 ground jump.
        /// </summary>
        public static void DoVoiture(GameObject player, Gestion jeu, Input input, Animations playerAnimations, Sword sword, ContentManager Content, Plateformes[] plateformes, Spikeballs[] spikeballs, Map map, Saw[] saws, FallingRocks[] rocks, Menu menu, Projectiles projectilesAction, Projectiles[] projectiles, Vehicule vehicule,Particles explosion,GameTime gameTime)
        {
            // h 55 is used for vehicle collisions.
            player.h = 55;

            if (player.thinkTime == 0)
            {

                // The car strip is set for vehiculeNumber 1 and the moto strip for 2, only when
                // not already showing; the check compares texture references. Any other number
                // keeps the current sprite. Both strips use 80 px frames, so w becomes 80.
                if (jeu.vehiculeNumber == 1 && player.sprite != playerAnimations.voiture)
                {
                    player.state = 1;
                    changeAnimation(playerAnimations.voiture, player, 80);
                }
                else if (jeu.vehiculeNumber == 2 && player.sprite != playerAnimations.moto)
                {
                    player.state = 1;
                    changeAnimation(playerAnimations.moto, player, 80);
                }


                // Facing only picks the push-out side for resting rocks here; the strip has no
                // facing variants.
                if (input.left)
                {
                    player.face = 0;
                }
                else if (input.right)
                {
                    player.face = 1;
                }

                // The invincibility expiry here sits inside the control block, unlike the walking
                // forms.
                if (jeu.superInvincible == 1)
                {
                    if (jeu.bonusTime + Constantes.SUPERBONUS < Environment.TickCount)
                    {
                        jeu.invincible = 0;
                        jeu.superInvincible = 0;
                    }
                }
                else if (jeu.invincible == 1)
                {
                    if (jeu.difficulty == 1)
                    {
                        if (jeu.bonusTime + Constantes.BONUS < Environment.TickCount)
                        {
                            jeu.invincible = 0;
                        }
                    }
                    else
                    {
                        if (jeu.bonusTime + Constantes.BONUSNORMAL < Environment.TickCount)
                        {
                            jeu.invincible = 0;
                        }
                    }
                }










                // From rest, adding 0.9 per frame reaches the cap after 17 frames (15.3, clamped
                // to 15). A -12 jump keeps rising for about 13 frames.
                player.dirY += 0.9f;

                if (player.dirY >= 15)
                {
                    player.dirY = 15;
                }
                // dirX is rebuilt on every frame, as in the walking forms.
                player.dirX = 0;
                if (input.left)
                {
                    // Acceleration is 0.6 per frame, so velocity goes from 0 to the cap of 12 in
                    // 20 frames. Releasing both directions zeroes velocity even in the air.
                    player.velocity += 0.6f;
                    if (player.velocity >= 12)
                    {
                        player.velocity = 12;
                    }
                    player.dirX -= player.velocity;
                }
                else if (input.right)
                {
                    player.velocity += 0.6f;
                    if (player.velocity >= 12)
                    {
                        player.velocity = 12;
                    }
                    player.dirX += player.velocity;
                }
                else
                {
                    player.velocity = 0;
                }

                // Only a ground jump exists. onGround stays false afterwards, so holding A does
                // nothing more until landing.
                if (input.A)
                {
                    if (player.onGround)
                    {
                        player.dirY = -12;
                        player.onGround = false;
                        if (jeu.son == 1)
                            jeu.jump_sound.Play();
                    }
                }


                // Leaving needs ground contact. Control returns to persoControlle 1.
                if (input.Y && player.onGround)
                {
                    jeu.inVehicle = false;
                    jeu.persoControlle = 1;
                    // initVehicule places the vehicle at the player's current position, so it
                    // stays where it was left.
                    vehicule.initVehicule(jeu, (int)player.x, (int)player.y, 55, false);
                }

                // Bounce is -8 for spikeballs and projectiles and -4 for saws. Damage lowers
                // VehicleLife only while not invincible.
                if (jeu.nombreSpikeballs > 0)
                {
                    int i;
                    for (i = 1; i <= jeu.nombreSpikeballs; i++)
                    {
                        if (collide3(player, spikeballs[i]) == 1)
                        {

                            player.dirY = -8;
                            if (jeu.invincible == 0)
                            {
                                jeu.invincible = 1;
                                // VehicleLife is separate from coeurs, so vehicle hits never
                                // reduce the rider's health.
                                jeu.VehicleLife--;
                                if (jeu.son == 1)
                                    jeu.hurt_sound.Play();
                                if (jeu.vibrations)
                                    jeu.AddVibrations(5, 20);
                                jeu.bonusTime = Environment.TickCount;
                                if (jeu.VehicleLife <= 0)
                                {
                                    jeu.VehicleLife = 0;
                                    player.thinkTime = 1;

                                }

                            }

                        }
                    }
                }
                if (jeu.nombreSaws > 0)
                {
                    int i;
                    for (i = 1; i <= jeu.nombreSaws; i++)
                    {
                        if (collideSaw(player, saws[i]) == 1)
                        {

                            // Saws give a smaller -4 bounce for vehicles.
                            player.dirY = -4;
                            if (jeu.invincible == 0)
                            {
                                jeu.invincible = 1;
                                jeu.VehicleLife--;
                                if (jeu.son == 1)
                                    jeu.hurt_sound.Play();
                                if (jeu.vibrations)
                                    jeu.AddVibrations(5, 20);
                                jeu.bonusTime = Environment.TickCount;
                                if (jeu.VehicleLife <= 0)
                                {
                                    jeu.VehicleLife = 0;
                                    player.thinkTime = 1;

                                }

                            }

                        }
                    }
                }

                // Projectiles are swap-removed on hit, as in the walking forms.
                int k;
                for (k = 0; k < projectilesAction.nombreBullets; k++)
                {
                    if (collide3(player, projectiles[k]) == 1)
                    {
                        player.dirY = -8;
                        if (jeu.invincible == 0)
                        {
                            jeu.invincible = 1;
                            jeu.VehicleLife--;
                            if (jeu.son == 1)
                                jeu.hurt_sound.Play();
                            if (jeu.vibrations)
                                jeu.AddVibrations(5, 20);
                            jeu.bonusTime = Environment.TickCount;
                            if (jeu.VehicleLife <= 0)
                            {
                                jeu.VehicleLife = 0;
                                player.thinkTime = 1;

                            }

                        }

                        projectiles[k].x = projectiles[projectilesAction.nombreBullets - 1].x;
                        projectiles[k].y = projectiles[projectilesAction.nombreBullets - 1].y;
                        projectiles[k].direction = projectiles[projectilesAction.nombreBullets - 1].direction;
                        projectiles[k].type = projectiles[projectilesAction.nombreBullets - 1].type;
                        // The count drops after the last entry's fields are copied into slot k.
                        projectilesAction.nombreBullets--;
                    }
                }

                if (jeu.nombreRocks > 0)
                {
                    int i;
                    for (i = 1; i <= jeu.nombreRocks; i++)
                    {
                        // A falling rock costs one VehicleLife on every hit without an invincible
                        // test. It re-stamps invincibility and bonusTime, and there is no helmet
                        // rule here.
                        if (collideRocks(player, rocks[i]) == 1 && rocks[i].isFalling)
                        {
                            jeu.invincible = 1;
                            jeu.VehicleLife--;
                            if (jeu.son == 1)
                                jeu.hurt_sound.Play();
                            if (jeu.vibrations)
                                jeu.AddVibrations(5, 20);
                            jeu.bonusTime = Environment.TickCount;
                            if (jeu.VehicleLife <= 0)
                            {
                                jeu.VehicleLife = 0;
                                player.thinkTime = 1;

                            }
                            // Same explosion offsets by tileset as the walking forms.
                            if (map.GetTileset() == 4)
                                explosion.AddExplosion(rocks[i].x + 32, rocks[i].y + 32, 8, 30, 1000, gameTime);
                            else
                                explosion.AddExplosion(rocks[i].x + 16, rocks[i].y + 16, 8, 30, 1000, gameTime);
                            if (jeu.son == 1)
                                jeu.destroy_sound.Play();
                            rocks[i].x = rocks[jeu.nombreRocks].x;
                            rocks[i].y = rocks[jeu.nombreRocks].y;
                            rocks[i].beginX = rocks[jeu.nombreRocks].beginX;
                            rocks[i].beginY = rocks[jeu.nombreRocks].beginY;
                            rocks[i].isFalling = rocks[jeu.nombreRocks].isFalling;
                            jeu.nombreRocks--;
                        }
                        else if (collideRocks(player, rocks[i]) == 1 && !rocks[i].isFalling)
                        {
                            // A resting rock blocks the vehicle by facing, using the 80 px w of
                            // the vehicle strip.
                            if (player.face == 1)
                                player.x = rocks[i].x - player.w;
                            else
                                player.x = rocks[i].x + rocks[i].w;
                        }

                    }
                }



                // The map check and scroll run last, as in the walking forms.
                Map.checkEntityToMap(player, jeu, Content, plateformes, menu);
                Map.doScrolling(player);
            }
            // A wreck ends the ride instead of a death: control returns to persoControlle 1, an
            // explosion is spawned at the centre of the hitbox, and the idle strip restores w to
            // 40. coeurs and vies are unchanged.
            if (player.thinkTime > 0)
            {
                player.thinkTime--;
                if (player.thinkTime == 0)
                {
                    jeu.inVehicle = false;
                    jeu.persoControlle = 1;
                    // The centre is taken before changeAnimation, so it uses the vehicle's 80 px
                    // w.
                    explosion.AddExplosion(player.x + player.w / 2, player.y + player.h / 2, 8, 30, 1000, gameTime);
                    changeAnimation(playerAnimations.idle, player, 40);


                }

            }



        }

        /// <summary>
        /// Walking step with its own gravity of 0.49999997 per frame and lower -11 jumps, with one
        /// air jump. Otherwise it follows Update, including push handling, which here shows the
        /// arwellwalk strip.
        /// </summary>
        public static void DoArwell(GameObject player, Gestion jeu, Input input, Animations playerAnimations, Sword sword, ContentManager Content, Plateformes[] plateformes, Spikeballs[] spikeballs, Map map, Sword[] fireballs, Saw[] saws, FallingRocks[] rocks, Menu menu, GameObject[] PNJ, Projectiles projectilesAction, Projectiles[] projectiles, Particles explosion, GameTime gameTime)
        {
            // h 50 matches Update's form, which is why switching between 1 and 5 needs no y shift.
            player.h = 50;
            if (player.crache && player.crachefini)
            {
                player.crache = false;
                player.crachefini = false;
                player.state = 0;
                changeAnimation(playerAnimations.arwellidle, player, 40);
            }
            if (jeu.superInvincible == 1)
            {
                if (jeu.bonusTime + Constantes.SUPERBONUS < Environment.TickCount)
                {
                    jeu.invincible = 0;
                    jeu.superInvincible = 0;
                }
            }
            else if (jeu.invincible == 1)
            {
                if (jeu.difficulty == 1)
                {
                    if (jeu.bonusTime + Constantes.BONUS < Environment.TickCount)
                    {
                        jeu.invincible = 0;
                    }
                }
                else
                {
                    if (jeu.bonusTime + Constantes.BONUSNORMAL < Environment.TickCount)
                    {
                        jeu.invincible = 0;
                    }
                }
            }


            if (player.thinkTime == 0)
            {
                player.dirX = 0;
                // Gravity is 0.3 with Ailes 1, otherwise the fixed 0.49999997 instead of
                // Constantes.GravitySpeed. A -11 jump then rises for about 22 frames before dirY
                // turns positive.
                if (jeu.Ailes == 1)
                    player.dirY += 0.3f;
                else
                    player.dirY += 0.49999997f;
                if (player.dirY >= Constantes.MaxFallSpeed)
                {
                    player.dirY = Constantes.MaxFallSpeed;
                }



                if (input.left)
                {
                    player.face = 0;
                }
                else if (input.right)
                {
                    player.face = 1;
                }


                // Crouching zeroes velocity and shows arwellcrouch under state 2, as in Update.
                if (input.down && player.onGround && !input.right && !input.left)
                {
                    if (player.state != 2)
                    {
                        player.state = 2;
                        player.velocity = 0;
                        changeAnimation(playerAnimations.arwellcrouch, player, 40);
                    }
                }
                else
                {
                    // The ramp is 0.2 per frame up to MaxPlayerVelocity. The walk strip starts
                    // only when grounded and not stopped.
                    if (input.left && !input.down)
                    {
                        player.velocity += 0.2f;
                        if (player.velocity >= Constantes.MaxPlayerVelocity)
                        {
                            player.velocity = Constantes.MaxPlayerVelocity;
                        }
                        player.dirX -= player.velocity;
                        if (player.state != 1 && player.onGround && !player.stopped)
                        {
                            player.state = 1;
                            changeAnimation(playerAnimations.arwellwalk, player, 40);
                        }
                    }
                    else if (input.right && !input.down)
                    {
                        player.velocity += 0.2f;
                        if (player.velocity >= Constantes.MaxPlayerVelocity)
                        {
                            player.velocity = Constantes.MaxPlayerVelocity;
                        }
                        player.dirX += player.velocity;
                        if (player.state != 1 && player.onGround && !player.stopped)
                        {
                            player.state = 1;
                            changeAnimation(playerAnimations.arwellwalk, player, 40);
                        }
                    }
                    else
                    {
                        // Releasing everything on the ground zeroes velocity, as in Update.
                        if (!input.left && !input.right && !input.down && player.onGround)
                        {
                            player.velocity = 0;
                            if (player.state != 0)
                            {
                                player.state = 0;
                                changeAnimation(playerAnimations.arwellidle, player, 40);
                            }
                        }
                    }
                }

                // stopped uses state 5 but shows the arwellwalk strip.
                if (player.stopped)
                {
                    if (player.state != 5 && player.onGround)
                    {
                        player.state = 5;
                        changeAnimation(playerAnimations.arwellwalk, player, 40);
                    }
                }

                //A


                if (input.A)
                {
                    // Same NPC dispatch as Update; consuming A prevents a jump on the same press.
                    int i;
                    for (i = 0; i < jeu.nombrePNJ; i++)
                    {
                        if (PNJ[i].touchePNJ)
                        {
                            if (PNJ[i].shop == 1)
                            {
                                jeu.inShop = true;
                                menu.onMenu = true;
                                menu.menuType = Constantes.shopMenu;
                                jeu.shopType = PNJ[i].shopType;
                            }
                            else
                            {
                                jeu.onDialogPNJ = true;
                                jeu.dialogPNJ = PNJ[i].dialogue;
                            }
                            input.A = false;
                        }

                    }

                }




                //Saut


                if (input.A)
                {
                    // The ground and air jumps are both -11, and jump1 limits the player to one
                    // air jump.
                    if (player.onGround)
                    {
                        player.dirY = -11;
                        player.jump1 = true;
                        player.onGround = false;
                        if (jeu.son == 1)
                            jeu.jump_sound.Play();
                    }
                    else
                    {
                        if (player.jump1 && !player.onGround)
                        {
                            player.dirY = -11;
                            player.jump1 = false;
                            if (jeu.son == 1)
                                jeu.jump_sound.Play();
                        }
                    }
                }

                //Porte
                if (input.up)
                {
                    // Up is consumed, and only a doWarpDoors result of 1 sets win.
                    if (map.doWarpDoors(player) == 1)
                    {
                        playerWin(jeu, Content, player);
                    }
                    input.up = false;
                }

                //POTION

                if (input.B)
                {
                    // The potion rules are the same as Update's: B is consumed, and a potion is
                    // spent only when below coeursMax.
                    input.B = false;
                    if (jeu.equipement.potions > 0 && jeu.coeurs < jeu.coeursMax)
                    {
                        jeu.equipement.potions--;
                        jeu.coeurs = jeu.coeursMax;
                        if (jeu.son == 1)
                            jeu.heart_sound.Play();
                        jeu.isHealing = true;
                    }
                }

                //VEHICULE

                if (input.Y)
                {
                    // Vehicle entry maps vehiculeNumber 1 to 4 to persoControlle 6 to 9.
                    if (jeu.toucheVehicule && jeu.afficheVehicule)
                    {
                        jeu.inVehicle = true;
                        if (jeu.vehiculeNumber == 1)
                            jeu.persoControlle = 6;
                        else if (jeu.vehiculeNumber == 2)
                            jeu.persoControlle = 7;
                        else if (jeu.vehiculeNumber == 3)
                            jeu.persoControlle = 8;
                        else if (jeu.vehiculeNumber == 4)
                            jeu.persoControlle = 9;
                        jeu.afficheVehicule = false;
                    }
                    else
                    {
                        if (jeu.switchPersos == 1)
                        {
                            if (jeu.persoControlle == 1)
                            {
                                jeu.persoControlle = 3;
                                player.y += 10;
                            }
                            else
                            {
                                jeu.persoControlle = 1;
                                player.y -= 10;
                            }
                        }
                        else if (jeu.switchPersos == 2)
                        {
                            // From form 5, switchPersos 2 goes on to 3 with a 10 px drop.
                            if (jeu.persoControlle == 1)
                            {
                                jeu.persoControlle = 5;
                                changeAnimation(playerAnimations.arwellidle, player, 40);
                            }
                            else if (jeu.persoControlle == 5)
                            {
                                jeu.persoControlle = 3;
                                player.y += 10;
                            }
                            else
                            {
                                jeu.persoControlle = 1;
                                player.y -= 10;
                            }
                        }
                    }
                }

                // The airborne strips follow jump1, as in Update.
                if (!player.onGround)
                {
                    if (player.jump1)
                    {

                        if (player.state != 3)
                        {
                            player.state = 3;
                            changeAnimation(playerAnimations.arwelljump1, player, 40);
                        }
                    }
                    else
                    {
                        if (!player.jump1)
                        {
                            if (player.state != 4)
                            {
                                player.state = 4;
                                changeAnimation(playerAnimations.arwelljump2, player, 40);
                            }
                        }
                    }
                }

                // Ground contact re-arms the air jump.
                if (player.onGround)
                {
                    player.jump1 = true;
                }


                // Hazard handling matches Update, with coeurs as the health value.
                if (jeu.nombreSpikeballs > 0)
                {
                    int i;
                    for (i = 1; i <= jeu.nombreSpikeballs; i++)
                    {
                        if (collide3(player, spikeballs[i]) == 1)
                        {

                            player.dirY = -8;
                            if (jeu.invincible == 0)
                            {
                                jeu.invincible = 1;
                                jeu.coeurs--;
                                if (jeu.son == 1)
                                    jeu.hurt_sound.Play();
                                if (jeu.vibrations)
                                    jeu.AddVibrations(5, 20);
                                jeu.bonusTime = Environment.TickCount;
                                if (jeu.coeurs <= 0)
                                {
                                    jeu.coeurs = 0;
                                    player.thinkTime = 1;

                                }

                            }

                        }
                    }
                }
                if (jeu.nombreSaws > 0)
                {
                    int i;
                    for (i = 1; i <= jeu.nombreSaws; i++)
                    {
                        if (collideSaw(player, saws[i]) == 1)
                        {

                            player.dirY = -8;
                            if (jeu.invincible == 0)
                            {
                                jeu.invincible = 1;
                                jeu.coeurs--;
                                if (jeu.son == 1)
                                    jeu.hurt_sound.Play();
                                if (jeu.vibrations)
                                    jeu.AddVibrations(5, 20);
                                jeu.bonusTime = Environment.TickCount;
                                if (jeu.coeurs <= 0)
                                {
                                    jeu.coeurs = 0;
                                    player.thinkTime = 1;

                                }

                            }

                        }
                    }
                }

                // 0-based projectile loop with swap-remove on hit.
                int k;
                for (k = 0; k < projectilesAction.nombreBullets; k++)
                {
                    if (collide3(player, projectiles[k]) == 1)
                    {
                        player.dirY = -8;
                        if (jeu.invincible == 0)
                        {
                            jeu.invincible = 1;
                            jeu.coeurs--;
                            if (jeu.son == 1)
                                jeu.hurt_sound.Play();
                            if (jeu.vibrations)
                                jeu.AddVibrations(5, 20);
                            jeu.bonusTime = Environment.TickCount;
                            if (jeu.coeurs <= 0)
                            {
                                jeu.coeurs = 0;
                                player.thinkTime = 1;
                            }

                        }

                        projectiles[k].x = projectiles[projectilesAction.nombreBullets - 1].x;
                        projectiles[k].y = projectiles[projectilesAction.nombreBullets - 1].y;
                        projectiles[k].direction = projectiles[projectilesAction.nombreBullets - 1].direction;
                        projectiles[k].type = projectiles[projectilesAction.nombreBullets - 1].type;
                        projectilesAction.nombreBullets--;
                    }
                }

                if (jeu.nombreRocks > 0)
                {
                    int i;
                    for (i = 1; i <= jeu.nombreRocks; i++)
                    {
                        // Without the helmet on tileset 4, a falling rock empties coeurs at once;
                        // otherwise it costs one coeur while not invincible.
                        if (collideRocks(player, rocks[i]) == 1 && rocks[i].isFalling)
                        {
                            if (jeu.son == 1)
                                jeu.hurt_sound.Play();
                            if (jeu.vibrations)
                                jeu.AddVibrations(5, 20);
                            if (jeu.equipement.helmet == false && map.GetTileset() == 4)
                            {
                                jeu.coeurs = 0;
                                player.thinkTime = 1;
                            }
                            else
                            {
                                if (jeu.invincible == 0)
                                {
                                    jeu.invincible = 1;
                                    jeu.coeurs--;
                                    jeu.bonusTime = Environment.TickCount;
                                    if (jeu.coeurs <= 0)
                                    {
                                        jeu.coeurs = 0;
                                        player.thinkTime = 1;
                                    }

                                }
                            }


                            if (map.GetTileset() == 4)
                                explosion.AddExplosion(rocks[i].x + 32, rocks[i].y + 32, 8, 30, 1000, gameTime);
                            else
                                explosion.AddExplosion(rocks[i].x + 16, rocks[i].y + 16, 8, 30, 1000, gameTime);
                            if (jeu.son == 1)
                                jeu.destroy_sound.Play();

                            rocks[i].x = rocks[jeu.nombreRocks].x;
                            rocks[i].y = rocks[jeu.nombreRocks].y;
                            rocks[i].beginX = rocks[jeu.nombreRocks].beginX;
                            rocks[i].beginY = rocks[jeu.nombreRocks].beginY;
                            rocks[i].isFalling = rocks[jeu.nombreRocks].isFalling;
                            jeu.nombreRocks--;
                        }
                        else if (collideRocks(player, rocks[i]) == 1 && !rocks[i].isFalling)
                        {
                            if (player.face == 1)
                                player.x = rocks[i].x - player.w;
                            else
                                player.x = rocks[i].x + rocks[i].w;
                        }

                    }
                }

                // The map check and scroll run last.
                Map.checkEntityToMap(player, jeu, Content, plateformes, menu);
                Map.doScrolling(player);
            }
            // Same countdown as Update: at 0, a resurPotion refills coeurs; otherwise playerDeath
            // runs and vies drops.
            if (player.thinkTime > 0)
            {
                player.thinkTime--;
                if (player.thinkTime == 0)
                {
                    if (jeu.equipement.resurPotion)
                    {
                        jeu.equipement.resurPotion = false;
                        jeu.isHealing = true;
                        jeu.coeurs = jeu.coeursMax;
                        if (jeu.son == 1)
                            jeu.heart_sound.Play();

                    }
                    else
                    {
                        playerDeath(player, jeu, playerAnimations, sword);
                        jeu.vies--;
                    }

                }

            }


        }

        /// <summary>
        /// Overload of the same edge-exclusive box test for projectiles. C# picks it by argument
        /// type, so the projectile loops call collide3 too.
        /// </summary>
        public static int collide3(GameObject player, Projectiles projectile)
        {
            if ((player.x >= projectile.x + projectile.w) || (player.x + player.w <= projectile.x) ||
(player.y >= projectile.y + projectile.h) || (player.y + player.h <= projectile.y))
                return 0;
            else
                return 1;

        }

        /// <summary>
        /// Boat step: the hull is pinned vertically and moves only sideways, accelerating 0.4 per
        /// frame up to 12. Y leaves at any time with a -12 hop. Hits cost VehicleLife, and
        /// spikeballs give no bounce.
        /// </summary>
        public static void DoBateau(GameObject player, Gestion jeu, Input input, Animations playerAnimations, Sword sword, ContentManager Content, Plateformes[] plateformes, Spikeballs[] spikeballs, Map map, Saw[] saws, FallingRocks[] rocks, Menu menu, Projectiles projectilesAction, Projectiles[] projectiles, Vehicule vehicule, Particles explosion, GameTime gameTime)
        {
            // h 55 is used for the boat's collisions.
            player.h = 55;

            if (player.thinkTime == 0)
            {
                // y is set to 336 and dirY to 0 at the start of each controlled frame. The -4 saw
                // bounce and -8 projectile bounce set later only last until the next frame resets
                // them.
                player.y = 336;
                player.dirY = 0;
                // The boat strip is set once, comparing texture references, and makes w 80.
                if (player.sprite != playerAnimations.bateau)
                {
                    player.state = 1;
                    changeAnimation(playerAnimations.bateau, player, 80);
                }


                if (input.left)
                {
                    player.face = 0;
                }
                else if (input.right)
                {
                    player.face = 1;
                }

                // The invincibility expiry runs inside the control block, as in DoVoiture.
                if (jeu.superInvincible == 1)
                {
                    if (jeu.bonusTime + Constantes.SUPERBONUS < Environment.TickCount)
                    {
                        jeu.invincible = 0;
                        jeu.superInvincible = 0;
                    }
                }
                else if (jeu.invincible == 1)
                {
                    if (jeu.difficulty == 1)
                    {
                        if (jeu.bonusTime + Constantes.BONUS < Environment.TickCount)
                        {
                            jeu.invincible = 0;
                        }
                    }
                    else
                    {
                        if (jeu.bonusTime + Constantes.BONUSNORMAL < Environment.TickCount)
                        {
                            jeu.invincible = 0;
                        }
                    }
                }










                // The acceleration of 0.4 per frame takes 30 frames to go from 0 to 12. velocity
                // is zeroed whenever no direction is held.
                player.dirX = 0;
                if (input.left)
                {
                    player.velocity += 0.4f;
                    if (player.velocity >= 12)
                    {
                        player.velocity = 12;
                    }
                    player.dirX -= player.velocity;
                }
                else if (input.right)
                {
                    player.velocity += 0.4f;
                    if (player.velocity >= 12)
                    {
                        player.velocity = 12;
                    }
                    player.dirX += player.velocity;
                }
                else
                {
                    player.velocity = 0;
                }



                // Unlike the car and rocket, leaving needs no ground contact.
                if (input.Y)
                {
                    jeu.inVehicle = false;
                    jeu.persoControlle = 1;
                    // The vehicle is placed at the boat's position before the rider hops off.
                    vehicule.initVehicule(jeu, (int)player.x, (int)player.y, 55, false);
                    // Set after the pinning above, so the rider leaves with an upward -12 this
                    // frame and onGround cleared.
                    player.dirY = -12;
                    player.onGround = false;
                    if (jeu.son == 1)
                            jeu.jump_sound.Play();
                }

                // Spikeballs cost VehicleLife without any bounce, so the hull stays pinned.
                if (jeu.nombreSpikeballs > 0)
                {
                    int i;
                    for (i = 1; i <= jeu.nombreSpikeballs; i++)
                    {
                        if (collide3(player, spikeballs[i]) == 1)
                        {

                            if (jeu.invincible == 0)
                            {
                                jeu.invincible = 1;
                                jeu.VehicleLife--;
                                if (jeu.son == 1)
                                    jeu.hurt_sound.Play();
                                if (jeu.vibrations)
                                    jeu.AddVibrations(5, 20);
                                jeu.bonusTime = Environment.TickCount;
                                if (jeu.VehicleLife <= 0)
                                {
                                    jeu.VehicleLife = 0;
                                    player.thinkTime = 1;

                                }

                            }

                        }
                    }
                }
                // Saws give a -4 bounce that the next frame's pinning cancels.
                if (jeu.nombreSaws > 0)
                {
                    int i;
                    for (i = 1; i <= jeu.nombreSaws; i++)
                    {
                        if (collideSaw(player, saws[i]) == 1)
                        {

                            // This bounce lasts only until the next frame, which resets dirY to 0.
                            player.dirY = -4;
                            if (jeu.invincible == 0)
                            {
                                jeu.invincible = 1;
                                jeu.VehicleLife--;
                                if (jeu.son == 1)
                                    jeu.hurt_sound.Play();
                                if (jeu.vibrations)
                                    jeu.AddVibrations(5, 20);
                                jeu.bonusTime = Environment.TickCount;
                                if (jeu.VehicleLife <= 0)
                                {
                                    jeu.VehicleLife = 0;
                                    player.thinkTime = 1;

                                }

                            }

                        }
                    }
                }

                // Projectiles are swap-removed on hit, as in the other steps.
                int k;
                for (k = 0; k < projectilesAction.nombreBullets; k++)
                {
                    if (collide3(player, projectiles[k]) == 1)
                    {
                        player.dirY = -8;
                        if (jeu.invincible == 0)
                        {
                            jeu.invincible = 1;
                            jeu.VehicleLife--;
                            if (jeu.son == 1)
                                jeu.hurt_sound.Play();
                            if (jeu.vibrations)
                                jeu.AddVibrations(5, 20);
                            jeu.bonusTime = Environment.TickCount;
                            if (jeu.VehicleLife <= 0)
                            {
                                jeu.VehicleLife = 0;
                                player.thinkTime = 1;

                            }

                        }

                        projectiles[k].x = projectiles[projectilesAction.nombreBullets - 1].x;
                        projectiles[k].y = projectiles[projectilesAction.nombreBullets - 1].y;
                        projectiles[k].direction = projectiles[projectilesAction.nombreBullets - 1].direction;
                        projectiles[k].type = projectiles[projectilesAction.nombreBullets - 1].type;
                        projectilesAction.nombreBullets--;
                    }
                }

                if (jeu.nombreRocks > 0)
                {
                    int i;
                    for (i = 1; i <= jeu.nombreRocks; i++)
                    {
                        // A falling rock costs one VehicleLife on every hit without an invincible
                        // test, as in DoVoiture.
                        if (collideRocks(player, rocks[i]) == 1 && rocks[i].isFalling)
                        {
                            jeu.invincible = 1;
                            jeu.VehicleLife--;
                            if (jeu.son == 1)
                                jeu.hurt_sound.Play();
                            if (jeu.vibrations)
                                jeu.AddVibrations(5, 20);
                            jeu.bonusTime = Environment.TickCount;
                            if (jeu.VehicleLife <= 0)
                            {
                                jeu.VehicleLife = 0;
                                player.thinkTime = 1;

                            }
                            if (map.GetTileset() == 4)
                                explosion.AddExplosion(rocks[i].x + 32, rocks[i].y + 32, 8, 30, 1000, gameTime);
                            else
                                explosion.AddExplosion(rocks[i].x + 16, rocks[i].y + 16, 8, 30, 1000, gameTime);
                            if (jeu.son == 1)
                                jeu.destroy_sound.Play();
                            rocks[i].x = rocks[jeu.nombreRocks].x;
                            rocks[i].y = rocks[jeu.nombreRocks].y;
                            rocks[i].beginX = rocks[jeu.nombreRocks].beginX;
                            rocks[i].beginY = rocks[jeu.nombreRocks].beginY;
                            rocks[i].isFalling = rocks[jeu.nombreRocks].isFalling;
                            jeu.nombreRocks--;
                        }
                        else if (collideRocks(player, rocks[i]) == 1 && !rocks[i].isFalling)
                        {
                            if (player.face == 1)
                                player.x = rocks[i].x - player.w;
                            else
                                player.x = rocks[i].x + rocks[i].w;
                        }

                    }
                }



                Map.checkEntityToMap(player, jeu, Content, plateformes, menu);
                Map.doScrolling(player);
            }
            // A wreck returns control to persoControlle 1 with an explosion and the idle strip, as
            // in DoVoiture, with no death.
            if (player.thinkTime > 0)
            {
                player.thinkTime--;
                if (player.thinkTime == 0)
                {
                    // inVehicle is cleared before the explosion and idle strip.
                    jeu.inVehicle = false;
                    jeu.persoControlle = 1;
                    explosion.AddExplosion(player.x + player.w / 2, player.y + player.h / 2, 8, 30, 1000, gameTime);
                    changeAnimation(playerAnimations.idle, player, 40);
                }

            }



        }

        /// <summary>
        /// Rocket step with no gravity: dirY is zeroed on each frame, and up or down set it to -6
        /// or 6. Horizontal movement works like the car (0.6 up to 12). Leaving with Y needs ground
        /// contact.
        /// </summary>
        public static void DoFusee(GameObject player, Gestion jeu, Input input, Animations playerAnimations, Sword sword, ContentManager Content, Plateformes[] plateformes, Spikeballs[] spikeballs, Map map, Saw[] saws, FallingRocks[] rocks, Menu menu, Projectiles projectilesAction, Projectiles[] projectiles, Vehicule vehicule, Particles explosion, GameTime gameTime)
        {
            player.h = 55;
            // The countdown below also ends in playerDeath, unlike the other vehicles.
            if (player.thinkTime == 0)
            {
                // The rocket strip is set once and makes w 80.
                if (player.sprite != playerAnimations.fusee)
                {
                    player.state = 1;
                    changeAnimation(playerAnimations.fusee, player, 80);
                }


                if (input.left)
                {
                    player.face = 0;
                }
                else if (input.right)
                {
                    player.face = 1;
                }
                if (jeu.superInvincible == 1)
                {
                    if (jeu.bonusTime + Constantes.SUPERBONUS < Environment.TickCount)
                    {
                        jeu.invincible = 0;
                        jeu.superInvincible = 0;
                    }
                }
                else if (jeu.invincible == 1)
                {
                    if (jeu.difficulty == 1)
                    {
                        if (jeu.bonusTime + Constantes.BONUS < Environment.TickCount)
                        {
                            jeu.invincible = 0;
                        }
                    }
                    else
                    {
                        if (jeu.bonusTime + Constantes.BONUSNORMAL < Environment.TickCount)
                        {
                            jeu.invincible = 0;
                        }
                    }
                }




                // Horizontal movement is rebuilt each frame; releasing both directions zeroes
                // velocity.
                player.dirX = 0;
                if (input.left)
                {
                    player.velocity += 0.6f;
                    if (player.velocity >= 12)
                    {
                        player.velocity = 12;
                    }
                    player.dirX -= player.velocity;
                }
                else if (input.right)
                {
                    player.velocity += 0.6f;
                    if (player.velocity >= 12)
                    {
                        player.velocity = 12;
                    }
                    player.dirX += player.velocity;
                }
                else
                {
                    player.velocity = 0;
                }
                // Vertical speed is set, not accumulated, so releasing up and down stops vertical
                // motion at once. Up wins when both are held.
                player.dirY = 0;
                if (input.up)
                {
                    player.dirY -= 6;
                }
                else if (input.down)
                {
                    player.dirY += 6;
                }
                // Leaving needs ground contact; the vehicle is placed at the player's position.
                if (input.Y && player.onGround)
                {
                    jeu.inVehicle = false;
                    jeu.persoControlle = 1;
                    vehicule.initVehicule(jeu, (int)player.x, (int)player.y, 55, false);



                }

                // Bounce is -8 for spikeballs and projectiles and -4 for saws; because dirY is
                // reset each frame, a bounce lasts one frame.
                if (jeu.nombreSpikeballs > 0)
                {
                    int i;
                    for (i = 1; i <= jeu.nombreSpikeballs; i++)
                    {
                        if (collide3(player, spikeballs[i]) == 1)
                        {

                            player.dirY = -8;
                            if (jeu.invincible == 0)
                            {
                                jeu.invincible = 1;
                                jeu.VehicleLife--;
                                if (jeu.son == 1)
                                    jeu.hurt_sound.Play();
                                if (jeu.vibrations)
                                    jeu.AddVibrations(5, 20);
                                jeu.bonusTime = Environment.TickCount;
                                if (jeu.VehicleLife <= 0)
                                {
                                    jeu.VehicleLife = 0;
                                    player.thinkTime = 1;

                                }

                            }

                        }
                    }
                }
                if (jeu.nombreSaws > 0)
                {
                    int i;
                    for (i = 1; i <= jeu.nombreSaws; i++)
                    {
                        if (collideSaw(player, saws[i]) == 1)
                        {

                            // The -4 saw bounce, like the others, is replaced on the next frame's
                            // reset.
                            player.dirY = -4;
                            if (jeu.invincible == 0)
                            {
                                jeu.invincible = 1;
                                jeu.VehicleLife--;
                                if (jeu.son == 1)
                                    jeu.hurt_sound.Play();
                                if (jeu.vibrations)
                                    jeu.AddVibrations(5, 20);
                                jeu.bonusTime = Environment.TickCount;
                                if (jeu.VehicleLife <= 0)
                                {
                                    jeu.VehicleLife = 0;
                                    player.thinkTime = 1;

                                }

                            }

                        }
                    }
                }

                // Projectiles are swap-removed on hit, as in the other steps.
                int k;
                for (k = 0; k < projectilesAction.nombreBullets; k++)
                {
                    if (collide3(player, projectiles[k]) == 1)
                    {
                        player.dirY = -8;
                        if (jeu.invincible == 0)
                        {
                            jeu.invincible = 1;
                            jeu.VehicleLife--;
                            if (jeu.son == 1)
                                jeu.hurt_sound.Play();
                            if (jeu.vibrations)
                                jeu.AddVibrations(5, 20);
                            jeu.bonusTime = Environment.TickCount;
                            if (jeu.VehicleLife <= 0)
                            {
                                jeu.VehicleLife = 0;
                                player.thinkTime = 1;

                            }

                        }

                        projectiles[k].x = projectiles[projectilesAction.nombreBullets - 1].x;
                        projectiles[k].y = projectiles[projectilesAction.nombreBullets - 1].y;
                        projectiles[k].direction = projectiles[projectilesAction.nombreBullets - 1].direction;
                        projectiles[k].type = projectiles[projectilesAction.nombreBullets - 1].type;
                        projectilesAction.nombreBullets--;
                    }
                }

                if (jeu.nombreRocks > 0)
                {
                    int i;
                    for (i = 1; i <= jeu.nombreRocks; i++)
                    {
                        // A falling rock costs one VehicleLife per hit, without an invincible
                        // test.
                        if (collideRocks(player, rocks[i]) == 1 && rocks[i].isFalling)
                        {
                            jeu.invincible = 1;
                            jeu.VehicleLife--;
                            if (jeu.son == 1)
                                jeu.hurt_sound.Play();
                            if (jeu.vibrations)
                                jeu.AddVibrations(5, 20);
                            jeu.bonusTime = Environment.TickCount;
                            if (jeu.VehicleLife <= 0)
                            {
                                jeu.VehicleLife = 0;
                                player.thinkTime = 1;

                            }
                            if (map.GetTileset() == 4)
                                explosion.AddExplosion(rocks[i].x + 32, rocks[i].y + 32, 8, 30, 1000, gameTime);
                            else
                                explosion.AddExplosion(rocks[i].x + 16, rocks[i].y + 16, 8, 30, 1000, gameTime);
                            if (jeu.son == 1)
                                jeu.destroy_sound.Play();
                            rocks[i].x = rocks[jeu.nombreRocks].x;
                            rocks[i].y = rocks[jeu.nombreRocks].y;
                            rocks[i].beginX = rocks[jeu.nombreRocks].beginX;
                            rocks[i].beginY = rocks[jeu.nombreRocks].beginY;
                            rocks[i].isFalling = rocks[jeu.nombreRocks].isFalling;
                            jeu.nombreRocks--;
                        }
                        else if (collideRocks(player, rocks[i]) == 1 && !rocks[i].isFalling)
                        {
                            if (player.face == 1)
                                player.x = rocks[i].x - player.w;
                            else
                                player.x = rocks[i].x + rocks[i].w;
                        }

                    }
                }



                Map.checkEntityToMap(player, jeu, Content, plateformes, menu);
                Map.doScrolling(player);
            }
            // A wreck returns control and restores the idle strip like the car, then also calls
            // playerDeath. vies is not decremented here.
            if (player.thinkTime > 0)
            {
                player.thinkTime--;
                if (player.thinkTime == 0)
                {
                    jeu.inVehicle = false;
                    jeu.persoControlle = 1;
                    explosion.AddExplosion(player.x + player.w / 2, player.y + player.h / 2, 8, 30, 1000, gameTime);
                    changeAnimation(playerAnimations.idle, player, 40);
                    // persoControlle is already 1 at this point, so playerDeath picks the death
                    // strip at 40 px and marks the player dead.
                    playerDeath(player, jeu, playerAnimations, sword);

                }

            }



        }
    }
}
