/*
 * Runs the game's non-play screens (logo, title, pickers, file select, options, pause, save, game
 * over, story, ending, credits, resume) as a per-frame state machine held in one instance. Each
 * screen pairs a do method, called once per update to read Input and change state, with a draw
 * method that renders from the same fields. menuType picks the pair, and onMenu false returns the
 * frame to play. Most do methods run setup while initialisation is false and clear it when
 * switching, which arms the next screen's setup. menuTempo debounces input, and saves move by
 * copying fields between Gestion's live values and three numbered slots.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Media;

namespace Calbedex
{
    /// <summary>
    /// A single instance holds the state of every screen at once. Fields such as choice, x, y,
    /// menuTempo and initialisation are shared by all screens, so one screen's leftovers are what
    /// the next one starts from unless its setup overwrites them.
    /// </summary>
    class Menu
    {
        /// <summary>
        /// Input lockout counter. While it is above 0, do methods lower it by one and ignore input;
        /// at 0 or below they read input, and every accepted action sets it back, usually to 15.
        /// From 15 it takes 15 decrementing calls to reach 0, so a held button acts once every 16
        /// calls.
        /// </summary>
        public int menuTempo;

        /// <summary>
        /// True while a menu screen owns the frame. Do methods set it false to resume play (pause
        /// Continue, a loaded level, a finished save prompt), and doSelectFileMenu sets it true
        /// again when a level-1 file must first show the resume scroll.
        /// </summary>
        public bool onMenu;
        /// <summary>
        /// Chooses which do/draw pair is active. Transitions write it directly, except Back and
        /// Return in options and file select, which copy previousMenuType into it.
        /// </summary>
        public int menuType;
        /// <summary>
        /// Records which screen to go back to. doOptionsMenu and doSelectFileMenu copy it into
        /// menuType on Back, so a screen that opens one of them must set it first: start and pause
        /// both do.
        /// </summary>
        public int previousMenuType;
        // Page numbers: the menu constants in Constantes, startMenu (1) to resumeMenu (15).

        public int choice;
        /// <summary>
        /// Set to 800 on screen changes and on title-cursor moves, and lowered by one on every
        /// doStartMenu call, including calls made during the input lockout.
        /// </summary>
        public int storyTimer;
        /// <summary>
        /// Set to 20 by the matching arrow in doChooseLevelMenu, which also zeroes the other one.
        /// Both drop by one on every call there, so they keep going negative while no arrow is
        /// pressed.
        /// </summary>
        public int gauche, droite;
        /// <summary>
        /// Index of the current story slide, from 0 to 5. Even and odd values move in opposite
        /// directions in doStoryMenu.
        /// </summary>
        public int storyScreen;
        /// <summary>
        /// Drive the blinking prompt on the logo screen. frame is 1 while the text shows and 0
        /// while it is hidden, and timer counts the draw calls left in the current phase.
        /// </summary>
        public int timer, frame;
        /// <summary>
        /// Scroll offsets. The credits, ending and resume screens use y as the top of a tall
        /// texture moving up one pixel per call. The story uses x and y together as the slide's
        /// offset from the screen origin.
        /// </summary>
        public int x, y;
        /// <summary>
        /// Calls left to pause between two story slides. The slide offsets stay still until it
        /// reaches 0.
        /// </summary>
        public int wait;
        /// <summary>
        /// One-shot setup flag shared by all screens. A do method that sees it false runs its entry
        /// setup and sets it true. Every transition sets it false, so the destination screen's
        /// setup runs on its first call.
        /// </summary>
        public bool initialisation;

        //Textures du menu
        Texture2D logoTexture;
        /// <summary>
        /// Full-screen or scrolled images, each loaded once in the constructor. titleStartTexture
        /// is reused as the background of the difficulty and warning screens, and the credits, end
        /// and resume images are drawn at the scroll offset y.
        /// </summary>
        Texture2D titleStartTexture;
        Texture2D optionsTexture;
        Texture2D creditsTexture;
        Texture2D resumeTexture;
        Texture2D gameOverTexture;
        Texture2D pauseTexture;
        Texture2D endTexture;
        /// <summary>
        /// Drawn on the title screen only when the game is in trial mode and the controlling gamer
        /// is signed in to Live.
        /// </summary>
        Texture2D buyTexture;

        /// <summary>
        /// Cleared on entry to doChooseDifficultyMenu. The difficulty actually picked there is kept
        /// in jeu.mode, not here.
        /// </summary>
        public bool choose_difficulty;
        /// <summary>
        /// Card images for the file-select screen: fileSelected marks the card under the cursor,
        /// fileNormal the other two, and savefiles is the backdrop.
        /// </summary>
        Texture2D fileNormal, fileSelected, savefiles;

        //------------------------------
        //-------CONSTRUCTEUR-----------
        //------------------------------
        public Menu(ContentManager Content)
        {
            // Starts with a 15-call input lockout and the cursor on the first item. The story
            // offsets begin one screen up and left, the same values doStoryMenu sets on entry.
            menuTempo = 15;
            onMenu = true;
            choice = 1;
            storyScreen = 0;
            x = -640;
            y = -480;
            wait = 0;
            
            // Both start at the logo screen, so a Back that copies previousMenuType before any
            // screen has written it leads to the logo.
            menuType = previousMenuType = Constantes.logoMenu;

            //Chargement des assets du menu
            logoTexture = Content.Load<Texture2D>("Gestion//logo");
            // All menu textures are loaded from the Gestion content folder through the passed
            // ContentManager; nothing is loaded again later in this class.
            titleStartTexture = Content.Load<Texture2D>("Gestion//titlescreen");
            optionsTexture = Content.Load<Texture2D>("Gestion//options");
            creditsTexture = Content.Load<Texture2D>("Gestion//manual1");
            resumeTexture = Content.Load<Texture2D>("Gestion//resume");
            gameOverTexture = Content.Load<Texture2D>("Gestion//gameover");
            endTexture = Content.Load<Texture2D>("Gestion//end");
            buyTexture = Content.Load<Texture2D>("Gestion//buy");
            pauseTexture = Content.Load<Texture2D>("Gestion//pause");
            // The level-picker arrow counters and the logo blink state start at zero, so the
            // blink's first draw call switches straight to the visible phase.
            droite = gauche = 0;
            choose_difficulty = false;
            frame = timer = 0;
            // The three file-select images are loaded last, next to the flag used by the
            // difficulty screen.
            fileNormal = Content.Load<Texture2D>("Gestion//fileNormal");
            fileSelected = Content.Load<Texture2D>("Gestion//fileSelected");
            savefiles = Content.Load<Texture2D>("Gestion//savefiles");
        }//Constructeur

        //------------------------------
        //------DESSIN LOGO MENU--------
        //------------------------------
        public void drawLogoMenu(Map map, SpriteBatch spriteBatch, Rectangle viewportRect, SpriteFont font, Gestion jeu)
        {
            // The logo fills the viewport first, and the prompt, when visible, is drawn over it in
            // the same call.
            spriteBatch.Draw(logoTexture, viewportRect, Color.White);
            Vector2 fontOrigin;

            //---Animation de lettres qui clignotent---
            string text;
            // The blink advances per draw call, not per update. When timer is at 0 the phase
            // flips: going visible sets timer to 80, giving 80 decrementing calls plus the flip
            // call, so 81 visible frames. The hidden phase lasts 41 frames the same way.
            if (timer <= 0)
            {
                if (frame == 0)
                {
                    frame = 1;
                    timer = 80;
                }
                else
                {
                    frame = 0;
                    timer = 40;
                }
            }
            else
                timer--;

            // The text is drawn only in the visible phase; in the hidden phase the method draws
            // just the logo.
            if (frame == 1)
            {
                text = "PRESS THE A BUTTON TO START";
                // Half the measured size is the string's centre. Subtracting its X from 320
                // centres the text on x = 320, the same horizontal centre every menu string here
                // uses.
                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 350), Color.YellowGreen);
            }
            //---Fin animation de lettres qui clignotent---
        }//DessinLogoMenu

        //------------------------------
        //--GERER INTERACTIONS START----
        //------------------------------
        public void doStartMenu(Input input, Gestion jeu, Map map, GameObject player, ContentManager Content, Sword sword, Animations playerAnimations, PlayerIndex controllingPlayer, Lights lumiere, Projectiles projectilesAction, GameObject[] PNJ, GraphicsDeviceManager graphics, SmokeParticles smoke, SimpleGameObject[] SmokeEmitters)
        {
            // Entry setup, run once per visit to the title: the lockout is reset, the title song
            // is started if needed, and the smoke is placed.
            if (initialisation == false)
            {
                menuTempo = 15;
                initialisation = true;
                // Song 13 is set and restarted only when another song number is current, so
                // entering the title while it is already playing leaves it running. When it does
                // start, IsRepeating makes MediaPlayer loop it.
                if (jeu.musicNumber != 13)
                {
                    jeu.musicNumber = 13;
                    jeu.changeSong(Content);
                    MediaPlayer.IsRepeating = true;
                }
                // Map's static start coordinates are put back to 0 on every entry to the title.
                Map.startX = 0;
                Map.startY = 0;

                // The emitter count in jeu is zeroed before initSmokeEmitter is called with 1 and
                // the point (520, 140), so each entry starts from the same count.
                jeu.nombreSmokeEmitter = 0;
                smoke.initSmokeEmitter(jeu, 1, SmokeEmitters, 520, 140);
            }

            // Navigation and selection run only once the lockout has expired; otherwise the else
            // branch only counts menuTempo down.
            if (menuTempo <= 0)
            {
                //------INTERACTIONS DU MENU------
                if (input.down == true)
                {
                    // Down moves the cursor through 1 to 4 and wraps from 4 back to 1. A click
                    // plays only when jeu.son is 1.
                    choice++;
                    if (jeu.son == 1)
                        jeu.click_sound.Play();
                    // Any cursor move also restarts storyTimer at 800 and the 15-call lockout.
                    storyTimer = 800;
                    menuTempo = 15;
                    if (choice > 4)
                        choice = 1;
                }//input.down

                // Up wraps from 1 to 4. If up and down are both set in the same call, both run:
                // the cursor ends where it started and the click plays twice.
                if (input.up == true)
                {
                    choice--;
                    if (jeu.son == 1)
                        jeu.click_sound.Play();
                    storyTimer = 800;
                    menuTempo = 15;
                    if (choice < 1)
                        choice = 4;
                }//input.up

                // Selection is tested after the up and down steps of the same call. If down and A
                // arrive together, the item that gets activated is the one just moved onto.
                if (choice == 1)//Start Game
                {
                    // A and Start both confirm on this screen.
                    if (input.A == true || input.start == true)
                    {
                        // Start is cleared on the shared Input object before the switch, so
                        // nothing that reads input later this frame still sees it pressed.
                        input.start = false;
                        if (jeu.son == 1)
                            jeu.click_sound.Play();
                        menuTempo = 15;
                        choice = 1;
                        // Start opens file select, not the difficulty screen. previousMenuType =
                        // startMenu is what that screen's Back uses to return here.
                        menuType = Constantes.selectFileMenu;
                        previousMenuType = Constantes.startMenu;
                        // Clearing the flag makes file select, and later the title again, run
                        // entry setup on their first call.
                        initialisation = false;
                        storyTimer = 800;
                    }//if
                }//choice=1
                else if (choice == 2)//Options
                {
                    if (input.A == true || input.start == true)
                    {
                        if (jeu.son == 1)
                            jeu.click_sound.Play();
                        menuTempo = 15;
                        choice = 1;
                        // Options is opened with previousMenuType = startMenu, so its Return and B
                        // lead back to the title.
                        menuType = Constantes.optionsMenu;
                        previousMenuType = Constantes.startMenu;
                        initialisation = false;
                        storyTimer = 800;
                    }//if
                }//choice=2
                else if (choice == 3)//Credits
                {
                    if (input.A == true || input.start == true)
                    {
                        if (jeu.son == 1)
                            jeu.click_sound.Play();
                        menuTempo = 15;
                        // Credits is entered without writing previousMenuType. Credits itself
                        // returns straight to startMenu.
                        menuType = Constantes.creditsMenu;
                        storyTimer = 800;
                        choice = 1;
                        initialisation = false;
                    }
                }
                else if (choice == 4)//exitGame
                {
                    if (input.A == true || input.start == true)
                    {
                        // Quit only raises input.exit; this method does nothing else to stop the
                        // game.
                        input.exit = true;
                    }//if
                }//choice=4

                //------CHECK ACHAT JEU------
                if (Guide.IsTrialMode == true)
                {
                    // In trial mode, Y offers the purchase path for the controlling player's
                    // profile.
                    if (input.Y == true)
                    {
                        // SignedInGamers is indexed by the controlling PlayerIndex and yields null
                        // when no one is signed in on that controller.
                        SignedInGamer theGamer = Gamer.SignedInGamers[controllingPlayer];

                        // With no profile or a guest, the sign-in guide opens for one pane and not
                        // only for online profiles. It is skipped while the guide is already
                        // visible, because XNA throws if the guide is shown while it is open.
                        if ((theGamer == null) || theGamer.IsGuest)
                        {
                            if (Guide.IsVisible == false)
                            {
                                Guide.ShowSignIn(1, false);
                            }
                        }
                        else
                        {
                            // A signed-in profile sees the marketplace only if it is signed in to
                            // Live; a local-only profile gets no response to Y.
                            if(theGamer.IsSignedInToLive == true)
                                Guide.ShowMarketplace(controllingPlayer);
                        }
                    }
                }//if
            }//if (menuTempo<=0)
            else
                menuTempo--;
            // Runs on every call, whether or not input was read, so storyTimer keeps falling while
            // the title is open.
            storyTimer--;
        }//DoStartMenu

        //------------------------------
        //--GERE INTERACTIONS CHOOSE DIFF-
        //------------------------------
        public void doChooseDifficultyMenu(Input input, Gestion jeu, Map map, GameObject player, ContentManager Content, Sword sword, Animations playerAnimations, PlayerIndex controllingPlayer, Lights lumiere, Projectiles projectilesAction, GameObject[] PNJ, CountDown countDown, Plateformes[] plateformes)
        {
            // Entry setup: a fresh 15-call lockout and choose_difficulty cleared. jeu.mode keeps
            // whatever value it already had.
            if (initialisation == false)
            {
                menuTempo = 15;
                choose_difficulty = false;
                initialisation = true;
            }

            // Everything below works directly on jeu.mode, so the picked difficulty is stored in
            // Gestion as soon as the cursor moves, before any confirm.
            if (menuTempo <= 0)
            {
                //------INTERACTIONS DU MENU------
                if (input.down == true)
                {
                    // Down cycles jeu.mode through 1 to 3 and wraps from 3 to 1; up wraps from 1
                    // to 3.
                    jeu.mode++;
                    if (jeu.son == 1)
                        jeu.click_sound.Play();
                    menuTempo = 15;
                    if (jeu.mode > 3)
                        jeu.mode = 1;
                }//input.down

                if (input.up == true)
                {
                    jeu.mode--;
                    if (jeu.son == 1)
                        jeu.click_sound.Play();
                    menuTempo = 15;
                    if (jeu.mode < 1)
                        jeu.mode = 3;
                }//input.up

                // Confirm takes A or Start; B is checked only when neither is pressed.
                if (input.A == true || input.start == true)//Validate
                {
                    if (jeu.son == 1)
                        jeu.click_sound.Play();
                    menuTempo = 15;
                    // In trial mode the level picker is skipped: map.changeLevel loads straight
                    // away and play resumes. A full game goes on to chooseLevelMenu.
                    if (Guide.IsTrialMode == true)
                    {
                        menuTempo = 15;
                        previousMenuType = Constantes.startMenu;
                        initialisation = false;
                        storyTimer = 800;
                        // changeLevel gets the full set of game objects, and onMenu is cleared
                        // only after it returns. menuType is left at this screen in the trial
                        // branch.
                        map.changeLevel(jeu, player, Content, sword, playerAnimations, lumiere, projectilesAction, PNJ, countDown, plateformes);
                        onMenu = false;
                    }
                    else
                    {
                        // Both branches fall through to clear initialisation, so the level picker
                        // runs its setup on its first call.
                        menuType = Constantes.chooseLevelMenu;
                        previousMenuType = Constantes.startMenu;
                    }
                    initialisation = false;
                    storyTimer = 800;
                }//if (input.A == true || input.start==true)
                else if (input.B == true)//Back
                {
                    // Back returns to the title and records this screen as the previous one.
                    menuTempo = 15;
                    menuType = Constantes.startMenu;
                    previousMenuType = Constantes.chooseDifficultyMenu;
                    initialisation = false;
                    storyTimer = 800;
                }//if (input.B == true)
            }//if (menuTempo<=0)
            else
                menuTempo--;
        }//doChooseDifficultyMenu

        //------------------------------
        //--DESSIN START MENU-----------
        //------------------------------
        public void drawStartMenu(Map map, SpriteBatch spriteBatch, Rectangle viewportRect, SpriteFont font, SpriteFont littlefont, Gestion jeu, PlayerIndex controllingPlayer)
        {
            // The title background is stretched to the viewport before the four items are drawn
            // over it.
            spriteBatch.Draw(titleStartTexture, viewportRect, Color.White);
            
            Vector2 fontOrigin;
            string text;

            //------AFFICHAGE DU MENU------
            if (choice != 1)
            {
                // Items not under the cursor are drawn white here, and the one under it is drawn
                // gold in the second pass. For choice values 1 to 4 each item is drawn exactly
                // once per frame, at y = 190, 240, 280 and 320.
                if (jeu.langue == Constantes.english)
                    text = "Start";
                else
                    text = "Jouer";
                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 190), Color.White);
            }

            if (choice != 2)
            {
                // Options and Credits use the same text in both languages; Start and Quit switch
                // on jeu.langue.
                text = "Options";
                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 240), Color.White);
            }

            if (choice != 3)
            {
                text = "Credits";
                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 280), Color.White);
            }

            if (choice != 4)
            {
                if (jeu.langue == Constantes.english)
                    text = "Quit game";
                else
                    text = "Quitter le jeu";
                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 320), Color.White);
            }
            //------FIN AFFICHAGE DU MENU------

            //--------AFFICHAGE DU CURSEUR-------------
            if (choice == 1)
            {
                // Cursor pass: redraws the selected item in gold at the same centred position and
                // height it would have in the white pass.
                if (jeu.langue == Constantes.english)
                    text = "Start";
                else
                    text = "Jouer";
                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 190), Color.Gold);
            }
            else if (choice == 2)
            {
                text = "Options";
                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 240), Color.Gold);
            }
            else if (choice == 3)
            {
                text = "Credits";
                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 280), Color.Gold);
            }
            else if (choice == 4)
            {
                if (jeu.langue == Constantes.english)
                    text = "Quit game";
                else
                    text = "Quitter le jeu";
                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 320), Color.Gold);
            }
            //--------FIN AFFICHAGE CURSEUR-----------

            spriteBatch.DrawString(littlefont, "Version 1.0.5x", new Vector2(480, 430), Color.Black);

            // The buy badge needs a signed-in profile. A null profile skips the check, and the
            // badge also needs trial mode and a Live sign-in.
            SignedInGamer theGamer = Gamer.SignedInGamers[controllingPlayer];
            if (theGamer != null)
            {
                // Both conditions are checked on every frame, so the badge disappears as soon as
                // the game leaves trial mode or the profile goes offline.
                if (Guide.IsTrialMode == true && theGamer.IsSignedInToLive == true)
                {
                    spriteBatch.Draw(buyTexture, new Vector2(450, 300), Color.White);
                }
            }

        }//DessinStartMenu

        //------------------------------
        //--DESSIN CHOOSE DIFF MENU
        //------------------------------
        public void drawChooseDifficultyMenu(Map map, SpriteBatch spriteBatch, Rectangle viewportRect, SpriteFont font, Gestion jeu, PlayerIndex controllingPlayer)
        {
            // Only the title background and a coin marker are drawn; this method draws no text.
            spriteBatch.Draw(titleStartTexture, viewportRect, Color.White);

            
            // The coin's position follows jeu.mode: 1 puts it at (243, 165), 2 at (230, 198) and 3
            // at (220, 228). Any other value draws no marker.
            if (jeu.mode == 1)//Easy
            {
                spriteBatch.Draw(jeu.coin_image, new Vector2(243, 165), Color.White);
            }
            else if (jeu.mode == 2)//Normal
            {
                spriteBatch.Draw(jeu.coin_image, new Vector2(230, 198), Color.White);
            }
            else if (jeu.mode == 3)//Hard
            {
                spriteBatch.Draw(jeu.coin_image, new Vector2(220, 228), Color.White);
            }
        }

        //------------------------------
        //--GERE INTERACTIONS CHOIX NIVEAU-
        //------------------------------
        public void doChooseLevelMenu(Input input, Gestion jeu, Map map, GameObject player, ContentManager Content, Sword sword, Animations playerAnimations, Lights lumiere, Projectiles projectilesAction, GameObject[] PNJ, CountDown countDown, Plateformes[] plateformes)
        {
            // On entry the picker starts at the highest unlocked level, jeu.levelMax, and zeroes
            // jeu.emeraudes. Its lockout is 8 instead of 15, so a held arrow steps once every 9
            // calls.
            if (initialisation == false)
            {
                jeu.Level = jeu.levelMax;
                jeu.emeraudes = 0;
                menuTempo = 8;
                initialisation = true;
            }
            

            if (menuTempo <= 0)
            {
                // Right stops at levelMax and does not wrap. For example, with levelMax 4 and
                // Level 4, pressing right changes nothing and does not reset the lockout.
                if (input.right == true)
                {
                    if (jeu.Level < jeu.levelMax)
                    {
                        jeu.Level++;
                        menuTempo = 8;
                        droite = 20;
                        gauche = 0;
                    }
                }

                // Left stops at level 1. The arrows play no click, unlike confirm.
                if (input.left == true)
                {
                    if (jeu.Level > 1)
                    {
                        jeu.Level--;
                        menuTempo = 8;
                        gauche = 20;
                        droite = 0;
                    }
                }

                // Confirm uses A or Start and keeps menuType and previousMenuType on this screen
                // while play starts.
                if (input.A == true || input.start == true)
                {
                    if (jeu.son == 1)
                        jeu.click_sound.Play();
                    menuTempo = 15;
                    menuType = Constantes.chooseLevelMenu;
                    previousMenuType = Constantes.chooseLevelMenu;
                    initialisation = false;
                    storyTimer = 800;
                    // Level is lowered by one just before changeLevel receives jeu. If the screen
                    // shows Level 3, changeLevel sees jeu.Level = 2.
                    jeu.Level--;
                    map.changeLevel(jeu, player, Content, sword, playerAnimations, lumiere, projectilesAction, PNJ, countDown, plateformes);
                    // Play resumes only after changeLevel has returned.
                    onMenu = false;
                }
                else if (input.B == true)//Back
                {
                    // Back returns to the title, and previousMenuType records the level picker.
                    menuTempo = 15;
                    menuType = Constantes.startMenu;
                    previousMenuType = Constantes.chooseLevelMenu;
                    initialisation = false;
                    storyTimer = 800;
                }//if (input.B == true)
            }
            else
                menuTempo--;

            // Both counters drop on every call, whether or not input was read.
            droite--;
            gauche--;
        }//doChoixNiveau

        //------------------------------
        //--DESSIN CHOIX NIVEAU MENU
        //------------------------------
        public void drawChooseLevelMenu(Map map, SpriteBatch spriteBatch, Rectangle viewportRect, SpriteFont font, Gestion jeu, Scores[] score)
        {
            // The label is drawn twice, in black at (201, 236) and then in white one pixel up and
            // left, which gives a one-pixel shadow. No background is drawn here.
            spriteBatch.DrawString(font, "Level " + jeu.Level.ToString(), new Vector2(201, 236), Color.Black);
            spriteBatch.DrawString(font, "Level " + jeu.Level.ToString(), new Vector2(200, 235), Color.White);
        }//drawChooseLevelMenu

        //------------------------------
        //--GERER INTERACTIONS PAUSE----
        //------------------------------
        public void doPauseMenu(Input input, Gestion jeu, Map map, GameObject player, ContentManager Content)
        {
            // Entry setup only resets the lockout; the cursor keeps the value the caller left, and
            // every exit from this screen sets it to 1.
            if (initialisation == false)
            {
                menuTempo = 15;
                initialisation = true;
            }

            if (menuTempo <= 0)
            {
                //------INTERACTIONS DU MENU------
                if (input.down == true)
                {
                    // Down and up cycle the cursor through 1 to 3 with wrap-around, like the
                    // title's four items.
                    choice++;
                    if (jeu.son == 1)
                        jeu.click_sound.Play();
                    menuTempo = 15;
                    if (choice > 3)
                        choice = 1;
                }//input.down

                if (input.up == true)
                {
                    choice--;
                    if (jeu.son == 1)
                        jeu.click_sound.Play();
                    menuTempo = 15;
                    if (choice < 1)
                        choice = 3;
                }//input.up

                // Only A confirms on the pause screen; Start is not read here.
                if (choice == 1)//Resume
                {
                    if (input.A == true)
                    {
                        if (jeu.son == 1)
                            jeu.click_sound.Play();
                        menuTempo = 15;
                        // Continue clears onMenu but leaves menuType at pauseMenu.
                        previousMenuType = Constantes.pauseMenu;
                        choice = 1;
                        initialisation = false;
                        onMenu = false;
                    }//if
                }//choice=1
                else if (choice == 2)//Options
                {
                    if (input.A == true)
                    {
                        if (jeu.son == 1)
                            jeu.click_sound.Play();
                        menuTempo = 15;
                        choice = 1;
                        // Options is opened with previousMenuType = pauseMenu, so its Return
                        // brings the player back to this list.
                        menuType = Constantes.optionsMenu;
                        previousMenuType = Constantes.pauseMenu;
                        initialisation = false;
                    }//if
                }//choice=2
                else if (choice == 3)//Title Screen
                {
                    // Title Screen switches menuType to startMenu while onMenu stays true, so the
                    // title's entry setup runs on the next update.
                    if (input.A == true)
                    {
                        if (jeu.son == 1)
                            jeu.click_sound.Play();
                        menuTempo = 15;
                        // changeSong runs here without any music number being changed first.
                        jeu.changeSong(Content);
                        menuType = Constantes.startMenu;
                        previousMenuType = Constantes.pauseMenu;
                        storyTimer = 800;
                        choice = 1;
                        // Raises GameLoadRequested for other code; this method loads nothing
                        // itself.
                        jeu.GameLoadRequested = true;
                        initialisation = false;
                    }
                }//choice=3
            }//if (menuTempo<=0)
            else
                menuTempo--;
        }//doPauseMenu

        //------------------------------
        //--DESSIN PAUSE MENU-----------
        //------------------------------
        public void drawPauseMenu(SpriteBatch spriteBatch, Rectangle viewportRect, SpriteFont font, Gestion jeu, SpriteFont littlefont)
        {
            // The pause image is drawn at the origin at its own size, not stretched to
            // viewportRect.
            spriteBatch.Draw(pauseTexture, new Vector2(0, 0), Color.White);
            Vector2 fontOrigin;
            string text;
            //------AFFICHAGE DU MENU------
            if (choice != 1)
            {
                // Same two-pass pattern as the title: white for items not selected, then gold for
                // the cursor, at y = 330, 370 and 410.
                text = "Continue";
                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 330), Color.White);
            }

            if (choice != 2)
            {
                text = "Options";
                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 370), Color.White);
            }

            if (choice != 3)
            {
                text = "Title Screen";
                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 410), Color.White);
            }
            //------FIN AFFICHAGE DU MENU------

            //--------AFFICHAGE DU CURSEUR-------------
            if (choice == 1)
            {
                text = "Continue";
                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 330), Color.Gold);
            }
            else if (choice == 2)
            {
                text = "Options";
                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 370), Color.Gold);
            }
            else if (choice == 3)
            {
                text = "Title Screen";
                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 410), Color.Gold);
            }
            //--------FIN AFFICHAGE CURSEUR-----------

            if (jeu.switchPersos >= 1)
                spriteBatch.Draw(jeu.PNJSprites[4], new Vector2(96, 100), new Rectangle(0, 0, 25, 40), Color.White);
            // The sprite above needs switchPersos of at least 1, and this one needs exactly 2, so
            // any value above 2 shows only the first companion.
            if (jeu.switchPersos == 2)
                spriteBatch.Draw(jeu.PNJSprites[2], new Vector2(130, 89), new Rectangle(0, 0, 40, 50), Color.White);

            //Jauge de vie
            text = "Life :";
            // The life row draws jeu.coeursMax hearts 25 pixels apart starting at x = 250. With 3
            // it draws at 250, 275 and 300, and 0 draws none.
            spriteBatch.DrawString(littlefont, text, new Vector2(200, 90), Color.White);
            for (int j = 0; j < jeu.coeursMax; j++)
            {
                spriteBatch.Draw(jeu.heart_image, new Vector2(250 + (j * 25), 95), Color.White);
            }
            //Money
            if (jeu.equipement.moneyBag == false)
                text = "Money : " + jeu.gold + " / 1000";
            else
                text = "Money : " + jeu.gold + " / 10000";
            // The displayed cap depends only on equipement.moneyBag: 1000 without it, 10000 with
            // it. The cap itself is only text here.
            spriteBatch.DrawString(littlefont, text, new Vector2(200, 120), Color.White);
            if (jeu.equipement.moneyBag == true)
            {
                // jeu.objets is used as a strip of 32×32 icons, and the source rectangle's X
                // selects one. Here 352 is the twelfth cell (352 / 32 = 11, counting from 0).
                spriteBatch.Draw(jeu.objets, new Vector2(480, 100), new Rectangle(352, 0, 32, 32), Color.White);
                spriteBatch.DrawString(littlefont, "Big bag", new Vector2(520, 110), Color.White);
            }

            //Potions

            spriteBatch.DrawString(littlefont, "Potions :", new Vector2(65, 160), Color.White);

            // The potion icon (cell 0) and its count are drawn even when the count is 0; the
            // resurrection potion (cell 1, X 32) shows only if owned.
            spriteBatch.Draw(jeu.objets, new Vector2(80, 190), new Rectangle(0, 0, 32, 32), Color.White);
            text = "x " + jeu.equipement.potions;
            spriteBatch.DrawString(littlefont, text, new Vector2(110, 200), Color.White);
            if (jeu.equipement.resurPotion == true)
                spriteBatch.Draw(jeu.objets, new Vector2(80, 230), new Rectangle(32, 0, 32, 32), Color.White);

            //Epees

            spriteBatch.DrawString(littlefont, "Equipment :", new Vector2(190, 160), Color.White);

            // Each owned item draws its own icon cell at a fixed spot; items not owned leave a gap
            // instead of moving the others.
            if (jeu.equipement.fireSword == true)
                spriteBatch.Draw(jeu.objets, new Vector2(200, 190), new Rectangle(64, 0, 32, 32), Color.White);
            if (jeu.equipement.arwellSword == true)
                spriteBatch.Draw(jeu.objets, new Vector2(225, 190), new Rectangle(96, 0, 32, 32), Color.White);
            if (jeu.equipement.helmet == true)
                spriteBatch.Draw(jeu.objets, new Vector2(260, 190), new Rectangle(192, 0, 32, 32), Color.White);

            if (jeu.equipement.superFire == true)
                spriteBatch.Draw(jeu.objets, new Vector2(200, 230), new Rectangle(128, 0, 32, 32), Color.White);
            if (jeu.equipement.hyperFire == true)
                spriteBatch.Draw(jeu.objets, new Vector2(235, 230), new Rectangle(160, 0, 32, 32), Color.White);
            // life_image is drawn only when clefs is exactly 1; other counts draw nothing.
            if (jeu.clefs == 1)
                spriteBatch.Draw(jeu.life_image, new Vector2(275, 230), Color.White);
            
            //keys

            spriteBatch.DrawString(littlefont, "Special keys :", new Vector2(350, 160), Color.White);
            // Each key has its own row, 20 pixels below the previous one, with its name in its own
            // colour. A key not owned leaves its row empty.
            if (jeu.equipement.key1 == true)
            {
                spriteBatch.Draw(jeu.objets, new Vector2(350, 185), new Rectangle(224, 0, 32, 32), Color.White);
                spriteBatch.DrawString(littlefont, "Eldersia", new Vector2(385, 190), Color.Yellow);
            }
            if (jeu.equipement.key2 == true)
            {
                spriteBatch.Draw(jeu.objets, new Vector2(350, 205), new Rectangle(256, 0, 32, 32), Color.White);
                spriteBatch.DrawString(littlefont, "Maresia", new Vector2(385, 210), Color.LightSalmon);
            }
            if (jeu.equipement.key3 == true)
            {
                spriteBatch.Draw(jeu.objets, new Vector2(350, 225), new Rectangle(288, 0, 32, 32), Color.White);
                spriteBatch.DrawString(littlefont, "Wultal", new Vector2(385, 230), Color.LightGreen);
            }
            if (jeu.equipement.key4 == true)
            {
                spriteBatch.Draw(jeu.objets, new Vector2(350, 245), new Rectangle(320, 0, 32, 32), Color.White);
                spriteBatch.DrawString(littlefont, "Luni", new Vector2(385, 250), Color.LightBlue);
            }
            // The bonus block appears only for a positive orbes count and shows the count next to
            // the first 32×32 frame of jeu.evo1.
            if (jeu.orbes > 0)
            {
                spriteBatch.DrawString(littlefont, "Bonus :", new Vector2(520, 160), Color.White);
                spriteBatch.Draw(jeu.evo1, new Vector2(520, 190), new Rectangle(0, 0, 32, 32), Color.White);
                text = "x " + jeu.orbes;
                spriteBatch.DrawString(littlefont, text, new Vector2(550, 195), Color.White);
            }
        }//drawPauseMenu

        //------------------------------
        //--GERER INTERACTIONS CREDITS--
        //------------------------------
        public void doCreditsMenu(Input input, Gestion jeu, ContentManager Content)
        {
            // Entry setup puts the top of the credits image at y = 480, the bottom of a 480-high
            // screen. menuTempo is not set here, so the lockout left by the title's Credits choice
            // still applies.
            if (initialisation == false)
            {
                initialisation = true;
                y = 480;
            }

            // Scrolls up one pixel per call. The first call already leaves y at 479.
            y--;

            // The scroll ends when y first drops below -3400: from 480 to -3401 takes 3881 calls.
            // It then returns to the title with y reset to 0.
            if (y < -3400)
            {
                menuTempo = 15;
                menuType = Constantes.startMenu;
                storyTimer = 800;
                choice = 1;
                initialisation = false;
                y = 0;
            }

            // B or Start skips the scroll the same way once the lockout has run out.
            if (menuTempo <= 0)
            {
                //------INTERACTIONS DU MENU------

                if (input.B == true || input.start == true)
                {
                    if (jeu.son == 1)
                        jeu.click_sound.Play();
                    menuTempo = 15;
                    menuType = Constantes.startMenu;
                    storyTimer = 800;
                    choice = 1;
                    initialisation = false;
                    y = 0;
                }
            }//if (menuTempo<=0)
            else
                menuTempo--;
        }//DoCreditsMenu

        //------------------------------
        //--DESSIN CREDITS MENU---------
        //------------------------------
        public void drawCreditsMenu(Rectangle viewportRect, SpriteBatch spriteBatch, Gestion jeu)
        {
            // Nothing is drawn until doCreditsMenu has run its setup and set y, and nothing after
            // it clears the flag on exit.
            if (initialisation == true)
            {
                // The whole texture is drawn at x = 120, with its top at the scroll offset y.
                spriteBatch.Draw(creditsTexture, new Vector2(120, y), new Rectangle(0, 0, creditsTexture.Width, creditsTexture.Height), Color.White);
            }
        }//DessinCreditsMenu

        /// <summary>
        /// No entry setup runs here; the cursor arrives at 1 from both callers and moves through 1
        /// to 5.
        /// </summary>
        public void doOptionsMenu(Input input, Gestion jeu, ContentManager Content, GraphicsDeviceManager graphics)
        {
            if (menuTempo <= 0)
            {
                //------INTERACTIONS DU MENU------
                if (choice < 8)
                {
                    // Down and up wrap within 1 to 5: down from 5 goes to 1, and up from 1 goes to
                    // 5.
                    if (input.down == true)
                    {
                        choice++;
                        if (jeu.son == 1)
                            jeu.click_sound.Play();
                        menuTempo = 15;
                        if (choice > 5)
                            choice = 1;
                    }//input.down

                    if (input.up == true)
                    {
                        choice--;
                        if (jeu.son == 1)
                            jeu.click_sound.Play();
                        menuTempo = 15;
                        if (choice < 1)
                            choice = 5;
                    }//input.up
                }

                // On the four setting rows, A or either arrow flips the value; left and right do
                // not set a direction.
                if (choice == 1)//Sound
                {
                    if (input.A == true || input.right == true || input.left == true)
                    {
                        // The click comes before the toggle, so turning sound off clicks and
                        // turning it on is silent: son 1 clicks and becomes 0, while son 0 stays
                        // quiet and becomes 1.
                        if (jeu.son == 1)
                            jeu.click_sound.Play();
                        // Any value other than 1 counts as off and is turned into 1.
                        if (jeu.son == 1)
                            jeu.son = 0;
                        else
                            jeu.son = 1;
                        menuTempo = 15;
                    }//if
                }//choice=1
                else if (choice == 2)//Vibrations
                {
                    // Vibrations is a plain boolean flip.
                    if (input.A == true || input.right == true || input.left == true)
                    {
                        if (jeu.son == 1)
                            jeu.click_sound.Play();
                        if (jeu.vibrations == true)
                            jeu.vibrations = false;
                        else
                            jeu.vibrations = true;
                        menuTempo = 15;
                    }//if
                }//choice=2
                else if (choice == 3)//Difficulty
                {
                    // Difficulty swaps between 2 and 1, and any value other than 2 becomes 2. Game
                    // over treats 2 as the mode where death returns to the title.
                    if (input.A == true || input.right == true || input.left == true)
                    {
                        if (jeu.son == 1)
                            jeu.click_sound.Play();
                        if (jeu.difficulty == 2)
                            jeu.difficulty = 1;
                        else
                            jeu.difficulty = 2;
                        menuTempo = 15;
                    }//if
                }//choice=3
                else if (choice == 4)//Bloom effect
                {
                    if (input.A == true || input.right == true || input.left == true)
                    {
                        if (jeu.son == 1)
                            jeu.click_sound.Play();
                        // jeu.bloomFx 0 means bloom on. The draw method uses the same meaning.
                        if (jeu.bloomFx == 0)
                            jeu.bloomFx = 1;
                        else
                            jeu.bloomFx = 0;
                        menuTempo = 15;
                    }//if
                }//choice=4

                else if (choice == 5)//Return to previous menu
                {
                    // Return and B both go back to previousMenuType; only Return needs the cursor
                    // on row 5.
                    if (input.A == true || input.start == true)
                    {
                        if (jeu.son == 1)
                            jeu.click_sound.Play();
                        menuTempo = 15;
                        menuType = previousMenuType;
                        // With sound on, previousMusicNumber is lowered by one before changeSong
                        // runs; game over instead sets it to musicNumber + 1 before the same call.
                        // With sound off, MediaPlayer is stopped outright.
                        if (jeu.son == 1)
                        {
                            jeu.previousMusicNumber--;
                            jeu.changeSong(Content);
                        }
                        else
                            MediaPlayer.Stop();

                        storyTimer = 800;
                        // The cursor is put back to 1, so the screen returned to starts on its
                        // first item.
                        choice = 1;
                        initialisation = false;
                    }//if
                }//choice=5

                if (choice < 8)
                {
                    // B leaves from any row with the same steps as Return.
                    if (input.B == true)
                    {
                        if (jeu.son == 1)
                            jeu.click_sound.Play();
                        menuTempo = 15;
                        menuType = previousMenuType;
                        if (jeu.son == 1)
                        {
                            jeu.previousMusicNumber--;
                            jeu.changeSong(Content);
                        }
                        else
                            MediaPlayer.Stop();
                        storyTimer = 800;
                        choice = 1;
                        initialisation = false;
                    }//if
                }
            }//if (menuTempo<=0)
            else
                menuTempo--;
        }//doOptionsMenu

        /// <summary>
        /// Draws five rows 25 pixels apart, from y = 320 to 420, in black, and draws the selected
        /// row again in blue. Only the Sound and Return labels depend on jeu.langue.
        /// </summary>
        public void drawOptionsMenu(Rectangle viewportRect, SpriteBatch spriteBatch, Gestion jeu, SpriteFont font, Input input)
        {
            // The options background is stretched to the viewport under the rows.
            spriteBatch.Draw(optionsTexture, viewportRect, Color.White);
            Vector2 fontOrigin;
            string text;

            // Row labels are rebuilt from the live settings every frame, so a toggle shows on the
            // next draw without any separate refresh.
            if (choice != 1)
            {
                if (jeu.langue == Constantes.english)
                {
                    if (jeu.son == 1)
                        text = "Sound : ON";
                    else
                        text = "Sound : OFF";
                }
                else
                {
                    if (jeu.son == 1)
                        text = "Son : ON";
                    else
                        text = "Son : OFF";
                }
                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 320), Color.Black);
            }
            if (choice != 2)
            {
                if (jeu.vibrations == true)
                    text = "Vibrations : ON";
                else
                    text = "Vibrations : OFF";
                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 345), Color.Black);
            }
            if (choice != 3)
            {
                // The label follows the same rule as the toggle: difficulty 2 reads Normal, and
                // any other value reads Easy.
                if (jeu.difficulty == 2)
                    text = "Mode : Normal";
                else
                    text = "Mode : Easy";

                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 370), Color.Black);
            }
            if (choice != 4)
            {
                if (jeu.bloomFx == 0)
                    text = "Bloom Fx : ON";
                else
                    text = "Bloom Fx : OFF";
                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 395), Color.Black);
            }
            if (choice != 5)
            {
                if (jeu.langue == Constantes.english)
                    text = "Return";
                else
                    text = "Revenir";
                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 420), Color.Black);
            }

            // Cursor pass: the selected row is redrawn in blue with the same text and position as
            // in the black pass above.
            if (choice == 1)
            {
                if (jeu.langue == Constantes.english)
                {
                    if (jeu.son == 1)
                        text = "Sound : ON";
                    else
                        text = "Sound : OFF";
                }
                else
                {
                    if (jeu.son == 1)
                        text = "Son : ON";
                    else
                        text = "Son : OFF";
                }
                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 320), Color.Blue);
            }
            else if (choice == 2)
            {
                if (jeu.vibrations == true)
                    text = "Vibrations : ON";
                else
                    text = "Vibrations : OFF";
                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 345), Color.Blue);
            }
            else if (choice == 3)
            {
                if (jeu.difficulty == 2)
                    text = "Mode : Normal";
                else
                    text = "Mode : Easy";

                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 370), Color.Blue);
            }
            else if (choice == 4)
            {
                if (jeu.bloomFx == 0)
                    text = "Bloom Fx : ON";
                else
                    text = "Bloom Fx : OFF";
                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 395), Color.Blue);
            }
            else if (choice == 5)
            {
                if (jeu.langue == Constantes.english)
                    text = "Return";
                else
                    text = "Revenir";
                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 420), Color.Blue);
            }
        }//drawOptionsMenu

        //------------------------------
        //--GERER INTERACTIONS GAMEOVER --
        //------------------------------
        public void doGameOverMenu(Input input, Gestion jeu, ContentManager Content, Map map, GameObject player, Sword sword, Animations playerAnimations, Lights lumiere, Projectiles projectilesAction, GameObject[] PNJ, CountDown countDown, Plateformes[] plateformes)
        {
            // On entry the first follower position is set to the player's current x and y, before
            // any input is read.
            if (initialisation == false)
            {
                menuTempo = 15;
                initialisation = true;
                // These copies happen only once per visit, since initialisation is true from then
                // on.
                player.positionFollowers[0].X = player.x;
                player.positionFollowers[0].Y = player.y;
            }

            if (menuTempo <= 0)
            {
                //------INTERACTIONS DU MENU------

                if (jeu.Level == 55)
                    jeu.norespawn = true;
                else if (jeu.Level >= 93 && jeu.Level <= 95)
                    jeu.norespawn = true;

                // norespawn has just been forced on for level 55 and for levels 93 to 95, on every
                // call after the lockout. So on those levels the title branch below is taken even
                // on difficulty 1.
                if (input.A == true)
                {
                    // Death returns to the title when difficulty is 2, a boss is present, or
                    // respawning is blocked. Otherwise the current level is reloaded at the
                    // respawn point.
                    if (jeu.difficulty == 2 || jeu.boss_exists == 1 || jeu.norespawn == true)
                    { 
                        if (jeu.son == 1)
                            jeu.click_sound.Play();
                        menuTempo = 15;
                        // norespawn is cleared here so the next game over checks the level again.
                        jeu.norespawn = false;
                        // previousMusicNumber is set one above musicNumber just before changeSong,
                        // in both branches.
                        jeu.previousMusicNumber = jeu.musicNumber + 1;
                        jeu.changeSong(Content);
                        menuType = Constantes.startMenu;
                        previousMenuType = Constantes.gameOverMenu;
                        // The player is marked alive and a load is requested, while the menu moves
                        // to the title screen.
                        player.alive = true;
                        storyTimer = 800;
                        choice = 1;
                        jeu.GameLoadRequested = true;
                        initialisation = false;
                    }// Mode hell ou boss
                    else
                    { 
                        if (jeu.son == 1)
                            jeu.click_sound.Play();
                        menuTempo = 15;
                        // The level is reloaded and the player reset first; x and y are assigned
                        // afterwards, so the respawn point wins over any position those calls set.
                        map.rechargeLevel(jeu, player, Content, lumiere, projectilesAction, PNJ, plateformes);
                        Player.reinitPlayer(Content, jeu, player, sword, playerAnimations, lumiere);
					    player.alive=true;
					    player.x=jeu.respawnPoint.X;
					    player.y=jeu.respawnPoint.Y;
                        jeu.previousMusicNumber = jeu.musicNumber + 1;
                        jeu.changeSong(Content);
                        choice = 1;
                        previousMenuType = Constantes.gameOverMenu;
                        // onMenu false hands control straight back to play, with menuType left at
                        // gameOverMenu.
                        onMenu = false;
                        initialisation = false;
                        storyTimer = 800;
				    }//if
			    }//input.A
            }//if (menuTempo<=0)
            else
                menuTempo--;
        }//doGameOverMenu

        //------------------------------
        //--DESSIN GAMEOVER MENU--------
        //------------------------------
        public void drawGameOverMenu(Rectangle viewportRect, SpriteBatch spriteBatch, Gestion jeu, SpriteFont font)
        {
            // Messages are tried in order: easy with no boss and respawn allowed, then boss or
            // norespawn, then persoControlle 6, then normal. Each message has its own hard-coded x
            // instead of a measured centre.
            spriteBatch.Draw(gameOverTexture, viewportRect, Color.White);
            if (jeu.difficulty == 1 && jeu.boss_exists != 1 && jeu.norespawn == false)
                spriteBatch.DrawString(font, "Easy Mode: Press A to return to the last zone!", new Vector2(120, 403), Color.White);
            else if (jeu.boss_exists == 1 || jeu.norespawn == true)
                spriteBatch.DrawString(font, "Boss Fight: Press A to return to the title screen!", new Vector2(95, 403), Color.White);
            else if (jeu.persoControlle == 6)
                spriteBatch.DrawString(font, "Wagon ride: Press A to return to the title screen!", new Vector2(95, 403), Color.White);
            else
                spriteBatch.DrawString(font, "Normal Mode: Press A to return to the title screen!", new Vector2(75, 403), Color.White);
        }//drawGameOverMenu

        //------------------------------
        //--GERER INTERACTIONS STORY--
        //------------------------------
        public void doStoryMenu(Input input, Gestion jeu, ContentManager Content)
        {
            // Entry setup: slide 0, both offsets one full screen up and left (-640, -480), a
            // 10-call pause, and a 15-call lockout before skipping is allowed.
            if (initialisation == false)
            {
                storyScreen = 0;
                x = -640;
                y = -480;
                wait = 10;
                menuTempo = 15;
                initialisation = true;
            }

            // The offsets move only after the pause has run out. The setup call already counts as
            // the first of the 10 waiting calls.
            if (wait <= 0)
            {
                // Even slides move down and right by 2 per call toward (0, 0). Since 640 and 480
                // are even, they land exactly on 0: y after 240 calls and x after 320.
                if (storyScreen == 0 || storyScreen == 2 || storyScreen == 4)
                {
                    if (x < 0)
                        x += 2;
                    if (y < 0)
                        y += 2;

                    // Only x is tested, and y has already stopped at 0 by then. The offsets then
                    // jump to (640, 480), so the next slide starts at the opposite corner.
                    if (x == 0)
                    {
                        x = 640;
                        y = 480;
                        // Even slides are at most 4, so this branch always moves on to the next
                        // slide; the story ends after slide 5, in the odd branch.
                        if (storyScreen < 5)
                            storyScreen++;
                        else
                        {
                            menuTempo = 15;
                            menuType = Constantes.startMenu;
                            previousMenuType = Constantes.storyMenu;
                            storyTimer = 800;
                            storyScreen = 0;
                            x = -640;
                            y = -480;
                            choice = 1;
                            initialisation = false;
                        }
                        // Each slide change restarts the 10-call pause. Six slides of 10 waiting
                        // plus 320 moving calls make the full story 1980 calls.
                        wait = 10;
                    }
                }
                else
                {
                    // Odd slides move up and left by 2 per call from (640, 480) back to (0, 0); y
                    // stops first and x decides when the slide ends.
                    if (x > 0)
                        x -= 2;
                    if (y > 0)
                        y -= 2;

                    if (x == 0)
                    {
                        x = -640;
                        y = -480;
                        // choice goes up by one each time an odd slide finishes, and the story's
                        // exit sets it back to 1.
                        choice++;
                        // After slide 5 the story hands over to the title and puts every field
                        // back to the values its setup would give.
                        if (storyScreen < 5)
                            storyScreen++;
                        else
                        {
                            menuTempo = 15;
                            menuType = Constantes.startMenu;
                            previousMenuType = Constantes.storyMenu;
                            storyTimer = 800;
                            storyScreen = 0;
                            x = -640;
                            y = -480;
                            choice = 1;
                            initialisation = false;
                        }
                        wait = 10;
                    }
                }
            }
            else
                wait--;

            // Skipping is checked after the slide step of the same call. A, B or Start ends the
            // story at once and resets it.
            if (menuTempo <= 0)
            {
                //------INTERACTIONS DU MENU------

                if (input.A == true || input.B == true || input.start == true)
                {
                    if (jeu.son == 1)
                        jeu.click_sound.Play();
                    menuTempo = 15;
                    menuType = Constantes.startMenu;
                    previousMenuType = Constantes.storyMenu;
                    storyTimer = 800;
                    storyScreen = 0;
                    x = -640;
                    y = -480;
                    choice = 1;
                    initialisation = false;
                }
            }//if (menuTempo<=0)
            else
                menuTempo--;
        }//doStoryMenu

        //------------------------------
        //--DESSIN STORY MENU---------
        //------------------------------
        public void drawStory(Rectangle viewportRect, SpriteBatch spriteBatch, Gestion jeu)
        {
        }//drawStory

        //------------------------------
        //--GERER INTERACTIONS END--
        //------------------------------
        public void doEndMenu(Input input, Gestion jeu, ContentManager Content)
        {
            // Entry setup sets song 13 and restarts it unconditionally, unlike the title, which
            // checks first. The ending image starts at y = 480.
            if (initialisation == false)
            {
                initialisation = true;
                jeu.musicNumber = 13;
                jeu.changeSong(Content);
                y = 480;
            }

            y--;

            // The ending scrolls one pixel per call, and y first drops below -3900 after 4381
            // calls (480 to -3901). It then moves on to the credits, not the title.
            if (y < -3900)
            {
                menuTempo = 15;
                menuType = Constantes.creditsMenu;
                storyTimer = 800;
                choice = 1;
                initialisation = false;
                y = 0;
            }
            // Only Start skips the ending; B is not read. menuTempo is not set on entry, so
            // whatever lockout the caller left applies.
            if (menuTempo <= 0)
            {
                //------INTERACTIONS DU MENU------

                if (input.start == true)
                {
                    if (jeu.son == 1)
                        jeu.click_sound.Play();
                    menuTempo = 15;
                    menuType = Constantes.creditsMenu;
                    storyTimer = 800;
                    choice = 1;
                    initialisation = false;
                    y = 0;
                }
            }//if (menuTempo<=0)
            else
                menuTempo--;
        }//doEndMenu

        //------------------------------
        //--DESSIN END MENU-------------
        //------------------------------
        public void drawEnd(Rectangle viewportRect, SpriteBatch spriteBatch, Gestion jeu)
        {
            // Like the credits, the ending image appears only while doEndMenu's setup flag is set.
            if (initialisation == true)
            {
                spriteBatch.Draw(endTexture, new Vector2(120, y), new Rectangle(0, 0, endTexture.Width, endTexture.Height), Color.White);
            }
        }//drawEnd

        //------------------------------
        //--GERE INTERACTIONS AVANT SAVE----
        //------------------------------
        public void doWarningMenu(Input input, Gestion jeu, Map map, GameObject player, ContentManager Content, Sword sword, Animations playerAnimations, PlayerIndex controllingPlayer, Lights lumiere, Projectiles projectilesAction)
        {
            // Entry setup defaults the confirmation to No (question false), so a single confirm
            // press never erases.
            if (initialisation == false)
            {
                menuTempo = 15;
                jeu.question = false;
                initialisation = true;
            }

            if (menuTempo <= 0)
            {
                //------INTERACTIONS DU MENU------
                if (input.down == true)
                {
                    // Only two answers exist, so up and down both just flip question.
                    if (jeu.question == true)
                        jeu.question = false;
                    else
                        jeu.question = true;
                    if (jeu.son == 1)
                        jeu.click_sound.Play();
                    menuTempo = 15;
                }//input.down

                if (input.up == true)
                {
                    if (jeu.question == true)
                        jeu.question = false;
                    else
                        jeu.question = true;
                    if (jeu.son == 1)
                        jeu.click_sound.Play();
                    menuTempo = 15;
                }//input.up

                if (input.A == true || input.start == true)//Validate
                {
                    // Yes resets the file whose number is in choice. The field is shared, so it
                    // still holds the cursor position left by doSelectFileMenu, and this method
                    // never changes it.
                    if (jeu.question == true)
                    {
                        if (jeu.son == 1)
                            jeu.click_sound.Play();
                        menuTempo = 15;
                        if (choice == 1)
                        {
                            // New-file values: level 1, 3 hearts, 1 potion, and every counter,
                            // flag, item and key zero or false.
                            jeu.level1 = 1; jeu.coeursMax1 = 3; jeu.evolution1 = 0; jeu.clefs1 = 0; jeu.gold1 = 0; jeu.orbes1 = 0; jeu.scriptnumberMax1 = 0; jeu.persoControlle1 = 1; jeu.switchPersos1 = 0;
                            jeu.saveEquipement1.potions = 1; jeu.saveEquipement1.resurPotion = false; jeu.saveEquipement1.moneyBag = false; 
                            jeu.saveEquipement1.fireSword = false; jeu.saveEquipement1.arwellSword = false; jeu.saveEquipement1.superFire = false; jeu.saveEquipement1.hyperFire = false; jeu.saveEquipement1.helmet = false;
                            jeu.saveEquipement1.key1 = false; jeu.saveEquipement1.key2 = false; jeu.saveEquipement1.key3 = false; jeu.saveEquipement1.key4 = false;
                        }
                        else if (choice == 2)
                        {
                            jeu.level2 = 1; jeu.coeursMax2 = 3; jeu.evolution2 = 0; jeu.clefs2 = 0; jeu.gold2 = 0; jeu.orbes2 = 0; jeu.scriptnumberMax2 = 0; jeu.persoControlle2 = 1; jeu.switchPersos2 = 0;
                            jeu.saveEquipement2.potions = 1; jeu.saveEquipement2.resurPotion = false; jeu.saveEquipement2.moneyBag = false;
                            jeu.saveEquipement2.fireSword = false; jeu.saveEquipement2.arwellSword = false; jeu.saveEquipement2.superFire = false; jeu.saveEquipement2.hyperFire = false; jeu.saveEquipement2.helmet = false;
                            jeu.saveEquipement2.key1 = false; jeu.saveEquipement2.key2 = false; jeu.saveEquipement2.key3 = false; jeu.saveEquipement2.key4 = false;
                        }
                        else if (choice == 3)
                        {
                            jeu.level3 = 1; jeu.coeursMax3 = 3; jeu.evolution3 = 0; jeu.clefs3 = 0; jeu.gold3 = 0; jeu.orbes3 = 0; jeu.scriptnumberMax3 = 0; jeu.persoControlle3 = 1; jeu.switchPersos3 = 0;
                            jeu.saveEquipement3.potions = 1; jeu.saveEquipement3.resurPotion = false; jeu.saveEquipement3.moneyBag = false;
                            jeu.saveEquipement3.fireSword = false; jeu.saveEquipement3.arwellSword = false; jeu.saveEquipement3.superFire = false; jeu.saveEquipement3.hyperFire = false; jeu.saveEquipement3.helmet = false;
                            jeu.saveEquipement3.key1 = false; jeu.saveEquipement3.key2 = false; jeu.saveEquipement3.key3 = false; jeu.saveEquipement3.key4 = false;
                        }
                        // After the reset, GameSaveRequested asks other code to write the slots
                        // out. It is raised even if choice matched none of the three files.
                        jeu.GameSaveRequested = true;
                        // Clearing sousMenu closes the erase overlay, and clearing initialisation
                        // arms the No default for the next time it opens.
                        jeu.sousMenu = false;
                        initialisation = false;
                    }
                    else
                    {
                        // No and B only close the overlay; no slot is touched and no save is
                        // requested.
                        if (jeu.son == 1)
                            jeu.click_sound.Play();
                        menuTempo = 15;
                        jeu.sousMenu = false;
                        initialisation = false;
                    }
                }//if
                else if (input.B == true)
                {
                    if (jeu.son == 1)
                        jeu.click_sound.Play();
                    menuTempo = 15;
                    jeu.sousMenu = false;
                    initialisation = false;
                }//if
            }//if (menuTempo<=0)
            else
                menuTempo--;
        }//doWarningMenu

        /// <summary>
        /// Draws the title background, the warning panel and a bullet sprite as the cursor: (286,
        /// 188) for No and (280, 215) for Yes.
        /// </summary>
        public void drawWarningMenu(SpriteBatch spriteBatch, Rectangle viewportRect, Gestion jeu, Projectiles proj)
        {
            spriteBatch.Draw(titleStartTexture, viewportRect, Color.White);
            spriteBatch.Draw(jeu.warning_panel, new Vector2(123, 105), Color.White);

            if (jeu.question == false)
                spriteBatch.Draw(proj.Bullet_image1, new Vector2(286, 188), Color.White);
            else
                spriteBatch.Draw(proj.Bullet_image1, new Vector2(280, 215), Color.White);
        }//drawWarningMenu

        //---------------------------------------
        //--GERER INTERACTIONS CHOIX DU SAVE FILE
        //---------------------------------------
        public void doSelectFileMenu(Input input, Gestion jeu, Map map, GameObject player, ContentManager Content, Sword sword, Animations playerAnimations, PlayerIndex controllingPlayer, Lights lumiere, Projectiles projectilesAction, GameObject[] PNJ, Plateformes[] plateformes)
        {
            // No entry setup runs here. The cursor arrives at 1 from the title and moves through
            // the three files.
            if (menuTempo <= 0)
            {
                //------INTERACTIONS DU MENU------
                if (input.down == true)
                {
                    // Down and up wrap within 1 to 3, the same as the pause list.
                    choice++;
                    if (jeu.son == 1)
                        jeu.click_sound.Play();
                    menuTempo = 15;
                    if (choice > 3)
                        choice = 1;
                }//input.down

                if (input.up == true)
                {
                    choice--;
                    if (jeu.son == 1)
                        jeu.click_sound.Play();
                    menuTempo = 15;
                    if (choice < 1)
                        choice = 3;
                }//input.up

                if (input.A == true || input.start == true)//Validate
                {
                    // Start is cleared before the file is loaded, so it does not stay set on the
                    // shared Input object.
                    input.start = false;
                    // Loading copies the chosen numbered slot into jeu's live fields one by one;
                    // files 2 and 3 repeat the same list with their own fields.
                    if (choice == 1)
                    {
                        if (jeu.son == 1)
                            jeu.click_sound.Play();
                        menuTempo = 15;

                        // SaveFileChosen records which file was loaded, and doSaveMenu later
                        // writes back to that same file.
                        jeu.SaveFileChosen = 1;
                        jeu.Level = jeu.level1;
                        jeu.coeursMax = jeu.coeursMax1;
                        jeu.evolution = jeu.evolution1;
                        jeu.clefs = jeu.clefs1;
                        jeu.gold = jeu.gold1;
                        jeu.orbes = jeu.orbes1;
                        jeu.scriptnumberMax = jeu.scriptnumberMax1;
                        jeu.persoControlle = jeu.persoControlle1;
                        jeu.switchPersos = jeu.switchPersos1;
                        jeu.equipement.potions = jeu.saveEquipement1.potions;
                        jeu.equipement.resurPotion = jeu.saveEquipement1.resurPotion;
                        jeu.equipement.moneyBag = jeu.saveEquipement1.moneyBag;
                        jeu.equipement.fireSword = jeu.saveEquipement1.fireSword;
                        jeu.equipement.arwellSword = jeu.saveEquipement1.arwellSword;
                        jeu.equipement.superFire = jeu.saveEquipement1.superFire;
                        jeu.equipement.hyperFire = jeu.saveEquipement1.hyperFire;
                        jeu.equipement.helmet = jeu.saveEquipement1.helmet;
                        jeu.equipement.key1 = jeu.saveEquipement1.key1;
                        jeu.equipement.key2 = jeu.saveEquipement1.key2;
                        jeu.equipement.key3 = jeu.saveEquipement1.key3;
                        jeu.equipement.key4 = jeu.saveEquipement1.key4;
                    }
                    else if (choice == 2)
                    {
                        if (jeu.son == 1)
                            jeu.click_sound.Play();
                        menuTempo = 15;

                        jeu.SaveFileChosen = 2;
                        jeu.Level = jeu.level2;
                        jeu.coeursMax = jeu.coeursMax2;
                        jeu.evolution = jeu.evolution2;
                        jeu.clefs = jeu.clefs2;
                        jeu.gold = jeu.gold2;
                        jeu.orbes = jeu.orbes2;
                        jeu.scriptnumberMax = jeu.scriptnumberMax2;
                        jeu.persoControlle = jeu.persoControlle2;
                        jeu.switchPersos = jeu.switchPersos2;
                        jeu.equipement.potions = jeu.saveEquipement2.potions;
                        jeu.equipement.resurPotion = jeu.saveEquipement2.resurPotion;
                        jeu.equipement.moneyBag = jeu.saveEquipement2.moneyBag;
                        jeu.equipement.fireSword = jeu.saveEquipement2.fireSword;
                        jeu.equipement.arwellSword = jeu.saveEquipement2.arwellSword;
                        jeu.equipement.superFire = jeu.saveEquipement2.superFire;
                        jeu.equipement.hyperFire = jeu.saveEquipement2.hyperFire;
                        jeu.equipement.helmet = jeu.saveEquipement2.helmet;
                        jeu.equipement.key1 = jeu.saveEquipement2.key1;
                        jeu.equipement.key2 = jeu.saveEquipement2.key2;
                        jeu.equipement.key3 = jeu.saveEquipement2.key3;
                        jeu.equipement.key4 = jeu.saveEquipement2.key4;
                    }
                    else if (choice == 3)
                    {
                        if (jeu.son == 1)
                            jeu.click_sound.Play();
                        menuTempo = 15;

                        jeu.SaveFileChosen = 3;
                        jeu.Level = jeu.level3;
                        jeu.coeursMax = jeu.coeursMax3;
                        jeu.evolution = jeu.evolution3;
                        jeu.clefs = jeu.clefs3;
                        jeu.gold = jeu.gold3;
                        jeu.orbes = jeu.orbes3;
                        jeu.scriptnumberMax = jeu.scriptnumberMax3;
                        jeu.persoControlle = jeu.persoControlle3;
                        jeu.switchPersos = jeu.switchPersos3;
                        jeu.equipement.potions = jeu.saveEquipement3.potions;
                        jeu.equipement.resurPotion = jeu.saveEquipement3.resurPotion;
                        jeu.equipement.moneyBag = jeu.saveEquipement3.moneyBag;
                        jeu.equipement.fireSword = jeu.saveEquipement3.fireSword;
                        jeu.equipement.arwellSword = jeu.saveEquipement3.arwellSword;
                        jeu.equipement.superFire = jeu.saveEquipement3.superFire;
                        jeu.equipement.hyperFire = jeu.saveEquipement3.hyperFire;
                        jeu.equipement.helmet = jeu.saveEquipement3.helmet;
                        jeu.equipement.key1 = jeu.saveEquipement3.key1;
                        jeu.equipement.key2 = jeu.saveEquipement3.key2;
                        jeu.equipement.key3 = jeu.saveEquipement3.key3;
                        jeu.equipement.key4 = jeu.saveEquipement3.key4;
                    }

                    // These calls come after the copies, so they receive jeu already holding the
                    // chosen file's level and equipment.
                    map.rechargeLevel(jeu, player, Content, lumiere, projectilesAction, PNJ, plateformes);
                    Player.reinitPlayer(Content, jeu, player, sword, playerAnimations, lumiere);
                    previousMenuType = Constantes.startMenu;
                    onMenu = false;
                    // The respawn point is taken from where the player stands after the reload and
                    // reset, so game over on easy returns there.
                    jeu.respawnPoint.X = player.x;
                    jeu.respawnPoint.Y = player.y;
                    initialisation = false;
                    storyTimer = 800;
                    choice = 1;

                    // A file at level 1 opens the resume scroll before play: onMenu goes back to
                    // true with menuType resumeMenu.
                    if (jeu.Level == 1)
                    {
                        menuType = Constantes.resumeMenu;
                        onMenu = true;
                    }
                }//if

                // B goes back to previousMenuType, which the title set to startMenu before opening
                // this screen.
                if (input.B == true)
                {
                    if (jeu.son == 1)
                        jeu.click_sound.Play();
                    menuTempo = 15;
                    menuType = previousMenuType;
                    storyTimer = 800;
                    choice = 1;
                    initialisation = false;
                }//if

                // Y only opens the erase overlay by setting sousMenu. This method does not read
                // sousMenu, and the erase itself is handled by doWarningMenu.
                if (input.Y == true)
                {
                    if (jeu.son == 1)
                        jeu.click_sound.Play();
                    menuTempo = 15;
                    jeu.sousMenu = true;
                }//if
            }//if (menuTempo<=0)
            else
                menuTempo--;
        }//doSelectFileMenu

        /// <summary>
        /// Draws three file cards with each slot's companions, items, gold and hearts, then the
        /// title, the button labels and, when sousMenu is set, the erase overlay.
        /// </summary>
        public void drawSelectFileMenu(SpriteBatch spriteBatch, Rectangle viewportRect, SpriteFont font, SpriteFont littlefont, Gestion jeu, Input input, Projectiles proj)
        {
            spriteBatch.Draw(savefiles, viewportRect, Color.White);
            Vector2 fontOrigin;
            string text;

            // Card tops are at y = 85, 195 and 305, 110 pixels apart; the card under the cursor
            // uses the selected image.
            if (choice == 1)
                spriteBatch.Draw(fileSelected, new Vector2(22, 85), Color.White);
            else
                spriteBatch.Draw(fileNormal, new Vector2(22, 85), Color.White);

            if (choice == 2)
                spriteBatch.Draw(fileSelected, new Vector2(22, 195), Color.White);
            else
                spriteBatch.Draw(fileNormal, new Vector2(22, 195), Color.White);

            if (choice == 3)
                spriteBatch.Draw(fileSelected, new Vector2(22, 305), Color.White);
            else
                spriteBatch.Draw(fileNormal, new Vector2(22, 305), Color.White);
            
            // Each pass handles one file. deltayHaut repeats the card top, and every element of
            // the card is placed relative to it.
            for (int i = 1; i < 4; i++)
            {
                int deltayHaut = 0;
                if (i == 1)
                    deltayHaut = 85;
                else if (i == 2)
                    deltayHaut = 195;
                else if (i == 3)
                    deltayHaut = 305;

                // Companion portraits follow the same switchPersos rule as the pause screen: at
                // least 1 shows the first, and exactly 2 adds the second.
                if (i == 1)
                {
                    if(jeu.switchPersos1 >= 1)
                        spriteBatch.Draw(jeu.PNJSprites[4], new Vector2(80, deltayHaut + 16), new Rectangle(0, 0, 25, 40), Color.White);
                    if(jeu.switchPersos1 == 2)
                        spriteBatch.Draw(jeu.PNJSprites[2], new Vector2(110, deltayHaut + 6), new Rectangle(0, 0, 40, 50), Color.White);
                }
                else if (i == 2)
                {
                    if (jeu.switchPersos2 >= 1)
                        spriteBatch.Draw(jeu.PNJSprites[4], new Vector2(80, deltayHaut + 16), new Rectangle(0, 0, 25, 40), Color.White);
                    if (jeu.switchPersos2 == 2)
                        spriteBatch.Draw(jeu.PNJSprites[2], new Vector2(110, deltayHaut + 6), new Rectangle(0, 0, 40, 50), Color.White);
                }
                else if (i == 3)
                {
                    if (jeu.switchPersos3 >= 1)
                        spriteBatch.Draw(jeu.PNJSprites[4], new Vector2(80, deltayHaut + 16), new Rectangle(0, 0, 25, 40), Color.White);
                    if (jeu.switchPersos3 == 2)
                        spriteBatch.Draw(jeu.PNJSprites[2], new Vector2(110, deltayHaut + 6), new Rectangle(0, 0, 40, 50), Color.White);
                }

                // The card under the cursor gets a "> " prefix in front of its file label.
                if (choice != i)
                {
                    if (jeu.langue == Constantes.english)
                        text = "File " + i;
                    else
                        text = "Fichier " + i;
                }
                else
                {
                    if (jeu.langue == Constantes.english)
                        text = "> File " + i;
                    else
                        text = "> Fichier " + i;
                }
                spriteBatch.DrawString(font, text, new Vector2(40, deltayHaut + 65), Color.Black);

                // Icons sit in one row 15 pixels below the card top, each at a fixed x, using the
                // same objets cells as the pause screen. The potion icon and count are always
                // drawn.
                if (i == 1)
                {
                    if (jeu.saveEquipement1.moneyBag == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(170, deltayHaut + 15), new Rectangle(352, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement1.key1 == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(200, deltayHaut + 15), new Rectangle(224, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement1.key2 == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(220, deltayHaut + 15), new Rectangle(256, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement1.key3 == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(240, deltayHaut + 15), new Rectangle(288, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement1.key4 == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(260, deltayHaut + 15), new Rectangle(320, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement1.fireSword == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(300, deltayHaut + 15), new Rectangle(64, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement1.arwellSword == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(320, deltayHaut + 15), new Rectangle(96, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement1.superFire == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(350, deltayHaut + 15), new Rectangle(128, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement1.hyperFire == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(390, deltayHaut + 15), new Rectangle(160, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement1.helmet == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(430, deltayHaut + 15), new Rectangle(192, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement1.resurPotion == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(480, deltayHaut + 15), new Rectangle(32, 0, 32, 32), Color.White);
                    spriteBatch.Draw(jeu.objets, new Vector2(520, deltayHaut + 15), new Rectangle(0, 0, 32, 32), Color.White);
                    text = "x " + jeu.saveEquipement1.potions;
                    spriteBatch.DrawString(font, text, new Vector2(555, deltayHaut + 30), Color.Black);
                }
                else if (i == 2)
                {
                    if (jeu.saveEquipement2.moneyBag == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(170, deltayHaut + 15), new Rectangle(352, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement2.key1 == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(200, deltayHaut + 15), new Rectangle(224, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement2.key2 == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(220, deltayHaut + 15), new Rectangle(256, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement2.key3 == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(240, deltayHaut + 15), new Rectangle(288, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement2.key4 == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(260, deltayHaut + 15), new Rectangle(320, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement2.fireSword == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(300, deltayHaut + 15), new Rectangle(64, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement2.arwellSword == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(320, deltayHaut + 15), new Rectangle(96, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement2.superFire == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(350, deltayHaut + 15), new Rectangle(128, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement2.hyperFire == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(390, deltayHaut + 15), new Rectangle(160, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement2.helmet == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(430, deltayHaut + 15), new Rectangle(192, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement2.resurPotion == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(480, deltayHaut + 15), new Rectangle(32, 0, 32, 32), Color.White);
                    spriteBatch.Draw(jeu.objets, new Vector2(520, deltayHaut + 15), new Rectangle(0, 0, 32, 32), Color.White);
                    text = "x " + jeu.saveEquipement2.potions;
                    spriteBatch.DrawString(font, text, new Vector2(555, deltayHaut + 30), Color.Black);
                }
                else if (i == 3)
                {
                    if (jeu.saveEquipement3.moneyBag == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(170, deltayHaut + 15), new Rectangle(352, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement3.key1 == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(200, deltayHaut + 15), new Rectangle(224, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement3.key2 == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(220, deltayHaut + 15), new Rectangle(256, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement3.key3 == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(240, deltayHaut + 15), new Rectangle(288, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement3.key4 == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(260, deltayHaut + 15), new Rectangle(320, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement3.fireSword == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(300, deltayHaut + 15), new Rectangle(64, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement3.arwellSword == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(320, deltayHaut + 15), new Rectangle(96, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement3.superFire == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(350, deltayHaut + 15), new Rectangle(128, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement3.hyperFire == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(390, deltayHaut + 15), new Rectangle(160, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement3.helmet == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(430, deltayHaut + 15), new Rectangle(192, 0, 32, 32), Color.White);
                    if (jeu.saveEquipement3.resurPotion == true)
                        spriteBatch.Draw(jeu.objets, new Vector2(480, deltayHaut + 15), new Rectangle(32, 0, 32, 32), Color.White);
                    spriteBatch.Draw(jeu.objets, new Vector2(520, deltayHaut + 15), new Rectangle(0, 0, 32, 32), Color.White);
                    text = "x " + jeu.saveEquipement3.potions;
                    spriteBatch.DrawString(font, text, new Vector2(555, deltayHaut + 30), Color.Black);
                }

                //---------------------AFFICHAGE GOLD-----------------
                if (i == 1)
                {
                    // Gold and hearts share the label row 65 pixels below the card top. Hearts
                    // start at x = 360 and step 25, so 3 hearts land at 360, 385 and 410.
                    text = "Gold : " + jeu.gold1;
                    spriteBatch.DrawString(font, text, new Vector2(130, deltayHaut + 65), Color.Black);
                    text = "Hearts :";
                    spriteBatch.DrawString(font, text, new Vector2(280, deltayHaut + 65), Color.Black);
                    for (int j = 0; j < jeu.coeursMax1; j++)
                    {
                        spriteBatch.Draw(jeu.heart_image, new Vector2(360 + (j * 25), deltayHaut + 67), Color.White);
                    }
                }
                else if (i == 2)
                {
                    text = "Gold: " + jeu.gold2;
                    spriteBatch.DrawString(font, text, new Vector2(130, deltayHaut + 65), Color.Black);
                    text = "Hearts :";
                    spriteBatch.DrawString(font, text, new Vector2(280, deltayHaut + 65), Color.Black);
                    for (int j = 0; j < jeu.coeursMax2; j++)
                    {
                        spriteBatch.Draw(jeu.heart_image, new Vector2(360 + (j * 25), deltayHaut + 67), Color.White);
                    }
                }
                else if (i == 3)
                {
                    text = "Gold: " + jeu.gold3;
                    spriteBatch.DrawString(font, text, new Vector2(130, deltayHaut + 65), Color.Black);
                    text = "Hearts :";
                    spriteBatch.DrawString(font, text, new Vector2(280, deltayHaut + 65), Color.Black);
                    for (int j = 0; j < jeu.coeursMax3; j++)
                    {
                        spriteBatch.Draw(jeu.heart_image, new Vector2(360 + (j * 25), deltayHaut + 67), Color.White);
                    }
                }
                //--------------------FIN GOLD-----------------
            }

            // The heading is centred on x = 320 at y = 45 in the current language.
            if (jeu.langue == Constantes.english)
                text = "Choose your file";
            else
                text = "Sélectionnez votre fichier";
            fontOrigin = font.MeasureString(text) / 2;
            spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 45), Color.Black);

            //------AFFICHAGE DES BUTTONS-------
            if (jeu.langue == Constantes.english)
                text = ": Play !";
            else
                text = ": Jouer !";
            // The three action labels sit at fixed x positions (65, 270, 465) on y = 420, and each
            // starts with ": ".
            spriteBatch.DrawString(font, text, new Vector2(65, 420), Color.Black);

            if (jeu.langue == Constantes.english)
                text = ": Go Back";
            else
                text = ": Retour";
            spriteBatch.DrawString(font, text, new Vector2(270, 420), Color.Black);

            if (jeu.langue == Constantes.english)
                text = ": Reset";
            else
                text = ": Effacer";
            spriteBatch.DrawString(font, text, new Vector2(465, 420), Color.Black);

            // When sousMenu is set, the erase prompt is drawn over the cards, naming the file in
            // choice. It highlights question in yellow, the same state doWarningMenu edits.
            if (jeu.sousMenu == true)
            {
                spriteBatch.Draw(jeu.warning_panel, new Vector2(123, 105), Color.White);
                if (jeu.langue == Constantes.english)
                    text = "Do you want to erase file " + choice + " ?";
                else
                    text = "Voulez-vous effacer le fichier " + choice + " ?";
                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 160), Color.White);

                if (jeu.question == false)
                {
                    if (jeu.langue == Constantes.english)
                        text = "> No";
                    else
                        text = "> Non";
                    fontOrigin = font.MeasureString(text) / 2;
                    spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 200), Color.Yellow);

                    if (jeu.langue == Constantes.english)
                        text = "Yes";
                    else
                        text = "Oui";
                    fontOrigin = font.MeasureString(text) / 2;
                    spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 230), Color.White);
                }
                else
                {
                    if (jeu.langue == Constantes.english)
                        text = "No";
                    else
                        text = "Non";
                    fontOrigin = font.MeasureString(text) / 2;
                    spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 200), Color.White);

                    if (jeu.langue == Constantes.english)
                        text = "> Yes";
                    else
                        text = "> Oui";
                    fontOrigin = font.MeasureString(text) / 2;
                    spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 230), Color.Yellow);
                }
            }
        }//drawSelectFileMenu

        //------------------------------
        //--GERE INTERACTIONS SAVE----
        //------------------------------
        public void doSaveMenu(Input input, Gestion jeu)
        {
            // Entry setup defaults the answer to No, like the erase prompt.
            if (initialisation == false)
            {
                menuTempo = 15;
                jeu.question = false;
                initialisation = true;
            }

            if (menuTempo <= 0)
            {
                //------INTERACTIONS DU MENU------
                if (input.down == true)
                {
                    // Up and down both flip between No and Yes.
                    if (jeu.question == true)
                        jeu.question = false;
                    else
                        jeu.question = true;
                    if (jeu.son == 1)
                        jeu.click_sound.Play();
                    menuTempo = 15;
                }//input.down

                if (input.up == true)
                {
                    if (jeu.question == true)
                        jeu.question = false;
                    else
                        jeu.question = true;
                    if (jeu.son == 1)
                        jeu.click_sound.Play();
                    menuTempo = 15;
                }//input.up

                if (input.A == true || input.start == true)//Validate
                {
                    // Yes copies jeu's live fields into the slot named by SaveFileChosen, the
                    // reverse of the load in doSelectFileMenu.
                    if (jeu.question == true)
                    {
                        if (jeu.son == 1)
                            jeu.click_sound.Play();
                        menuTempo = 15;
                        if (jeu.SaveFileChosen == 1)
                        {
                            jeu.level1 = jeu.Level; jeu.coeursMax1 = jeu.coeursMax; jeu.evolution1 = jeu.evolution; jeu.clefs1 = jeu.clefs; jeu.gold1 = jeu.gold; jeu.orbes1 = jeu.orbes; jeu.scriptnumberMax1 = jeu.scriptnumberMax; jeu.persoControlle1 = jeu.persoControlle; jeu.switchPersos1 = jeu.switchPersos;
                            jeu.saveEquipement1.potions = jeu.equipement.potions; jeu.saveEquipement1.resurPotion = jeu.equipement.resurPotion; jeu.saveEquipement1.moneyBag = jeu.equipement.moneyBag;
                            jeu.saveEquipement1.fireSword = jeu.equipement.fireSword; jeu.saveEquipement1.arwellSword = jeu.equipement.arwellSword; jeu.saveEquipement1.superFire = jeu.equipement.superFire; jeu.saveEquipement1.hyperFire = jeu.equipement.hyperFire; jeu.saveEquipement1.helmet = jeu.equipement.helmet;
                            jeu.saveEquipement1.key1 = jeu.equipement.key1; jeu.saveEquipement1.key2 = jeu.equipement.key2; jeu.saveEquipement1.key3 = jeu.equipement.key3; jeu.saveEquipement1.key4 = jeu.equipement.key4;
                        }
                        else if (jeu.SaveFileChosen == 2)
                        {
                            jeu.level2 = jeu.Level; jeu.coeursMax2 = jeu.coeursMax; jeu.evolution2 = jeu.evolution; jeu.clefs2 = jeu.clefs; jeu.gold2 = jeu.gold; jeu.orbes2 = jeu.orbes; jeu.scriptnumberMax2 = jeu.scriptnumberMax; jeu.persoControlle2 = jeu.persoControlle; jeu.switchPersos2 = jeu.switchPersos;
                            jeu.saveEquipement2.potions = jeu.equipement.potions; jeu.saveEquipement2.resurPotion = jeu.equipement.resurPotion; jeu.saveEquipement2.moneyBag = jeu.equipement.moneyBag;
                            jeu.saveEquipement2.fireSword = jeu.equipement.fireSword; jeu.saveEquipement2.arwellSword = jeu.equipement.arwellSword; jeu.saveEquipement2.superFire = jeu.equipement.superFire; jeu.saveEquipement2.hyperFire = jeu.equipement.hyperFire; jeu.saveEquipement2.helmet = jeu.equipement.helmet;
                            jeu.saveEquipement2.key1 = jeu.equipement.key1; jeu.saveEquipement2.key2 = jeu.equipement.key2; jeu.saveEquipement2.key3 = jeu.equipement.key3; jeu.saveEquipement2.key4 = jeu.equipement.key4;
                        }
                        else if (jeu.SaveFileChosen == 3)
                        {
                            jeu.level3 = jeu.Level; jeu.coeursMax3 = jeu.coeursMax; jeu.evolution3 = jeu.evolution; jeu.clefs3 = jeu.clefs; jeu.gold3 = jeu.gold; jeu.orbes3 = jeu.orbes; jeu.scriptnumberMax3 = jeu.scriptnumberMax; jeu.persoControlle3 = jeu.persoControlle; jeu.switchPersos3 = jeu.switchPersos;
                            jeu.saveEquipement3.potions = jeu.equipement.potions; jeu.saveEquipement3.resurPotion = jeu.equipement.resurPotion; jeu.saveEquipement3.moneyBag = jeu.equipement.moneyBag;
                            jeu.saveEquipement3.fireSword = jeu.equipement.fireSword; jeu.saveEquipement3.arwellSword = jeu.equipement.arwellSword; jeu.saveEquipement3.superFire = jeu.equipement.superFire; jeu.saveEquipement3.hyperFire = jeu.equipement.hyperFire; jeu.saveEquipement3.helmet = jeu.equipement.helmet;
                            jeu.saveEquipement3.key1 = jeu.equipement.key1; jeu.saveEquipement3.key2 = jeu.equipement.key2; jeu.saveEquipement3.key3 = jeu.equipement.key3; jeu.saveEquipement3.key4 = jeu.equipement.key4;
                        }
                        // GameSaveRequested is raised after the copy even if SaveFileChosen
                        // matched no slot. All three exits hand control back to play.
                        jeu.GameSaveRequested = true;
                        previousMenuType = Constantes.saveMenu;
                        onMenu = false;
                        initialisation = false;
                    }
                    else
                    {
                        // No and B leave without copying anything or requesting a save.
                        if (jeu.son == 1)
                            jeu.click_sound.Play();
                        menuTempo = 15;
                        previousMenuType = Constantes.saveMenu;
                        onMenu = false;
                        initialisation = false;
                    }
                }//if
                else if (input.B == true)
                {
                    if (jeu.son == 1)
                        jeu.click_sound.Play();
                    menuTempo = 15;
                    previousMenuType = Constantes.saveMenu;
                    onMenu = false;
                    initialisation = false;
                }//if
            }//if (menuTempo<=0)
            else
                menuTempo--;
        }//doSaveMenu

        /// <summary>
        /// Draws only the panel and the prompt, with no background, so it appears over whatever was
        /// drawn before it this frame.
        /// </summary>
        public void drawSaveMenu(SpriteBatch spriteBatch, Gestion jeu, SpriteFont font)
        {
            spriteBatch.Draw(jeu.warning_panel, new Vector2(123, 105), Color.White);
            Vector2 fontOrigin;
            string text;

            if (jeu.langue == Constantes.english)
                text = "Do you want to save ?";
            else
                text = "Voulez-vous sauvegarder ?";
            fontOrigin = font.MeasureString(text) / 2;
            spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 160), Color.White);

            // The answer under question is shown with a "> " prefix in yellow, and the other
            // answer in white below or above it.
            if (jeu.question == false)
            {
                if (jeu.langue == Constantes.english)
                    text = "> No";
                else
                    text = "> Non";
                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 200), Color.Yellow);

                if (jeu.langue == Constantes.english)
                    text = "Yes";
                else
                    text = "Oui";
                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 230), Color.White);
            }
            else
            {
                if (jeu.langue == Constantes.english)
                    text = "No";
                else
                    text = "Non";
                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 200), Color.White);

                if (jeu.langue == Constantes.english)
                    text = "> Yes";
                else
                    text = "> Oui";
                fontOrigin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, new Vector2(320 - fontOrigin.X, 230), Color.Yellow);
            }
        }

        //------------------------------
        //--GERER INTERACTIONS RESUME--
        //------------------------------
        public void doResumeMenu(Input input, Gestion jeu, ContentManager Content)
        {
            // Entry setup switches to song 3 and starts the resume image at y = 480.
            if (initialisation == false)
            {
                initialisation = true;
                y = 480;
                jeu.musicNumber = 3;
                jeu.changeSong(Content);
            }

            y--;

            // The image leaves after 4731 calls (480 to -4251). Play then starts with song 16,
            // menuType stays resumeMenu, and onMenu is cleared.
            if (y < -4250)
            {
                menuTempo = 15;
                onMenu = false;
                storyTimer = 800;
                choice = 1;
                initialisation = false;
                y = 0;
                jeu.musicNumber = 16;
                jeu.changeSong(Content);
            }
            // B or Start ends the scroll early with the same steps once the lockout has run out.
            if (menuTempo <= 0)
            {
                //------INTERACTIONS DU MENU------

                if (input.B == true || input.start == true)
                {
                    // Start is cleared so that play, which opens next, doesn't read it as pause.
                    input.start = false;
                    if (jeu.son == 1)
                        jeu.click_sound.Play();
                    menuTempo = 15;
                    onMenu = false;
                    storyTimer = 800;
                    choice = 1;
                    initialisation = false;
                    y = 0;
                    jeu.musicNumber = 16;
                    jeu.changeSong(Content);
                }
            }//if (menuTempo<=0)
            else
                menuTempo--;
        }//doResumeMenu

        //------------------------------
        //--DESSIN RESUME MENU----------
        //------------------------------
        public void drawResumeMenu(Rectangle viewportRect, SpriteBatch spriteBatch, Gestion jeu)
        {
            // Drawn only while doResumeMenu's setup flag is set, at x = 120 with the top at y.
            if (initialisation == true)
            {
                spriteBatch.Draw(resumeTexture, new Vector2(120, y), new Rectangle(0, 0, resumeTexture.Width, resumeTexture.Height), Color.White);
            }
        }//drawResumeMenu
    }
}
