using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Calbedex
{
    /// <summary>
    /// Runs the scene chosen by jeu.scriptnumber, one step per call; scriptEtape carries progress
    /// across calls. A step opens one dialog, and Game1 hands the frames to Dialogues.doDialog until
    /// A closes it. The last step gives control back and moves scriptnumberMax up to the scene.
    /// </summary>
    class Script
    {
        private int scriptEtape;

        // Scenes started by Gestion.getItem, which has already moved scriptnumberMax for them.
        private static readonly int[] scenesObjets = { 16, 19, 28, 35 };

        public Script()
        {
            scriptEtape = 0;
        }

        public void doScript(Gestion jeu, Input input, ContentManager Content, Particles explosion,
            GameTime gameTime, GameObject player, GameObject[] PNJ, CountDown countDown)
        {
            // Input is not read on these frames, so a held direction or button would go on acting.
            input.left = input.right = input.up = input.down = input.X = input.Y = input.A = input.B = input.start = false;

            // A level scene the story has already passed ends at once: a seen scene doesn't replay.
            if (scriptEtape == 0 && jeu.scriptnumber <= jeu.scriptnumberMax && Array.IndexOf(scenesObjets, jeu.scriptnumber) < 0)
            {
                finScript(jeu);
                return;
            }

            // Each scene lists its dialogs as portrait, dialog number pairs (portraits: Constantes).
            switch (jeu.scriptnumber)
            {
                //### NIVEAU 1 : le Prof envoie le héros
                case 10:
                    dialogues(jeu, Constantes.Prof, 101, Constantes.Calbedex, 102, Constantes.Prof, 103);
                    break;

                //### EVOLUTION 2
                case 16:
                    dialogues(jeu, Constantes.Calbedex_etonne, 161);
                    break;

                //### NIVEAU 2 : Wiwi se joint au héros, Y passe de l'un à l'autre
                case 17:
                    if (dialogues(jeu, Constantes.Wiwi, 172, Constantes.Calbedex, 173, Constantes.Wiwi, 174))
                        jeu.switchPersos = Math.Max(jeu.switchPersos, 1);
                    break;

                //### EVOLUTION 3
                case 19:
                    dialogues(jeu, Constantes.Calbedex_etonne, 191, Constantes.Wiwi, 192);
                    break;

                //### NIVEAU 3 : l'orage sur la base de Wiwi, entre la première et la deuxième ligne
                case 20:
                    if (scriptEtape == 1 && jeu.eclairTimer > 0)
                        orage(jeu);
                    else if (dialogues(jeu, Constantes.Wiwi, 201, Constantes.Calbedex_etonne, 202, Constantes.Wiwi, 203))
                        jeu.eclairTimer = 200;
                    break;

                //### NIVEAU 4 : niveau chronométré, le compte à rebours part à la fin
                case 25:
                    if (dialogues(jeu, Constantes.Papy, 251, Constantes.Calbedex, 252))
                        countDown.InitCountDown();
                    break;

                //### EVOLUTION 5
                case 28:
                    dialogues(jeu, Constantes.Calbedex_etonne, 281);
                    break;

                //### NIVEAU 5 : le roi ouvre les portes du niveau
                case 30:
                    if (dialogues(jeu, Constantes.King, 301, Constantes.Calbedex, 302))
                        jeu.activeDoors = true;
                    break;

                //### NIVEAU 6 : Arwell se joint aux deux autres
                case 33:
                    if (dialogues(jeu, Constantes.Arwell, 331, Constantes.Calbedex, 332, Constantes.Arwell, 333))
                        jeu.switchPersos = 2;
                    break;

                //### EVOLUTION 7
                case 35:
                    dialogues(jeu, Constantes.Calbedex_etonne, 351, Constantes.Arwell, 352);
                    break;

                // Any other number is no scene: it ends at once and leaves scriptnumberMax alone.
                default:
                    finScript(jeu);
                    break;
            }
        }

        /// <summary>
        /// Opens the scene's next dialog (one portrait, number pair per step). Once all are shown,
        /// ends the scene, moves scriptnumberMax up to it (never down) and returns true.
        /// </summary>
        private bool dialogues(Gestion jeu, params int[] tetesNumeros)
        {
            if (scriptEtape < tetesNumeros.Length / 2)
            {
                if (scriptEtape == 0 && jeu.son == 1)
                    jeu.hey_sound.Play();
                jeu.dialogHead = tetesNumeros[2 * scriptEtape];
                jeu.dialogNumber = tetesNumeros[2 * scriptEtape + 1];
                jeu.onDialog = true;
                jeu.drawDialog = true;
                scriptEtape++;
                return false;
            }
            jeu.scriptnumberMax = Math.Max(jeu.scriptnumberMax, jeu.scriptnumber);
            finScript(jeu);
            return true;
        }

        /// <summary>
        /// One frame of the storm: eclairTimer counts down and every 50 frames the screen flashes
        /// white with thunder.
        /// </summary>
        private void orage(Gestion jeu)
        {
            jeu.eclairTimer--;
            if (jeu.eclairTimer % 50 == 0)
            {
                jeu.eclair = true;
                if (jeu.son == 1)
                    jeu.thunder_sound.Play();
            }
        }

        /// <summary>
        /// Gives control back: monsters and the boss move again, the box goes, the next scene
        /// starts at step 0.
        /// </summary>
        private void finScript(Gestion jeu)
        {
            jeu.onScript = false;
            jeu.drawDialog = false;
            scriptEtape = 0;
        }
    }
}
