/*
 * Gathers the game's fixed numbers in one class: screen and tile sizes, tile id ranges that sort
 * level tiles into kinds (breakable blocks, power-ups, platforms, monsters, bosses and
 * characters), pool sizes, speeds, timers, and small integer codes used like enums for directions,
 * hero states, menu pages, difficulty, language and display mode. No code runs here. Every member
 * is a const, so the compiler writes each value straight into the code that reads it.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Calbedex
{
    /// <summary>
    /// Every member is a const reached as Constantes.Name. Codes within one group are distinct, but
    /// different groups reuse the same numbers, such as 6 for both King and Voiture, so a value
    /// only has meaning within its group.
    /// </summary>
    class Constantes
    {
        //Ecran 640 x 480 pixels

        public const int BackBufferWidth = 640;
        public const int BackBufferHeight = 480;

        /// <summary>
        /// With tiles of TileSize pixels, a screen of this size shows 640 / 32 = 20 columns and 480
        /// / 32 = 15 rows.
        /// </summary>
        public const int ScreenWidth = 640;
        public const int ScreenHeight = 480;

        public const int TileSize = 32;

        //TILES GENERALITES
        public const int MaxTiles = 203;
        /// <summary>
        /// Breakable tiles are the ids from MinCassable to MaxCassable, 82 to 86. Like the other
        /// start and end pairs below, the range is given only by its two ends, all under MaxTiles.
        /// </summary>
        public const int MinCassable = 82;
        public const int MaxCassable = 86;

        //NIVEAUX
        public const int MaxLevel = 2;

        //CARTE
        public const int MaxMapX = 150;
        /// <summary>
        /// If these counts are in tiles of TileSize, the map spans 150 x 32 = 4800 by 100 x 32 =
        /// 3200 pixels.
        /// </summary>
        public const int MaxMapY = 100;

        //TILES POWERUPS
        public const int TILES_POWER_UPS = 51;
        /// <summary>
        /// The power-up range 51 to 60 ends just below the platform tile range, which starts at 61.
        /// </summary>
        public const int TILES_POWER_UPS_FIN = 60;

        //TILES PLATEFORMES MOBILES
        public const int TILES_PLATEFORMS = 61;
        public const int TILES_PLATEFORMS_FIN = 75;
        public const int PLATEFORME_FALLING_TIME = 16;
        public const int PLATEFORME_TOMBANTE = 149;

        //TILES MONSTRES
        public const int TILES_MONSTRES = 172;
        public const int TILES_MONSTRES_FIN = 185;
        public const int TILES_BOSS = 192;
        public const int TILES_BOSS_FIN = 201;

        //PLATEFORMES MOBILES
        public const int PLATEFORMES_MAX = 50;
        /// <summary>
        /// These movable platform tiles, 145 to 148, form an id range separate from
        /// TILES_PLATEFORMS (61 to 75).
        /// </summary>
        public const int PLATEFORMES_TILES_DEBUT = 145;
        public const int PLATEFORMES_TILES_FIN = 148;
        public const int PLATEFORM_SPEED = 2;

        //SPIKEBALLS
        public const int SPIKEBALLS_MAX = 25;
        public const int ROCKS_MAX = 60;
        /// <summary>
        /// Spike ball tiles are the two ids 150 and 151, right after the falling platform tile 149.
        /// </summary>
        public const int SPIKEBALLS_TILES_DEBUT = 150;
        public const int SPIKEBALLS_TILES_FIN = 151;
        public const int SPIKEBALLS_SPEED = 4;
        public const int FALLING_SPEED = 5;
        //TIME SPLASH
        public const int DUREE_SPLASH = 20;

        //SAWS
        public const int SAWS_TILES_DEBUT = 160;
        public const int SAWS_TILES_FIN = 162;

        //ROCK
        public const int ROCK = 163;

        //PNJS
        public const int TILES_PNJ = 186;
        public const int TILES_PNJ_FIN = 191;

        //TILE VOITURE
        public const int TILE_VOITURE = 166;

        //TILE SMOKE
        public const int TILE_SMOKE = 167;

        //TILE SCRIPT
        public const int TileScript = 152;

        //TILE FIN SCRIPTS
        public const int TileScriptGlobal = 164;

        //TILE PORTE
        public const int Tile_Door = 159;

        //TILES LUMIERE
        public const int TileLumiere_debut = 76;
        public const int TileLumiere_fin = 81;

        //TILE TRANSPARENT 
        public const int BlankTile = 81;

        //DIFFERENTS MONSTRES
        public const int MONSTRES_MAX = 50;
        /// <summary>
        /// MONSTRES_MAX and maxEnemies hold the same value, 50, so code reading either gets the
        /// same number.
        /// </summary>
        public const int maxEnemies = 50;
        public const int numberOfMonsterTypes = 14;
        public const int MONSTER_SPEED = 2;

        //SPRITE HERO
        public const int HeroSpriteHeight = 50;
        /// <summary>
        /// The hero sprite is 40 wide by 50 tall, and the Wiwi sprite below is 25 by 40.
        /// </summary>
        public const int HeroSpriteWidth = 40;
        public const int WiwiSpriteWidth = 25;
        public const int WiwiSpriteHeight = 40;
        public const int timeBetweenTwoFrames = 8;

        //MAP'S ANIMATIONS TIME
        public const int mapAnimationTime = 60;

        //BONUS DE TEMPS
        public const int BONUS = 3000;
        /// <summary>
        /// The three time bonuses rise from BONUSNORMAL 1000 to BONUS 3000 to SUPERBONUS 11000.
        /// </summary>
        public const int BONUSNORMAL = 1000;
        public const int SUPERBONUS = 11000;

        //MENUS ANIMATION
        public const int timeBetweenTwoBackgroundFrames = 60;

        //NOMBRES DE TILESETS
        public const int NombreTilesets = 9;

        //NOMBRES DE BACKGROUNDS
        public const int NombreBackgrounds = 24;

        //NOMBRES DE THUMBNAILS
        public const int NombreThumbnails = 25;

        //LA QUANTITE D'ENNEMIS EST BASEE SUR LA DIFFICULTE
        public const int Easy = 1;
        public const int Normal = 2;
        public const int Hardcore = 3;

        //DIRECTIONS
        public const int Left = 0;
        /// <summary>
        /// Directions count from 0 (Left, Right, Up, Down), so the four moves fit indexes 0 to 3.
        /// Door takes the next value, 4.
        /// </summary>
        public const int Right = 1;
        public const int Up = 2;
        public const int Down = 3;
        public const int Door = 4;

        //ETATS HERO
        public const int STAND = 0;
        /// <summary>
        /// Hero states run from STAND 0 to PUSH 5 with no gaps.
        /// </summary>
        public const int WALK = 1;
        public const int CROUCH = 2;
        public const int JUMP = 3;
        public const int JUMP2 = 4;
        public const int PUSH = 5;

        //HeroMovementConstants
        public const float PlayerVelocity = 3;
        /// <summary>
        /// Velocities and gravity are floats so they can hold fractions such as 0.9. JumpHeight and
        /// MaxFallSpeed are ints, which convert to float when mixed with them.
        /// </summary>
        public const float MaxPlayerVelocity = 6;
        public const int JumpHeight = 14;
        public const float GravitySpeed = 0.9f;
        public const int MaxFallSpeed = 15;
        public const float Scale = 1.0f;

        //ATTAQUE EPEE
        public const int SwordDuration = 15;
        public const int LongueurEpee = 30;

        //FIREBALLS
        public const int maxFireballs = 3;

        //PARTICLES SYSTEM
        public const int MaxSmokeEmitters = 120;

        //PNJ
        public const int maxPNJ = 6;
        public const int numberOfPNJTypes = 20;
        public const int WagonSpeed = 8;

        //BOSS
        public const int BOSS_MAX = 20;
        public const int TYPES_BOSS = 6;
        public const int BOSS1_SPEED = 8;
        public const int BOSS2_SPEED = 8;
        public const int BOSS3_SPEED = 4;
        public const int BOSS4_SPEED = 4;
        public const int BOSS6_SPEED = 4;
        public const int Boss_Invincible_Timer = 10;

        //MENUS
        //constantes des pages des menus
        public const int startMenu = 1;
        /// <summary>
        /// Menu pages take the codes 1 to 15, one value each, and no page uses 0.
        /// </summary>
        public const int optionsMenu = 2;
        public const int creditsMenu = 3;
        public const int pauseMenu = 4;
        public const int gameOverMenu = 5;
        public const int storyMenu = 6;
        public const int endMenu = 7;
        public const int chooseLevelMenu = 8;
        public const int logoMenu = 9;
        public const int chooseDifficultyMenu = 10;
        public const int warningMenu = 11;
        public const int selectFileMenu = 12;
        public const int shopMenu = 13;
        public const int saveMenu = 14;
        public const int resumeMenu = 15;

        //CAPACITE MONSTRES
        public const float ABSORBTION_RATE = 0.25f;
        public const int limiteX = 300;
        public const int limiteY = 220;
        public const int limiteW = 40;
        public const int limiteH = 80;

        //LUMIERES
        public const int NombreLumieres = 6;

        //PROJECTILES
        public const int maxBullets = 40;
        public const int Time_Between_2Projectiles = 60;

        //PERSONNAGES DIALOGUES
        public const int Calbedex = 1;
        /// <summary>
        /// Dialogue characters are numbered 1 to 7 with no gaps.
        /// </summary>
        public const int Calbedex_etonne = 2;
        public const int Wiwi = 3;
        public const int Prof = 4;
        public const int Arwell = 5;
        public const int King = 6;
        public const int Papy = 7;

        //TILES TYPES VEHICULES
        public const int Voiture = 6;
        /// <summary>
        /// Vehicle codes run from Voiture 6 to Fusee 9.
        /// </summary>
        public const int Moto = 7;
        public const int Bateau = 8;
        public const int Fusee = 9;

        //LANGUAGES
        public const int english = 1;
        /// <summary>
        /// Language and display mode codes start at 1, so a value of 0 matches neither option in
        /// either pair.
        /// </summary>
        public const int french = 2;

        //FULLSCREEN OU PAS
        public const int fullscreen = 1;
        public const int window = 2;

        //MAX PIECES D'EQUIPEMENT
        public const int maxPieces = 40;
    }
}
