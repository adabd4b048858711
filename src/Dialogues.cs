using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Calbedex
{
    // PLACEHOLDER: members only, see issue 5.
    class Dialogues
    {
        public Dialogues(ContentManager Content) { }

        public void doDialog(Input input, Gestion jeu) { jeu.onDialog = false; }
        public void doDialogPNJ(Input input, Gestion jeu) { jeu.onDialogPNJ = false; }
        public void doShop(Input input, Gestion jeu, Menu menu) { menu.onMenu = false; }
        public void DrawDialogBox(SpriteBatch spriteBatch, SpriteFont font, Gestion jeu) { }
        public void DrawDialogBoxPNJ(SpriteBatch spriteBatch, SpriteFont font, Gestion jeu) { }
        public void DrawShop(SpriteBatch spriteBatch, SpriteFont font, Gestion jeu) { }
    }
}
