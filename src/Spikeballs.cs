/*
 * Moves and draws spiked balls that patrol back and forth along one axis. initSpikeballs fills the
 * shared array from slot 1 upward and counts the balls in jeu.nombreSpikeballs. doSpikeballs and
 * drawSpikeballs both loop over slots 1 to that count, so they depend on that same counter. Each
 * update moves a ball by a fixed speed and turns it at the ends of a range measured from its start
 * point, or when Map.checkReturn reports 1. Drawing also advances each ball's spin, and
 * spikeballsOnScreen tests one ball against a window around the camera offset.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace Calbedex
{
    class Spikeballs
    {
        /// <summary>
        /// x and y hold the current position; beginX and beginY hold the start point that bounds
        /// the patrol range.
        /// </summary>
        public float x = 0, y = 0, beginX = 0, beginY = 0;
        /// <summary>
        /// Type 2 moves vertically and any other type horizontally; longueur_deplacement is the
        /// range in 32-pixel units.
        /// </summary>
        public int type = 0, longueur_deplacement = 0, direction = 0;
        public int w=0, h=0;
        public float rotation = 0;
        
        /// <summary>
        /// Sets a 64 by 64 size, used both for the draw source rectangle and for the rotation
        /// origin.
        /// </summary>
        public Spikeballs(ContentManager Content)
        {
            w = 64;
            h = 64;
            rotation = 0;
        }

        public static void initSpikeballs(Gestion jeu, Spikeballs[] spikeball,
            int x, int y, int type)
        {
            // The counter is raised before use, so slot 0 is never filled and the first ball goes
            // in slot 1; past 24 nothing is added.
            if (jeu.nombreSpikeballs < Constantes.SPIKEBALLS_MAX - 1)
            {
                jeu.nombreSpikeballs += 1;
                spikeball[jeu.nombreSpikeballs].beginX = spikeball[jeu.nombreSpikeballs].x = x;
                spikeball[jeu.nombreSpikeballs].beginY = spikeball[jeu.nombreSpikeballs].y = y;  
                spikeball[jeu.nombreSpikeballs].type = type;
                // Ten units of 32 pixels give a patrol range of 320 pixels beyond the start point.
                spikeball[jeu.nombreSpikeballs].longueur_deplacement = 10;

                // Vertical balls start with direction 2, which moves up; horizontal balls start
                // with 1, which moves right.
                if (spikeball[jeu.nombreSpikeballs].type == 2)
                    spikeball[jeu.nombreSpikeballs].direction = 2;
                else
                    spikeball[jeu.nombreSpikeballs].direction = 1;
            }
        }

        public static void doSpikeballs(Gestion jeu, Spikeballs[] spikeball, Map map)
        {
            for (int i = 1; i <= jeu.nombreSpikeballs; i++)
            {
                if (spikeball[i].type == 2)
                {
                    // TYPE 2 : DEPLACEMENT VERTICALE
                    if (spikeball[i].direction == 2)
                        spikeball[i].y -= Constantes.SPIKEBALLS_SPEED;
                    else
                        spikeball[i].y += Constantes.SPIKEBALLS_SPEED;
                    // Vertical directions are 2 for up and 3 for down, a step of 4 pixels per call.
                    if (spikeball[i].y > spikeball[i].beginY +
                        spikeball[i].longueur_deplacement * 32)
                        spikeball[i].direction = 2;

                    // On its first update a new type 2 ball steps above beginY, and this turns it
                    // downward in the same call, so it then patrols from beginY down to about
                    // beginY + 320.
                    if (spikeball[i].y < spikeball[i].beginY)
                        spikeball[i].direction = 3;

                    // This runs after the range tests, so a hit reverses whatever direction they
                    // have just set.
                    if (Map.checkReturn(spikeball[i], jeu) == 1)
                    {
                        if (spikeball[i].direction == 2)
                            spikeball[i].direction = 3;
                        else
                            spikeball[i].direction = 2;
                    }
                }
                else
                {
                    // AUTRES TYPES : DEPLACEMENT HORIZONTALE
                    if (spikeball[i].direction == 1)
                        spikeball[i].x += Constantes.SPIKEBALLS_SPEED;
                    else
                        spikeball[i].x -= Constantes.SPIKEBALLS_SPEED;

                    // Horizontal directions are 1 for right and 0 for left. Example: with beginX
                    // 100 the ball turns left once x exceeds 420 and turns right once x drops
                    // below 100.
                    if (spikeball[i].x > spikeball[i].beginX +
                        spikeball[i].longueur_deplacement * 32)
                        spikeball[i].direction = 0;

                    if (spikeball[i].x < spikeball[i].beginX)
                        spikeball[i].direction = 1;

                    if (Map.checkReturn(spikeball[i], jeu) == 1)
                    {
                        if (spikeball[i].direction == 1)
                            spikeball[i].direction = 0;
                        else
                            spikeball[i].direction = 1;
                    }
                }
            }
        }

        public static void drawSpikeballs(Gestion jeu, 
            Spikeballs[] spikeball, SpriteBatch spriteBatch)
        {

            for (int i = 1; i <= jeu.nombreSpikeballs; i++)
            {
                Rectangle source = new Rectangle(0, 0, spikeball[i].w, spikeball[i].h);
                // Adding half the size to the position and using that half as the origin makes the
                // sprite spin around its centre. Its top-left corner stays at x and y minus the
                // camera offset.
                spriteBatch.Draw(jeu.spikeball, new Vector2(spikeball[i].x + (spikeball[i].w / 2) - Map.startX,
                    spikeball[i].y + (spikeball[i].h / 2) - Map.startY), source, Color.White, spikeball[i].rotation,
                    new Vector2(spikeball[i].w / 2, spikeball[i].h / 2),
                    1.0f, SpriteEffects.None, 0.0f);

                // Rotation is in radians for SpriteBatch.Draw: 30 degrees a frame, reset after a
                // full turn.
                spikeball[i].rotation += MathHelper.ToRadians(30f);
                // The spin advances once per draw call, not once per doSpikeballs update.
                if (spikeball[i].rotation >= MathHelper.TwoPi)
                    spikeball[i].rotation = 0f;
            }
        }

        public static int spikeballsOnScreen(Spikeballs spikeball)
        {
            // Example: with Map.startX at 1000, a ball counts as on screen only for 360 < x <
            // 2280; the vertical limits run from startY - 480 to startY + 960.
            if (spikeball.x <= Map.startX - 20 * 32 ||
                spikeball.x >= Map.startX + 40 * 32 ||
                spikeball.y <= Map.startY - 15 * 32 ||
                spikeball.y >= Map.startY + 30 * 32)
                return 0;

            // The result is an int, with 1 for inside the window and 0 for outside.
            return 1;
        }
    }
}
