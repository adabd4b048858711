using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Calbedex
{
    /// <summary>
    /// A spinning saw that moves back and forth from its start point like a spikeball: left and
    /// right for types 1 and 3 (3 at twice the speed), up and down for type 2. Slots are 1-based,
    /// from 1 to jeu.nombreSaws; Player.collideSaw does the damage.
    /// </summary>
    class Saw
    {
        public float x, y, beginX, beginY;
        public int w, h, type, longueur_deplacement, direction;
        public float rotation;

        public Saw()
        {
            w = 64;
            h = 64;
        }

        /// <summary>
        /// Fills the next slot from a map tile at world pixels x, y: tile 160 gives type 1, 161
        /// type 2 and 162 type 3. Every saw starts moving right or down over a 10-tile range.
        /// </summary>
        public static void initSaws(Gestion jeu, Saw[] saws, int x, int y, int tile)
        {
            // The count is raised before the slot is filled, so slot 0 stays unused. It stops at 24, the last slot,
            // because Player.cs reads saws[1..nombreSaws].
            if (jeu.nombreSaws < Constantes.SPIKEBALLS_MAX - 1)
            {
                jeu.nombreSaws++;
                Saw s = saws[jeu.nombreSaws];
                s.x = s.beginX = x;
                s.y = s.beginY = y;
                s.type = tile - Constantes.SAWS_TILES_DEBUT + 1;
                s.longueur_deplacement = 10;
                s.direction = 1;
                s.rotation = 0;
            }
        }

        /// <summary>
        /// Moves every saw one step of SPIKEBALLS_SPEED pixels (twice that for type 3) along its
        /// axis, and turns it round at the start point or at longueur_deplacement tiles from it.
        /// </summary>
        public static void doSaws(Gestion jeu, Saw[] saws, Map map)
        {
            for (int i = 1; i <= jeu.nombreSaws; i++)
            {
                Saw s = saws[i];
                int speed = Constantes.SPIKEBALLS_SPEED * (s.type == 3 ? 2 : 1) * s.direction;
                float pos, begin;
                if (s.type == 2)
                {
                    pos = s.y += speed;
                    begin = s.beginY;
                }
                else
                {
                    pos = s.x += speed;
                    begin = s.beginX;
                }
                if (pos >= begin + s.longueur_deplacement * 32)
                    s.direction = -1;
                if (pos <= begin)
                    s.direction = 1;
            }
        }

        /// <summary>
        /// Draws each saw around its centre, at its world position minus the scroll, and turns
        /// it 0.15 radian further on each call: under half the spacing of the sprite's 16 teeth,
        /// so the spin does not look reversed.
        /// </summary>
        public static void drawSaws(Gestion jeu, Saw[] saws, SpriteBatch spriteBatch)
        {
            for (int i = 1; i <= jeu.nombreSaws; i++)
            {
                Saw s = saws[i];
                Vector2 half = new Vector2(s.w / 2, s.h / 2);
                spriteBatch.Draw(jeu.saw, new Vector2(s.x - Map.startX, s.y - Map.startY) + half,
                    new Rectangle(0, 0, s.w, s.h), Color.White, s.rotation, half, 1f, SpriteEffects.None, 0f);
                s.rotation = (s.rotation + 0.15f) % MathHelper.TwoPi;
            }
        }
    }
}
