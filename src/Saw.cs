using Microsoft.Xna.Framework.Graphics;

namespace Calbedex
{
    // PLACEHOLDER: members only, see issue 4.
    class Saw
    {
        public float x, y;
        public int w, h;

        public static void initSaws(Gestion jeu, Saw[] saws, int x, int y, int tile) { }

        public static void doSaws(Gestion jeu, Saw[] saws, Map map) { }
        public static void drawSaws(Gestion jeu, Saw[] saws, SpriteBatch spriteBatch) { }
    }
}
