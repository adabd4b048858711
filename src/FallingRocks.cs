/*
 * Manages falling rocks in a level. initRocks fills slots of a shared array counted by
 * jeu.nombreRocks, doRocks moves and removes rocks on each update, and drawRocks renders them
 * relative to the camera at Map.startX and Map.startY. Live rocks occupy slots 1 through
 * nombreRocks, so slot 0 stays unused. A rock rests until the player passes beneath it, then falls
 * until the map reports an impact or it leaves the active area. It is removed by moving the last
 * live rock into its slot.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Calbedex
{
    class FallingRocks
    {
        public float x;
        public float y;
        /// <summary>
        /// Spawn position, kept unchanged while the rock falls so the tile at that spot can be
        /// rewritten through Map.TransformRockIntoTile once the rock leaves the active area.
        /// </summary>
        public float beginX;
        public float beginY;
        public int w;
        public int h;
        public bool isFalling;

        public FallingRocks()
        {
            beginY = beginX = y = x = 0;
            w = 64;
            h = 64;
            isFalling = false;
        }

        //permet la création des rochers tombant dans le niveau 4
        public static void initRocks(Gestion jeu, FallingRocks[] rocks, int x , int y, int tileset)
        {
            // The counter is raised before the slot is written, so the first rock lands in slot 1
            // and every loop runs from 1 to nombreRocks inclusive.
            jeu.nombreRocks++;
            if (jeu.nombreRocks < Constantes.ROCKS_MAX)
            {

                rocks[jeu.nombreRocks].x = rocks[jeu.nombreRocks].beginX = x;
                rocks[jeu.nombreRocks].y = rocks[jeu.nombreRocks].beginY = y;
                // Tileset 4 uses 64 by 64 rocks; any other tileset uses 32 by 32.
                if (tileset == 4)
                {
                    rocks[jeu.nombreRocks].w = 64;
                    rocks[jeu.nombreRocks].h = 64;
                }
                else
                {
                    rocks[jeu.nombreRocks].w = 32;
                    rocks[jeu.nombreRocks].h = 32;
                }
                rocks[jeu.nombreRocks].isFalling = false;
                
            }
        }

        //permet de donner vie aux rochers
        public static void doRocks(Gestion jeu, FallingRocks[] rocks, Map map,Particles explosion,GameTime gameTime,GameObject player)
        {
            for (int i = 1; i <= jeu.nombreRocks; i++)
            {
                if (rocks[i].isFalling)
                {
                    // Falls a fixed 5 pixels per call, with y growing downward on screen.
                    rocks[i].y += 5;
                    if (Map.checkExplodingRocks(rocks[i], jeu) == 1)
                    {

                        // The explosion is centred on the rock: half of 64 is 32 for tileset 4,
                        // and half of 32 is 16 otherwise.
                        if (map.GetTileset() == 4)
                            explosion.AddExplosion(rocks[i].x + 32, rocks[i].y + 32, 8, 30, 1000, gameTime);
                        else
                            explosion.AddExplosion(rocks[i].x + 16, rocks[i].y + 16, 8, 30, 1000, gameTime);

                        if (jeu.son == 1)
                            jeu.destroy_sound.Play();
                        // Removal copies the last live rock into slot i and shrinks the count, so
                        // rock order is not kept but the array never has gaps.
                        rocks[i].x = rocks[jeu.nombreRocks].x;
                        rocks[i].y = rocks[jeu.nombreRocks].y;
                        rocks[i].beginX = rocks[jeu.nombreRocks].beginX;
                        rocks[i].beginY = rocks[jeu.nombreRocks].beginY;
                        rocks[i].isFalling = rocks[jeu.nombreRocks].isFalling;
                        jeu.nombreRocks -= 1;
                    }
                }
                else
                {
                    // A resting rock starts falling once the player's x lies within its width and
                    // the player is lower on screen. For example, a rock at x 320 with w 64
                    // triggers for player x from 320 to 384.
                    if (player.x >= rocks[i].x && player.x <= rocks[i].x + rocks[i].w)
                        if(player.y > rocks[i].y)
                        rocks[i].isFalling = true;
                }
                if (rockOnScreen(rocks[i]) == 0)
                {
                    // Dividing the spawn pixel position by 32 gives the tile cell, so beginX 320
                    // and beginY 96 give cell (10, 3).
                    map.TransformRockIntoTile((int)rocks[i].beginX / 32, (int)rocks[i].beginY / 32, 1);
                    rocks[i].x = rocks[jeu.nombreRocks].x;
                    rocks[i].y = rocks[jeu.nombreRocks].y;
                    rocks[i].beginX = rocks[jeu.nombreRocks].beginX;
                    rocks[i].beginY = rocks[jeu.nombreRocks].beginY;
                    rocks[i].isFalling = rocks[jeu.nombreRocks].isFalling;
                    jeu.nombreRocks -= 1;
                }
            }
        }

        //permet d'afficher les rochers
        public static void drawRocks(Gestion jeu, FallingRocks[] rocks, SpriteBatch spriteBatch, Map map)
        {
            for (int i = 1; i <= jeu.nombreRocks; i++)
            {
                Rectangle rectRock = new Rectangle(0, 0, rocks[i].w, rocks[i].h);
                // Drawing at the centre with an origin of half the size puts the sprite's top-left
                // at x minus startX. Tileset 4 uses jeu.rock and other tilesets use jeu.rock2.
                if(map.GetTileset() == 4)
                    spriteBatch.Draw(jeu.rock, new Vector2(rocks[i].x + rocks[i].w/2 - Map.startX, rocks[i].y + rocks[i].h/2 - Map.startY), rectRock, Color.White, 0f, new Vector2(rocks[i].w / 2, rocks[i].h / 2), 1f, SpriteEffects.None, 0f);
                else
                    spriteBatch.Draw(jeu.rock2, new Vector2(rocks[i].x + rocks[i].w / 2 - Map.startX, rocks[i].y + rocks[i].h / 2 - Map.startY), rectRock, Color.White, 0f, new Vector2(rocks[i].w / 2, rocks[i].h / 2), 1f, SpriteEffects.None, 0f);
            }
        }


        //permet de détecter s'il le rocher est sur l'écran
        public static int rockOnScreen(FallingRocks rocks)
        {
            // Returns 1 while the rock lies in a band running from one screen of 640 by 480 before
            // the camera to two screens past it. For example, startX 1000 keeps x strictly between
            // 360 and 2280.
            if (rocks.x > Map.startX - 640 && rocks.x < Map.startX + 1280 &&
                 rocks.y > Map.startY - 480 && rocks.y < Map.startY + 960)
                return 1;
            else
                return 0;
        }
    }
}
