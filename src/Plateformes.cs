using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Calbedex
{
    /// <summary>
    /// A platform the player can stand on. Types 1 and 2 move left and right, types 3 and 4 up
    /// and down, and type 5 stays still until the player has stood on it for
    /// jeu.plateforme_tombante frames, then falls. Slots are 1-based, from 1 to
    /// jeu.nombrePlateformes. Map.checkEntityToMap lands the player and sets player_dessus;
    /// doPlateforme moves the platforms and carries him.
    /// </summary>
    class Plateformes
    {
        public float x, y, beginX, beginY;
        public int w, h, type, player_dessus;
        // direction is +1 (right or down) or -1 (left or up); timer counts the frames stood on a
        // falling platform.
        public int longueur_deplacement, direction, timer;

        public Plateformes()
        {
            w = 96;
            h = 16;
        }

        /// <summary>
        /// Fills the next slot from a map tile at world pixels x, y. Tiles 61-68: type 1, moves
        /// right first over 2 to 16 tiles; 69-75: type 3, moves down first over 2 to 14 tiles;
        /// 145, 146: type 2, moves left first over 6 or 10 tiles; 147, 148: type 4, moves up first
        /// over 6 or 10 tiles; 149: type 5, the falling platform.
        /// </summary>
        public static void initPlateforme(Gestion jeu, Plateformes[] plateformes, int x, int y, int tile)
        {
            // The count is raised before the slot is filled, so slot 0 stays unused. It stops at 49, the last slot,
            // because the loops here and in Player.cs read plateformes[1..nombrePlateformes].
            if (jeu.nombrePlateformes < Constantes.PLATEFORMES_MAX - 1)
            {
                jeu.nombrePlateformes++;
                Plateformes p = plateformes[jeu.nombrePlateformes];
                p.x = p.beginX = x;
                p.y = p.beginY = y;
                p.player_dessus = p.timer = 0;
                p.direction = 1;
                if (tile == Constantes.PLATEFORME_TOMBANTE)
                    p.type = 5;
                else if (tile >= Constantes.PLATEFORMES_TILES_DEBUT)
                {
                    // These start at the far end of their range and come back towards its start.
                    p.type = tile <= 146 ? 2 : 4;
                    p.longueur_deplacement = (tile - Constantes.PLATEFORMES_TILES_DEBUT) % 2 == 0 ? 6 : 10;
                    p.direction = -1;
                    if (p.type == 2)
                        p.beginX -= p.longueur_deplacement * 32;
                    else
                        p.beginY -= p.longueur_deplacement * 32;
                }
                else
                {
                    p.type = tile <= 68 ? 1 : 3;
                    p.longueur_deplacement = 2 * (tile - (tile <= 68 ? 60 : 68));
                }
            }
        }

        /// <summary>
        /// Moves every platform by PLATEFORM_SPEED along its range, turning at either end, or
        /// drops a falling platform by FALLING_SPEED. A platform with player_dessus == 1 takes the
        /// player along: the same x step, and his feet on its top.
        /// </summary>
        public static void doPlateforme(Gestion jeu, Plateformes[] plateformes, GameObject player, Map map)
        {
            for (int i = 1; i <= jeu.nombrePlateformes; i++)
            {
                Plateformes p = plateformes[i];
                float oldX = p.x;
                if (p.type == 5)
                {
                    if (p.player_dessus == 1)
                        p.timer++;
                    // Once the count is reached it falls on, ridden or not, and is dropped when
                    // it is below the view: the last slot is swapped into this one.
                    if (p.timer > 0 && p.timer >= jeu.plateforme_tombante)
                    {
                        p.y += Constantes.FALLING_SPEED;
                        if (p.y > Map.startY + 480)
                        {
                            plateformes[i] = plateformes[jeu.nombrePlateformes];
                            plateformes[jeu.nombrePlateformes] = p;
                            jeu.nombrePlateformes--;
                            i--;
                            continue;
                        }
                    }
                }
                else if (p.type < 3)
                    p.x = step(p, p.x, p.beginX);
                else
                    p.y = step(p, p.y, p.beginY);

                if (p.player_dessus == 1)
                {
                    player.x += p.x - oldX;
                    player.y = p.y - player.h;
                }
            }
        }

        /// <summary>
        /// Returns the position one step further along the range that starts at begin, and turns
        /// the platform round when the step reaches either end.
        /// </summary>
        private static float step(Plateformes p, float pos, float begin)
        {
            pos += Constantes.PLATEFORM_SPEED * p.direction;
            if (pos >= begin + p.longueur_deplacement * 32)
                p.direction = -1;
            if (pos <= begin)
                p.direction = 1;
            return pos;
        }

        /// <summary>
        /// Draws each platform at its world position minus the scroll. The sheet holds one row per
        /// tileset (wrapping round if it has fewer rows), moving platforms in the first w pixels
        /// and the falling one in the next w.
        /// </summary>
        public static void drawPlateforme(Gestion jeu, Plateformes[] plateformes, SpriteBatch spriteBatch, int tileset)
        {
            for (int i = 1; i <= jeu.nombrePlateformes; i++)
            {
                Plateformes p = plateformes[i];
                Rectangle source = new Rectangle(p.type == 5 ? p.w % jeu.plateforme.Width : 0,
                    tileset % (jeu.plateforme.Height / p.h) * p.h, p.w, p.h);
                spriteBatch.Draw(jeu.plateforme, new Vector2(p.x - Map.startX, p.y - Map.startY), source, Color.White);
            }
        }
    }
}
