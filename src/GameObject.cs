using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Calbedex
{
    /// <summary>
    /// Every entity of the game: the player, monsters, bosses, villagers and coins. Positions are
    /// world pixels; position is the screen position that drawing writes. The constructor gives a
    /// first sprite sheet cut in frames of the given width, which init routines replace.
    /// </summary>
    class GameObject
    {
        public float x, y, dirX, dirY, velocity, savex, savey, beginx, beginy;
        public int w, h, currentFrame, numberOfFrames, frameTimer, type, face, thinkTime, state;
        public int direction, direction2, timer, timer2, shop, shopType, dialogue, PV;
        public int limiteBasse, limiteHaute, monstres, projectileTimer;
        public bool onGround, jump1, crache, crachefini, stopped, alive, touchePNJ;
        public Vector2 position;
        public Vector2[] positionFollowers;
        public Texture2D sprite;

        public GameObject(Animations animations, int width)
        {
            sprite = animations.wiwiwalk;
            w = width;
            h = sprite.Height;
            numberOfFrames = sprite.Width / width;
            alive = true;
            positionFollowers = new Vector2[50];
        }
    }
}
