using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Calbedex
{
    // PLACEHOLDER: members only, see issue 3.
    class Map
    {
        public static int startX, startY, MaxX, tileset, backgroundNumber, weatherType;

        public Map(Gestion jeu, ContentManager Content) { }

        public static void AddTile(int tileX, int tileY, int layer, int tile) { }
        public static void checkEntityToMap(GameObject player, Gestion jeu, ContentManager Content, Plateformes[] plateformes, Menu menu) { }
        public static void doScrolling(GameObject player) { }
        public static void checkMonsterToMap(GameObject entity, Gestion jeu, ContentManager Content, Stars stars) { }
        public static int checkFall(GameObject entity, Gestion jeu, ContentManager Content) { return 0; }
        public static int checkReturn(Spikeballs spikeball, Gestion jeu) { return 0; }
        public static int checkExplodingRocks(FallingRocks rock, Gestion jeu) { return 0; }
        public static int checkBullets(Projectiles bullet, Gestion jeu) { return 0; }

        public void loadMap(Gestion jeu, GameObject player, ContentManager Content, GameObject[] PNJ) { }
        public void changeLevel(Gestion jeu, GameObject player, ContentManager Content, Sword sword, Animations playerAnimations, Lights lumiere, Projectiles projectilesAction, GameObject[] PNJ, CountDown countDown, Plateformes[] plateformes) { }
        public void rechargeLevel(Gestion jeu, GameObject player, ContentManager Content, Lights lumiere, Projectiles projectilesAction, GameObject[] PNJ, Plateformes[] plateformes) { }
        public void DrawMap(SpriteBatch spriteBatch, Rectangle viewportRect, int layer, Gestion jeu, GameObject[] enemies, ContentManager Content, Plateformes[] plateformes, Spikeballs[] spikeballs, GameObject[] boss, GameObject player, Lights lumiere, GameObject[] PNJ, PNJ PNJaction, Saw[] saws, FallingRocks[] rocks, Vehicule vehicule, SmokeParticles smoke, SimpleGameObject[] SmokeEmitters) { }
        public void drawBackground(Rectangle viewportRect, Gestion jeu, SpriteBatch spriteBatch) { }
        public void drawForeground(Rectangle viewportRect, Gestion jeu, SpriteBatch spriteBatch, GameObject player) { }
        public int GetstartX() { return startX; }
        public int GetstartY() { return startY; }
        public int GetTileset() { return tileset; }
        public int GetMaxX() { return MaxX; }
        public int doWarpDoors(GameObject player) { return 0; }
        public void TransformRockIntoTile(int tileX, int tileY, int layer) { }
        public void TransformLightIntoTile(int beginX, int beginY, int tile, int layer) { }
        public void CheckCollisionsToMap(Gestion jeu, Sword sword, Sword[] fireballs, Particles explosion, GameTime gameTime) { }
    }
}
