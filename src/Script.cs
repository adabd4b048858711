using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Calbedex
{
    // PLACEHOLDER: members only, see issue 5.
    class Script
    {
        public void doScript(Gestion jeu, Input input, ContentManager Content, Particles explosion, GameTime gameTime, GameObject player, GameObject[] PNJ, CountDown countDown)
        {
            jeu.onScript = false;
        }
    }
}
