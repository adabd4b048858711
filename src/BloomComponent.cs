using Microsoft.Xna.Framework;

namespace Calbedex
{
    // PLACEHOLDER: members only, see issue 6.
    class BloomComponent : DrawableGameComponent
    {
        public BloomSettings Settings;

        public BloomComponent(Game game) : base(game) { }

        public void BeginDraw() { }
    }
}
