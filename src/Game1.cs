/*
 * Runs the game loop. LoadContent builds fixed-size pools of game objects and sets the starting
 * progress and key bindings. Each frame, Update either runs the handler for the current menu or
 * advances one step of play, and Draw renders the matching screen in up to three sprite batches.
 * State passes between the parts through the shared jeu object, the menu's onMenu and menuType
 * fields, and the input flags that one input handler refreshes per frame. Saving and loading are
 * driven by request flags on jeu: a storage selector is shown once, and then a pending save, or
 * else a pending load, moves a SaveGameData through an XML file in a storage container.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;

namespace Calbedex
{
    /// <summary>
    /// XNA calls these members in a fixed order: the constructor sets graphics options, Initialize
    /// adds components and then LoadContent creates every object, and only after that do Update and
    /// Draw run. No field below that LoadContent assigns may be used before it has finished.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        /// <summary>
        /// The full viewport in pixels, captured once in LoadContent after the graphics device
        /// exists; backgrounds, menus and overlays are all drawn against it.
        /// </summary>
        Rectangle viewportRect;

        // To detect controller change
        GamePadState previousGamePadState;
        /// <summary>
        /// The keyboard state seen by the last input handler call. KeyPressed compares against it,
        /// so it and previousGamePadState must each be replaced once per frame for a press to count
        /// exactly once.
        /// </summary>
        KeyboardState previousKeyboardState;

        /// <summary>
        /// Shared state passed to almost every call. The flags on it that this class reads (win,
        /// GameSaveRequested, GameLoadRequested, initializeStorageDevice, onScript, onDialog,
        /// explode and others) decide which branches Update, UpdateGame and DrawGame take.
        /// </summary>
        Gestion jeu;
        GameObject player;
        Sword sword;
        /// <summary>
        /// A single Animations instance, handed to the player and to every pooled enemy, boss, PNJ
        /// and piece object, all of which are built with the same second argument of 25.
        /// </summary>
        Animations playerAnimations;
        /// <summary>
        /// Ten Sword instances used as fireballs. sword.doFireballs steps them every frame, and
        /// map.CheckCollisionsToMap tests them against the map while equipement.superFire is set
        /// and persoControlle is 1.
        /// </summary>
        Sword[] fireballs;
        GameObject[] enemies;
        /// <summary>
        /// A pool of Constantes.BOSS_MAX objects. Boss.doBoss and Boss.drawBoss take the whole
        /// array, and DrawGame reads boss[1]'s position when a boss finishes exploding, so the pool
        /// needs at least two entries.
        /// </summary>
        GameObject[] boss;
        Map map;
        Input input;
        SpriteFont font;
        SpriteFont Bigfont; 
        Stars stars;
        Plateformes[] plateformes;
        Spikeballs[] spikeballs;
        Saw[] saws;
        FallingRocks[] rocks;
        Scores[] scores;
        Menu menu;
        Texture2D explosionTexture;
        Texture2D smokeTexture;
        Texture2D greenSmokeTexture;
        Texture2D lavaSmokeTexture;
        /// <summary>
        /// A particle system shared by the monsters, bosses, rocks, scripts and count-down.
        /// UpdateGame steps it only while its particleList has entries, and Draw renders it in the
        /// additive pass.
        /// </summary>
        Particles explosion;
        /// <summary>
        /// One smoke system serves both the title screen and play. Both Update paths step it
        /// together with SmokeEmitters, and the texture used to draw it depends on the screen and
        /// on jeu.smokeType.
        /// </summary>
        SmokeParticles smoke;
        SimpleGameObject[] SmokeEmitters;
        /// <summary>
        /// Lights drawn with additive blending after the world pass; they are drawn only during
        /// play, not behind the pause or save menus.
        /// </summary>
        Lights lumiere;
        Script script;
        ScriptGlobal scriptglobal;
        Dialogues dialogues;
        Projectiles projectilesAction;
        /// <summary>
        /// projectilesAction is the single instance whose methods step and draw this pool of
        /// Constantes.maxBullets entries.
        /// </summary>
        Projectiles[] projectiles;
        PNJ PNJaction;
        GameObject[] PNJ;
        GameObject[] piece;
        Vehicule vehicule;
        /// <summary>
        /// Created in the constructor and added to Components, so base.Update and base.Draw run it.
        /// Update switches its Visible flag for each screen, and Draw starts every frame with its
        /// BeginDraw.
        /// </summary>
        BloomComponent bloom;
        /// <summary>
        /// UpdateGame steps the count-down and DrawGame2 draws it only while isActive is set;
        /// entering the start menu switches it off.
        /// </summary>
        CountDown countDown;

        /// <summary>
        /// Used only to scatter explosion positions inside jeu.explodeRectangle in DrawGame.
        /// </summary>
        Random random = new Random();

        // The controlling player.
        PlayerIndex controllingPlayer = PlayerIndex.One;
        /// <summary>
        /// gamePadDisconnected controls the centred warning image in Draw. gamePadSeen becomes true
        /// the first frame the controlling pad reports connected and is never reset, so a player
        /// who only ever uses the keyboard never sees the warning.
        /// </summary>
        bool gamePadDisconnected = false;
        bool gamePadSeen = false;

        /// <summary>
        /// The selector handle from BeginShowSelector, the device that was chosen, and the
        /// container opened for each save or load. Once a device is set it stays set, and every
        /// later frame that has a pending request reuses it.
        /// </summary>
        IAsyncResult result;
        StorageDevice device;
        StorageContainer container;

        /// <summary>
        /// StorageDeviceRequested means a selector result is still waiting to be collected;
        /// StorageDeviceSelectorShown stops a second selector from opening while one is up. Both
        /// are set together when the selector opens and cleared together when its result is taken.
        /// </summary>
        bool StorageDeviceRequested = false;
        bool StorageDeviceSelectorShown = false;

        /// <summary>
        /// The back buffer size and the full-screen flag take effect when the device manager
        /// creates the device, which is why the viewport is read later, in LoadContent, rather than
        /// here.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);

            graphics.PreferredBackBufferWidth = Constantes.BackBufferWidth;
            graphics.PreferredBackBufferHeight = Constantes.BackBufferHeight;
            graphics.IsFullScreen = true;

            Content.RootDirectory = "Content";

            // Create the Bloom component and add it to the components list
            // for automatic updating and drawing.
            bloom = new BloomComponent(this);
            Components.Add(bloom);
        }

        /// <summary>
        /// The gamer services component must be registered before Gamer.SignedInGamers and the
        /// Guide calls in DoSaveGame and DoLoadGame can work. base.Initialize then initializes the
        /// components and calls LoadContent.
        /// </summary>
        protected override void Initialize()
        {
            // Add Gamer Services Component (Saved games)
            this.Components.Add(new GamerServicesComponent(this));

            base.Initialize();
        }

        /// <summary>
        /// Every pool is created at a fixed size here so play never needs to create these objects.
        /// The loops fill each slot because a new array holds only nulls.
        /// </summary>
        protected override void LoadContent()
        {

            spriteBatch = new SpriteBatch(GraphicsDevice);

            // jeu is created before the map because both the Map constructor and loadMap take it.
            jeu = new Gestion(Content);

            playerAnimations = new Animations(Content);
            player = new GameObject(playerAnimations, 25);

            sword = new Sword(Content);

            fireballs = new Sword[10];
            for (int i = 0; i < 10; ++i)
                fireballs[i] = new Sword(Content);

            projectilesAction = new Projectiles(Content);
            projectiles = new Projectiles[Constantes.maxBullets];
            for (int i = 0; i < Constantes.maxBullets; ++i)
                projectiles[i] = new Projectiles(Content);

            enemies = new GameObject[Constantes.MONSTRES_MAX];
            for (int i = 0; i < Constantes.MONSTRES_MAX; ++i)
                enemies[i] = new GameObject(playerAnimations, 25);

            boss = new GameObject[Constantes.BOSS_MAX];
            for (int i = 0; i < Constantes.BOSS_MAX; ++i)
                boss[i] = new GameObject(playerAnimations, 25);

            map = new Map(jeu, Content);
            input = new Input();

            map.loadMap(jeu, player, Content, PNJ);

            font = Content.Load<SpriteFont>("Fonts//GameFont");
            Bigfont = Content.Load<SpriteFont>("Fonts//SpriteFont1");

            stars = new Stars(Content);

            plateformes = new Plateformes[Constantes.PLATEFORMES_MAX];
            for (int i = 0; i < Constantes.PLATEFORMES_MAX; ++i)
                plateformes[i] = new Plateformes();

            spikeballs = new Spikeballs[Constantes.SPIKEBALLS_MAX];
            for (int i = 0; i < Constantes.SPIKEBALLS_MAX; ++i)
                spikeballs[i] = new Spikeballs(Content);

            saws = new Saw[25];
            for (int i = 0; i < 25; ++i)
                saws[i] = new Saw();

            rocks = new FallingRocks[Constantes.ROCKS_MAX];
            for (int i = 0; i < Constantes.ROCKS_MAX; ++i)
                rocks[i] = new FallingRocks();

            // Three entries, indices 0 to 2; this array is passed only to the choose-level menu's
            // draw.
            scores = new Scores[3];
            for (int i = 0; i <= 2; ++i)
                scores[i] = new Scores();

            PNJaction = new PNJ();
            PNJ = new GameObject[Constantes.maxPNJ];
            for (int i = 0; i < Constantes.maxPNJ; ++i)
                PNJ[i] = new GameObject(playerAnimations, 25);

            // Forty pooled objects handed to jeu.doPiece, jeu.drawPiece and Monster.doMonster.
            piece = new GameObject[40];
            for (int i = 0; i < 40; ++i)
                piece[i] = new GameObject(playerAnimations, 25);

            viewportRect = new Rectangle(0, 0, graphics.GraphicsDevice.Viewport.Width, graphics.GraphicsDevice.Viewport.Height);
            // Update calls Player.initPlayer again after each level change, with the same objects.
            Player.initPlayer(Content, jeu, player, sword, playerAnimations, lumiere);

            menu = new Menu(Content);
            explosion = new Particles();
            smoke = new SmokeParticles();
            explosionTexture = Content.Load<Texture2D>("Lights//explosion2");
            smokeTexture = Content.Load<Texture2D>("Lights//smoke");
            greenSmokeTexture = Content.Load<Texture2D>("Lights//greensmoke");
            lavaSmokeTexture = Content.Load<Texture2D>("Lights//lavasmoke");
            SmokeEmitters = new SimpleGameObject[Constantes.MaxSmokeEmitters];
            for (int i = 0; i < Constantes.MaxSmokeEmitters; ++i)
                SmokeEmitters[i] = new SimpleGameObject();

            lumiere = new Lights(Content);
            script = new Script();
            scriptglobal = new ScriptGlobal();
            dialogues = new Dialogues(Content);
            vehicule = new Vehicule(Content);
            // Preset index 6 of the bloom presets. Bloom stays hidden until Update turns it on for
            // the logo screen or for play.
            bloom.Settings = BloomSettings.PresetSettings[6];
            bloom.Visible = false;
            countDown = new CountDown();

            //Variables intégrité de départ
            jeu.level3 = jeu.level2 = jeu.level1 = 1;
            // Starting values for the three suffixed sets. The no-file branch of DoLoadGame writes
            // the same values, and the two must stay in step so a new game starts the same whether
            // or not a load has run.
            jeu.coeursMax3 = jeu.coeursMax2 = jeu.coeursMax1 = 3;
            jeu.evolution3 = jeu.evolution2 = jeu.evolution1 = 0;
            jeu.clefs3 = jeu.clefs2 = jeu.clefs1 = 0;
            jeu.gold3 = jeu.gold2 = jeu.gold1 = 0;
            jeu.orbes3 = jeu.orbes2 = jeu.orbes1 = 0;
            jeu.scriptnumberMax3 = jeu.scriptnumberMax2 = jeu.scriptnumberMax1 = 0;
            jeu.persoControlle3 = jeu.persoControlle2 = jeu.persoControlle1 = 1;
            jeu.switchPersos3 = jeu.switchPersos2 = jeu.switchPersos1 = 0;
            jeu.difficulty = 1;

            //Variables équipement player 1
            jeu.saveEquipement1.potions = 1;
            jeu.saveEquipement1.resurPotion = false;
            jeu.saveEquipement1.moneyBag = false;
            jeu.saveEquipement1.fireSword = false;
            jeu.saveEquipement1.arwellSword = false;
            jeu.saveEquipement1.superFire = false;
            jeu.saveEquipement1.hyperFire = false;
            jeu.saveEquipement1.helmet = false;
            jeu.saveEquipement1.key1 = false;
            jeu.saveEquipement1.key2 = false;
            jeu.saveEquipement1.key3 = false;
            jeu.saveEquipement1.key4 = false;

            //Variables équipement player 2
            jeu.saveEquipement2.potions = 1;
            jeu.saveEquipement2.resurPotion = false;
            jeu.saveEquipement2.moneyBag = false;
            jeu.saveEquipement2.fireSword = false;
            jeu.saveEquipement2.arwellSword = false;
            jeu.saveEquipement2.superFire = false;
            jeu.saveEquipement2.hyperFire = false;
            jeu.saveEquipement2.helmet = false;
            jeu.saveEquipement2.key1 = false;
            jeu.saveEquipement2.key2 = false;
            jeu.saveEquipement2.key3 = false;
            jeu.saveEquipement2.key4 = false;

            //Variables équipement player 3
            jeu.saveEquipement3.potions = 1;
            jeu.saveEquipement3.resurPotion = false;
            jeu.saveEquipement3.moneyBag = false;
            jeu.saveEquipement3.fireSword = false;
            jeu.saveEquipement3.arwellSword = false;
            jeu.saveEquipement3.superFire = false;
            jeu.saveEquipement3.hyperFire = false;
            jeu.saveEquipement3.helmet = false;
            jeu.saveEquipement3.key1 = false;
            jeu.saveEquipement3.key2 = false;
            jeu.saveEquipement3.key3 = false;
            jeu.saveEquipement3.key4 = false;

            // Réglages des touches de jeu par défaut
            input.keyX = Keys.X;
            // ReadKeyboard and HandleOKKey read these bindings every frame. DoSaveGame writes all
            // nine to the save, and a successful load replaces all nine.
            input.keyA = Keys.C;
            input.keyY = Keys.W;
            input.keyB = Keys.V;
            input.keyStart = Keys.Enter;
            input.keyUp = Keys.Up;
            input.keyDown = Keys.Down;
            input.keyLeft = Keys.Left;
            input.keyRight = Keys.Right;

            // Réglages pleine-écran et langue 
            jeu.pleinecran = 2;
            jeu.langue = Constantes.english;
        }

        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// The steps of each frame, in order: force the pause menu if the window is inactive, drive
        /// the storage selector, run a pending save or load, apply a level change, run either a
        /// menu handler or UpdateGame, then apply vibrations and run the components. Input is read
        /// in the menu branch or inside UpdateGame, never in both in the same frame.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            // Losing focus opens the pause menu only when no menu is showing, so a menu that is
            // already open stays as it is.
            if (!IsActive)
            {
                if (!menu.onMenu)
                {
                    menu.onMenu = true;
                    menu.menuType = Constantes.pauseMenu;
                }
            }
            
            // initializeStorageDevice is a one-shot request: it is cleared as soon as the selector
            // opens, and no second selector opens while one is showing.
            if (jeu.initializeStorageDevice)
            {
                // If we don't already have a storage device selector up
                if (!StorageDeviceSelectorShown)
                {
                    // set our flag telling us that we need a storage device
                    StorageDeviceRequested = true;
                    // Set the flag to true to not show it again
                    jeu.initializeStorageDevice = false;
                    // Set our flag that we're showing the selector 
                    StorageDeviceSelectorShown = true;
                    // Show the selector.
                    result = StorageDevice.BeginShowSelector(controllingPlayer, null, null);
                }
            }

            // Finishes the device selection that was started once storage was requested. result is
            // only checked when StorageDeviceRequested is true, and that flag is set in the same
            // step as the BeginShowSelector call, so result is never null here.
            if (StorageDeviceRequested && (result.IsCompleted))
            {
                // Get the selected storage device and close the selector UI.
                device = StorageDevice.EndShowSelector(result);
                // Clearing both flags lets a later request open a new selector.
                StorageDeviceRequested = false;
                StorageDeviceSelectorShown = false;
            }

            // Runs every frame in which a request flag is still set. A save takes priority when
            // both flags are set, so the load waits for a frame with no save pending. A failure
            // leaves its flag set, so the same step is tried again on the next frame.
            if (device != null && device.IsConnected)
            {
                if (jeu.GameSaveRequested)
                {
                    try
                    {
                        DoSaveGame(device);
                    }
                    catch
                    {
                        // Do nothing, might be an uninitialized storage device...
                    }
                }
                else
                {
                    if (jeu.GameLoadRequested)
                    {
                        try
                        {
                            DoLoadGame(device);
                        }
                        catch
                        {
                            // Do nothing, might be an uninitialized storage device...
                        }
                    }
                }
            }
            
            // Level transition requested ?
            if (jeu.win == 1)
            {
                // initPlayer runs after changeLevel, and win goes back to 0 straight afterwards,
                // so this happens once for each request.
                map.changeLevel(jeu, player, Content, sword, playerAnimations, lumiere, projectilesAction, PNJ, countDown, plateformes);
                Player.initPlayer(Content, jeu, player, sword, playerAnimations, lumiere);
                jeu.win = 0;
            }

            // Bloom is hidden on every menu except the logo screen, which turns it back on in the
            // same frame.
            if (menu.onMenu)
            {
                bloom.Visible = false;
                // HandleInput runs once here for every menu, so the menu handlers below read this
                // frame's flags; UpdateGame does not run on a menu frame, so input is not read
                // twice.
                HandleInput();

                if (menu.menuType == Constantes.logoMenu)
                {
                    bloom.Visible = true;
                    doLogoMenu();
                }
                else if (menu.menuType == Constantes.startMenu)
                {
                    // Reaching the start menu switches off any running count-down, so a count-down
                    // from an abandoned game does not carry over.
                    countDown.isActive = false;
                    menu.doStartMenu(input, jeu, map, player, Content, sword, playerAnimations, controllingPlayer, lumiere, projectilesAction, PNJ, graphics, smoke, SmokeEmitters);
                    // The title screen keeps its smoke moving by stepping the same emitters and
                    // particles used in play.
                    smoke.UpdateSmokeEmitters(SmokeEmitters, jeu, map, gameTime);
                    smoke.UpdateSmoke(gameTime);
                    titleScreenUpdate();
                }
                else if (menu.menuType == Constantes.chooseDifficultyMenu)
                    menu.doChooseDifficultyMenu(input, jeu, map, player, Content, sword, playerAnimations, controllingPlayer, lumiere, projectilesAction, PNJ, countDown, plateformes);
                else if (menu.menuType == Constantes.chooseLevelMenu)
                    menu.doChooseLevelMenu(input, jeu, map, player, Content, sword, playerAnimations, lumiere, projectilesAction, PNJ, countDown, plateformes);
                else if (menu.menuType == Constantes.pauseMenu)
                    menu.doPauseMenu(input, jeu, map, player, Content);
                else if (menu.menuType == Constantes.creditsMenu)
                    menu.doCreditsMenu(input, jeu, Content);
                else if (menu.menuType == Constantes.optionsMenu)
                    menu.doOptionsMenu(input, jeu, Content, graphics);
                else if (menu.menuType == Constantes.gameOverMenu)
                    menu.doGameOverMenu(input, jeu, Content, map, player, sword, playerAnimations, lumiere, projectilesAction, PNJ, countDown, plateformes);
                else if (menu.menuType == Constantes.storyMenu)
                    menu.doStoryMenu(input, jeu, Content);
                else if (menu.menuType == Constantes.endMenu)
                    menu.doEndMenu(input, jeu, Content);
                else if (menu.menuType == Constantes.selectFileMenu)
                {
                    // jeu.sousMenu switches the file menu to its warning dialog, and only one of
                    // the two handlers runs per frame.
                    if (jeu.sousMenu)
                        menu.doWarningMenu(input, jeu, map, player, Content, sword, playerAnimations, controllingPlayer, lumiere, projectilesAction);
                    else
                        menu.doSelectFileMenu(input, jeu, map, player, Content, sword, playerAnimations, controllingPlayer, lumiere, projectilesAction, PNJ, plateformes);
                }
                else if (menu.menuType == Constantes.shopMenu)
                    dialogues.doShop(input, jeu, menu);
                else if (menu.menuType == Constantes.saveMenu)
                    menu.doSaveMenu(input, jeu);
                else if (menu.menuType == Constantes.resumeMenu)
                    menu.doResumeMenu(input, jeu, Content);
            }
            else
            {
                // Bloom is turned back on during play only while bloomFx is 0. Otherwise it
                // keeps the last value set, which is false once any menu has been shown.
                if (jeu.bloomFx == 0)
                    bloom.Visible = true;
                
                UpdateGame(gameTime);
            }

            // Vibrations are applied and faded on every frame, menus included, so a rumble started
            // in play keeps fading after a pause.
            UpdateVibrations();

            base.Update(gameTime);
        }


        /// <summary>
        /// input.start is tested before this method calls any input handler, so it still holds the
        /// value from the previous frame's handler, and pressing start pauses one frame after the
        /// press. The pause branch skips the character update for that frame, but the world below
        /// is still stepped.
        /// </summary>
        public void UpdateGame(GameTime gameTime)
        {
            if (input.start && !menu.onMenu)
            {
                menu.onMenu = true;
                menu.menuType = Constantes.pauseMenu;
                menu.initialisation = false;
            }
            else
            {
                if (player.alive)
                {
                    // The input source is picked from the current state. A script that is not
                    // showing a dialog runs without an input call. A dialog reads only the confirm
                    // button through HandleOKKey. persoControlle 9 uses HandleInputForVehicles,
                    // and every other case uses HandleInput.
                    if (jeu.onScript && !jeu.onDialog)
                        script.doScript(jeu, input, Content, explosion, gameTime, player, PNJ, countDown);
                    else if (jeu.onScript && jeu.onDialog)
                    {
                        HandleOKKey();
                        dialogues.doDialog(input, jeu);
                    }
                    else if (jeu.onDialogPNJ)
                    {
                        HandleOKKey();
                        dialogues.doDialogPNJ(input, jeu);
                    }
                    else if (jeu.onScriptGlobal && !jeu.onDialog)
                        scriptglobal.doScriptGlobal(jeu, input, Content, explosion, gameTime, player, PNJ, countDown);
                    else if (jeu.onScriptGlobal && jeu.onDialog)
                    {
                        HandleOKKey();
                        dialogues.doDialog(input, jeu);
                    }
                    else if (jeu.persoControlle == 9)
                        HandleInputForVehicles();
                    else
                        HandleInput();

                    // The count-down is stepped only while it is active and only while the player
                    // is alive.
                    if (countDown.isActive)
                        countDown.UpdateCountDown(gameTime, player, jeu, explosion, Content);

                    if (input.exit)
                        Exit();

                    // Followers are moved only while switchPersos is 1 or 2; DrawGame uses the
                    // same range to decide whether to draw them.
                    if (jeu.switchPersos > 0 && jeu.switchPersos < 3)
                        Player.DoFollowers(player, jeu, input, Content, plateformes);

                    // One character update runs per frame, chosen by persoControlle: 1, 3, 5, 6 or
                    // 7, 8 and 9 each call their own Player method, and any other value moves no
                    // character this frame. Only the branches for 1 and 5 receive the fireball
                    // pool.
                    if (jeu.persoControlle == 1)
                        Player.Update(player, jeu, input, playerAnimations, sword, Content, plateformes, spikeballs, map, fireballs, saws, rocks, menu, PNJ, projectilesAction, projectiles, explosion, gameTime);
                    else if (jeu.persoControlle == 3)
                        Player.DoWiwi(player, jeu, input, playerAnimations, sword, Content, plateformes, spikeballs, map, saws, rocks, menu, PNJ, projectilesAction, projectiles, explosion, gameTime);
                    else if (jeu.persoControlle == 5)
                        Player.DoArwell(player, jeu, input, playerAnimations, sword, Content, plateformes, spikeballs, map, fireballs, saws, rocks, menu, PNJ, projectilesAction, projectiles, explosion, gameTime);
                    else if (jeu.persoControlle == 6 || jeu.persoControlle == 7)
                        Player.DoVoiture(player, jeu, input, playerAnimations, sword, Content, plateformes, spikeballs, map, saws, rocks, menu, projectilesAction, projectiles, vehicule, explosion, gameTime);
                    else if (jeu.persoControlle == 8)
                        Player.DoBateau(player, jeu, input, playerAnimations, sword, Content, plateformes, spikeballs, map, saws, rocks, menu, projectilesAction, projectiles, vehicule, explosion, gameTime);
                    else if (jeu.persoControlle == 9)
                        Player.DoFusee(player, jeu, input, playerAnimations, sword, Content, plateformes, spikeballs, map, saws, rocks, menu, projectilesAction, projectiles, vehicule, explosion, gameTime);

                    // The sword is handled after the character update, on every frame in which the
                    // player is alive.
                    sword.doSword(input, jeu, player, map, fireballs, stars, playerAnimations);
                }
                else
                {
                    // While the player is dead, timer counts the frames of the fall, moving the
                    // player 4 units down each frame. A timer of 30 drops the player 120 units
                    // before the game-over menu opens.
                    if (player.timer > 0)
                    {
                        player.y += 4f;
                        player.timer--;
                    }
                    else
                    {
                        menu.onMenu = true;
                        menu.menuType = Constantes.gameOverMenu;
                    }
                }
            }

            // Everything from here runs whatever happened above, so fireballs, platforms, hazards
            // and particles also move on the frame that opens the pause or game-over menu.
            sword.doFireballs(jeu, map.GetstartX(), map.GetstartY(), fireballs);

            // Fireballs are tested against the map only while superFire is equipped and the
            // character with persoControlle 1 is in control.
            if (jeu.equipement.superFire && jeu.persoControlle == 1)
                map.CheckCollisionsToMap(jeu, sword, fireballs, explosion, gameTime);

            Plateformes.doPlateforme(jeu, plateformes, player, map);
            Spikeballs.doSpikeballs(jeu, spikeballs, map);
            Saw.doSaws(jeu, saws, map);
            // Falling rocks receive the player and the explosion system, so they can trigger
            // blasts that the particle step below then animates.
            FallingRocks.doRocks(jeu, rocks, map, explosion, gameTime, player);
            jeu.doPiece(jeu, piece, Content, map, player, stars);

            // Monsters are frozen while a script runs; PNJs are not, because the next call has no
            // such check.
            if (!jeu.onScript)
                Monster.doMonster(jeu, enemies, Content, map, sword, player, fireballs, stars, explosion, gameTime, projectilesAction, projectiles, piece);

            PNJaction.doPNJ(jeu, PNJ, Content, map, sword, player, fireballs, stars, explosion, gameTime, projectilesAction, projectiles);

            if (jeu.afficheVehicule)
                vehicule.doVehicule(jeu, player);

            // Projectiles get the map's start coordinates, the same values the draw calls use for
            // their projectile positions.
            projectilesAction.doProjectiles(jeu, map.GetstartX(), map.GetstartY(), projectiles);

            // The boss acts only while it exists, no explosion sequence is counting down and no
            // script runs. When explode reaches 0 with explodeToDeath set, DrawGame clears
            // boss_exists.
            if (jeu.boss_exists == 1 && jeu.explode <= 0 && !jeu.onScript)
                Boss.doBoss(jeu, boss, Content, map, sword, player, stars, enemies, explosion, gameTime, fireballs);

            if (explosion.particleList.Count > 0)
                explosion.UpdateParticles(gameTime);

            // Smoke is stepped on every play frame, whichever texture DrawGame later picks for it.
            smoke.UpdateSmokeEmitters(SmokeEmitters, jeu, map, gameTime);
            smoke.UpdateSmoke(gameTime);
        }

        /// <summary>
        /// Called only from the start-menu branch of Update; it reacts to input.exit there.
        /// </summary>
        public void titleScreenUpdate()
        {
            if (input.exit)
                Exit();
        }
        
        // Logo Menu Update
        public void doLogoMenu()
        {
            // menuTempo is a delay counted in frames: while it is above 0, this method takes one
            // off and returns, so the value of 15 set below ignores input for 15 frames.
            if (menu.menuTempo > 0)
            {
                menu.menuTempo--;
                return;
            }

            bool selected = false;

            // Keyboard A, Space or Enter selects PlayerIndex.One. Otherwise the pads are checked
            // from One to Four and the first with A down becomes the controlling player, so two
            // pads pressed together give the lower index.
            if (Keyboard.GetState().IsKeyDown(Keys.A) || Keyboard.GetState().IsKeyDown(Keys.Space) || Keyboard.GetState().IsKeyDown(Keys.Enter))
            {
                controllingPlayer = PlayerIndex.One;
                selected = true;
            }
            else
            {
                for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four; index++)
                {
                    if (GamePad.GetState(index).Buttons.A == ButtonState.Pressed)
                    {
                        controllingPlayer = index;
                        selected = true;
                        break;
                    }
                }
            }

            if (selected)
            {
                // Storing this pad's current state makes the A that made the choice count as held,
                // not as a new press, when the start menu reads input.
                previousGamePadState = GamePad.GetState(controllingPlayer);
                System.Diagnostics.Debug.WriteLine("PlayerIndex du Menu = " + controllingPlayer);
                menu.menuTempo = 15;
                menu.menuType = Constantes.startMenu;
                menu.previousMenuType = Constantes.logoMenu;
                menu.initialisation = false;
                menu.storyTimer = 800;
                // These two flags make Update open the storage selector and, once a device is
                // chosen, run the load, so the save is read as soon as the logo screen is left.
                jeu.initializeStorageDevice = true;
                jeu.GameLoadRequested = true;

                // Music starts only if nothing is playing, and is only played when jeu.son is 1;
                // IsRepeating and musicNumber are set in either case.
                if (MediaPlayer.State == MediaState.Stopped)
                {
                    if (jeu.son == 1)
                        MediaPlayer.Play(jeu.musique);
                    MediaPlayer.IsRepeating = true;
                    jeu.musicNumber = 13;
                }
            }
        }

        /// <summary>
        /// Draws up to three sprite batches per frame. The first is an immediate alpha-blend pass
        /// for the world or the menu, plus the pad warning. During play only, an additive pass
        /// follows for explosions and lights, then a second alpha-blend pass for layer 3, the
        /// foreground, the status display and dialogs.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {

            // BeginDraw is called before the Clear and before any batch, and base.Draw runs the
            // components only after every batch has ended; any new pass must go between the two.
            bloom.BeginDraw();
            GraphicsDevice.Clear(Color.Black);
            // Immediate mode draws each sprite as soon as it is submitted, so the order of the
            // calls below is the layering, and the white Clear in DrawGame2 erases whatever was
            // drawn earlier in the frame.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

            if (menu.onMenu)
            {
                if (menu.menuType == Constantes.logoMenu)
                    menu.drawLogoMenu(map, spriteBatch, viewportRect, font, jeu);
                else if (menu.menuType == Constantes.startMenu)
                {
                    // backgroundNumber and weatherType are static fields on Map, so these values
                    // stay in place after the title screen until other code sets them.
                    Map.backgroundNumber = 10;
                    map.drawBackground(viewportRect, jeu, spriteBatch);
                    Map.weatherType = 4;
                    map.drawForeground(viewportRect, jeu, spriteBatch, player);
                    smoke.DrawSmoke(spriteBatch, smokeTexture, map);
                    menu.drawStartMenu(map, spriteBatch, viewportRect, Bigfont, font, jeu, controllingPlayer);
                }
                else if (menu.menuType == Constantes.chooseDifficultyMenu)
                    menu.drawChooseDifficultyMenu(map, spriteBatch, viewportRect, font, jeu, controllingPlayer);
                else if (menu.menuType == Constantes.chooseLevelMenu)
                    menu.drawChooseLevelMenu(map, spriteBatch, viewportRect, font, jeu, scores);
                else if (menu.menuType == Constantes.pauseMenu)
                {
                    // The pause and save menus draw the frozen game behind them with both world
                    // passes inside this one alpha-blend batch; the additive lights are not drawn
                    // while either menu shows.
                    DrawGame(gameTime);
                    DrawGame2();
                    menu.drawPauseMenu(spriteBatch, viewportRect, Bigfont, jeu, font);
                }
                else if (menu.menuType == Constantes.creditsMenu)
                {
                    Map.backgroundNumber = 12;
                    map.drawBackground(viewportRect, jeu, spriteBatch);
                    menu.drawCreditsMenu(viewportRect, spriteBatch, jeu);
                }
                else if (menu.menuType == Constantes.optionsMenu)
                    menu.drawOptionsMenu(viewportRect, spriteBatch, jeu, font, input);
                else if (menu.menuType == Constantes.gameOverMenu)
                    menu.drawGameOverMenu(viewportRect, spriteBatch, jeu, font);
                else if (menu.menuType == Constantes.storyMenu)
                    menu.drawStory(viewportRect, spriteBatch, jeu);
                else if (menu.menuType == Constantes.endMenu)
                {
                    Map.backgroundNumber = 12;
                    map.drawBackground(viewportRect, jeu, spriteBatch);
                    menu.drawEnd(viewportRect, spriteBatch, jeu);
                }
                else if (menu.menuType == Constantes.warningMenu)
                    menu.drawWarningMenu(spriteBatch, viewportRect, jeu, projectilesAction);
                else if (menu.menuType == Constantes.selectFileMenu)
                    menu.drawSelectFileMenu(spriteBatch, viewportRect, font, Bigfont, jeu, input, projectilesAction);
                else if (menu.menuType == Constantes.shopMenu)
                    dialogues.DrawShop(spriteBatch, font, jeu);
                else if (menu.menuType == Constantes.saveMenu)
                {
                    DrawGame(gameTime);
                    DrawGame2();
                    menu.drawSaveMenu(spriteBatch, jeu, font);
                }
                else if (menu.menuType == Constantes.resumeMenu)
                {
                    Map.backgroundNumber = 12;
                    map.drawBackground(viewportRect, jeu, spriteBatch);
                    menu.drawResumeMenu(viewportRect, spriteBatch, jeu);
                }
            }
            else
            {
                DrawGame(gameTime);
            }


            // The warning is drawn over any screen, menus included. It is centred by halving both
            // sizes: a 1280-wide viewport and a 400-wide image give x = 640 - 200 = 440.
            if (gamePadDisconnected)
            {
                spriteBatch.Draw(jeu.gamepadDisconnected, new Vector2((graphics.GraphicsDevice.Viewport.Width / 2) - (jeu.gamepadDisconnected.Width / 2), (graphics.GraphicsDevice.Viewport.Height / 2) - (jeu.gamepadDisconnected.Height / 2)), Color.White);
            }
            spriteBatch.End();

            // The additive pass and the top layer are drawn only during play; the menu branches
            // above drew their own full screens.
            if (!menu.onMenu)
            {
                // Deferred sorting with additive blending: explosion, light, fireball and
                // projectile glows add to the colours beneath them instead of covering them.
                spriteBatch.Begin(SpriteSortMode.Deferred,BlendState.Additive);
                explosion.DrawExplosion(spriteBatch, explosionTexture, map);
                lumiere.DrawLights(spriteBatch);
                sword.drawFireballsLights(spriteBatch, jeu, map.GetstartX(), map.GetstartY(), fireballs);
                projectilesAction.drawProjectilesLights(spriteBatch, map.GetstartX(), map.GetstartY(), projectiles);

                // Headlights are drawn only while jeu.inVehicle is set; DrawGame draws the vehicle
                // body only while it is not, so the two never appear together.
                if (jeu.inVehicle)
                    vehicule.drawPhares(spriteBatch, player);
                
                spriteBatch.End();

                // Reopened with alpha blending so layer 3, the foreground, the status display and
                // the dialogs sit on top of the lights.
                spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
                DrawGame2();
                spriteBatch.End();
            }

            base.Draw(gameTime);
        }


        /// <summary>
        /// Draws map layer 2, the smoke chosen by smokeType (1 lava, 2 green), layer 1, then the
        /// entities. Layer 3 is drawn later in DrawGame2 so it sits above the lights.
        /// </summary>
        public void DrawGame(GameTime gameTime)
        {

            map.drawBackground(viewportRect, jeu, spriteBatch);
            
            // DrawMap receives every pool on each call; the layer number in the third argument is
            // the only thing that changes between this call, the one below and the one in
            // DrawGame2.
            map.DrawMap(spriteBatch, viewportRect, 2, jeu, enemies, Content, plateformes, spikeballs, boss, player, lumiere, PNJ, PNJaction, saws, rocks, vehicule, smoke, SmokeEmitters);
            
            // smokeType 1 and 2 draw their smoke here, beneath layer 1 and the entities. Type 0
            // draws plain smoke at the end of this method, above them, and any other value draws
            // no smoke.
            if (jeu.smokeType == 1)
                smoke.DrawSmoke(spriteBatch, lavaSmokeTexture, map);
            else
                if (jeu.smokeType == 2)
                    smoke.DrawSmoke(spriteBatch, greenSmokeTexture, map);

            map.DrawMap(spriteBatch, viewportRect, 1, jeu, enemies, Content, plateformes, spikeballs, boss, player, lumiere, PNJ, PNJaction, saws, rocks, vehicule, smoke, SmokeEmitters);

            Plateformes.drawPlateforme(jeu, plateformes, spriteBatch, map.GetTileset());

            PNJaction.drawPNJ(PNJ, spriteBatch, jeu);

            if (jeu.afficheVehicule && !jeu.inVehicle)
                vehicule.drawVehicule(spriteBatch, jeu);

            jeu.drawPiece(jeu, piece, spriteBatch);

            // Followers are drawn before the player so the player covers them; the switchPersos
            // range matches the one in UpdateGame.
            if (player.alive && jeu.switchPersos > 0 && jeu.switchPersos < 3)
                Animations.DrawFollowers(spriteBatch, player, false, jeu, playerAnimations);

            Animations.DrawAnimatedEntity(spriteBatch, player, true, jeu);
                        
            if (jeu.win == 0)
                Player.drawWings(player, jeu, spriteBatch, map.GetstartX(), map.GetstartY());

            if (jeu.isHealing)
                Animations.drawHealingAnimation(spriteBatch, player, jeu, playerAnimations);

            // Monsters are drawn after the player and therefore over it; the boss, hazards and
            // rocks follow in turn.
            Monster.drawMonster(enemies, spriteBatch, jeu);

            if (jeu.boss_exists == 1)
                Boss.drawBoss(boss, spriteBatch, jeu);

            Spikeballs.drawSpikeballs(jeu, spikeballs, spriteBatch);
            
            Saw.drawSaws(jeu, saws, spriteBatch);

            FallingRocks.drawRocks(jeu, rocks, spriteBatch, map);
            
            // EXPLOSIONS ********
            if (jeu.explode > 0)
            {
                // explodeTimer spaces out the blasts. When it is below 0 a blast is spawned and
                // the timer is set to 20, then decremented in the same frame, so it drops below 0
                // again 21 frames later. With explode at 100 and the timer starting below 0,
                // blasts fall on frames 0, 21, 42, 63 and 84.
                if (jeu.explodeTimer < 0)
                {
                    // random.Next(n) returns 0 to n - 1, so each blast lands inside the rectangle;
                    // a width or height of 0 gives an offset of 0 on that axis.
                    explosion.AddExplosion(jeu.explodeRectangle.X + random.Next(jeu.explodeRectangle.Width),
                                           jeu.explodeRectangle.Y + random.Next(jeu.explodeRectangle.Height), 8, 30.0f, 1000.0f, gameTime);
                    if (jeu.son == 1)
                        jeu.destroy_sound.Play();
                    jeu.explodeTimer = 20;
                }
                jeu.explodeTimer--;
                // Both counters advance once for each DrawGame call, so the timing of this
                // sequence follows how often DrawGame runs.
                jeu.explode--;
            }

            // The death branch takes priority: when both flags are set, it runs first and clears
            // only explodeToDeath, so the explodeToNext branch runs on a later call while explode
            // is still 0 or less.
            if (jeu.explode <= 0 && jeu.explodeToDeath == 1)
            {
                jeu.boss_exists = 0;
                jeu.explodeToDeath = 0;
                jeu.closeDoors = true;

                if ((jeu.boss_type == 1) || (jeu.boss_type == 2))
                {
                    jeu.PNJType1 = 13;
                    // Dividing the boss's x and y by 32 gives the integer cell passed to
                    // Map.AddTile; a boss at x 200 gives column 6. Only boss types 1 and 2 get
                    // this tile and the PNJType1 value.
                    Map.AddTile((int)boss[1].x / 32, (int)boss[1].y / 32, 3, 186);
                }
            }
            else
                if (jeu.explode <= 0 && jeu.explodeToNext == 1)
                {
                    // Each finished sequence with explodeToNext set removes exactly one from
                    // boss_parts, because the flag is cleared in the same step.
                    jeu.boss_parts--;
                    jeu.explodeToNext = 0;
                }
            
            // EXPLOSIONS ********

            stars.drawDead(spriteBatch, map.GetstartX(), map.GetstartY());

            if (player.alive)
                sword.drawSword(spriteBatch, player, jeu, map.GetstartX(), map.GetstartY());

            // Fireballs, projectiles and splashes are drawn even while the player is dead; only
            // the sword needs a living player.
            sword.drawFireballs(spriteBatch, jeu, map.GetstartX(), map.GetstartY(), fireballs);
            projectilesAction.drawProjectiles(spriteBatch, jeu, map.GetstartX(), map.GetstartY(), projectiles);
            jeu.drawSplash(spriteBatch, map.GetstartX(), map.GetstartY());

            if (jeu.smokeType == 0)
                smoke.DrawSmoke(spriteBatch, smokeTexture, map);
        }

        /// <summary>
        /// Draws what must sit above the lights: layer 3, the foreground, the lightning flash, then
        /// the status display, the count-down and the dialog boxes, in that order, so the text
        /// comes last.
        /// </summary>
        public void DrawGame2()
        {

            map.DrawMap(spriteBatch, viewportRect, 3, jeu, enemies, Content, plateformes, spikeballs, boss, player, lumiere, PNJ, PNJaction, saws, rocks, vehicule, smoke, SmokeEmitters);

            map.drawForeground(viewportRect, jeu, spriteBatch, player);

            // eclair lasts one frame. The white Clear erases everything drawn earlier in the
            // frame, the flag is reset, and the status display and dialogs drawn after it still
            // appear on the white screen.
            if (jeu.eclair)
            {
                GraphicsDevice.Clear(Color.White);
                jeu.eclair = false;
            }

            jeu.drawStatus(Content, font, spriteBatch);

            if (countDown.isActive)
                countDown.DrawCountDown(font, spriteBatch, jeu);

            // drawDialog and onDialogPNJ are separate flags, so both dialog boxes can show in the
            // same frame.
            if (jeu.drawDialog)
                dialogues.DrawDialogBox(spriteBatch, font, jeu);

            if (jeu.onDialogPNJ)
                dialogues.DrawDialogBoxPNJ(spriteBatch, font, jeu);
        }


        /// <summary>
        /// Reads the controlling pad and the keyboard bindings into input. Up and the buttons count
        /// only on the frame they are first pressed, while left, right and down repeat as long as
        /// they are held. The stick threshold is half deflection.
        /// </summary>
        public void HandleInput()
        {
            GamePadState gamePadState = GamePad.GetState(controllingPlayer);

            // Every flag is cleared first, so a flag is true only if the pad or the keyboard set
            // it during this call; the two sources are OR'ed together, and a press on either one
            // counts.
            input.left = input.right = input.up = input.down = input.X = input.Y = input.A = input.B = input.start = false;

            // Losing a pad that was connected pauses the game during play and shows the warning.
            // It is never shown on the logo screen, where no pad is chosen yet, nor when no pad
            // was ever connected and the keyboard is played.
            gamePadSeen |= gamePadState.IsConnected;
            if (!gamePadState.IsConnected && gamePadSeen)
            {
                // During play the pause menu is forced open. On any menu other than the logo
                // screen, only the warning is raised and the menu stays as it is.
                if (!menu.onMenu)
                {
                    menu.onMenu = true;
                    menu.menuType = Constantes.pauseMenu;
                    gamePadDisconnected = true;
                }
                else
                    if (menu.menuType != Constantes.logoMenu)
                        gamePadDisconnected = true;
            }
            else
                gamePadDisconnected = false;

            // Half deflection is the threshold: a stick X of -0.6 sets left, while -0.4 sets
            // nothing.
            if (gamePadState.ThumbSticks.Left.X < -0.5f)
                input.left = true;

            if (gamePadState.ThumbSticks.Left.X > 0.5f)
                input.right = true;

            if (gamePadState.ThumbSticks.Left.Y < -0.5f)
                input.down = true;

            // Up fires only when the stick crosses 0.5 on its way up: a previous value of 0.3 and
            // a current value of 0.7 set it, but 0.7 followed by 0.8 does not, so holding the
            // stick up triggers once.
            if (gamePadState.ThumbSticks.Left.Y > 0.5f && previousGamePadState.ThumbSticks.Left.Y < 0.5f)
                input.up = true;

            if (gamePadState.DPad.Left == ButtonState.Pressed)
                input.left = true;

            if (gamePadState.DPad.Right == ButtonState.Pressed)
                input.right = true;

            if (gamePadState.DPad.Down == ButtonState.Pressed)
                input.down = true;

            if (gamePadState.DPad.Up == ButtonState.Pressed && previousGamePadState.DPad.Up != ButtonState.Pressed)
                input.up = true;

            if (gamePadState.Buttons.A == ButtonState.Pressed && previousGamePadState.Buttons.A != ButtonState.Pressed)
                input.A = true;

            if (gamePadState.Buttons.B == ButtonState.Pressed && previousGamePadState.Buttons.B != ButtonState.Pressed)
                input.B = true;

            if (gamePadState.Buttons.X == ButtonState.Pressed && previousGamePadState.Buttons.X != ButtonState.Pressed)
                input.X = true;

            if (gamePadState.Buttons.Y == ButtonState.Pressed && previousGamePadState.Buttons.Y != ButtonState.Pressed)
                input.Y = true;

            if (gamePadState.Buttons.Start == ButtonState.Pressed && previousGamePadState.Buttons.Start != ButtonState.Pressed)
                input.start = true;

            // The keyboard is read after the pad so its flags are OR'ed onto the pad's; here the
            // up key also counts only on its first frame.
            ReadKeyboard(false);

            // Stored last so the next call's first-press tests compare against this frame.
            previousGamePadState = gamePadState;
        }

        /// <summary>
        /// Works like HandleInput, except that up counts as held on the stick, the D-pad and the
        /// keyboard. UpdateGame uses it when persoControlle is 9.
        /// </summary>
        public void HandleInputForVehicles()
        {
            GamePadState gamePadState = GamePad.GetState(controllingPlayer);

            input.left = input.right = input.up = input.down = input.X = input.Y = input.A = input.B = input.start = false;

            gamePadSeen |= gamePadState.IsConnected;
            // The same disconnect rule as HandleInput: pausing during play, and only the warning
            // on any menu but the logo screen.
            if (!gamePadState.IsConnected && gamePadSeen)
            {
                if (!menu.onMenu)
                {
                    menu.onMenu = true;
                    menu.menuType = Constantes.pauseMenu;
                    gamePadDisconnected = true;
                }
                else
                    if (menu.menuType != Constantes.logoMenu)
                        gamePadDisconnected = true;
            }
            else
                gamePadDisconnected = false;

            if (gamePadState.ThumbSticks.Left.X < -0.5f)
                input.left = true;

            if (gamePadState.ThumbSticks.Left.X > 0.5f)
                input.right = true;

            if (gamePadState.ThumbSticks.Left.Y < -0.5f)
                input.down = true;

            // Unlike HandleInput there is no test against the previous state, so up stays true on
            // every frame it is held.
            if (gamePadState.ThumbSticks.Left.Y > 0.5f)
                input.up = true;

            if (gamePadState.DPad.Left == ButtonState.Pressed)
                input.left = true;

            if (gamePadState.DPad.Right == ButtonState.Pressed)
                input.right = true;

            if (gamePadState.DPad.Down == ButtonState.Pressed)
                input.down = true;

            if (gamePadState.DPad.Up == ButtonState.Pressed)
                input.up = true;

            // The face buttons and start still count only on their first frame down, as in
            // HandleInput.
            if (gamePadState.Buttons.A == ButtonState.Pressed && previousGamePadState.Buttons.A != ButtonState.Pressed)
                input.A = true;

            if (gamePadState.Buttons.B == ButtonState.Pressed && previousGamePadState.Buttons.B != ButtonState.Pressed)
                input.B = true;

            if (gamePadState.Buttons.X == ButtonState.Pressed && previousGamePadState.Buttons.X != ButtonState.Pressed)
                input.X = true;

            if (gamePadState.Buttons.Y == ButtonState.Pressed && previousGamePadState.Buttons.Y != ButtonState.Pressed)
                input.Y = true;

            if (gamePadState.Buttons.Start == ButtonState.Pressed && previousGamePadState.Buttons.Start != ButtonState.Pressed)
                input.start = true;

            ReadKeyboard(true);

            previousGamePadState = gamePadState;
        }

        /// <summary>
        /// Used while a dialog is open. It clears every flag and sets only A, from the pad's A or
        /// the keyboard binding, each on its first frame down. Start is cleared as well, so
        /// UpdateGame's pause test finds it false during a dialog. There is no disconnect check
        /// here, so a pad lost during a dialog is reported only once HandleInput or
        /// HandleInputForVehicles runs again.
        /// </summary>
        public void HandleOKKey()
        {
            GamePadState gamePadState = GamePad.GetState(controllingPlayer);

            input.left = input.right = input.up = input.down = input.X = input.Y = input.A = input.B = input.start = false;

            if (gamePadState.Buttons.A == ButtonState.Pressed && previousGamePadState.Buttons.A != ButtonState.Pressed)
                input.A = true;

            KeyboardState keyboardState = Keyboard.GetState();
            input.A |= KeyPressed(keyboardState, input.keyA);
            // Both previous states are stored, as in the other handlers, so the press that closed
            // a dialog is not read again as a new press by the next handler.
            previousKeyboardState = keyboardState;

            previousGamePadState = gamePadState;
        }

        /// <summary>
        /// Adds the keyboard bindings to the flags read from the pad, with the pad's rules: left,
        /// right and down count while held, up too when upHeld, the others only on the frame
        /// their key is first pressed.
        /// </summary>
        void ReadKeyboard(bool upHeld)
        {
            KeyboardState keyboardState = Keyboard.GetState();

            // A held key sets its flag on every frame it is down.
            input.left |= keyboardState.IsKeyDown(input.keyLeft);
            input.right |= keyboardState.IsKeyDown(input.keyRight);
            input.down |= keyboardState.IsKeyDown(input.keyDown);
            input.up |= upHeld ? keyboardState.IsKeyDown(input.keyUp) : KeyPressed(keyboardState, input.keyUp);
            input.A |= KeyPressed(keyboardState, input.keyA);
            input.B |= KeyPressed(keyboardState, input.keyB);
            input.X |= KeyPressed(keyboardState, input.keyX);
            input.Y |= KeyPressed(keyboardState, input.keyY);
            input.start |= KeyPressed(keyboardState, input.keyStart);

            previousKeyboardState = keyboardState;
        }

        /// <summary>
        /// True only on the first frame a key is down: down now and up in previousKeyboardState.
        /// Each handler stores the state after its tests, so a second handler call in the same
        /// frame would see no presses.
        /// </summary>
        bool KeyPressed(KeyboardState keyboardState, Keys key)
        {
            return keyboardState.IsKeyDown(key) && previousKeyboardState.IsKeyUp(key);
        }


        /// <summary>
        /// Copies jeu's progress, the three equipment sets and the key bindings into a
        /// SaveGameData, then replaces the save file in the container with its XML; the frame waits
        /// while the container opens. Without a signed-in, non-guest gamer for controllingPlayer,
        /// it shows the sign-in guide unless a guide is already up, and GameSaveRequested stays
        /// set, so Update calls again every frame.
        /// </summary>
        public void DoSaveGame(StorageDevice device)
        {
            //get the signed in gamer of the controlling player
            SignedInGamer gamer = Gamer.SignedInGamers[controllingPlayer];

            //only a signed in, non-guest gamer can save
            if ((gamer != null) && (!gamer.IsGuest))
            {
                // Every field is copied by hand. A value added to jeu needs a matching field in
                // SaveGameData and a line here and in DoLoadGame, or it is lost in a save.
                SaveGameData data = new SaveGameData();
                
                data.level1 = jeu.level1;
                data.level2 = jeu.level2;
                data.level3 = jeu.level3;

                data.coeursMax1 = jeu.coeursMax1;
                data.coeursMax2 = jeu.coeursMax2;
                data.coeursMax3 = jeu.coeursMax3;

                data.evolution1 = jeu.evolution1;
                data.evolution2 = jeu.evolution2;
                data.evolution3 = jeu.evolution3;

                data.clefs1 = jeu.clefs1;
                data.clefs2 = jeu.clefs2;
                data.clefs3 = jeu.clefs3;

                data.gold1 = jeu.gold1;
                data.gold2 = jeu.gold2;
                data.gold3 = jeu.gold3;

                data.orbes1 = jeu.orbes1;
                data.orbes2 = jeu.orbes2;
                data.orbes3 = jeu.orbes3;

                data.scriptnumberMax1 = jeu.scriptnumberMax1;
                data.scriptnumberMax2 = jeu.scriptnumberMax2;
                data.scriptnumberMax3 = jeu.scriptnumberMax3;

                data.persoControlle1 = jeu.persoControlle1;
                data.persoControlle2 = jeu.persoControlle2;
                data.persoControlle3 = jeu.persoControlle3;

                data.switchPersos1 = jeu.switchPersos1;
                data.switchPersos2 = jeu.switchPersos2;
                data.switchPersos3 = jeu.switchPersos3;
                
                data.difficulty = jeu.difficulty;
                data.pleinecran = jeu.pleinecran;
                data.langue = jeu.langue;

                data.saveEquipement1.potions = jeu.saveEquipement1.potions;
                data.saveEquipement1.resurPotion = jeu.saveEquipement1.resurPotion;
                data.saveEquipement1.moneyBag = jeu.saveEquipement1.moneyBag;
                data.saveEquipement1.fireSword = jeu.saveEquipement1.fireSword;
                data.saveEquipement1.arwellSword = jeu.saveEquipement1.arwellSword;
                data.saveEquipement1.superFire = jeu.saveEquipement1.superFire;
                data.saveEquipement1.hyperFire = jeu.saveEquipement1.hyperFire;
                data.saveEquipement1.helmet = jeu.saveEquipement1.helmet;
                data.saveEquipement1.key1 = jeu.saveEquipement1.key1;
                data.saveEquipement1.key2 = jeu.saveEquipement1.key2;
                data.saveEquipement1.key3 = jeu.saveEquipement1.key3;
                data.saveEquipement1.key4 = jeu.saveEquipement1.key4;

                data.saveEquipement2.potions = jeu.saveEquipement2.potions;
                data.saveEquipement2.resurPotion = jeu.saveEquipement2.resurPotion;
                data.saveEquipement2.moneyBag = jeu.saveEquipement2.moneyBag;
                data.saveEquipement2.fireSword = jeu.saveEquipement2.fireSword;
                data.saveEquipement2.arwellSword = jeu.saveEquipement2.arwellSword;
                data.saveEquipement2.superFire = jeu.saveEquipement2.superFire;
                data.saveEquipement2.hyperFire = jeu.saveEquipement2.hyperFire;
                data.saveEquipement2.helmet = jeu.saveEquipement2.helmet;
                data.saveEquipement2.key1 = jeu.saveEquipement2.key1;
                data.saveEquipement2.key2 = jeu.saveEquipement2.key2;
                data.saveEquipement2.key3 = jeu.saveEquipement2.key3;
                data.saveEquipement2.key4 = jeu.saveEquipement2.key4;

                data.saveEquipement3.potions = jeu.saveEquipement3.potions;
                data.saveEquipement3.resurPotion = jeu.saveEquipement3.resurPotion;
                data.saveEquipement3.moneyBag = jeu.saveEquipement3.moneyBag;
                data.saveEquipement3.fireSword = jeu.saveEquipement3.fireSword;
                data.saveEquipement3.arwellSword = jeu.saveEquipement3.arwellSword;
                data.saveEquipement3.superFire = jeu.saveEquipement3.superFire;
                data.saveEquipement3.hyperFire = jeu.saveEquipement3.hyperFire;
                data.saveEquipement3.helmet = jeu.saveEquipement3.helmet;
                data.saveEquipement3.key1 = jeu.saveEquipement3.key1;
                data.saveEquipement3.key2 = jeu.saveEquipement3.key2;
                data.saveEquipement3.key3 = jeu.saveEquipement3.key3;
                data.saveEquipement3.key4 = jeu.saveEquipement3.key4;

                data.keyX = input.keyX;
                data.keyY = input.keyY;
                data.keyA = input.keyA;
                data.keyB = input.keyB;
                data.keyStart = input.keyStart;
                data.keyUp = input.keyUp;
                data.keyDown = input.keyDown;
                data.keyLeft = input.keyLeft;
                data.keyRight = input.keyRight;

                //open up the container
                IAsyncResult asyncBegin = device.BeginOpenContainer("Calbedex 2", null, null);

                // Waiting on the handle makes the asynchronous open block. EndOpenContainer must
                // receive the same IAsyncResult, and the handle is closed once the container is in
                // hand.
                asyncBegin.AsyncWaitHandle.WaitOne();
                container = device.EndOpenContainer(asyncBegin);
                asyncBegin.AsyncWaitHandle.Close();

                //our unique filename
                string filename = "savegame.sav";

                //if theres an existing save, delete it so we can write a new one
                if (container.FileExists(filename))
                    container.DeleteFile(filename);

                //create the file
                Stream fileStream = container.CreateFile(filename);

                //create an xml serializer to serialize our savegame data
                XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));

                //now write the save out to the file
                try
                {
                    // If serialization throws, the finally block still closes the stream and the
                    // container, GameSaveRequested is not cleared, and Update's catch leaves the
                    // save to be tried again on the next frame.
                    serializer.Serialize(fileStream, data);
                }
                finally
                {
                    //cleanup
                    fileStream.Close();

                    // The container must be disposed to commit the write, and before it is opened
                    // again on a later call, even when the write failed.
                    container.Dispose();
                }

                // Cleared only after a complete write.
                jeu.GameSaveRequested = false;

                System.Diagnostics.Debug.WriteLine("Savefile saved");
            }
            else if (!Guide.IsVisible)
            {
                // ShowSignIn is asked for one pane without requiring online profiles. The load
                // requested here waits behind the pending save, because Update tries the save
                // first.
                Guide.ShowSignIn(1, false);
                jeu.GameLoadRequested = true;
            }

        }

        /// <summary>
        /// Reads the save back into jeu and input. With no file, it sets the same starting values
        /// LoadContent uses, clears the request and returns. With a file, it deserializes a
        /// SaveGameData and copies every field across, key bindings included. The sign-in handling
        /// matches DoSaveGame.
        /// </summary>
        public void DoLoadGame(StorageDevice device)
        {
            //get the signed in gamer of the controlling player
            SignedInGamer gamer = Gamer.SignedInGamers[controllingPlayer];

            //only a signed in, non-guest gamer can load
            if ((gamer != null) && (!gamer.IsGuest))
            {
                //open up the container
                IAsyncResult asyncBegin = device.BeginOpenContainer("Calbedex 2", null, null);

                asyncBegin.AsyncWaitHandle.WaitOne();
                container = device.EndOpenContainer(asyncBegin);
                // The same blocking open as in DoSaveGame; the container stays open until one of
                // the two branches below disposes it.
                asyncBegin.AsyncWaitHandle.Close();

                //our unique filename
                string filename = "savegame.sav";

                //if theres no existing save
                if (!container.FileExists(filename))
                {
                    System.Diagnostics.Debug.WriteLine("No savefile found");
                    // The request is cleared here because the missing file ends the load; the
                    // reset below then runs once, and the container is disposed before returning,
                    // as the other branch does in its finally.
                    jeu.GameLoadRequested = false;

                    //Variables intégrité inizialisation savefile
                    jeu.level3 = jeu.level2 = jeu.level1 = 1;
                    jeu.coeursMax3 = jeu.coeursMax2 = jeu.coeursMax1 = 3;
                    jeu.evolution3 = jeu.evolution2 = jeu.evolution1 = 0;
                    jeu.clefs3 = jeu.clefs2 = jeu.clefs1 = 0;
                    jeu.gold3 = jeu.gold2 = jeu.gold1 = 0;
                    jeu.orbes3 = jeu.orbes2 = jeu.orbes1 = 0;
                    jeu.scriptnumberMax3 = jeu.scriptnumberMax2 = jeu.scriptnumberMax1 = 0;
                    jeu.persoControlle3 = jeu.persoControlle2 = jeu.persoControlle1 = 1;
                    jeu.switchPersos3 = jeu.switchPersos2 = jeu.switchPersos1 = 0;

                    jeu.difficulty = 1;
                    
                    //Variables équipement player 1
                    jeu.saveEquipement1.potions = 1;
                    jeu.saveEquipement1.resurPotion = false;
                    jeu.saveEquipement1.moneyBag = false;
                    jeu.saveEquipement1.fireSword = false;
                    jeu.saveEquipement1.arwellSword = false;
                    jeu.saveEquipement1.superFire = false;
                    jeu.saveEquipement1.hyperFire = false;
                    jeu.saveEquipement1.helmet = false;
                    jeu.saveEquipement1.key1 = false;
                    jeu.saveEquipement1.key2 = false;
                    jeu.saveEquipement1.key3 = false;
                    jeu.saveEquipement1.key4 = false;

                    //Variables équipement player 2
                    jeu.saveEquipement2.potions = 1;
                    jeu.saveEquipement2.resurPotion = false;
                    jeu.saveEquipement2.moneyBag = false;
                    jeu.saveEquipement2.fireSword = false;
                    jeu.saveEquipement2.arwellSword = false;
                    jeu.saveEquipement2.superFire = false;
                    jeu.saveEquipement2.hyperFire = false;
                    jeu.saveEquipement2.helmet = false;
                    jeu.saveEquipement2.key1 = false;
                    jeu.saveEquipement2.key2 = false;
                    jeu.saveEquipement2.key3 = false;
                    jeu.saveEquipement2.key4 = false;

                    //Variables équipement player 3
                    jeu.saveEquipement3.potions = 1;
                    jeu.saveEquipement3.resurPotion = false;
                    jeu.saveEquipement3.moneyBag = false;
                    jeu.saveEquipement3.fireSword = false;
                    jeu.saveEquipement3.arwellSword = false;
                    jeu.saveEquipement3.superFire = false;
                    jeu.saveEquipement3.hyperFire = false;
                    jeu.saveEquipement3.helmet = false;
                    jeu.saveEquipement3.key1 = false;
                    jeu.saveEquipement3.key2 = false;
                    jeu.saveEquipement3.key3 = false;
                    jeu.saveEquipement3.key4 = false;

                    // Réglages des touches de jeu par défaut
                    input.keyX = Keys.X;
                    input.keyA = Keys.C;
                    input.keyY = Keys.W;
                    input.keyB = Keys.V;
                    input.keyStart = Keys.Enter;
                    input.keyUp = Keys.Up;
                    input.keyDown = Keys.Down;
                    input.keyLeft = Keys.Left;
                    input.keyRight = Keys.Right;

                    // Réglages pleine-écran et langue 
                    jeu.pleinecran = 2;
                    jeu.langue = Constantes.english;

                    // Disposing before the return keeps the container from staying open for the
                    // next save or load.
                    container.Dispose();
                    return;
                }

                //open the file
                Stream fileStream = container.OpenFile(filename, FileMode.Open);

                //read the data from the file
                XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));

                // A file that cannot be read throws here. Update swallows that and the load is
                // retried, so the file and the container are closed either way.
                SaveGameData data;
                try
                {
                    // Fields missing from the XML keep the values set by SaveGameData's
                    // parameterless constructor, which XmlSerializer calls before filling in what
                    // the file holds.
                    data = (SaveGameData)serializer.Deserialize(fileStream);
                }
                finally
                {
                    fileStream.Close();
                    container.Dispose();
                }

                // Copying starts only after a successful read, so a read that throws leaves jeu
                // and input unchanged.
                jeu.level1 = data.level1;
                jeu.level2 = data.level2;
                jeu.level3 = data.level3;
                jeu.coeursMax1 = data.coeursMax1;
                jeu.coeursMax2 = data.coeursMax2;
                jeu.coeursMax3 = data.coeursMax3;

                jeu.evolution1 = data.evolution1;
                jeu.evolution2 = data.evolution2;
                jeu.evolution3 = data.evolution3;

                jeu.clefs1 = data.clefs1;
                jeu.clefs2 = data.clefs2;
                jeu.clefs3 = data.clefs3;

                jeu.gold1 = data.gold1;
                jeu.gold2 = data.gold2;
                jeu.gold3 = data.gold3;

                jeu.orbes1 = data.orbes1;
                jeu.orbes2 = data.orbes2;
                jeu.orbes3 = data.orbes3;

                jeu.scriptnumberMax1 = data.scriptnumberMax1;
                jeu.scriptnumberMax2 = data.scriptnumberMax2;
                jeu.scriptnumberMax3 = data.scriptnumberMax3;

                jeu.persoControlle1 = data.persoControlle1;
                jeu.persoControlle2 = data.persoControlle2;
                jeu.persoControlle3 = data.persoControlle3;

                jeu.switchPersos1 = data.switchPersos1;
                jeu.switchPersos2 = data.switchPersos2;
                jeu.switchPersos3 = data.switchPersos3;

                jeu.difficulty = data.difficulty;
                jeu.pleinecran = data.pleinecran;
                jeu.langue = data.langue;

                jeu.saveEquipement1.potions = data.saveEquipement1.potions;
                jeu.saveEquipement1.resurPotion = data.saveEquipement1.resurPotion;
                jeu.saveEquipement1.moneyBag = data.saveEquipement1.moneyBag;
                jeu.saveEquipement1.fireSword = data.saveEquipement1.fireSword;
                jeu.saveEquipement1.arwellSword = data.saveEquipement1.arwellSword;
                jeu.saveEquipement1.superFire = data.saveEquipement1.superFire;
                jeu.saveEquipement1.hyperFire = data.saveEquipement1.hyperFire;
                jeu.saveEquipement1.helmet = data.saveEquipement1.helmet;
                jeu.saveEquipement1.key1 = data.saveEquipement1.key1;
                jeu.saveEquipement1.key2 = data.saveEquipement1.key2;
                jeu.saveEquipement1.key3 = data.saveEquipement1.key3;
                jeu.saveEquipement1.key4 = data.saveEquipement1.key4;

                jeu.saveEquipement2.potions = data.saveEquipement2.potions;
                jeu.saveEquipement2.resurPotion = data.saveEquipement2.resurPotion;
                jeu.saveEquipement2.moneyBag = data.saveEquipement2.moneyBag;
                jeu.saveEquipement2.fireSword = data.saveEquipement2.fireSword;
                jeu.saveEquipement2.arwellSword = data.saveEquipement2.arwellSword;
                jeu.saveEquipement2.superFire = data.saveEquipement2.superFire;
                jeu.saveEquipement2.hyperFire = data.saveEquipement2.hyperFire;
                jeu.saveEquipement2.helmet = data.saveEquipement2.helmet;
                jeu.saveEquipement2.key1 = data.saveEquipement2.key1;
                jeu.saveEquipement2.key2 = data.saveEquipement2.key2;
                jeu.saveEquipement2.key3 = data.saveEquipement2.key3;
                jeu.saveEquipement2.key4 = data.saveEquipement2.key4;

                jeu.saveEquipement3.potions = data.saveEquipement3.potions;
                jeu.saveEquipement3.resurPotion = data.saveEquipement3.resurPotion;
                jeu.saveEquipement3.moneyBag = data.saveEquipement3.moneyBag;
                jeu.saveEquipement3.fireSword = data.saveEquipement3.fireSword;
                jeu.saveEquipement3.arwellSword = data.saveEquipement3.arwellSword;
                jeu.saveEquipement3.superFire = data.saveEquipement3.superFire;
                jeu.saveEquipement3.hyperFire = data.saveEquipement3.hyperFire;
                jeu.saveEquipement3.helmet = data.saveEquipement3.helmet;
                jeu.saveEquipement3.key1 = data.saveEquipement3.key1;
                jeu.saveEquipement3.key2 = data.saveEquipement3.key2;
                jeu.saveEquipement3.key3 = data.saveEquipement3.key3;
                jeu.saveEquipement3.key4 = data.saveEquipement3.key4;

                input.keyX = data.keyX;
                input.keyY = data.keyY;
                input.keyA = data.keyA;
                input.keyB = data.keyB;
                input.keyStart = data.keyStart;
                input.keyUp = data.keyUp;
                input.keyDown = data.keyDown;
                input.keyLeft = data.keyLeft;
                input.keyRight = data.keyRight;

                jeu.GameLoadRequested = false;

                System.Diagnostics.Debug.WriteLine("Savefile loaded");
            }
            else if (!Guide.IsVisible)
            {
                Guide.ShowSignIn(1, false);
                jeu.GameLoadRequested = true;
            }
        }

        /// <summary>
        /// Sends the current levels to the pad, then scales both by 0.75. A rumble set to 1.0 is
        /// 0.75 on the next frame, about 0.24 after five frames and about 0.056 after ten, unless
        /// something sets it again.
        /// </summary>
        public void UpdateVibrations()
        {
            //Set the vibration motors to the specified levels
            GamePad.SetVibration(controllingPlayer, jeu.largeVibrations, jeu.smallVibrations);

            //Reduce the large and small vibrations to 75% each frame so they fade out
            jeu.largeVibrations *= 0.75f;
            jeu.smallVibrations *= 0.75f;
        }




        /// <summary>
        /// Custom class to hold the pertinent save data in our game.
        /// Make sure to include a parameterless constructor for serialization to succeed.
        /// </summary>
        public class SaveGameData
        {
            // our pertinent data  (jeu.xxx used for saving)
            public int level1;
            /// <summary>
            /// XmlSerializer writes each public field of this class as an element of the same name,
            /// so renaming a field or changing its type stops existing files from filling it.
            /// </summary>
            public int level2;
            public int level3;

            public int coeursMax1;
            public int coeursMax2;
            public int coeursMax3;

            public int evolution1;
            public int evolution2;
            public int evolution3;

            public int clefs1;
            public int clefs2;
            public int clefs3;

            public int gold1;
            public int gold2;
            public int gold3;

            public int orbes1;
            public int orbes2;
            public int orbes3;

            public int scriptnumberMax1;
            public int scriptnumberMax2;
            public int scriptnumberMax3;

            public int persoControlle1;
            public int persoControlle2;
            public int persoControlle3;

            public int switchPersos1;
            public int switchPersos2;
            public int switchPersos3;

            /// <summary>
            /// difficulty, langue and pleinecran are single values shared by all three sets, unlike
            /// the suffixed fields above them.
            /// </summary>
            public int difficulty;
            public int langue;
            public int pleinecran;

            /// <summary>
            /// Keys is an enum, and XmlSerializer writes enum values by name, so each binding
            /// appears in the file as the key's name.
            /// </summary>
            public Keys keyX;
            public Keys keyY;
            public Keys keyA;
            public Keys keyB;
            public Keys keyStart;
            public Keys keyUp;
            public Keys keyDown;
            public Keys keyLeft;
            public Keys keyRight;

            /// <summary>
            /// Equipement is a struct, so these three fields hold values that always exist, with
            /// zero and false members until the constructor sets them.
            /// </summary>
            public Equipement saveEquipement1;
            public Equipement saveEquipement2;
            public Equipement saveEquipement3;

            /// <summary>
            /// Mirrors the members that DoSaveGame and DoLoadGame copy to and from
            /// jeu.saveEquipement1 to 3, one member at a time.
            /// </summary>
            public struct Equipement
            {
                public int potions;
                public bool resurPotion;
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

            /// <summary>
            /// The values set here are what a loaded object keeps for any element the file lacks.
            /// DoSaveGame overwrites every field before writing, so none of these values reaches a
            /// saved file.
            /// </summary>
            public SaveGameData()
            {
                level3 = level2 = level1 = 0;
                coeursMax3 = coeursMax2 = coeursMax1 = 0;
                evolution3 = evolution2 = evolution1 = 0;
                clefs3 = clefs2 = clefs1 = 0;
                gold3 = gold2 = gold1 = 0;
                orbes3 = orbes2 = orbes1 = 0;
                scriptnumberMax3 = scriptnumberMax2 = scriptnumberMax1 = 0;
                persoControlle3 = persoControlle2 = persoControlle1 = 0;
                switchPersos3 = switchPersos2 = switchPersos1 = 0;

                difficulty = 2;
                keyX = Keys.X;
                keyY = Keys.W;
                keyA = Keys.C;
                keyB = Keys.V;
                keyStart = Keys.Enter;
                keyUp = Keys.Up;
                keyDown = Keys.Down;
                keyLeft = Keys.Left;
                keyRight = Keys.Right;
                pleinecran = 2;
                langue = 1;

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
            }
        }

    }
}
