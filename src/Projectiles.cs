/*
 * Handles enemy shots held in an array of Projectiles. Each element stores one shot's position,
 * size, type and direction, while nombreBullets on the instance whose methods are called counts
 * the live shots in slots 0 to nombreBullets minus one. createProjectile appends one or two shots
 * next to an enemy, and doProjectiles moves them and drops those that hit or leave the view.
 * drawProjectiles and drawProjectilesLights render them offset by the camera start. Types up to 2
 * fly straight sideways, while higher types rise diagonally and get a light halo.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace Calbedex
{
    class Projectiles
    {
        public int x;
        public int y;
        public int w;
        public int h;
        public int active;
        public int timer;
        public Texture2D Bullet_image1;
        public Texture2D Bullet_image2;
        public Texture2D lightTexture;

        /// <summary>
        /// Live-shot count; it matters only on the instance used to call the methods, since they
        /// index the array passed in with this value.
        /// </summary>
        public int nombreBullets;

        /// <summary>
        /// 1 means moving right, toward positive x; any other value moves left and is drawn
        /// flipped.
        /// </summary>
        public int direction;

        public int type;

        public Projectiles(ContentManager Content)
        {
            h = w = y = x = 0;
            timer = active = 0;

            // Each instance loads its own texture references, so every array element can be drawn
            // through its own Bullet_image fields.
            Bullet_image1 = Content.Load<Texture2D>("Gestion//bullet1");
            Bullet_image2 = Content.Load<Texture2D>("Gestion//bullet2");
            lightTexture = Content.Load<Texture2D>("Lights//firelight");

            nombreBullets = 0;
            direction = 0;
        }

        //permet la création des projectiles
        public void createProjectile(Gestion jeu, GameObject ennemy, Projectiles[] projectiles,int type)
        {
            if (nombreBullets < Constantes.maxBullets)
            {

                if (jeu.son == 1)
                {
                    // The sound plays only when the shared timer is at zero or below, and the
                    // timer is then set to 10, so shots fired while it stays positive are silent.
                    if (jeu.fireBallSoundTimer <= 0)
                    {
                        jeu.fireball_sound.Play();
                        jeu.fireBallSoundTimer = 10;
                    }
                }
                projectiles[nombreBullets].type = type;

                // Any type up to 2 uses the first bullet sprite and its size; higher types use the
                // second.
                if (type <= 2)
                {
                    projectiles[nombreBullets].w = Bullet_image1.Width;
                    projectiles[nombreBullets].h = Bullet_image1.Height;
                }
                else
                {
                    projectiles[nombreBullets].w = Bullet_image2.Width;
                    projectiles[nombreBullets].h = Bullet_image2.Height;
                }
                if (type <= 2)
                {
                    // With face 1 the shot spawns at the enemy's right edge; otherwise the shot's
                    // own width is subtracted so it starts just left of the enemy. The fixed 27
                    // pixels places it below the enemy's top.
                    if (ennemy.face == 1)
                    {
                        projectiles[nombreBullets].x = ((int)ennemy.x + ennemy.w);
                        projectiles[nombreBullets].y = ((int)ennemy.y + 27);
                        projectiles[nombreBullets].direction = 1;

                    }
                    else
                    {
                        projectiles[nombreBullets].x = ((int)(ennemy.x) - projectiles[nombreBullets].w);
                        projectiles[nombreBullets].y = ((int)(ennemy.y) + 27);
                        projectiles[nombreBullets].direction = 0;
                    }
                }
                else
                {
                    // Higher types fire a pair. The first shot leaves the enemy's centre heading
                    // right; the count is then advanced and a second shot leaves the left edge at
                    // mid-height heading left. The second shot's type and size are set explicitly
                    // because it fills a fresh slot.
                    projectiles[nombreBullets].x = (((int)ennemy.x + ennemy.w / 2));
                    projectiles[nombreBullets].y = (((int)ennemy.y + ennemy.h / 2));
                    projectiles[nombreBullets].direction = 1;
                    nombreBullets++;
                    projectiles[nombreBullets].x = ((int)ennemy.x);
                    projectiles[nombreBullets].y = (((int)ennemy.y + ennemy.h / 2));
                    projectiles[nombreBullets].type = type;
                    projectiles[nombreBullets].w = Bullet_image2.Width;
                    projectiles[nombreBullets].h = Bullet_image2.Height;
                    projectiles[nombreBullets].direction = 0;
                }

                // Counts the single shot, or the second shot of the pair.
                nombreBullets++;
            }
        }

        //permet de gérer les tirs
        public void doProjectiles(Gestion jeu, int startX, int startY, Projectiles[] projectiles)
        {

            for (int i = 0; i < nombreBullets; i++)
            {
                // Every shot moves 4 pixels horizontally per call; types above 2 also climb 2
                // pixels, giving a 2:1 diagonal.
                if (projectiles[i].type <= 2)
                {
                    if (projectiles[i].direction == 1)
                    {
                        projectiles[i].x += 4;
                    }
                    else
                    {
                        projectiles[i].x -= 4;
                    }
                }
                else
                {
                    if (projectiles[i].direction == 1)
                    {
                        projectiles[i].x += 4;
                        projectiles[i].y -= 2;
                    }
                    else
                    {
                        projectiles[i].x -= 4;
                        projectiles[i].y -= 2;
                    }
                }
                if (projectiles[i].type <= 2)
                {
                    // Straight shots are removed when Map.checkBullets returns 1. Removal copies
                    // the last live shot into slot i and shrinks the count, so shot order is not
                    // kept.
                    if (Map.checkBullets(projectiles[i], jeu) == 1)
                    {
                        projectiles[i].x = projectiles[nombreBullets - 1].x;
                        projectiles[i].y = projectiles[nombreBullets - 1].y;
                        projectiles[i].direction = projectiles[nombreBullets - 1].direction;
                        projectiles[i].type = projectiles[nombreBullets - 1].type;
                        nombreBullets -= 1;
                    }
                }
                else if (projectiles[i].x < startX || projectiles[i].x > startX + 640)
                {
                    // Diagonal shots are removed only when x leaves the 640-pixel-wide view
                    // starting at startX, so startX 1000 keeps x from 1000 to 1640; the vertical
                    // position is not checked.
                    projectiles[i].x = projectiles[nombreBullets - 1].x;
                    projectiles[i].y = projectiles[nombreBullets - 1].y;
                    projectiles[i].direction = projectiles[nombreBullets - 1].direction;
                    projectiles[i].type = projectiles[nombreBullets - 1].type;
                    nombreBullets -= 1;
                }
            }
        }

        //permet d'afficher les projectiles
        public void drawProjectiles(SpriteBatch spriteBatch, Gestion jeu, int startX, int startY, Projectiles[] projectiles)
        {
            for (int i = 0; i < nombreBullets; i++)
            {
                // Rightward shots draw the whole texture unchanged; leftward ones take a 16 by 16
                // region from its top-left corner and mirror it horizontally.
                if (projectiles[i].direction == 1)
                {
                    if(projectiles[i].type <= 2)
                        spriteBatch.Draw(projectiles[i].Bullet_image1, new Vector2(projectiles[i].x - startX, projectiles[i].y - startY), Color.White);
                    else
                        spriteBatch.Draw(projectiles[i].Bullet_image2, new Vector2(projectiles[i].x - startX, projectiles[i].y - startY), Color.White);
                }
                else
                {
                    Rectangle rectProjectile = new Rectangle(0, 0, 16, 16);
                    if (projectiles[i].type <= 2)
                        spriteBatch.Draw(projectiles[i].Bullet_image1, new Vector2(projectiles[i].x - startX, projectiles[i].y - startY), rectProjectile, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.FlipHorizontally, 0f);
                    else
                        spriteBatch.Draw(projectiles[i].Bullet_image2, new Vector2(projectiles[i].x - startX, projectiles[i].y - startY), rectProjectile, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.FlipHorizontally, 0f);
                }
            }
        }

        //permet d'afficher les fonds lumineux des projectiles
        public void drawProjectilesLights(SpriteBatch spriteBatch,int startX, int startY, Projectiles[] projectiles)
        {
            for (int i = 0; i < nombreBullets; i++)
            {
                // Only types above 2 get a halo. The origin of (20, 20) shifts the light texture
                // 20 pixels left and up from the shot position, and it is drawn at layer depth 1.
                if(projectiles[i].type > 2)
                    spriteBatch.Draw(lightTexture, new Vector2(projectiles[i].x - startX, projectiles[i].y - startY), null, Color.White, 0f, new Vector2(20, 20), 1f, SpriteEffects.None, 1f);
            }
        }
        
    }
}
