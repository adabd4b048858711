using Microsoft.Xna.Framework.Graphics;

namespace Calbedex
{
    // PLACEHOLDER: members only, see issue 4.
    class Plateformes
    {
        public float x, y;
        public int w, h, type, player_dessus;

        public static void initPlateforme(Gestion jeu, Plateformes[] plateformes, int x, int y, int tile) { }

        public static void doPlateforme(Gestion jeu, Plateformes[] plateformes, GameObject player, Map map) { }
        public static void drawPlateforme(Gestion jeu, Plateformes[] plateformes, SpriteBatch spriteBatch, int tileset) { }
    }
}
