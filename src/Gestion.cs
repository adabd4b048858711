/*
 * Holds the game's shared state in one object: player stats, boss and win flags, script and
 * dialogue switches, per-slot save copies, PNJ settings, and the textures and sounds its
 * constructor loads once from a ContentManager. Other code reads and writes the public fields
 * directly, and the methods act on them. getItem applies a picked-up item, changeSong swaps the
 * music when the requested track number changes, and drawStatus, DrawScore and drawSplash draw the
 * HUD, the end-of-level score panel and the water or lava splash. setSplash arms a frame countdown
 * that drawSplash then uses up one draw at a time. Coins live in a caller-owned GameObject array
 * whose live length is jeu.nombrePieces: initPiece appends coins, doPiece collects, drops and
 * removes them, and drawPiece animates and draws them.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Calbedex
{
    class Gestion
    {
        /// <summary>
        /// Only doPiece draws from this generator, to roll the gold each coin gives.
        /// </summary>
        Random random;
        public int Level;
        public int levelMax;
        public int Ailes;
        public int speed;
        public int botte;
        public bool vibrations;

        //statistiques monstres
        public int nombreMonstres;
   
        
        //vie/coeurs
        public int coeurs, vies;
        public int emeraudes;
        /// <summary>
        /// Starts at 3 and is raised to 4, 5 and 6 by evolution items in getItem; picking up a
        /// heart never pushes coeurs above it.
        /// </summary>
        public int coeursMax;
        //punch power
        public int power;
        //invincible
        public int invincible;
        public int bonusTime;
        public int superInvincible;
        
        //score
        public int score_emeraudes, score_monstres, score_box;
        //config
        public int pleinecran, config;
        //musique
        public int son;
        public int tempo_son;
        //effet bloom (0 = actif), non sauvegardé comme le son
        public int bloomFx;

        //checkpoint
        public int checkpoint, checkpointX, checkpointY;

        //plateforme tombante
        public int plateforme_tombante;

        //splash d'eau
        public int splashactive, firesplashactive;
        /// <summary>
        /// Pixel world position of the current splash; setSplash sets it from tile coordinates and
        /// drawSplash subtracts the camera offset.
        /// </summary>
        public int splashx, splashy;
       
        //gestion attitude de l'eau
        public int onwater, onfirewater;

        //Images
        public Texture2D life_image, heart_image, coin_image;
        public Texture2D woodwall;
        public Texture2D splash, firesplash,splash2;

        //music
        public Song musique;

        //Sons
        public SoundEffect heart_sound, hurt_sound, splash_sound, click_sound, thunder_sound, jump_sound, pics_sound;
        public SoundEffect bumper_sound, destroy_sound, sword_sound, powerup_sound, fireball_sound, death_sound, wings_sound, car, choc;
        //pnj
        public SoundEffect hello_sound, hey_sound, woohoo_sound, rire_sound;

        //boss
        public int boss_exists;
        public int boss_type;
        /// <summary>
        /// boss_life divided by boss_maxlife sets the length of the boss bar that drawStatus draws
        /// while boss_exists is 1.
        /// </summary>
        public int boss_life, boss_maxlife, boss_etape, boss_parts;
        public int boss_invincible;
        //objets
        public Texture2D plateforme, spikeball, saw, rock, rock2, wagon;
        /// <summary>
        /// nombrePlateformes is one of the per-level counters that initGame sets back to 0.
        /// </summary>
        public int nombrePlateformes, nombreSpikeballs, nombreSaws, nombreRocks;
        
        //win
        public int win, winEtape, winTimer;
        public int starsAnim;

        //explosion
        public int explode, explodeToDeath, explodeTimer, explodeToNext, shakeItBaby;
        public Rectangle explodeRectangle;

        //tableau de textures
        public Texture2D[] monsterSprites;
        /// <summary>
        /// Only indexes 1 to 20 are loaded, with PNJ1 to PNJ20; index 0 stays null.
        /// </summary>
        public Texture2D[] PNJSprites;

        //sauvegarde
        public bool GameSaveRequested;
        public bool GameLoadRequested;
        public bool initializeStorageDevice;

        //Image de déconnexion
        public Texture2D gamepadDisconnected;

        //Variables pour la vibration de la manette
        public float largeVibrations;
        /// <summary>
        /// AddVibrations only adds to these two strengths; nothing in this class lowers them.
        /// </summary>
        public float smallVibrations;

        //mode
        public int mode;

        //gestion des musiques
        public int musicNumber;
        /// <summary>
        /// Track number that changeSong last started; changeSong compares musicNumber against it
        /// and reloads only when they differ.
        /// </summary>
        public int previousMusicNumber;

        //evolution du perso
        public int evolution;

        //clefs
        public int clefs; //à l'origine il y a 3 clefs. On gère le compte à 1, pour diminuer d'autant la complexité des quêtes.
        
        //scripts
        public int scriptnumber;
        public int scriptnumberMax;

        //dialogues
        public int dialogNumber;
        public int dialogHead;

        //permet de controller un personnage différent (durant un script par exemple)
        public int persoControlle;

        //timer qui gère le décompte du script eclair
        public int eclairTimer;

        //boolean permettant de faire un double script à la suite;
        public bool onScript;

        //gestion dialogues
        public bool onDialog, drawDialog;

        //activation des portes après script
        public bool activeDoors;
        public bool closeDoors;

        //permet de switcher de perso durant la quête
        public int switchPersos;

        //éclair pour la base de Wiwi
        public bool eclair;

        //Affiche le wagon
        public bool drawWagon;

        //nombre de PNJ
        public int nombrePNJ;

        //gestion FireBall soundTimer
        public int fireBallSoundTimer;

        //question;
        public bool question;

        //warning panel
        public Texture2D warning_panel;

        //images d'évolution du pif
        public Texture2D evo1;
        public Texture2D evo2;
        public Texture2D evo3;

        //difficulté
        public int difficulty; //0 = easy; 1 = normal; 2 = hard;

        //langue
        public int langue; //1 = anglais; 2 = français;

        //Respawn du perso
        public Vector2 respawnPoint;

        //pas de respawn
        public bool norespawn;

        //Variables de configuration des touches.
        public bool onPlatform;
        public bool changingKeys;
        public bool HasAkeyBeenPressed;
        public Keys KeyPressed;

        //sauvegarde de chaque partie.
        public int level1;
        public int level2;
        public int level3;

        //max cœurs
        public int coeursMax1;
        public int coeursMax2;
        public int coeursMax3;

        //evolution
        public int evolution1;
        public int evolution2;
        public int evolution3;

        //clefs
        public int clefs1;
        public int clefs2;
        public int clefs3;

        //$
        public int gold1;
        public int gold2;
        public int gold3;

        //orbes
        public int orbes1;
        public int orbes2;
        public int orbes3;

        //scriptnumber
        public int scriptnumberMax1;
        public int scriptnumberMax2;
        public int scriptnumberMax3;

        //persoControlle
        public int persoControlle1;
        public int persoControlle2;
        public int persoControlle3;
        //switchPersos
        public int switchPersos1;
        public int switchPersos2;
        public int switchPersos3;

        //numero du fichier utilisé.
        public int SaveFileChosen;

        //sousMenu pour le pause
        public bool sousMenu;

        //script
        public int scriptGlobal; //0 pas de script 1 teléportation
        public int coffre; //0 fermé 1 ouvert
        public int coffreContenu;//0 potion 1 argent ...

        //Variables des PNJ
        public int PNJType1; //S'en servir pour mettre le type de la poussin
        public int PNJType2; //S'en servir pour mettre le type du PNJ
        public int PNJType3; 
        public int PNJType4;
        public int PNJType5;
        public int PNJType6;

        public int dialoguePNJ1; //S'en servir pour mettre le numéro du dialogue du Monstre
        public int dialoguePNJ2; //S'en servir pour mettre le numéro du dialogue du PNJ
        public int dialoguePNJ3;
        public int dialoguePNJ4;
        public int dialoguePNJ5;
        public int dialoguePNJ6;

        public int PNJshop1; //S'en servir pour mettre le numéro d'objet vendu par le marchand
        public int PNJshop2; 
        public int PNJshop3;
        public int PNJshop4;
        public int PNJshop5;
        public int PNJshop6;

        public int PNJshopType1; //S'en servir pour mettre le numéro d'objet vendu par le marchand
        public int PNJshopType2; //S'en servir pour mettre le numéro d'objet vendu par le marchand
        public int PNJshopType3;
        public int PNJshopType4;
        public int PNJshopType5;
        public int PNJshopType6;

        public int vehicleType;
        public int smokeType;
        public int NewVar2;
        public int NewVar3;
        public int NewVar4;
        public int NewVar5;

        //images du A
        public Texture2D Abutton;
        //images du Y
        public Texture2D Ybutton;
        //image pour les pieces
        public Texture2D piece;
        //images des objets
        public Texture2D objets;
        //image des vendeurs
        public Texture2D vendeur;
        //Boolean pour savoir si on peut discuter.
        public bool onDialogPNJ;
        //Boolean pour savoir si on est en train d'acheter
        public bool inShop;
        //Type de boutique du vendeur touché (PNJ[i].shopType, 1 à 3), donné par Player à l'ouverture
        public int shopType;
        //Numéro du dialogue avec le PNJ
        public int dialogPNJ;

        //Variables pour les pièces
        public int nombrePieces;
        /// <summary>
        /// Coins add to it in doPiece, which caps it at 1000, or at 10000 when equipement.moneyBag
        /// is set.
        /// </summary>
        public int gold;
        /// <summary>
        /// drawStatus sets this back to 0 every time it draws, so the HUD coin always shows the
        /// leftmost cell of the piece strip.
        /// </summary>
        public int currentPieceFrame;
        public int PieceTimer;

        //Variable pour les orbes
        public int orbes; //Remplace (j'en suis sûr) les emeraudes, cad bonus visuel de l'écran directement... D'où l'utilité de créer une variable distincte ;D

        //equipement
        public Equipement equipement;
        //sauvegarde de chaque équipement
        public Equipement saveEquipement1;
        public Equipement saveEquipement2;
        public Equipement saveEquipement3;

        //vehicules
        public int vehiculeNumber;// 0 tapis 1 tracteur
        /// <summary>
        /// Number of HP bars that drawStatus draws centred on x 320 while inVehicle is set; starts
        /// at 3.
        /// </summary>
        public int VehicleLife;
        public bool afficheVehicule;
        public bool toucheVehicule;
        public bool inVehicle;
        public bool isHealing;
        public bool onScriptGlobal;
        public Texture2D HPvehicule;
        public int healingTimer;
        public int healingFrame;

        //emetteur de fumée pour pif en tapis
        public int nombreSmokeEmitter;

        //bars pour le boss
        public Texture2D BossEnergyBar;
        public Texture2D BossUnit;
        /// <summary>
        /// Value type that groups the player's inventory. equipement is the live copy and
        /// saveEquipement1 to 3 are separate copies, each set field by field in the constructor.
        /// Assigning one Equipement to another copies every field.
        /// </summary>
        public struct Equipement
        {
            /// <summary>
            /// Count drawn beside the potion icon in drawStatus.
            /// </summary>
            public int potions;
            /// <summary>
            /// Selects which of two cells from the objets sheet drawStatus draws at x 465.
            /// </summary>
            public bool resurPotion;
            /// <summary>
            /// Raises the gold cap in doPiece from 1000 to 10000.
            /// </summary>
            public bool moneyBag;
            public bool fireSword;
            public bool arwellSword;
            public bool superFire;
            public bool hyperFire;
            public bool helmet;
            public bool key1;
            public bool key2;
            public bool key3;
            public bool key4;
       }
        //constructeur des variables de jeu
        public Gestion(ContentManager Content)
        {
            // Gives every counter and flag its starting value and loads all textures, sounds and
            // the first song through Content, so the content pipeline must be ready before this
            // runs and any draw method here needs an instance built this way. Starting values
            // include 3 hearts and lives, sound on, mode 2 and difficulty 1.
            random = new Random();
            Level = 1;
            levelMax = 1;
            Ailes = 0;
            speed = 1;
            botte = 0;
            vibrations = true;

            nombreMonstres = 0;
            coeurs = vies = 3;
            coeursMax = 3;
            emeraudes = 0;
            power = 0;
            invincible = bonusTime = superInvincible = 0;
            score_emeraudes = score_monstres = score_box = 0;
            config = pleinecran = tempo_son = 0;
            // son equal to 1 means sound is on: every Play call in this class and changeSong check
            // son == 1 first.
            son = 1;
            //valeurs du checkpoint global
            checkpoint = 0;
            checkpointX = checkpointY = 0;

            //valeur de la plateforme tombante
            plateforme_tombante = 0;

            //valeur du splash d'eau
            splashactive = 0;
            firesplashactive = 0;
            splashx = splashy = 0;
            onwater = onfirewater = 0;

            heart_image = Content.Load<Texture2D>("Gestion//heart");
            life_image = Content.Load<Texture2D>("Gestion//life");
            coin_image = Content.Load<Texture2D>("Gestion//coin");
            woodwall = Content.Load<Texture2D>("Gestion//wood");
            splash = Content.Load<Texture2D>("Gestion//splash");
            splash2 = Content.Load<Texture2D>("Gestion//splash2");
            firesplash = Content.Load<Texture2D>("Gestion//firesplash");
            //music
            musique = Content.Load<Song>("Musics//Song4");
            //Sons
            sword_sound = Content.Load<SoundEffect>("Sounds//sword");
            heart_sound = Content.Load<SoundEffect>("Sounds//heart");
            hurt_sound = Content.Load<SoundEffect>("Sounds//hurt");
            jump_sound = Content.Load<SoundEffect>("Sounds//jump");
            pics_sound = Content.Load<SoundEffect>("Sounds//pics");
            bumper_sound = Content.Load<SoundEffect>("Sounds//bumper");
            destroy_sound = Content.Load<SoundEffect>("Sounds//destroy");
            powerup_sound = Content.Load<SoundEffect>("Sounds//powerup");
            fireball_sound = Content.Load<SoundEffect>("Sounds//fireball");
            death_sound = Content.Load<SoundEffect>("Sounds//death");
            wings_sound = Content.Load<SoundEffect>("Sounds//wings");
            choc = Content.Load<SoundEffect>("Sounds//choc");
            car = Content.Load<SoundEffect>("Sounds//car");
            splash_sound = Content.Load<SoundEffect>("Sounds//splash");
            click_sound = Content.Load<SoundEffect>("Sounds//click");
            thunder_sound = Content.Load<SoundEffect>("Sounds//thunder");

            hello_sound = Content.Load<SoundEffect>("Sounds//Hello");
            hey_sound = Content.Load<SoundEffect>("Sounds//Hey");
            woohoo_sound = Content.Load<SoundEffect>("Sounds//Woohoo2");
            rire_sound = Content.Load<SoundEffect>("Sounds//rire");

            //boss stats
            boss_exists = boss_type = boss_life = boss_maxlife = boss_etape = boss_parts = boss_invincible = 0;
            //objets
            plateforme  = Content.Load<Texture2D>("Gestion//plateforme");
            spikeball = Content.Load<Texture2D>("Gestion//boule1");
            saw = Content.Load<Texture2D>("Gestion//saw");
            rock = Content.Load<Texture2D>("Gestion//rock");
            rock2 = Content.Load<Texture2D>("Gestion//rock2");
            wagon = Content.Load<Texture2D>("Gestion//wagon");
            nombrePlateformes = nombreSpikeballs = nombreSaws = nombreRocks = 0;
            //win
            win = winEtape = winTimer = 0;
            starsAnim = 0;

            //explosion
            explode = 0;
            explodeRectangle = new Rectangle(0,0,0,0);
            explodeToDeath = 0;
            explodeTimer = 0;
            explodeToNext = 0;
            shakeItBaby = 0;
            fireBallSoundTimer = 10;

            int i;
            // The array has 15 slots but the loop starts at 1, so slot 0 stays null and walk1 to
            // walk14 fill slots 1 to 14, letting a lookup by number n find walkn.
            monsterSprites = new Texture2D[15];
            for (i = 1; i < 15; i++)
            {
                monsterSprites[i] = Content.Load<Texture2D>("Monsters//walk"+i);
            }
            
            // Same layout as the monster sprites: 21 slots, PNJ1 to PNJ20 in slots 1 to 20, slot 0
            // null.
            PNJSprites = new Texture2D[21];
            for (i = 1; i < 21; i++)
            {
                PNJSprites[i] = Content.Load<Texture2D>("PNJ//PNJ" + i);
            }
            GameSaveRequested = false;
            GameLoadRequested = false;
            initializeStorageDevice = false;

            gamepadDisconnected = Content.Load<Texture2D>("Gestion//gamepad");

            largeVibrations = 0.0f;
            smallVibrations = 0.0f;

            // In DrawScore, mode 1 gives the lowest score weights, 2 the middle set and any other
            // value the highest; play starts in mode 2.
            mode = 2;

            //musique
            musicNumber = 0;

            //evolution 
            evolution = 0;

            //clefs
            clefs = 0;

            //scripts
            scriptnumber = 0;
            scriptnumberMax = 0;

            //dialogues
            dialogNumber = 0;
            dialogHead = Constantes.Calbedex; //par défaut pif

            previousMusicNumber = 0;

            //persoControlle
            persoControlle = 1;
            eclairTimer = 200;
            switchPersos = 0;

            onScript = onDialog = false;
            drawDialog = false;

            //portes
            activeDoors = false;
            closeDoors = false;

            //eclair
            eclair = false;

            //wagon
            drawWagon = false;

            //pnj
            nombrePNJ = 0;

            question = false;

            warning_panel = Content.Load<Texture2D>("Gestion//warning");

            //initalisation de la sauvegarde des stats de partie
            difficulty = 1; //Par défaut : difficulte normale.
            respawnPoint = new Vector2(0.0f, 0.0f);
            norespawn = false;
            onPlatform = false;

            langue = Constantes.english;

            changingKeys = false; //bien sûr qu'on ne change pas directement les touches au début
            KeyPressed = Keys.W; //On appuie sur la touche W par défaut (pour éviter un bug lors du lancement direct d'un jeu à la manette)
            HasAkeyBeenPressed = false;

            level1 = level2 = level3 = 0;
            coeursMax1 = coeursMax2 = coeursMax3=0;
            evolution1 = evolution2 = evolution3 = 0;
            clefs1 = clefs2 = clefs3 = 0;
            scriptnumberMax1 = scriptnumberMax2 = scriptnumberMax3=0;
            persoControlle1 = persoControlle2 = persoControlle3=0;
            switchPersos1 = switchPersos2 = switchPersos3=0;

            //textures pour le ":)"
            evo1 = Content.Load<Texture2D>("Gestion//evo1");
            evo2 = Content.Load<Texture2D>("Gestion//evo2");
            evo3 = Content.Load<Texture2D>("Gestion//evo3");

            SaveFileChosen = 1;
            sousMenu = false;

            scriptGlobal = 0; coffre = 0; coffreContenu = 0;

            PNJType1 = PNJType2 = PNJType3 = PNJType4 = PNJType5 = PNJType6 = 1;
            dialoguePNJ1 = dialoguePNJ2 = dialoguePNJ3 = dialoguePNJ4 = dialoguePNJ5 = dialoguePNJ6 = 1;
            PNJshop1 = PNJshop2 = PNJshop3 = PNJshop4 = PNJshop5 = PNJshop6 = 0;
            PNJshopType1 = PNJshopType2 = PNJshopType3 = PNJshopType4 = PNJshopType5 = PNJshopType6 = 1;

            vehicleType = 1;


            //smokeType
            smokeType = NewVar2 = NewVar3 = NewVar4 = NewVar5 = 0;

            //images du bouton A
            Abutton = Content.Load<Texture2D>("Gestion//Abutton");
            piece = Content.Load<Texture2D>("Gestion//piece");
            objets = Content.Load<Texture2D>("Gestion//objets");
            vendeur = Content.Load<Texture2D>("Gestion//vendeur");

            //Variables des PNJ et des pièces
            onDialogPNJ = inShop = false;
            dialogPNJ = 1;
            nombrePieces = 0;
            currentPieceFrame = PieceTimer = 0;

            gold = 0;
            orbes = 0;

            //equipement
            equipement.potions = 1;
            equipement.resurPotion = false;
            equipement.moneyBag = false;
            equipement.fireSword = false;
            equipement.arwellSword = false;
            equipement.superFire = false;
            equipement.hyperFire = false;
            equipement.helmet = false;
            equipement.key1 = false;
            equipement.key2 = false;
            equipement.key3 = false;
            equipement.key4 = false;

            saveEquipement1.potions = 1;
            saveEquipement1.resurPotion = false;
            saveEquipement1.moneyBag = false;
            saveEquipement1.fireSword = false;
            saveEquipement1.arwellSword = false;
            saveEquipement1.superFire = false;
            saveEquipement1.hyperFire = false;
            saveEquipement1.helmet = false;
            saveEquipement1.key1 = false;
            saveEquipement1.key2 = false;
            saveEquipement1.key3 = false;
            saveEquipement1.key4 = false;

            saveEquipement2.potions = 1;
            saveEquipement2.resurPotion = false;
            saveEquipement2.moneyBag = false;
            saveEquipement2.fireSword = false;
            saveEquipement2.arwellSword = false;
            saveEquipement2.superFire = false;
            saveEquipement2.hyperFire = false;
            saveEquipement2.helmet = false;
            saveEquipement2.key1 = false;
            saveEquipement2.key2 = false;
            saveEquipement2.key3 = false;
            saveEquipement2.key4 = false;

            saveEquipement3.potions = 1;
            saveEquipement3.resurPotion = false;
            saveEquipement3.moneyBag = false;
            saveEquipement3.fireSword = false;
            saveEquipement3.arwellSword = false;
            saveEquipement3.superFire = false;
            saveEquipement3.hyperFire = false;
            saveEquipement3.helmet = false;
            saveEquipement3.key1 = false;
            saveEquipement3.key2 = false;
            saveEquipement3.key3 = false;
            saveEquipement3.key4 = false;

            inVehicle = false;
            afficheVehicule = false;
            toucheVehicule = false;
            VehicleLife = 3;
            HPvehicule = Content.Load<Texture2D>("Gestion//HP");
            Ybutton = Content.Load<Texture2D>("Gestion//Ybutton");
            healingTimer = 2;
            healingFrame = 0;
            isHealing = false;

            nombreSmokeEmitter = 0;
            onScriptGlobal = false;
            BossEnergyBar = Content.Load<Texture2D>("Boss//barre");
            BossUnit = Content.Load<Texture2D>("Boss//energy");
        }

        /// <summary>
        /// Adds to both rumble strengths instead of replacing them, so several hits in the same
        /// frame stack up; this method never lowers or resets them.
        /// </summary>
        public void AddVibrations(float large, float small)
        {
            largeVibrations += large;
            smallVibrations += small;
        }

        /// <summary>
        /// Applies the effect of a picked-up item. The index is shifted by one before the switch,
        /// so item 0 is an orb and item 9 a key, and any index outside 0 to 9 matches no case and
        /// changes nothing. Each case plays heart_sound when son is 1. Items 2 to 6 raise evolution
        /// only from the stage just before their own, so one taken out of order still sets eclair
        /// and its script or door flags without raising the stage.
        /// </summary>
        public void getItem(int item, Menu menu)
        {
            switch (item + 1)
            {
                // An orb adds one to orbes and has no other effect.
                case 1://orbe
                    if (son == 1) heart_sound.Play();

                    orbes++;
                    break;
                case 2:
                    // Evolution moves up from the stage just below; this first stone also moves it
                    // up from 0, where a new slot starts. Picking this item up at any other stage
                    // still plays the sound and starts the script, but leaves evolution, coeursMax
                    // and coeurs unchanged.
                    if (evolution <= 1) //niv2+1
                    {
                        evolution = 2;
                        coeursMax = 4;
                        coeurs = 4;
                    }
                    if (son == 1) heart_sound.Play();
                    eclair = true;
                    onScript = true;
                    scriptnumber = 16;
                    // Like cases 3, 5 and 7, scriptnumberMax is set to this item's own scene, so
                    // taking it again does not pass the next level's scene.
                    scriptnumberMax = 16;
                    break;
                case 3:
                    // This stage changes only evolution; hearts and coeursMax stay as they are.
                    if (evolution == 2) evolution = 3; //niv 3
                    if (son == 1) heart_sound.Play();
                    eclair = true;
                    onScript = true;
                    scriptnumber = 19;
                    scriptnumberMax = 19;
                    break;
                case 4:
                    // Stage 4 sets max hearts to 5 and fills them to 5. Instead of starting a
                    // script, this item sets closeDoors.
                    if (evolution == 3) //niv 4
                    {
                        evolution = 4;
                        coeursMax = 5;
                        coeurs = 5;
                    }
                    if (son == 1) heart_sound.Play();
                    eclair = true;
                    closeDoors = true;
                    break;
                case 5:
                    if (evolution == 4) evolution = 5; //niv 5
                    if (son == 1) heart_sound.Play();
                    eclair = true;
                    onScript = true;
                    // Here scriptnumberMax and scriptnumber are set together to this item's
                    // scene, 28.
                    scriptnumberMax = 28;
                    scriptnumber = 28;
                    // Hearts are refilled to the current maximum whether or not the evolution step
                    // happened.
                    coeurs = coeursMax;
                    break;
                case 6:
                    if (evolution == 5) //niv 6
                    {
                        evolution = 6;
                        coeursMax = 6;
                        coeurs = 6;
                    }
                    if (son == 1) heart_sound.Play();
                    eclair = true;
                    closeDoors = true;
                    break;
                case 7:
                    if (evolution == 6) evolution = 7; //niv 7
                    if (son == 1) heart_sound.Play();
                    eclair = true;
                    onScript = true;
                    scriptnumberMax = 35;
                    scriptnumber = 35;
                    coeurs = coeursMax;
                    break;
                // A heart adds one to coeurs, capped at coeursMax; the sound plays even at full
                // health.
                case 8://Coeur
                    if (son == 1) heart_sound.Play();
                    if (coeurs < coeursMax)
                        coeurs++;
                    break;
                // Fills hearts and opens the save menu through the Menu passed in, which is why
                // getItem takes a menu.
                case 9://coeurs au max et ouverture du menu
                    coeurs = coeursMax;
                    menu.menuType = Constantes.saveMenu;
                    menu.onMenu = true;
                    if (son == 1) heart_sound.Play();
                    break;
                case 10://clefs
                    // The count is set to 1, not incremented, so taking a second key still leaves
                    // 1; the key also clears norespawn and sets closeDoors.
                    clefs = 1;
                    if (son == 1) heart_sound.Play();
                    closeDoors = true;
                    norespawn = false;
                    break;
            }
        }

        /// <summary>
        /// Loads and plays the song for musicNumber only when sound is on and the number differs
        /// from previousMusicNumber, so repeated calls with the same number do nothing. While son
        /// is not 1, previousMusicNumber is left alone, so a change asked for with sound off is
        /// applied on the first call after sound is back on. A number outside 1 to 18 loads
        /// nothing: the player is stopped and the song already in musique plays again. Some numbers
        /// share a file; for example, 1 and 3 both load Caviator.
        /// </summary>
        public void changeSong(ContentManager Content)
        {
            if (son == 1)
            {
                if (musicNumber != previousMusicNumber)
                {
                    MediaPlayer.Stop();
                    if (musicNumber == 1) musique = Content.Load<Song>("Musics//Caviator");
                    else if (musicNumber == 2) musique = Content.Load<Song>("Musics//RainInForest");
                    else if (musicNumber == 3) musique = Content.Load<Song>("Musics//Caviator");
                    else if (musicNumber == 4) musique = Content.Load<Song>("Musics//BossDonk");
                    else if (musicNumber == 5) musique = Content.Load<Song>("Musics//ProfRules");
                    else if (musicNumber == 6) musique = Content.Load<Song>("Musics//Fiestatane");
                    else if (musicNumber == 7) musique = Content.Load<Song>("Musics//action1");
                    else if (musicNumber == 8) musique = Content.Load<Song>("Musics//action1");

                    else if (musicNumber == 9) musique = Content.Load<Song>("Musics//SnowLevel");
                    else if (musicNumber == 10) musique = Content.Load<Song>("Musics//Song1");
                    else if (musicNumber == 11) musique = Content.Load<Song>("Musics//Song2");
                    else if (musicNumber == 12) musique = Content.Load<Song>("Musics//Song3");
                    else if (musicNumber == 13) musique = Content.Load<Song>("Musics//Song4");

                    else if (musicNumber == 14) musique = Content.Load<Song>("Musics//Dungeon");
                    else if (musicNumber == 15) musique = Content.Load<Song>("Musics//Mysterious");
                    else if (musicNumber == 16) musique = Content.Load<Song>("Musics//Peaceful");
                    else if (musicNumber == 17) musique = Content.Load<Song>("Musics//Space");
                    else if (musicNumber == 18) musique = Content.Load<Song>("Musics//Song4");
                    MediaPlayer.Play(musique);
                    // Set only after Play, so the next call with the same number returns without
                    // reloading.
                    previousMusicNumber = musicNumber;
                }
            }
        }

        /// <summary>
        /// Draws the HUD in screen coordinates: hearts down the left side, then the gold count. On
        /// foot it adds the key, potion and resurrection icons; in a vehicle it shows the prompt
        /// and HP bars instead. The boss bar is drawn while boss_exists is 1. Each number and
        /// prompt is drawn twice, black offset by 2 pixels and then WhiteSmoke on top, giving a
        /// drop shadow.
        /// </summary>
        public void drawStatus(ContentManager Content, SpriteFont font, SpriteBatch spriteBatch)
        {
            int i;
            if (coeurs != 0)
            {
                // One heart per point of coeurs, 25 pixels apart from y 40: with 3 hearts they sit
                // at y 40, 65 and 90, and with 0 none are drawn.
                for (i = 0; i <= coeurs - 1; i++)
                {
                    spriteBatch.Draw(heart_image, new Vector2(40 ,i*25+40), Color.White);
                }
            }

             currentPieceFrame = 0;
             // Source cell is 32 by 32 at column currentFrame of the piece strip, which is the
             // leftmost cell here.
             Rectangle piecerect = new Rectangle(currentPieceFrame * 32, 0, 32, 32);
             spriteBatch.Draw(piece, new Vector2(80, 30), piecerect, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
             spriteBatch.DrawString(font, gold.ToString(), new Vector2(107, 52), Color.Black);
             spriteBatch.DrawString(font, gold.ToString(), new Vector2(105, 50), Color.WhiteSmoke);

             if (!inVehicle)
             {
                 //diamond
                 if (clefs == 1)
                 spriteBatch.Draw(life_image, new Vector2(300, 30), Color.White);
                 //potion
                 spriteBatch.Draw(objets, new Vector2(500, 30), new Rectangle(416, 0, 32, 32), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                 spriteBatch.DrawString(font, equipement.potions.ToString(), new Vector2(532, 52), Color.Black);
                 spriteBatch.DrawString(font, equipement.potions.ToString(), new Vector2(530, 50), Color.WhiteSmoke);
                 //si RESURPOTION
                 if (equipement.resurPotion) spriteBatch.Draw(objets, new Vector2(465, 30), new Rectangle(448, 0, 32, 32), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                 else spriteBatch.Draw(objets, new Vector2(465, 30), new Rectangle(480, 0, 32, 32), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
             }
            


             if (inVehicle)
             {
                 string texte;
                 Vector2 size;
                 texte = "Power";
                 // Half the measured size, so subtracting size.X centres "Power" on x 320.
                 size = font.MeasureString(texte) / 2;
                 spriteBatch.DrawString(font, texte, new Vector2(320-size.X, 42), Color.Black);
                 spriteBatch.DrawString(font, texte, new Vector2(320-size.X+2, 40), Color.WhiteSmoke);
                 spriteBatch.Draw(Ybutton, new Vector2(450, 30), Color.White);

                 // persoControlle 9 gets the landing hint; any other controlled character gets the
                 // exit hint.
                 if (persoControlle == 9) texte = "+down: land!";
                 else texte = "to exit!";
                 spriteBatch.DrawString(font, texte, new Vector2(487, 32), Color.Black);
                 spriteBatch.DrawString(font, texte, new Vector2(485, 30), Color.WhiteSmoke);

                 //barres de vie (pour WIWI et Wagon)
                 if (VehicleLife != 0)
                 {
                     for (i = 0; i <= VehicleLife - 1; i++)
                     {
                         // Centres the row of bars on x 320. The row is HPvehicule.Width times
                         // VehicleLife wide, so with 16-pixel bars and 3 lives the bars start at
                         // 296, 312 and 328.
                         spriteBatch.Draw(HPvehicule, new Vector2(320 - (HPvehicule.Width * VehicleLife) / 2 + i * HPvehicule.Width, 70), Color.White);
                     }
                 }

             }

             if (boss_exists == 1)
             {
                 spriteBatch.Draw(BossEnergyBar, new Vector2(400f, 95), Color.White);

                 int longueurBarre;
                 // Integer percentage of boss life left, from 0 to 100 while boss_life stays
                 // between 0 and boss_maxlife: 30 of 40 gives 75.
                 longueurBarre = (boss_life * 100) / boss_maxlife;
                 // One BossUnit per percent, each 1 pixel right of the last from x 468, so a full
                 // bar is 100 pixels long and 75 percent ends at x 542.
                 for (i = 1; i <= longueurBarre; i++)
                 {
                     spriteBatch.Draw(BossUnit, new Vector2(467+i, 95), Color.White);
                 }
             }
        }

        /// <summary>
        /// Draws the end-of-level panel and scores emeralds, breakable boxes and defeated monsters
        /// with weights set by jeu.mode: 10, 5 and 100 in mode 1; 20, 10 and 200 in mode 2; 30, 15
        /// and 300 for any other mode. In mode 2, 4 emeralds, 3 boxes and 2 monsters give 80 + 30 +
        /// 400 = 510. The mode is read from the jeu argument, while the counts and Level come from
        /// this instance.
        /// </summary>
        public void DrawScore(ContentManager Content, SpriteFont font, SpriteBatch spriteBatch, Scores[] score, Gestion jeu)
        {
            //parchemin derriere la zone de texte
            spriteBatch.Draw(woodwall, new Vector2(123, 105), Color.White);
            spriteBatch.DrawString(font, "Wiwi passed through level " + Level.ToString() + " !!", new Vector2(200, 140), Color.Yellow);

            int tscore;
            //calcul du score
            if (jeu.mode == 1)
            {
                spriteBatch.DrawString(font, "Emeralds: " + score_emeraudes + " x 10 = " + (score_emeraudes * 10), new Vector2(190, 180), Color.WhiteSmoke);
                spriteBatch.DrawString(font, "Breakable boxes: " + score_box + " x 5 = " + (score_box * 5), new Vector2(190, 210), Color.WhiteSmoke);
                spriteBatch.DrawString(font, "Monsters defeated: " + score_monstres + " x 100 = " + (score_monstres * 100), new Vector2(190, 240), Color.WhiteSmoke);
                tscore = score_emeraudes * 10 + score_box * 5 + score_monstres * 100;
            }
            else if (jeu.mode == 2)
            {
                spriteBatch.DrawString(font, "Emeralds: " + score_emeraudes + " x 20 = " + (score_emeraudes * 20), new Vector2(190, 180), Color.WhiteSmoke);
                spriteBatch.DrawString(font, "Breakable boxes: " + score_box + " x 10 = " + (score_box * 10), new Vector2(190, 210), Color.WhiteSmoke);
                spriteBatch.DrawString(font, "Monsters defeated: " + score_monstres + " x 200 = " + (score_monstres * 200), new Vector2(190, 240), Color.WhiteSmoke);
                tscore = score_emeraudes * 20 + score_box * 10 + score_monstres * 200;
            }
            else
            {
                spriteBatch.DrawString(font, "Emeralds: " + score_emeraudes + " x 30 = " + (score_emeraudes * 30), new Vector2(190, 180), Color.WhiteSmoke);
                spriteBatch.DrawString(font, "Breakable boxes: " + score_box + " x 15 = " + (score_box * 15), new Vector2(190, 210), Color.WhiteSmoke);
                spriteBatch.DrawString(font, "Monsters defeated: " + score_monstres + " x 300 = " + (score_monstres * 300), new Vector2(190, 240), Color.WhiteSmoke);
                tscore = score_emeraudes * 30 + score_box * 15 + score_monstres * 300;
            }

            spriteBatch.DrawString(font, "Total Score: " + tscore, new Vector2(245, 290), Color.WhiteSmoke);
            // The best score is drawn before the update below, so on the call that sets a record
            // the panel still shows the old best; the new value appears from the next call.
            spriteBatch.DrawString(font, "Best Score: " + score[Level].scoremax, new Vector2(245, 320), Color.Tomato);

            //sauvegarde du meilleur score
            if (tscore > score[Level].scoremax)
            {
                score[Level].emeraudes = score_emeraudes;
                score[Level].box = score_box;
                score[Level].monstres = score_monstres;
                score[Level].scoremax = tscore;
            }
        }

        /// <summary>
        /// Draws the active splash at its world position minus the camera start and lowers its
        /// counter by one per call, so a splash lasts Constantes.DUREE_SPLASH draws. If both
        /// counters were set, water would win, but setSplash always clears the other one.
        /// </summary>
        public void drawSplash(SpriteBatch spriteBatch, int startX ,int startY)
        {
            if (splashactive > 0)
            {
                // Tileset 6 draws water with splash2; every other tileset uses the regular splash
                // texture.
                if (Map.tileset == 6) spriteBatch.Draw(splash2, new Vector2(splashx-startX, splashy-startY), Color.White);
                else spriteBatch.Draw(splash, new Vector2(splashx-startX, splashy-startY), Color.White);
                splashactive--;
            }
            else
                if (firesplashactive > 0)
                {
                    spriteBatch.Draw(firesplash, new Vector2(splashx-startX, splashy-startY), Color.White);
                    firesplashactive--;
                }
        }
        /// <summary>
        /// Starts a splash at tile (x, y). Type 1 gives a water splash and any other type a lava
        /// splash, and the other counter is cleared, so a new splash replaces the current one. Tile
        /// coordinates become pixels with 32-pixel tiles and a 7-pixel drop: tile (3, 5) gives (96,
        /// 167).
        /// </summary>
        public void setSplash(int x, int y, int type)
        {
            if (type == 1)
            {
               firesplashactive=0;
               splashactive = Constantes.DUREE_SPLASH; //effet de splash en eau
            }
            else
            {
               firesplashactive=Constantes.DUREE_SPLASH;  //effet de splash en lave
               splashactive=0;
            }

            if (son == 1) splash_sound.Play();
            splashx = x * 32;
            splashy = y * 32 + 7;
        }

        //initialisation du jeu
        public void initGame()
        {
            // Resets the player's stats and the per-level counters for a new attempt, and lowers
            // Level by one rather than setting it. Hearts and max hearts go back to 3, which drops
            // any coeursMax bonus from evolution, while evolution, gold, orbes and equipment keep
            // their values.
            Level--;
            coeurs = coeursMax = 3;
            emeraudes = 0;
            botte = 0;
            Ailes = 0;
            power = 0;
            invincible = 0;
            nombreMonstres = 0;
            nombrePlateformes = 0;
            boss_exists = 0;
            checkpoint = 0;
            checkpointX = checkpointY = 0;
        }

        /// <summary>
        /// Appends one coin at pixel (x, y) after the live coins, up to 40 coins; past that the
        /// call is ignored, so piece needs at least 40 slots. Its frame count comes from the strip
        /// width: a 256-pixel strip of 32-pixel frames gives 8. savex and beginx, and savey and
        /// beginy, get the same starting position as x and y.
        /// </summary>
        public void initPiece(Gestion jeu, GameObject[] piece, ContentManager Content, int x, int y)
        {
            if (jeu.nombrePieces < 40)
            {
                int i;
                i = jeu.nombrePieces;
                piece[i].w = piece[i].h = 32;
                piece[i].timer = Environment.TickCount;
                piece[i].numberOfFrames = jeu.piece.Width / piece[i].w;
                piece[i].currentFrame = 0;
                piece[i].x = piece[i].savex = piece[i].beginx = x;
                piece[i].y = piece[i].savey = piece[i].beginy = y;
                jeu.nombrePieces++;
            }
        }

        /// <summary>
        /// Axis-aligned box overlap test that returns 1 for overlap and 0 otherwise. The
        /// comparisons are strict, so boxes that only share an edge do not collide: a player at x 0
        /// with width 32 and a coin at x 32 gives 0, and a coin at x 31 gives 1.
        /// </summary>
        public static int collide(GameObject player, GameObject piece)
        {
            if (player.x >= piece.x + piece.w
                || player.x + player.w <= piece.x
                || player.y >= piece.y + piece.h
                || player.y + player.h <= piece.y)
                    return 0;

            return 1;
        }

        /// <summary>
        /// Updates each live coin once per call. A coin with thinkTime 0 has dirX cleared and is
        /// tested against the player. It then gains 0.9 of downward speed per call, up to 15, and
        /// is passed to Map.checkMonsterToMap with the game state. Touching the player adds gold,
        /// plays the click and sets thinkTime to 1. The block below counts that down to 0 in the
        /// same call and removes the coin. Gold goes to this instance's gold field, and its cap
        /// follows this instance's equipement.
        /// </summary>
        public void doPiece(Gestion jeu, GameObject[] piece, ContentManager Content, Map map, GameObject player, Stars stars)
        {
            int i = 0;
            int maxOr;
            while (i < jeu.nombrePieces)
            {
                // thinkTime 0 marks a live coin; a value above 0 means the coin is being removed.
                if (piece[i].thinkTime == 0)
                {
                    piece[i].dirX = 0;
                    if (collide(player, piece[i]) == 1)
                    {
                        piece[i].thinkTime = 1;
                        // The gold range grows in steps of ten levels. Level 7 gives maxOr 0,
                        // raised to 10, and Random.Next(1, 10) yields 1 to 9; Level 25 gives 20
                        // and 1 to 19, since the upper bound of Next is exclusive.
                        maxOr = ((jeu.Level / 10) * 10);
                        if (maxOr < 10) maxOr = 10;
                        gold += random.Next(1, maxOr); // on obtient de l'or en fonction du niveau
                        if (jeu.son == 1) jeu.click_sound.Play();
                        if (equipement.moneyBag)
                        {
                            if (gold > 10000) gold = 10000;
                        }
                        else
                            if (gold > 1000) gold = 1000; //limite du montant que l'on peut stocker dans le porte monnaie
                    }
                    piece[i].dirY += 0.9f;
                    if (piece[i].dirY >= 15)
                    {
                        piece[i].dirY = 15;
                    }

                    Map.checkMonsterToMap(piece[i], jeu, Content, stars);
                }
                if (piece[i].thinkTime > 0)
                {
                    piece[i].thinkTime--;
                    if (piece[i].thinkTime == 0)
                    {
                        // Removal copies the last live coin's position, size, animation timing and
                        // ground state into slot i, then shrinks the count, so coin order is not
                        // kept; when i is already the last slot it copies onto itself.
                        piece[i].x = piece[jeu.nombrePieces - 1].x;
                        piece[i].y = piece[jeu.nombrePieces - 1].y;
                        piece[i].frameTimer = piece[jeu.nombrePieces - 1].frameTimer;
                        piece[i].numberOfFrames = piece[jeu.nombrePieces - 1].numberOfFrames;
                        piece[i].w = piece[jeu.nombrePieces - 1].w;
                        piece[i].h = piece[jeu.nombrePieces - 1].h;
                        piece[i].timer = piece[jeu.nombrePieces - 1].timer;
                        piece[i].onGround = piece[jeu.nombrePieces - 1].onGround;
                        jeu.nombrePieces--;
                    }
                }

                i++;
            }
        }

        /// <summary>
        /// Draws each live coin from the shared piece texture at its world position minus
        /// Map.startX and Map.startY. Each coin keeps its own frameTimer. Once the timer is at or
        /// below 0, it is reset to Constantes.timeBetweenTwoFrames and the frame advances, going
        /// back to 0 after the last frame. The timer drops by one after each draw, so animation
        /// speed follows the number of draw calls.
        /// </summary>
        public void drawPiece(Gestion jeu, GameObject[] piece, SpriteBatch spriteBatch)
        {
            int i = 0;
            while (i < jeu.nombrePieces)
            {
                piece[i].position.X = piece[i].x - Map.startX;
                piece[i].position.Y = piece[i].y - Map.startY;
                if (piece[i].frameTimer <= 0)
                {
                    piece[i].frameTimer = Constantes.timeBetweenTwoFrames;
                    piece[i].currentFrame++;
                    if (piece[i].currentFrame >= piece[i].numberOfFrames)
                        piece[i].currentFrame = 0;
                }

                // The source rectangle is column currentFrame of the strip: frame 2 of 32-pixel
                // frames starts at x 64.
                Rectangle rect= new Rectangle(piece[i].currentFrame*piece[i].w,0,piece[i].w,piece[i].h);
                spriteBatch.Draw(jeu.piece, piece[i].position, rect, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);

                piece[i].frameTimer--;
                i++;
            }
        }
    }
}
