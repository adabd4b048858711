using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Calbedex
{
    /// <summary>
    /// The tile world of the current level, shared by the static and the instance members: three
    /// layers of tile ids read from Content/Levels, the camera in startX and startY, the moves of
    /// the player and the other entities against solid tiles, and the entity tiles that DrawMap
    /// turns into live objects once they come within the activity window.
    /// </summary>
    class Map
    {
        public static int startX, startY, MaxX, tileset, backgroundNumber, weatherType;

        // Terrain uses the ids Constantes leaves free: 1 to 40 are solid ground and walls, 87 and
        // 88 water, 89 and 90 lava, 91 and 92 spikes. Every other free id is scenery.
        const int SolFin = 40, Eau = 87, EauFin = 88, Lave = 89, LaveFin = 90, Pics = 91, PicsFin = 92;

        // Layers 1 to 3, index 0 unused. Layer 1 holds what collides and what the player picks up
        // or triggers; layer 2 is drawn behind it and layer 3 in front of everything.
        static int[,,] tiles = new int[4, Constantes.MaxMapX, Constantes.MaxMapY];
        static int largeur, hauteur, fondNiveau, meteoNiveau, musiqueNiveau, scriptNiveau, scriptGlobalSuivant, nombrePortes;
        static int[] scriptsGlobaux = new int[0];
        static Point[] portes = new Point[20];
        static bool portesFermees, finDuJeu;

        ContentManager content;

        public Map(Gestion jeu, ContentManager Content)
        {
            content = Content;
        }

        static string cheminNiveau(int level)
        {
            return Path.Combine(AppContext.BaseDirectory, "Content", "Levels", "level" + level + ".txt");
        }

        /// <summary>
        /// Reads level jeu.Level into the three layers and the level's settings, lists its doors,
        /// and puts the player on the start tile with the camera on him.
        /// </summary>
        static void chargerNiveau(Gestion jeu, GameObject player)
        {
            Array.Clear(tiles, 0, tiles.Length);
            largeur = hauteur = scriptNiveau = scriptGlobalSuivant = 0;
            scriptsGlobaux = new int[0];
            jeu.smokeType = jeu.vehicleType = meteoNiveau = 0;
            for (int slot = 1; slot <= 6; slot++)
                setPNJ(jeu, slot, 1, 1, 0, 1);
            int couche = 0, ligne = 0, debutX = 2, debutY = 12;

            // One setting a line, "name values": tileset, background, weather, music, start COLUMN
            // ROW (the tile the hero's feet stand in), smoke (jeu.smokeType), vehicle
            // (jeu.vehicleType), script (scene of the script tiles 152), scriptGlobal N... (the
            // global scripts that tiles 164 start, in the order the player touches them), pnj SLOT
            // TYPE DIALOGUE SHOP SHOPTYPE. Then "layer 1", "layer 2" and "layer 3", each followed by
            // one line of tile ids a row, every row as long. Lines starting with # are comments.
            foreach (string texte in File.ReadAllLines(cheminNiveau(jeu.Level)))
            {
                string[] m = texte.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (m.Length == 0 || m[0].StartsWith("#"))
                    continue;
                int[] v = Array.ConvertAll(m, s => char.IsDigit(s[0]) ? int.Parse(s) : 0);
                if (couche > 0 && char.IsDigit(m[0][0]))
                {
                    for (int x = 0; x < v.Length; x++)
                        tiles[couche, x, ligne] = v[x];
                    largeur = v.Length;
                    ligne++;
                    hauteur = Math.Max(hauteur, ligne);
                    continue;
                }
                switch (m[0])
                {
                    case "layer": couche = v[1]; ligne = 0; break;
                    case "tileset": tileset = v[1]; break;
                    case "background": fondNiveau = v[1]; break;
                    case "weather": meteoNiveau = v[1]; break;
                    case "music": musiqueNiveau = v[1]; break;
                    case "start": debutX = v[1]; debutY = v[2]; break;
                    case "smoke": jeu.smokeType = v[1]; break;
                    case "vehicle": jeu.vehicleType = v[1]; break;
                    case "script": scriptNiveau = v[1]; break;
                    case "scriptGlobal": scriptsGlobaux = v[1..]; break;
                    case "pnj": setPNJ(jeu, v[1], v[2], v[3], v[4], v[5]); break;
                }
            }
            MaxX = largeur * 32;
            backgroundNumber = fondNiveau;
            weatherType = meteoNiveau;

            // Doors in column order: the last one is the exit, the others pair up first with
            // second, third with fourth.
            nombrePortes = 0;
            for (int x = 0; x < largeur; x++)
                for (int y = 0; y < hauteur; y++)
                    if (tiles[1, x, y] == Constantes.Tile_Door && nombrePortes < portes.Length)
                        portes[nombrePortes++] = new Point(x, y);
            portesFermees = jeu.closeDoors = jeu.activeDoors = false;

            player.x = player.beginx = debutX * 32;
            player.y = player.beginy = (debutY + 1) * 32 - Constantes.HeroSpriteHeight;
            player.dirX = player.dirY = 0;
            jeu.respawnPoint = new Vector2(player.x, player.y);
            startX = startY = 0;
            doScrolling(player);
        }

        /// <summary>
        /// Sets villager slot 1 to 6, the one that tiles 186 to 191 spawn with.
        /// </summary>
        static void setPNJ(Gestion jeu, int slot, int type, int dialogue, int shop, int shopType)
        {
            switch (slot)
            {
                case 1: jeu.PNJType1 = type; jeu.dialoguePNJ1 = dialogue; jeu.PNJshop1 = shop; jeu.PNJshopType1 = shopType; break;
                case 2: jeu.PNJType2 = type; jeu.dialoguePNJ2 = dialogue; jeu.PNJshop2 = shop; jeu.PNJshopType2 = shopType; break;
                case 3: jeu.PNJType3 = type; jeu.dialoguePNJ3 = dialogue; jeu.PNJshop3 = shop; jeu.PNJshopType3 = shopType; break;
                case 4: jeu.PNJType4 = type; jeu.dialoguePNJ4 = dialogue; jeu.PNJshop4 = shop; jeu.PNJshopType4 = shopType; break;
                case 5: jeu.PNJType5 = type; jeu.dialoguePNJ5 = dialogue; jeu.PNJshop5 = shop; jeu.PNJshopType5 = shopType; break;
                case 6: jeu.PNJType6 = type; jeu.dialoguePNJ6 = dialogue; jeu.PNJshop6 = shop; jeu.PNJshopType6 = shopType; break;
            }
        }

        /// <summary>
        /// Start-up load of level jeu.Level; the villager array does not exist yet.
        /// </summary>
        public void loadMap(Gestion jeu, GameObject player, ContentManager Content, GameObject[] PNJ)
        {
            chargerNiveau(jeu, player);
        }

        /// <summary>
        /// Goes on to level jeu.Level + 1 and raises levelMax. Past the last level file, the level
        /// stays and checkEntityToMap opens the end screen.
        /// </summary>
        public void changeLevel(Gestion jeu, GameObject player, ContentManager Content, Sword sword, Animations playerAnimations, Lights lumiere, Projectiles projectilesAction, GameObject[] PNJ, CountDown countDown, Plateformes[] plateformes)
        {
            if (!File.Exists(cheminNiveau(jeu.Level + 1)))
            {
                finDuJeu = true;
                return;
            }
            jeu.Level++;
            jeu.levelMax = Math.Max(jeu.levelMax, jeu.Level);
            sword.nombreFireballs = 0;
            countDown.isActive = false;
            player.state = 0;
            Player.changeAnimation(playerAnimations.idle, player, 40);
            rechargeLevel(jeu, player, Content, lumiere, projectilesAction, PNJ, plateformes);
        }

        /// <summary>
        /// Loads level jeu.Level afresh, clears what the previous play of a level left (entities,
        /// boss, lights, vehicle, hazards) and starts the level's music.
        /// </summary>
        public void rechargeLevel(Gestion jeu, GameObject player, ContentManager Content, Lights lumiere, Projectiles projectilesAction, GameObject[] PNJ, Plateformes[] plateformes)
        {
            chargerNiveau(jeu, player);
            jeu.nombreMonstres = jeu.nombrePNJ = jeu.nombrePlateformes = jeu.nombrePieces = 0;
            jeu.nombreSpikeballs = jeu.nombreSaws = jeu.nombreRocks = jeu.nombreSmokeEmitter = 0;
            projectilesAction.nombreBullets = 0;
            lumiere.destroyLights();
            jeu.boss_exists = jeu.explode = jeu.explodeToDeath = jeu.explodeToNext = 0;
            jeu.afficheVehicule = jeu.inVehicle = jeu.onScriptGlobal = false;
            if (jeu.persoControlle >= Constantes.Voiture)
                jeu.persoControlle = 1;
            jeu.onwater = jeu.onfirewater = jeu.splashactive = jeu.firesplashactive = 0;
            jeu.plateforme_tombante = Constantes.PLATEFORME_FALLING_TIME;
            player.thinkTime = 0;
            jeu.musicNumber = musiqueNiveau;
            jeu.changeSong(Content);
        }

        /// <summary>
        /// Layer 1 tile at a column and row; columns beyond the map count as wall, rows above and
        /// below it as empty.
        /// </summary>
        static int tuile(int x, int y)
        {
            if (x < 0 || x >= largeur)
                return 1;
            if (y < 0 || y >= hauteur)
                return 0;
            return tiles[1, x, y];
        }

        static bool solide(int t)
        {
            return (t >= 1 && t <= SolFin) || (t >= Constantes.MinCassable && t <= Constantes.MaxCassable) || t == 155 || t == 156;
        }

        // Tile of a pixel, and last tile covered by a span that ends at a pixel (exclusive).
        static int debut(float p) { return (int)Math.Floor(p / 32); }
        static int fin(float p) { return (int)Math.Ceiling(p / 32) - 1; }

        static bool zoneSolide(float x, float y, int w, int h)
        {
            for (int i = debut(x); i <= fin(x + w); i++)
                for (int j = debut(y); j <= fin(y + h); j++)
                    if (solide(tuile(i, j)))
                        return true;
            return false;
        }

        /// <summary>
        /// Moves an entity by dirX, then by dirY, stopping it flush against solid tiles: a wall sets
        /// stopped, a landing sets onGround and ends the fall, a ceiling ends the rise.
        /// </summary>
        static void deplacer(GameObject e)
        {
            e.stopped = false;
            e.x += e.dirX;
            if (e.dirX > 0 && zoneSolide(fin(e.x + e.w) * 32, e.y, 1, e.h))
            {
                e.x = fin(e.x + e.w) * 32 - e.w;
                e.stopped = true;
            }
            else if (e.dirX < 0 && zoneSolide(e.x, e.y, 1, e.h))
            {
                e.x = (debut(e.x) + 1) * 32;
                e.stopped = true;
            }

            e.y += e.dirY;
            e.onGround = false;
            if (e.dirY > 0 && zoneSolide(e.x, fin(e.y + e.h) * 32, e.w, 1))
            {
                e.y = fin(e.y + e.h) * 32 - e.h;
                e.dirY = 0;
                e.onGround = true;
            }
            else if (e.dirY < 0 && zoneSolide(e.x, e.y, e.w, 1))
            {
                e.y = (debut(e.y) + 1) * 32;
                e.dirY = 0;
            }
        }

        public static void AddTile(int tileX, int tileY, int layer, int tile)
        {
            if (tileX >= 0 && tileX < largeur && tileY >= 0 && tileY < hauteur)
                tiles[layer, tileX, tileY] = tile;
        }

        /// <summary>
        /// The player's move of the frame: tiles, then platforms he lands on from above, then what
        /// he touches on layer 1 (items, scene and global-script tiles, spikes, water, lava), then a
        /// fall below the map, which kills. Also applies the door flags and opens the end screen.
        /// </summary>
        public static void checkEntityToMap(GameObject player, Gestion jeu, ContentManager Content, Plateformes[] plateformes, Menu menu)
        {
            if (finDuJeu)
            {
                finDuJeu = false;
                menu.onMenu = true;
                menu.menuType = Constantes.endMenu;
                menu.initialisation = false;
                return;
            }
            // The menus draw their own background and weather; play shows the level's again.
            backgroundNumber = fondNiveau;
            weatherType = meteoNiveau;
            if (jeu.closeDoors)
                portesFermees = true;
            if (jeu.activeDoors)
                portesFermees = false;
            jeu.closeDoors = jeu.activeDoors = false;

            float basAvant = player.y + player.h;
            bool monte = player.dirY < 0;
            deplacer(player);

            for (int i = 1; i <= jeu.nombrePlateformes; i++)
            {
                Plateformes p = plateformes[i];
                p.player_dessus = 0;
                if (!monte && player.x + player.w > p.x && player.x < p.x + p.w && basAvant <= p.y && player.y + player.h >= p.y)
                {
                    player.y = p.y - player.h;
                    player.dirY = 0;
                    player.onGround = true;
                    p.player_dessus = 1;
                }
            }

            bool pique = false, eau = false, lave = false;
            for (int i = debut(player.x); i <= fin(player.x + player.w); i++)
                for (int j = debut(player.y); j <= fin(player.y + player.h); j++)
                {
                    int t = tuile(i, j);
                    if (t >= Constantes.TILES_POWER_UPS && t <= Constantes.TILES_POWER_UPS_FIN)
                    {
                        tiles[1, i, j] = 0;
                        jeu.getItem(t - Constantes.TILES_POWER_UPS, menu);
                    }
                    // A seen scene does not replay: Script raises scriptnumberMax at its end.
                    else if (t == Constantes.TileScript && !jeu.onScript && scriptNiveau > jeu.scriptnumberMax)
                    {
                        jeu.onScript = true;
                        jeu.scriptnumber = scriptNiveau;
                    }
                    else if (t == Constantes.TileScriptGlobal && !jeu.onScriptGlobal && scriptsGlobaux.Length > 0)
                    {
                        // The whole column of global-script tiles starts one script, once.
                        for (int k = 0; k < hauteur; k++)
                            if (tiles[1, i, k] == Constantes.TileScriptGlobal)
                                tiles[1, i, k] = 0;
                        jeu.onScriptGlobal = true;
                        jeu.scriptGlobal = scriptsGlobaux[Math.Min(scriptGlobalSuivant++, scriptsGlobaux.Length - 1)];
                    }
                    else if (t >= Pics && t <= PicsFin)
                        pique = true;
                    else if (t >= Eau && t <= EauFin)
                    {
                        if (!eau && jeu.onwater == 0)
                            jeu.setSplash(i, j, 1);
                        eau = true;
                    }
                    else if (t >= Lave && t <= LaveFin)
                    {
                        if (!lave && jeu.onfirewater == 0)
                            jeu.setSplash(i, j, 2);
                        lave = true;
                    }
                }
            jeu.onwater = eau ? 1 : 0;
            jeu.onfirewater = lave ? 1 : 0;

            if (pique)
            {
                if (jeu.son == 1 && jeu.invincible == 0)
                    jeu.pics_sound.Play();
                Player.playerHurt(jeu, player, 0, -8, 1);
            }
            if (lave || player.y > hauteur * 32)
            {
                jeu.coeurs = 0;
                player.thinkTime = 1;
            }
        }

        /// <summary>
        /// Keeps the player inside a box of limiteW by limiteH pixels at limiteX, limiteY of the
        /// screen, without showing anything beyond the map.
        /// </summary>
        public static void doScrolling(GameObject player)
        {
            if (player.x - startX < Constantes.limiteX)
                startX = (int)player.x - Constantes.limiteX;
            if (player.x + player.w - startX > Constantes.limiteX + Constantes.limiteW)
                startX = (int)(player.x + player.w) - Constantes.limiteX - Constantes.limiteW;
            if (player.y - startY < Constantes.limiteY)
                startY = (int)player.y - Constantes.limiteY;
            if (player.y + player.h - startY > Constantes.limiteY + Constantes.limiteH)
                startY = (int)(player.y + player.h) - Constantes.limiteY - Constantes.limiteH;
            startX = Math.Max(0, Math.Min(startX, MaxX - Constantes.ScreenWidth));
            startY = Math.Max(0, Math.Min(startY, hauteur * 32 - Constantes.ScreenHeight));
        }

        /// <summary>
        /// The same move against tiles for monsters, villagers, coins and bosses.
        /// </summary>
        public static void checkMonsterToMap(GameObject entity, Gestion jeu, ContentManager Content, Stars stars)
        {
            deplacer(entity);
        }

        /// <summary>
        /// Returns 1 when no solid tile lies under the leading foot at x + dirX.
        /// </summary>
        public static int checkFall(GameObject entity, Gestion jeu, ContentManager Content)
        {
            float pied = entity.dirX < 0 ? entity.x + entity.dirX : entity.x + entity.dirX + entity.w - 1;
            return solide(tuile(debut(pied), debut(entity.y + entity.h))) ? 0 : 1;
        }

        /// <summary>
        /// Returns 1 when the ball's next 4-pixel step, in its direction, would enter a solid tile.
        /// </summary>
        public static int checkReturn(Spikeballs spikeball, Gestion jeu)
        {
            float x = spikeball.x, y = spikeball.y;
            if (spikeball.type == 2)
                y += spikeball.direction == 2 ? -4 : 4;
            else
                x += spikeball.direction == 1 ? 4 : -4;
            return zoneSolide(x, y, spikeball.w, spikeball.h) ? 1 : 0;
        }

        /// <summary>
        /// Returns 1 when a falling rock reaches a solid tile or leaves the bottom of the map.
        /// </summary>
        public static int checkExplodingRocks(FallingRocks rock, Gestion jeu)
        {
            return zoneSolide(rock.x, rock.y, rock.w, rock.h) || rock.y > hauteur * 32 ? 1 : 0;
        }

        /// <summary>
        /// Returns 1 when a bullet hits a solid tile or leaves the view sideways.
        /// </summary>
        public static int checkBullets(Projectiles bullet, Gestion jeu)
        {
            return zoneSolide(bullet.x, bullet.y, bullet.w, bullet.h) || bullet.x < startX - bullet.w || bullet.x > startX + Constantes.ScreenWidth ? 1 : 0;
        }

        /// <summary>
        /// Turns each entity tile of the layer within the activity window into a live object and
        /// clears it, unless its array is full; then draws the layer's tiles in view from the
        /// level's tileset, a 16-tile-wide grid where tile t sits at column t % 16, row t / 16.
        /// </summary>
        public void DrawMap(SpriteBatch spriteBatch, Rectangle viewportRect, int layer, Gestion jeu, GameObject[] enemies, ContentManager Content, Plateformes[] plateformes, Spikeballs[] spikeballs, GameObject[] boss, GameObject player, Lights lumiere, GameObject[] PNJ, PNJ PNJaction, Saw[] saws, FallingRocks[] rocks, Vehicule vehicule, SmokeParticles smoke, SimpleGameObject[] SmokeEmitters)
        {
            // Layer 2 is drawn first each frame: lights that left the window go back to tiles.
            if (layer == 2)
                lumiere.UpdateParticles(this);

            for (int x = 0; x < largeur; x++)
                for (int y = 0; y < hauteur; y++)
                {
                    int t = tiles[layer, x, y], px = x * 32, py = y * 32;
                    if (t == 0 || px <= startX - 640 || px >= startX + 1280 || py <= startY - 480 || py >= startY + 960)
                        continue;
                    if (((t >= Constantes.TILES_PLATEFORMS && t <= Constantes.TILES_PLATEFORMS_FIN) || (t >= Constantes.PLATEFORMES_TILES_DEBUT && t <= Constantes.PLATEFORME_TOMBANTE)) && jeu.nombrePlateformes < Constantes.PLATEFORMES_MAX - 1)
                        Plateformes.initPlateforme(jeu, plateformes, px, py, t);
                    else if (t >= Constantes.SPIKEBALLS_TILES_DEBUT && t <= Constantes.SPIKEBALLS_TILES_FIN && jeu.nombreSpikeballs < Constantes.SPIKEBALLS_MAX - 1)
                        Spikeballs.initSpikeballs(jeu, spikeballs, px, py, t - Constantes.SPIKEBALLS_TILES_DEBUT + 1);
                    else if (t >= Constantes.SAWS_TILES_DEBUT && t <= Constantes.SAWS_TILES_FIN && jeu.nombreSaws < Constantes.SPIKEBALLS_MAX - 1)
                        Saw.initSaws(jeu, saws, px, py, t);
                    else if (t == Constantes.ROCK && jeu.nombreRocks < Constantes.ROCKS_MAX - 1)
                        FallingRocks.initRocks(jeu, rocks, px, py, tileset);
                    else if (t >= Constantes.TILES_MONSTRES && t <= Constantes.TILES_MONSTRES_FIN && jeu.nombreMonstres < Constantes.MONSTRES_MAX)
                        Monster.initMonster(jeu, enemies, Content, jeu.nombreMonstres, px, py, t - Constantes.TILES_MONSTRES + 1);
                    else if (t >= Constantes.TILES_PNJ && t <= Constantes.TILES_PNJ_FIN && jeu.nombrePNJ < Constantes.maxPNJ)
                        PNJaction.initPNJ(jeu, PNJ, Content, jeu.nombrePNJ, px, py, t - Constantes.TILES_PNJ + 1);
                    else if (t >= Constantes.TILES_BOSS && t <= Constantes.TILES_BOSS_FIN && jeu.boss_exists == 0)
                        Boss.initBoss(jeu, boss, Content, px, py, t - Constantes.TILES_BOSS + 1);
                    else if (t >= Constantes.TileLumiere_debut && t <= Constantes.TileLumiere_fin)
                        lumiere.AddLight(px, py, 1f, x, y, layer, t - Constantes.TileLumiere_debut + 1);
                    else if (t == Constantes.TILE_VOITURE && !jeu.afficheVehicule && !jeu.inVehicle)
                        vehicule.initVehicule(jeu, px, py, 32, true);
                    else if (t == Constantes.TILE_SMOKE && jeu.nombreSmokeEmitter < Constantes.MaxSmokeEmitters)
                        smoke.initSmokeEmitter(jeu, 1, SmokeEmitters, px, py);
                    else
                        continue;
                    tiles[layer, x, y] = 0;
                }

            Texture2D image = Content.Load<Texture2D>("Tilesets//tileset" + tileset);
            for (int x = Math.Max(0, startX / 32); x <= Math.Min(largeur - 1, (startX + Constantes.ScreenWidth) / 32); x++)
                for (int y = Math.Max(0, startY / 32); y <= Math.Min(hauteur - 1, (startY + Constantes.ScreenHeight) / 32); y++)
                {
                    int t = tiles[layer, x, y];
                    // Closed doors take the look of the barrier tile 156.
                    if (t == Constantes.Tile_Door && portesFermees)
                        t = 156;
                    if (t != 0)
                        spriteBatch.Draw(image, new Vector2(x * 32 - startX, y * 32 - startY), new Rectangle(t % 16 * 32, t / 16 * 32, 32, 32), Color.White);
                }
        }

        /// <summary>
        /// Draws background Map.backgroundNumber over the whole view.
        /// </summary>
        public void drawBackground(Rectangle viewportRect, Gestion jeu, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(content.Load<Texture2D>("Backgrounds//background" + backgroundNumber), viewportRect, Color.White);
        }

        /// <summary>
        /// Draws weather Map.weatherType, if any, as a faint overlay of the whole view.
        /// </summary>
        public void drawForeground(Rectangle viewportRect, Gestion jeu, SpriteBatch spriteBatch, GameObject player)
        {
            if (weatherType != 0)
                spriteBatch.Draw(content.Load<Texture2D>("Weather//weather" + weatherType), viewportRect, Color.White * 0.3f);
        }

        public int GetstartX() { return startX; }
        public int GetstartY() { return startY; }
        public int GetTileset() { return tileset; }
        public int GetMaxX() { return MaxX; }

        /// <summary>
        /// Returns 1 when the player stands at the level's exit door. At any other door he goes to
        /// its paired door, unless the doors are closed.
        /// </summary>
        public int doWarpDoors(GameObject player)
        {
            for (int i = 0; i < nombrePortes; i++)
            {
                if (portes[i].X != debut(player.x + player.w / 2) || portes[i].Y < debut(player.y) || portes[i].Y > fin(player.y + player.h))
                    continue;
                if (i == nombrePortes - 1)
                    return 1;
                int j = i ^ 1;
                if (!portesFermees && j < nombrePortes - 1)
                {
                    player.x = portes[j].X * 32 + 16 - player.w / 2;
                    player.y = (portes[j].Y + 1) * 32 - player.h;
                    player.dirY = 0;
                    doScrolling(player);
                }
                return 0;
            }
            return 0;
        }

        public void TransformRockIntoTile(int tileX, int tileY, int layer)
        {
            AddTile(tileX, tileY, layer, Constantes.ROCK);
        }

        public void TransformLightIntoTile(int beginX, int beginY, int tile, int layer)
        {
            AddTile(beginX, beginY, layer, tile);
        }

        /// <summary>
        /// superFire fireballs break tiles 82 to 86 with an explosion, and stop there.
        /// </summary>
        public void CheckCollisionsToMap(Gestion jeu, Sword sword, Sword[] fireballs, Particles explosion, GameTime gameTime)
        {
            for (int f = sword.nombreFireballs - 1; f >= 0; f--)
            {
                bool casse = false;
                for (int i = debut(fireballs[f].x); i <= fin(fireballs[f].x + fireballs[f].w); i++)
                    for (int j = debut(fireballs[f].y); j <= fin(fireballs[f].y + fireballs[f].h); j++)
                    {
                        int t = tuile(i, j);
                        if (t >= Constantes.MinCassable && t <= Constantes.MaxCassable)
                        {
                            tiles[1, i, j] = 0;
                            explosion.AddExplosion(i * 32 + 16, j * 32 + 16, 8, 30, 1000, gameTime);
                            if (jeu.son == 1)
                                jeu.destroy_sound.Play();
                            jeu.score_box++;
                            casse = true;
                        }
                    }
                if (casse)
                {
                    fireballs[f].x = fireballs[sword.nombreFireballs - 1].x;
                    fireballs[f].y = fireballs[sword.nombreFireballs - 1].y;
                    fireballs[f].direction = fireballs[sword.nombreFireballs - 1].direction;
                    sword.nombreFireballs--;
                }
            }
        }
    }
}
