/*
 * Runs one scripted map event at a time, chosen by jeu.scriptGlobal, each time doScriptGlobal is
 * called. Most scripts test one condition on the shared game state, such as a held key or an
 * active CountDown. They may place three tiles with Map.AddTile, then clear jeu.onScriptGlobal so
 * the event ends in a single call. doScript1 is the one that can span several calls: the private
 * scriptEtape counter moves it through tile placement, a dialog and its close. Before any script
 * runs, the player's x position is pushed away from the left edge.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace Calbedex
{
    class ScriptGlobal
    {
        /// <summary>
        /// Step counter kept between calls and shared by every script; only doScript1 advances it,
        /// and the scripts set it back to 0 when they finish through their tile-placing or closing
        /// branches.
        /// </summary>
        private int scriptEtape;

        public ScriptGlobal()
        {
            scriptEtape = 0;
        }

        /// <summary>
        /// Runs at most one script step per call. The clamp below turns a player.x of 10 into 34,
        /// while 33 is left as it is.
        /// </summary>
        public void doScriptGlobal(Gestion jeu, Input input,
            ContentManager content, Particles explosion,
            GameTime gameTime, GameObject player, GameObject[] PNJ, CountDown countDown)
        {
            // Petite correction
            if (player.x <= 32)
                player.x = 34;

            // A scriptGlobal value outside 0 to 6 matches no case, so nothing happens and no flag
            // is cleared.
            switch (jeu.scriptGlobal)
            {
                case 0:
                    // Case 0 clears jeu.onScript, whereas the other cases clear jeu.onScriptGlobal
                    // inside their own methods.
                    jeu.onScript = false;
                    break;

                case 1:
                    doScript1(input, jeu);
                    break;

                case 2:
                    doScript2(input, jeu);

                    break;

                case 3:
                    doScript3(input, jeu);

                    break;

                case 4:
                    doScript4(input, jeu);
                    break;

                case 5:
                    doScript5(input, jeu, countDown);
                    break;

                case 6:
                    doScript6(input, jeu, countDown);
                    break;
            }
        }

        ///### ECLAIR SUR SIGNE
        public void doScript1(Input input, Gestion jeu)
        {
            // SI LE JOUEUR A LA CLEF
            if (jeu.equipement.key1)
            {
                // Guide.IsTrialMode is XNA's flag for a game running as a trial; outside trial
                // mode the script ends at once with no tiles and no dialog.
                if (Guide.IsTrialMode)
                {
                    // Each call runs one branch and moves scriptEtape on, so the tiles appear on
                    // the first call, the dialog on the second and the script closes on the third.
                    if (scriptEtape == 0)
                    {
                        Map.AddTile(11, 10, 1, 155);
                        Map.AddTile(11, 11, 1, 156);
                        Map.AddTile(11, 12, 1, 155);

                        scriptEtape++;
                    }
                    else if (scriptEtape == 1)
                    {
                        // The sound plays only when jeu.son is 1; the dialog flags, number and
                        // head are set either way.
                        if (jeu.son == 1)
                            jeu.hey_sound.Play();
                        jeu.onDialog = true;
                        jeu.drawDialog = true;
                        jeu.dialogNumber = 171;
                        jeu.dialogHead = Constantes.Calbedex;

                        scriptEtape++;
                    }
                    else if (scriptEtape == 2)
                    {
                        // Hides the dialog and ends the script; resetting scriptEtape lets the
                        // next run of any script start at step 0.
                        jeu.onScriptGlobal = false;
                        jeu.drawDialog = false;
                        scriptEtape = 0;
                    }
                }
                else
                    jeu.onScriptGlobal = false;
            }
            else
            {
                // Without key1 the tiles are placed and the script ends in the same call.
                Map.AddTile(11, 10, 1, 155);
                Map.AddTile(11, 11, 1, 156);
                Map.AddTile(11, 12, 1, 155);
                jeu.onScriptGlobal = false;
                scriptEtape = 0;
            }
        }

        ///### ECLAIR SUR SIGNE
        public void doScript2(Input input, Gestion jeu)
        {
            // SI LE JOUEUR N'A PAS LA CLEF
            if (!jeu.equipement.key2 )
            {
                // Tiles are placed only while key2 is missing; with the key the script ends
                // without touching the map.
                Map.AddTile(127, 7, 1, 155);
                Map.AddTile(127, 8, 1, 156);
                Map.AddTile(127, 9, 1, 155);
                jeu.onScriptGlobal = false;
                scriptEtape = 0;
            } else
                jeu.onScriptGlobal = false; 
        }

        ///### ECLAIR SUR SIGNE
        public void doScript3(Input input, Gestion jeu)
        {
            // SI LE JOUEUR N'A PAS LA CLEF
            if (!jeu.equipement.key3 )
            {
                // Same pattern as doScript2, tested on key3 and with 13 as the first AddTile
                // argument.
                Map.AddTile(13, 10, 1, 155);
                Map.AddTile(13, 11, 1, 156);
                Map.AddTile(13, 12, 1, 155);
                jeu.onScriptGlobal = false;
                scriptEtape = 0;
            } else
                jeu.onScriptGlobal = false; 
        }

        ///### ECLAIR SUR SIGNE
        public void doScript4(Input input, Gestion jeu)
        {
            // SI LE JOUEUR N'A PAS LA CLEF
            if (!jeu.equipement.key4 )
            {
                // Same pattern again, tested on key4 and with 18 as the first AddTile argument.
                Map.AddTile(18, 10, 1, 155);
                Map.AddTile(18, 11, 1, 156);
                Map.AddTile(18, 12, 1, 155);
                jeu.onScriptGlobal = false;
                scriptEtape = 0;
            } else
                jeu.onScriptGlobal = false; 
        }

        ///### COUNTDOWN
        public void doScript5(Input input, Gestion jeu, CountDown countDown)
        {
            // SI LE COMPTE A REBOURS EST ACTIF
            if (countDown.isActive)
            {
                // Runs only while the countdown is active, and all three calls use tile 155,
                // unlike the key scripts that put 156 in the middle.
                Map.AddTile(7, 9, 1, 155);
                Map.AddTile(7, 10, 1, 155);
                Map.AddTile(7, 11, 1, 155);
                jeu.onScriptGlobal = false;
                scriptEtape = 0;
            } else
                jeu.onScriptGlobal = false; 
        }

        ///### COUNTDOWN
        public void doScript6(Input input, Gestion jeu, CountDown countDown)
        {
            // SI LE COMPTE A REBOURS EST ACTIF
            if (countDown.isActive)
            {
                // Same as doScript5 but the second AddTile argument runs from 10 to 12 instead of
                // 9 to 11.
                Map.AddTile(7, 10, 1, 155);
                Map.AddTile(7, 11, 1, 155);
                Map.AddTile(7, 12, 1, 155);
                jeu.onScriptGlobal = false;
                scriptEtape = 0;
            } else
                jeu.onScriptGlobal = false; 
        }
    }
}
