using Microsoft.Xna.Framework.Graphics;

namespace Calbedex
{
    // PLACEHOLDER: members only, see issue 4.
    class Plateformes
    {
        public float x, y;
        public int type, player_dessus;

        public static void doPlateforme(Gestion jeu, Plateformes[] plateformes, GameObject player, Map map) { }
        public static void drawPlateforme(Gestion jeu, Plateformes[] plateformes, SpriteBatch spriteBatch, int tileset) { }
    }
}
