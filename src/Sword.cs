/*
 * Handles the player's melee swing and projectile shots. One Sword instance acts as the
 * controller: each update doSword reads the attack input, starts a timed swing for characters 3
 * and 5, and spawns shots through createFireBall for character 1, character 3 with the fire sword,
 * and characters 6 and up. doFireballs then moves the shots and drops those that leave the screen.
 * drawSword, drawFireballs and drawFireballsLights render them. The shots live in a Sword array
 * supplied by the caller and used as a pool; its first nombreFireballs entries, counted on the
 * controller instance, are the live ones, and jeu.persoControlle steers almost every branch.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Media;

namespace Calbedex
{
	/// <summary>
	/// Instances play two roles: the controller that holds the counters, the swing state and the
	/// textures, and pool entries in the fireballs array, where only x, y, w, h, direction and the
	/// textures are read.
	/// </summary>
	class Sword
	{
        public int x; // x co-ordinates
        public int y; // y co-ordinates
        public int w; // width
        public int h; // height
        /// <summary>
        /// Swing state as an int: 1 while a swing is running, 0 when idle.
        /// </summary>
        public int active; // is it active?
        /// <summary>
        /// Counts down once per doSword call during a swing; the swing ends on the call that finds
        /// it at zero or below.
        /// </summary>
        public int timer; // time active

        public Texture2D PlasmaBallImage;
        public Texture2D FireBallImage;
        public Texture2D Bullet;
        public Texture2D lightTexture;
        public Texture2D Sword_image;
        public Texture2D lance;
        public Texture2D FireSword;

        /// <summary>
        /// Count of live shots at the front of the fireballs array, kept only on the controller and
        /// capped at 3 or 4 by createFireBall.
        /// </summary>
        public int nombreFireballs;
        /// <summary>
        /// On a shot, 1 moves right and 0 moves left.
        /// </summary>
        public int direction;

        public Sword(ContentManager Content)
        {
            y = x = 0;
            timer = active = 0;

            FireBallImage = Content.Load<Texture2D>("Gestion//fireball");
            PlasmaBallImage = Content.Load<Texture2D>("Gestion//plasmaball");
            Bullet = Content.Load<Texture2D>("Gestion//bullet2");
            lightTexture = Content.Load<Texture2D>("Lights//firelight");

            Sword_image = Content.Load<Texture2D>("Sprites//epee2");
            lance = Content.Load<Texture2D>("Sprites//epeearwell");
            FireSword = Content.Load<Texture2D>("Sprites//epeefeu2");

            nombreFireballs = 0;
            direction = 0;

            // Bounds start at the plain sword sprite's size; doSword switches them to the lance
            // size for character 5.
            w = Sword_image.Width;
            h = Sword_image.Height;
        }

        /// <summary>
        /// Called once per update. Starting a swing zeroes the player's velocity, sets
        /// player.crache and switches the player animation. The swing then stays active for
        /// Constantes.SwordDuration more calls while the sword box follows the player on the side
        /// it faces.
        /// </summary>
        public void doSword(Input input, Gestion jeu, GameObject player, Map map, Sword[] fireballs, Stars stars, Animations playerAnimations)
        {
            if (input.X)
            {
                // Character 1 only shoots: each press replays the spit animation even when the
                // shot limit stops a new shot being added.
                if (jeu.persoControlle == 1)
                {
                    player.velocity = 0;
                    createFireBall(jeu, player, fireballs);
                            player.crache = true;
                            Player.changeAnimation(playerAnimations.crache, player, 40);
                }
                else if (jeu.persoControlle == 3)
                {
                    // A press during a running swing does not restart it, and the timer keeps
                    // counting down.
                    if (active == 0)
                    {
                        player.velocity = 0;
                        active = 1;
                        timer = Constantes.SwordDuration;
                        if (jeu.son == 1)
                            jeu.sword_sound.Play();
                            player.crache = true;
                            Player.changeAnimation(playerAnimations.wiwiattack, player, 25);
                    }
                    // With the fire sword, every press also fires a shot, whether or not a swing
                    // was just started.
                    if (jeu.equipement.fireSword)
                    {
                        createFireBall(jeu, player, fireballs);
                    }
                }
                else if (jeu.persoControlle == 5 && jeu.equipement.arwellSword) // arwell's sword :p
                {
                    // Reached only when the arwellSword flag is set; without it, character 5 gets
                    // no attack here.
                    if (active == 0)
                    {
                        player.velocity = 0;
                        active = 1;
                        timer = Constantes.SwordDuration;
                        if (jeu.son == 1)
                            jeu.sword_sound.Play();
                        player.crache = true;
                        Player.changeAnimation(playerAnimations.arwellattack, player, 40);
                    }
                }

                // Characters numbered 6 and up shoot on every press.
                if (jeu.persoControlle >= 6)
                {
                    createFireBall(jeu, player, fireballs);
                }
            }

            // Example with SwordDuration 10 set on this call: the timer reads 9 after this block,
            // reaches 0 on the tenth call, and the swing clears on the eleventh.
            if (active == 1)
            {
                if (timer <= 0)
                {
                    active = 0;
                }
                else timer--;
            }

            // Facing right (face 1), the sword sits at player.x+18, otherwise at player.x-23, 3 px
            // below the player's top. A swing still active for any character other than 3 or 5 is
            // cleared by the final else.
            if (active == 1 && jeu.persoControlle == 3)
            {
                if (player.face == 1)
                {
                    x = (int)player.x + 18;
                    y = (int)player.y + 3;
                }
                else
                {
                    x = (int)player.x - 23;
                    y = (int)player.y + 3;
                }

                // Bounds are refreshed on each call so they match the sprite in use.
                w = Sword_image.Width;
                h = Sword_image.Height;
            }
            else if (active == 1 && jeu.persoControlle == 5)
            {
                // The lance sits 29 px to the side the player faces and 9 px below its top.
                if (player.face == 1)
                {
                    x = (int)player.x + 29;
                    y = (int)player.y + 9;
                }
                else
                {
                    x = (int)player.x - 29;
                    y = (int)player.y + 9;
                }
                w = lance.Width;
                h = lance.Height;
            }
            else
                if (active == 1)
                    active = 0;
        }
        /// <summary>
        /// Subtracts the camera origin startX and startY to get screen positions. The art is
        /// flipped when face is 1, so the unflipped sprites face left.
        /// </summary>
        public void drawSword(SpriteBatch spriteBatch, GameObject player, Gestion jeu, int startX, int startY)
        {
            if (active == 1 && jeu.persoControlle == 3)
            {
                Vector2 position = new Vector2(x - startX, y - startY);
                Rectangle source = new Rectangle(0, 0, w, h);
                if (player.face == 1)
                {
                    // A jeu.power other than 0 swaps in the fire sword texture, cut with the plain
                    // sword's width and height.
                    if (jeu.power == 0)
                        spriteBatch.Draw(Sword_image, position, source, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0.0f);
                    else
                        spriteBatch.Draw(FireSword, position, source, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0.0f);
                }
                else
                {
                    if (jeu.power == 0)
                        spriteBatch.Draw(Sword_image, position, source, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
                    else
                        spriteBatch.Draw(FireSword, position, source, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
                }
            }
            else if (active == 1 && jeu.persoControlle == 5)
            {
                Vector2 position = new Vector2(x - startX, y - startY);
                // The lance is drawn from a fixed 40×30 region, whatever w and h hold.
                Rectangle source = new Rectangle(0, 0, 40, 30);
                if (player.face == 1)
                    spriteBatch.Draw(lance, position, source, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0.0f);
                else
                    spriteBatch.Draw(lance, position, source, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
            }
        }
        public void swordCollision(Map map, Gestion jeu, Particles explosion, GameTime gametime)
        {
        }
        /// <summary>
        /// Writes one shot at index nombreFireballs when under the limit, which is 4 for characters
        /// 6 to 9 and 3 for all others; at the limit the call does nothing. The fireballs array
        /// must hold at least that many entries.
        /// </summary>
        public void createFireBall(Gestion jeu, GameObject player, Sword[] fireballs)
        {
            int limite;
            if (jeu.persoControlle == 6 || jeu.persoControlle == 7 || jeu.persoControlle == 8 || jeu.persoControlle == 9)
                limite = 4;
            else limite = 3;
            if (nombreFireballs < limite)
            {
                // After the sound plays, fireBallSoundTimer is set to 10, and later shots stay
                // silent until it is back at or below zero.
                if (jeu.son == 1 && jeu.fireBallSoundTimer <= 0)
                {
                    jeu.fireball_sound.Play();
                    jeu.fireBallSoundTimer = 10;
                }
                // Shot size comes from this instance's fireball texture, whatever the character.
                fireballs[nombreFireballs].w = FireBallImage.Width;
                fireballs[nombreFireballs].h = FireBallImage.Height;
                // Facing right, shots start 18 px ahead and 10 px down, or 55 px ahead and 25 px
                // down for characters 6 to 9. Facing left, they start at player.x, except for
                // character 1, whose shots start at player.x+10.
                if (jeu.persoControlle == 1)
                {
                    if (player.face == 1)
                    {
                        fireballs[nombreFireballs].x = (int)player.x + 18;
                        fireballs[nombreFireballs].y = (int)player.y + 10;
                        fireballs[nombreFireballs].direction = 1;
                    }
                    else
                    {
                        fireballs[nombreFireballs].x = (int)player.x + 10;
                        fireballs[nombreFireballs].y = (int)player.y + 10;
                        fireballs[nombreFireballs].direction = 0;
                    }
                }
                else if (jeu.persoControlle == 6 || jeu.persoControlle == 7 || jeu.persoControlle == 8 || jeu.persoControlle == 9)
                {
                    if (player.face == 1)
                    {
                        fireballs[nombreFireballs].x = (int)player.x + 55;
                        fireballs[nombreFireballs].y = (int)player.y + 25;
                        fireballs[nombreFireballs].direction = 1;
                    }
                    else
                    {
                        fireballs[nombreFireballs].x = (int)player.x;
                        fireballs[nombreFireballs].y = (int)player.y + 25;
                        fireballs[nombreFireballs].direction = 0;
                    }
                }
                else
                {
                    if (player.face == 1)
                    {
                        fireballs[nombreFireballs].x = (int)player.x + 18;
                        fireballs[nombreFireballs].y = (int)player.y + 10;
                        fireballs[nombreFireballs].direction = 1;
                    }
                    else
                    {
                        fireballs[nombreFireballs].x = (int)player.x;
                        fireballs[nombreFireballs].y = (int)player.y + 10;
                        fireballs[nombreFireballs].direction = 0;
                    }
                }

                nombreFireballs++;
            }
        }
        /// <summary>
        /// Moves each live shot 18 px per call for characters 6 and up and 12 px otherwise. It
        /// removes shots whose x leaves the 640 px band that starts at startX; startY is not used.
        /// </summary>
        public void doFireballs(Gestion jeu, int startX, int startY, Sword[] fireballs)
        {
            int i;

            for ( i = 0 ; i < nombreFireballs ; i++)
            {
                if (fireballs[i].direction == 1)
                {
                    if (jeu.persoControlle >= 6)
                        fireballs[i].x += 18;
                    else fireballs[i].x += 12;
                }
                else
                {
                    if (jeu.persoControlle >= 6)
                        fireballs[i].x -= 18;
                    else fireballs[i].x -= 12;
                }

                // sinus
                if (jeu.persoControlle == 3)
                {
                    // The offset -10·sin(x/8) is added to the current y on every call, so the path
                    // is the running sum of those steps. Example: at x 100, sin(12.5) ≈ -0.07 adds
                    // 0.66, and the int cast drops it, so y stays unchanged.
                    double conv = fireballs[i].y;
                    conv += -10 * System.Math.Sin(fireballs[i].x / 8.0);
                    fireballs[i].y = (int)conv;
                }

                // tir 
                if (fireballs[i].x < startX || fireballs[i].x > startX + 640)
                {
                    // supprimer
                    fireballs[i].x = fireballs[nombreFireballs - 1].x;
                    fireballs[i].y = fireballs[nombreFireballs - 1].y;
                    fireballs[i].direction = fireballs[nombreFireballs - 1].direction;

                    // The last live shot's x, y and direction were copied into slot i. Shrinking
                    // the count and stepping i back makes the loop process that moved shot, which
                    // has not been moved yet on this call. When i is the last slot, the shot
                    // copies onto itself and the loop ends.
                    nombreFireballs--;
                    i--;
                }
            }

        }
        /// <summary>
        /// For character 1, hyperFire selects the plasma ball and otherwise the fireball is drawn;
        /// characters 6 and up draw this instance's Bullet, and all others draw the fireball.
        /// Right-moving shots draw the whole texture, while left-moving ones draw a 20×20 region
        /// flipped horizontally.
        /// </summary>
        public void drawFireballs(SpriteBatch spriteBatch, Gestion jeu, int startX, int startY, Sword[] fireballs)
        {
            int i;
            if (jeu.persoControlle == 1)
            {
                for (i = 0; i < nombreFireballs; i++)
                {
                    if (fireballs[i].direction == 1)
                    {
                        if (jeu.equipement.hyperFire)
                            spriteBatch.Draw(fireballs[i].PlasmaBallImage, new Vector2(fireballs[i].x - startX, fireballs[i].y - startY), Color.White);
                        else spriteBatch.Draw(fireballs[i].FireBallImage, new Vector2(fireballs[i].x - startX, fireballs[i].y - startY), Color.White);
                    }
                    else
                    {
                        Rectangle source = new Rectangle(0, 0, 20, 20);
                        if (jeu.equipement.hyperFire)
                            spriteBatch.Draw(fireballs[i].PlasmaBallImage, new Vector2(fireballs[i].x - startX, fireballs[i].y - startY), source, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0.0f);
                        else spriteBatch.Draw(fireballs[i].FireBallImage, new Vector2(fireballs[i].x - startX, fireballs[i].y - startY), source, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0.0f);
                    }
                }
            }
            else
                if (jeu.persoControlle >= 6)
                {
                    for (i = 0; i < nombreFireballs; i++)
                    {
                        if (fireballs[i].direction == 1)
                        {
                            spriteBatch.Draw(Bullet, new Vector2(fireballs[i].x - startX, fireballs[i].y - startY), Color.White);
                        }
                        else
                        {
                            Rectangle source = new Rectangle(0, 0, 20, 20);

                            spriteBatch.Draw(Bullet, new Vector2(fireballs[i].x - startX, fireballs[i].y - startY), source, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0.0f);
                        }
                    }
                }
                else
                {
                    for (i = 0; i < nombreFireballs; i++)
                    {
                        if (fireballs[i].direction == 1)
                        {
                            spriteBatch.Draw(fireballs[i].FireBallImage, new Vector2(fireballs[i].x - startX, fireballs[i].y - startY), Color.White);
                        }
                        else
                        {
                            Rectangle source = new Rectangle(0, 0, 20, 20);

                            spriteBatch.Draw(fireballs[i].FireBallImage, new Vector2(fireballs[i].x - startX, fireballs[i].y - startY), source, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0.0f);
                        }
                    } // fin for
                } // fin else

        }
        public void drawFireballsLights(SpriteBatch spriteBatch, Gestion jeu, int startX, int startY, Sword[] fireballs)
        {

            for (int i = 0; i < nombreFireballs; i++)
            {
                // The origin (20,20) puts that point of the light texture on the shot's position,
                // and the last argument sets the layer depth to 1.0.
                spriteBatch.Draw(lightTexture, new Vector2(fireballs[i].x - startX, fireballs[i].y - startY), null, Color.White, 0f, new Vector2(20, 20), 1.0f, 0, 1.0f);
            }
        }
    }
}
