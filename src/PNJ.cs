/*
 * Manages the villagers of a level, held in the first jeu.nombrePNJ slots of a GameObject array.
 * initPNJ fills a slot from one of six villager definitions stored in jeu, doPNJ moves them each
 * frame and marks which one the hero is touching, and drawPNJ draws them with a button prompt over
 * a touched one. Most villagers stand still and face the hero, while types 9 to 14 wander. Type 13
 * also walks right until near the map's edge and is then removed by copying the last slot over it.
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
    class PNJ
    {
        /// <summary>
        /// Same sheet rule as for monsters: height comes from the sheet in jeu.PNJSprites, and
        /// frame count is its width divided by w.
        /// </summary>
        public static void changeAnimation(GameObject entity, Gestion jeu)
        {
            entity.h = jeu.PNJSprites[entity.type].Height;
            entity.numberOfFrames = jeu.PNJSprites[entity.type].Width / entity.w;
            entity.currentFrame = 0;
        }
        /// <summary>
        /// The type argument 1 to 6 selects which of jeu's six villager definitions to copy: sprite
        /// type, dialogue, shop and shop type. Any other value leaves those fields as they already
        /// were in the slot.
        /// </summary>
        public void initPNJ(Gestion jeu, GameObject[] PNJ, ContentManager Content, int i, int x, int y, int type)
        {
            if (jeu.nombrePNJ < Constantes.maxPNJ)
            {
                if (type == 1)
                {
                    PNJ[i].type = jeu.PNJType1;
                    PNJ[i].dialogue = jeu.dialoguePNJ1;
                    PNJ[i].shop = jeu.PNJshop1;
                    PNJ[i].shopType = jeu.PNJshopType1;
                }
                else if (type == 2)
                {
                    PNJ[i].type = jeu.PNJType2;
                    PNJ[i].dialogue = jeu.dialoguePNJ2;
                    PNJ[i].shop = jeu.PNJshop2;
                    PNJ[i].shopType = jeu.PNJshopType2;
                }
                
                else if (type == 3)
                {
                    PNJ[i].type = jeu.PNJType3;
                    PNJ[i].dialogue = jeu.dialoguePNJ3;
                    PNJ[i].shop = jeu.PNJshop3;
                    PNJ[i].shopType = jeu.PNJshopType3;
                }
                else if (type == 4)
                {
                    PNJ[i].type = jeu.PNJType4;
                    PNJ[i].dialogue = jeu.dialoguePNJ4;
                    PNJ[i].shop = jeu.PNJshop4;
                    PNJ[i].shopType = jeu.PNJshopType4;
                }
                else if (type == 5)
                {
                    PNJ[i].type = jeu.PNJType5;
                    PNJ[i].dialogue = jeu.dialoguePNJ5;
                    PNJ[i].shop = jeu.PNJshop5;
                    PNJ[i].shopType = jeu.PNJshopType5;
                }
                else if (type == 6)
                {
                    PNJ[i].type = jeu.PNJType6;
                    PNJ[i].dialogue = jeu.dialoguePNJ6;
                    PNJ[i].shop = jeu.PNJshop6;
                    PNJ[i].shopType = jeu.PNJshopType6;
                }
                
                PNJ[i].dirY = PNJ[i].dirX = 0;
                PNJ[i].velocity = 2.0f;
                PNJ[i].thinkTime = 0;
                PNJ[i].face = 0;
                // Direction depends on the slot-number argument, while width below depends on the
                // resolved sprite type.
                if (type == 3)
                    PNJ[i].direction = 4;
                else
                {
                    PNJ[i].direction = 1;
                    PNJ[i].state = 1;
                }
                // Frame width by sprite type: 25 for types 4 and 15, 60 for type 11, and 40
                // otherwise.
                if (PNJ[i].type <= 3)
                    PNJ[i].w = 40;
                else if (PNJ[i].type == 4 || PNJ[i].type==15)
                    PNJ[i].w = 25;
                else if(PNJ[i].type==11)
                    PNJ[i].w = 60;
                else PNJ[i].w = 40;
                PNJ[i].PV = 1;
                changeAnimation(PNJ[i], jeu);
                PNJ[i].timer = Environment.TickCount;
                PNJ[i].beginx = PNJ[i].savex = PNJ[i].x = x;
                // The bottom edge sits 32 pixels below the given y, as for monsters.
                PNJ[i].beginy = PNJ[i].savey = PNJ[i].y = y - PNJ[i].h + 32;
                jeu.nombrePNJ++;
            }
        }
        /// <summary>
        /// While thinkTime is 0, each villager is checked against the hero, pulled by gravity,
        /// moved or turned, and then handed to Map.checkMonsterToMap; a positive thinkTime counts
        /// down to removal.
        /// </summary>
        public void doPNJ(Gestion jeu, GameObject[] PNJ, ContentManager Content, Map map, Sword sword, GameObject player, Sword[] fireballs, Stars stars, Particles explosion, GameTime gameTime, Projectiles projectilesAction, Projectiles[] projectiles)
        {
            int i;

            for (i = 0; i < jeu.nombrePNJ; i++)
            {
                
                if (PNJ[i].thinkTime == 0)
                {
                    PNJ[i].dirX = 0;
                    // touchePNJ is recomputed every frame from overlap with the hero and drives the
                    // talk prompt.
                    if(collide2(player,PNJ[i])==1)
                        PNJ[i].touchePNJ=true;
                    else
                        PNJ[i].touchePNJ=false;
                    // Type 13 never shows the talk prompt.
                    if (PNJ[i].type==13)
                        PNJ[i].touchePNJ=false;
                    // Gravity adds 0.9 per frame up to a fall speed of 15, as for walking
                    // monsters.
                    PNJ[i].dirY += 0.9f;
                    if (PNJ[i].dirY >= 15)
                    {
                        PNJ[i].dirY = 15;
                    }
                    // Types 9 to 14 wander only while the hero is not touching them, so they stop
                    // to talk. When blocked, meaning x is unchanged since last frame's save, they
                    // turn around.
                    if (PNJ[i].type > 8 && PNJ[i].type < 15 && !PNJ[i].touchePNJ)
                    {
                        if (PNJ[i].savex == PNJ[i].x)
                        {
                            if (PNJ[i].direction == 1)
                            {
                                PNJ[i].direction = 2;
                                PNJ[i].face = 1;
                            }
                            else
                            {
                                PNJ[i].direction = 1;
                                PNJ[i].face = 0;
                            }
                        }
                        if (PNJ[i].direction == 1)
                        {
                            PNJ[i].dirX -= PNJ[i].velocity;
                            // At a ledge the step is turned around, e.g. with velocity 2, dirX
                            // goes -2, then 0, then +2.
                            if (Map.checkFall(PNJ[i], jeu, Content) == 1)
                            {
                                PNJ[i].dirX += PNJ[i].velocity;
                                PNJ[i].direction = 2;
                                PNJ[i].face = 1;
                                PNJ[i].dirX += PNJ[i].velocity;
                            }
                        }
                        else if (PNJ[i].direction == 2)
                        {
                            PNJ[i].dirX += PNJ[i].velocity;
                            if (Map.checkFall(PNJ[i], jeu, Content) == 1)
                            {
                                PNJ[i].dirX -= PNJ[i].velocity;
                                PNJ[i].direction = 1;
                                PNJ[i].face = 0;
                                PNJ[i].dirX -= PNJ[i].velocity;
                            }
                        }

                    }
                    else if (PNJ[i].type < 9 || PNJ[i].type > 14)
                    {
                        // Other villagers stay in place and face left while the hero's x is left
                        // of theirs.
                        if (player.x < PNJ[i].x)
                        {
                            PNJ[i].face = 0;
                        }

                        else 
                        {
                            PNJ[i].face = 1;
                        }
                    }

                    // Type 13 adds 4 pixels per frame to the right, on top of any wandering step,
                    // and starts its removal once x reaches Map.MaxX - 45.
                    if (PNJ[i].type==13)
                    {
                        PNJ[i].dirX += 4;
                        PNJ[i].direction=2;
                        PNJ[i].face=1;
                        if(PNJ[i].x>= Map.MaxX -45)
                            PNJ[i].thinkTime=1;
                    }
                    // Saved before the map step so that next frame's blocked test can compare
                    // against it.
                    PNJ[i].savex = PNJ[i].x;
                    PNJ[i].savey =PNJ[i].y;
                    Map.checkMonsterToMap(PNJ[i], jeu, Content, stars);
                }

                // Removal copies the last villager, with its dialogue and shop, into slot i to keep
                // slots packed.
                if (PNJ[i].thinkTime > 0)
                {
                    // thinkTime is set to 1 at the edge, so the villager is removed in that same
                    // frame.
                    PNJ[i].thinkTime--;
                    if (PNJ[i].thinkTime == 0)
                    {
                        PNJ[i].type = PNJ[jeu.nombrePNJ - 1].type;
                        PNJ[i].x = PNJ[jeu.nombrePNJ - 1].x;
                        PNJ[i].y = PNJ[jeu.nombrePNJ - 1].y;
                        PNJ[i].dirY = PNJ[jeu.nombrePNJ - 1].dirY;
                        PNJ[i].dirX = PNJ[jeu.nombrePNJ - 1].dirX;
                        PNJ[i].savex = PNJ[jeu.nombrePNJ - 1].savex;
                        PNJ[i].savey = PNJ[jeu.nombrePNJ - 1].savey;
                        PNJ[i].beginx = PNJ[jeu.nombrePNJ - 1].beginx;
                        PNJ[i].beginy = PNJ[jeu.nombrePNJ - 1].beginy;
                        PNJ[i].face = PNJ[jeu.nombrePNJ - 1].face;
                        PNJ[i].direction = PNJ[jeu.nombrePNJ - 1].direction;
                        PNJ[i].state = PNJ[jeu.nombrePNJ - 1].state;
                        PNJ[i].w = PNJ[jeu.nombrePNJ - 1].w;
                        PNJ[i].h = PNJ[jeu.nombrePNJ - 1].h;
                        PNJ[i].timer = PNJ[jeu.nombrePNJ - 1].timer;
                        PNJ[i].onGround = PNJ[jeu.nombrePNJ - 1].onGround;
                        PNJ[i].dialogue = PNJ[jeu.nombrePNJ - 1].dialogue;
                        PNJ[i].shop = PNJ[jeu.nombrePNJ - 1].shop;
                        PNJ[i].shopType = PNJ[jeu.nombrePNJ - 1].shopType;
                        // Recomputes h and frame count for the copied type.
                        changeAnimation(PNJ[i], jeu);
                        jeu.nombrePNJ--;
                    }
                }
            }
        }

        /// <summary>
        /// Overlap test that excludes edge contact, with the same rule as the monster version.
        /// </summary>
        public static int collide(GameObject PNJ, Sword sword)
        {
            if (PNJ.x >= sword.x + sword.w || PNJ.x + PNJ.w <= sword.x || PNJ.y >= sword.y + sword.h || PNJ.y + PNJ.h <= sword.y) return 0;
            else return 1;
        }
        /// <summary>
        /// Unlike the monster version, there is no landing case: any overlap returns 1.
        /// </summary>
        public static int collide2(GameObject player, GameObject PNJ)
        {
            if (player.x >= PNJ.x + PNJ.w || player.x + player.w <= PNJ.x || player.y >= PNJ.y + PNJ.h || player.y + player.h <= PNJ.y) return 0;
            else
            {
                return 1;
            }
        }
        public static int collide3(GameObject player, Projectiles projectile)
        {
            if (player.x >= projectile.x + projectile.w || player.x + player.w <= projectile.x || player.y >= projectile.y + projectile.h || player.y + player.h <= projectile.y) return 0;
            else return 1;
        }

        /// <summary>
        /// Draws villagers relative to the camera, with the same frame timing as monsters.
        /// </summary>
        public void drawPNJ(GameObject[] PNJ, SpriteBatch spriteBatch, Gestion jeu)
        {

            for (int i = 0; i < jeu.nombrePNJ; i++)
            {
                PNJ[i].position.X = PNJ[i].x - Map.startX;
                PNJ[i].position.Y = PNJ[i].y - Map.startY;
                Rectangle section;
                if (PNJ[i].frameTimer <= 0)
                {
                    PNJ[i].frameTimer = Constantes.timeBetweenTwoFrames;

                    PNJ[i].currentFrame++;

                    if (PNJ[i].currentFrame >= PNJ[i].numberOfFrames) PNJ[i].currentFrame = 0;

                }

                section = new Rectangle(PNJ[i].currentFrame * PNJ[i].w, 0, PNJ[i].w, PNJ[i].h);
                if (PNJ[i].face == 0)

                    spriteBatch.Draw(jeu.PNJSprites[PNJ[i].type], PNJ[i].position, section, Color.White, 0, new Vector2(), 1, SpriteEffects.None, 0);
                else
                {
                    spriteBatch.Draw(jeu.PNJSprites[PNJ[i].type], PNJ[i].position, section, Color.White, 0, new Vector2(), 1, SpriteEffects.FlipHorizontally, 0);

                }
                PNJ[i].frameTimer--;
                // The talk prompt is drawn 5 pixels right of and 50 pixels above the sprite's
                // top-left corner.
                if(PNJ[i].touchePNJ)
                {
                    spriteBatch.Draw(jeu.Abutton,new Vector2(PNJ[i].position.X+5,PNJ[i].position.Y -50), Color.White);
                }
            }

        }
        /// <summary>
        /// Same wide window as monsterOnScreen: 640 left, 1280 right, 480 up and 960 down of the
        /// camera origin.
        /// </summary>
        public static int PNJOnScreen(GameObject PNJ, int startX, int startY)
        {
            if (PNJ.x > startX - 640 && PNJ.x < startX + 1280 && PNJ.y > startY - 480 && PNJ.y < startY + 960)
                return 1;
            else
                return 0;
        }
    }
}
