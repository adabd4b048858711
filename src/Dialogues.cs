using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Calbedex
{
    /// <summary>
    /// The dialog boxes of the scenes and of the villagers, and the shop (menu 13). Texts are kept
    /// here by number, English then French; '|' cuts a text into the lines shown one at a time,
    /// and each A press shows the next one.
    /// </summary>
    class Dialogues
    {
        Texture2D box;
        // Portraits by dialogHead, 1 to 7 ("PERSONNAGES DIALOGUES" of Constantes); 0 is unused.
        Texture2D[] heads;
        // Line shown in the scene box and in the villager box.
        private int ligne, lignePNJ;
        // Shop cursor, and the answer to the last A: 0 none, 1 sold, 2 not enough gold, 3 owned.
        private int choix, reponse;

        // Scene texts by jeu.dialogNumber; the Script picks the portrait.
        private static readonly Dictionary<int, string[]> textes = new Dictionary<int, string[]>
        {
            { 101, new[] { "Calbedex! Monsters came down from the\nhills and took the evolution stones.|Find the stones: each one makes you\nstronger.",
                           "Calbedex ! Des monstres ont pris les\npierres d'évolution.|Retrouve-les : chacune te rendra\nplus fort." } },
            { 102, new[] { "Leave it to me, Prof!", "Compte sur moi, Prof !" } },
            { 103, new[] { "A jumps, X strikes, B drinks a potion.\nGood luck!", "A pour sauter, X pour frapper,\nB pour boire une potion. Bonne chance !" } },
            { 161, new[] { "Whoa! An evolution stone!|I feel stronger. Four hearts now!", "Ouah ! Une pierre d'évolution !|Je me sens plus fort. Quatre coeurs !" } },
            { 171, new[] { "The way is closed here.\nThe full game goes on from this point.", "Le chemin s'arrête ici.\nLa suite est dans le jeu complet." } },
            { 172, new[] { "Hey, you! You fight the monsters too?", "Hé, toi ! Tu combats les monstres\naussi ?" } },
            { 173, new[] { "Yes. Come with me!", "Oui. Viens avec moi !" } },
            { 174, new[] { "Deal! Press Y to play as me.", "D'accord ! Appuie sur Y pour me jouer." } },
            { 191, new[] { "Another stone... I'm changing again!", "Encore une pierre... Je change encore !" } },
            { 192, new[] { "You look bigger. Let's keep going!", "Tu as grandi. On continue !" } },
            { 201, new[] { "Here is my base. But look at the sky...", "Voici ma base. Mais regarde le ciel..." } },
            { 202, new[] { "Whoa! That storm is no accident!", "Ouah ! Cet orage n'est pas normal !" } },
            { 203, new[] { "It comes from the mountain.\nWe must go up there.", "Il vient de la montagne.\nIl faut monter là-haut." } },
            { 251, new[] { "Careful, young ones! This old mine\nwill blow up soon.|You have five minutes to get out!",
                           "Attention, les jeunes ! Cette mine\nva bientôt sauter.|Vous avez cinq minutes pour sortir !" } },
            { 252, new[] { "Five minutes? Let's run!", "Cinq minutes ? On court !" } },
            { 281, new[] { "The stone shines... my power grows!", "La pierre brille... ma force grandit !" } },
            { 301, new[] { "Brave heroes, the castle is sealed.|I open its doors for you. Go!", "Braves héros, le château est fermé.|Je vous en ouvre les portes. Allez !" } },
            { 302, new[] { "Thank you, Your Majesty!", "Merci, Votre Majesté !" } },
            { 331, new[] { "I am Arwell, knight of the King.\nI will fight at your side.", "Je suis Arwell, chevalier du roi.\nJe combattrai à vos côtés." } },
            { 332, new[] { "Welcome, Arwell!", "Bienvenue, Arwell !" } },
            { 333, new[] { "Find me a sword in a shop and\nI will strike too. Y calls me.", "Trouvez-moi une épée en boutique et\nje frapperai aussi. Y m'appelle." } },
            { 351, new[] { "The last stone! I am at full power!", "La dernière pierre ! Je suis au\nmaximum !" } },
            { 352, new[] { "Then let us end this, together.", "Alors finissons-en, ensemble." } },
        };

        // Villager texts by jeu.dialogPNJ: portrait, English, French.
        private static readonly Dictionary<int, (int tete, string en, string fr)> textesPNJ = new Dictionary<int, (int, string, string)>
        {
            { 1, (Constantes.Papy, "Hello, young one! Nice day, isn't it?", "Bonjour, petit ! Belle journée, hein ?") },
            { 2, (Constantes.Prof, "Monsters hide in the caves.\nStay on your guard.", "Des monstres se cachent dans les\ngrottes. Reste sur tes gardes.") },
            { 3, (Constantes.Papy, "Pick up the coins: sellers love gold.", "Ramasse les pièces : les marchands\naiment l'or.") },
            { 4, (Constantes.Prof, "Old gates only open with their key.|The sellers have keys, for a price.",
                  "Les vieilles grilles s'ouvrent avec\nleur clé.|Les marchands en vendent, à un prix.") },
            { 5, (Constantes.Papy, "Hurt? Press B to drink a potion.", "Blessé ? Appuie sur B pour boire\nune potion.") },
            { 6, (Constantes.King, "I am the King. My land needs heroes.|Be brave, young one.", "Je suis le roi. Mon pays a besoin\nde héros.|Sois courageux, petit.") },
        };

        // Goods of shop types 1 to 3 as item, price pairs. Item n is cell n of jeu.objets (x = 32n):
        // 0 potion, 1 resurPotion, 2 fireSword, 3 arwellSword, 4 superFire, 5 hyperFire, 6 helmet,
        // 7 to 10 key1 to key4, 11 moneyBag.
        private static readonly int[][] boutiques =
        {
            new[] { 0, 10, 7, 40, 6, 60, 1, 80, 11, 150 },
            new[] { 2, 120, 0, 15, 3, 150, 8, 80, 9, 100 },
            new[] { 4, 250, 0, 20, 5, 400, 1, 100, 10, 150 },
        };
        private static readonly string[] nomsEn = { "Potion", "Life potion", "Fire sword", "Arwell's sword", "Super fire", "Hyper fire", "Helmet", "Key Eldersia", "Key Maresia", "Key Wultal", "Key Luni", "Big bag" };
        private static readonly string[] nomsFr = { "Potion", "Potion de vie", "Épée de feu", "Épée d'Arwell", "Super feu", "Hyper feu", "Casque", "Clé Eldersia", "Clé Maresia", "Clé Wultal", "Clé Luni", "Grande bourse" };

        public Dialogues(ContentManager Content)
        {
            box = Content.Load<Texture2D>("Dialogues//box");
            heads = new Texture2D[8];
            for (int i = 1; i < 8; i++)
                heads[i] = Content.Load<Texture2D>("Dialogues//head" + i);
        }

        /// <summary>
        /// Scene dialog: A shows the next line; after the last it clears onDialog (the Script goes
        /// on) and drawDialog. The press is used up so the hero does not also jump on it.
        /// </summary>
        public void doDialog(Input input, Gestion jeu)
        {
            if (input.A && suivante(ref ligne, lignes(jeu, texte(jeu)).Length))
                jeu.onDialog = jeu.drawDialog = false;
            input.A = false;
        }

        /// <summary>
        /// Villager dialog: same, ends by clearing onDialogPNJ. The press is used up so that it does
        /// not open the talk again at once.
        /// </summary>
        public void doDialogPNJ(Input input, Gestion jeu)
        {
            if (input.A && suivante(ref lignePNJ, lignes(jeu, textePNJ(jeu)).Length))
                jeu.onDialogPNJ = false;
            input.A = false;
        }

        public void DrawDialogBox(SpriteBatch spriteBatch, SpriteFont font, Gestion jeu)
        {
            dessineBoite(spriteBatch, font, jeu, jeu.dialogHead, lignes(jeu, texte(jeu)), ligne);
        }

        public void DrawDialogBoxPNJ(SpriteBatch spriteBatch, SpriteFont font, Gestion jeu)
        {
            textesPNJ.TryGetValue(jeu.dialogPNJ, out var t);
            dessineBoite(spriteBatch, font, jeu, t.tete, lignes(jeu, textePNJ(jeu)), lignePNJ);
        }

        /// <summary>
        /// The shop: up and down pick an item, A buys it (the gold must suffice and is taken; an
        /// item already owned, or a tenth potion, is not sold), B or Start goes back to play.
        /// The goods follow jeu.shopType, the touched seller's type.
        /// </summary>
        public void doShop(Input input, Gestion jeu, Menu menu)
        {
            int[] biens = boutique(jeu);

            if (!menu.initialisation)
            {
                menu.initialisation = true;
                choix = 0;
                reponse = 0;
            }

            if (menu.menuTempo <= 0)
            {
                if (input.down || input.up)
                {
                    // Moving past either end wraps around to the other end.
                    choix = (choix + (input.down ? 1 : biens.Length / 2 - 1)) % (biens.Length / 2);
                    reponse = 0;
                    menu.menuTempo = 15;
                    if (jeu.son == 1)
                        jeu.click_sound.Play();
                }

                if (input.A)
                {
                    acheter(jeu, biens[2 * choix], biens[2 * choix + 1]);
                    menu.menuTempo = 15;
                }
                else if (input.B || input.start)
                {
                    // Start is cleared, or UpdateGame would read it next frame and open the pause.
                    input.start = false;
                    if (jeu.son == 1)
                        jeu.click_sound.Play();
                    jeu.inShop = false;
                    menu.onMenu = false;
                    menu.initialisation = false;
                    menu.menuTempo = 15;
                }
            }
            else
                menu.menuTempo--;
        }

        /// <summary>
        /// Drawn alone on a black screen: its own background, the seller, the gold, the goods with
        /// their icons and prices, and the answer to the last purchase.
        /// </summary>
        public void DrawShop(SpriteBatch spriteBatch, SpriteFont font, Gestion jeu)
        {
            bool en = jeu.langue == Constantes.english;
            int[] biens = boutique(jeu);

            spriteBatch.Draw(jeu.woodwall, new Rectangle(20, 20, 600, 440), Color.White);
            spriteBatch.Draw(jeu.vendeur, new Vector2(40, 40), Color.White);
            spriteBatch.DrawString(font, en ? "Shop" : "Boutique", new Vector2(120, 60), Color.Gold);
            spriteBatch.Draw(jeu.piece, new Vector2(460, 50), new Rectangle(0, 0, 32, 32), Color.White);
            spriteBatch.DrawString(font, jeu.gold.ToString(), new Vector2(500, 56), Color.WhiteSmoke);

            for (int i = 0; i < biens.Length / 2; i++)
            {
                int objet = biens[2 * i], y = 130 + i * 42;
                Color couleur = i == choix ? Color.Yellow : Color.WhiteSmoke;
                spriteBatch.Draw(jeu.objets, new Vector2(70, y), new Rectangle(objet * 32, 0, 32, 32), Color.White);
                spriteBatch.DrawString(font, (i == choix ? "> " : "") + (en ? nomsEn : nomsFr)[objet], new Vector2(115, y + 5), couleur);
                spriteBatch.DrawString(font, possede(jeu, objet) ? (en ? "owned" : "acquis") : biens[2 * i + 1] + (en ? " gold" : " or"), new Vector2(430, y + 5), couleur);
            }

            string[] reponses = en ? new[] { "", "Thank you!", "Not enough gold.", "You have it already." }
                                   : new[] { "", "Merci !", "Pas assez d'or.", "Tu l'as déjà." };
            spriteBatch.DrawString(font, reponses[reponse], new Vector2(70, 360), Color.Gold);
            spriteBatch.DrawString(font, en ? "A: buy    B: leave" : "A : acheter    B : sortir", new Vector2(70, 410), Color.WhiteSmoke);
        }

        /// <summary>
        /// Sells an item if it is not owned (potions: fewer than 9) and the gold suffices.
        /// </summary>
        private void acheter(Gestion jeu, int objet, int prix)
        {
            if (possede(jeu, objet))
                reponse = 3;
            else if (jeu.gold < prix)
                reponse = 2;
            else
            {
                jeu.gold -= prix;
                if (objet == 0)
                    jeu.equipement.potions++;
                else
                    drapeau(ref jeu.equipement, objet) = true;
                reponse = 1;
            }
            if (jeu.son == 1)
            {
                if (reponse == 1)
                    jeu.powerup_sound.Play();
                else
                    jeu.choc.Play();
            }
        }

        private static bool possede(Gestion jeu, int objet)
        {
            return objet == 0 ? jeu.equipement.potions >= 9 : drapeau(ref jeu.equipement, objet);
        }

        /// <summary>
        /// The Equipement flag of items 1 to 11 (0, the potions, is a count).
        /// </summary>
        private static ref bool drapeau(ref Gestion.Equipement e, int objet)
        {
            switch (objet)
            {
                case 1: return ref e.resurPotion;
                case 2: return ref e.fireSword;
                case 3: return ref e.arwellSword;
                case 4: return ref e.superFire;
                case 5: return ref e.hyperFire;
                case 6: return ref e.helmet;
                case 7: return ref e.key1;
                case 8: return ref e.key2;
                case 9: return ref e.key3;
                case 10: return ref e.key4;
                default: return ref e.moneyBag;
            }
        }

        // Goods of the touched seller; a shop type other than 1 to 3 gets shop 1.
        private static int[] boutique(Gestion jeu)
        {
            return boutiques[jeu.shopType >= 1 && jeu.shopType <= 3 ? jeu.shopType - 1 : 0];
        }

        // A number without text shows an empty box that A closes.
        private static string[] texte(Gestion jeu)
        {
            return textes.TryGetValue(jeu.dialogNumber, out var t) ? t : new[] { "", "" };
        }

        private static string[] textePNJ(Gestion jeu)
        {
            return textesPNJ.TryGetValue(jeu.dialogPNJ, out var t) ? new[] { t.en, t.fr } : new[] { "", "" };
        }

        // The lines of a text in the player's language (langue 1 is English, as the menus read it).
        private static string[] lignes(Gestion jeu, string[] enFr)
        {
            return enFr[jeu.langue == Constantes.english ? 0 : 1].Split('|');
        }

        // Moves to the next line; past the last, goes back to the first and returns true.
        private static bool suivante(ref int n, int nombre)
        {
            n++;
            if (n < nombre)
                return false;
            n = 0;
            return true;
        }

        private void dessineBoite(SpriteBatch spriteBatch, SpriteFont font, Gestion jeu, int tete, string[] texte, int n)
        {
            spriteBatch.Draw(box, new Vector2(20, 350), Color.White);
            if (tete >= 1 && tete <= 7)
                spriteBatch.Draw(heads[tete], new Vector2(32, 378), Color.White);
            // Black copy 2 pixels off first, as a shadow, like the HUD.
            string s = texte[n < texte.Length ? n : 0];
            spriteBatch.DrawString(font, s, new Vector2(112, 366), Color.Black);
            spriteBatch.DrawString(font, s, new Vector2(110, 364), Color.WhiteSmoke);
            spriteBatch.Draw(jeu.Abutton, new Vector2(586, 440), Color.White);
        }
    }
}
