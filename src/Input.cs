/*
 * Keeps one pressed flag per game button, all cleared at construction, plus the keyboard key bound
 * to each button with its default; exit has a flag but no key field.
 */
using Microsoft.Xna.Framework.Input;

namespace Calbedex
{
    class Input
    {

        public bool right, left, up, down, X, Y, A, B, start, exit;
        public Keys keyX, keyY, keyA, keyB, keyStart, keyUp, keyDown, keyLeft, keyRight;

        public Input()
        {
            right = left = up = down = false;
            X = Y = A = B = start = exit = false;
            keyX = Keys.X;
            keyY = Keys.W;
            keyA = Keys.C;
            keyB = Keys.V;
            keyStart = Keys.Enter;
            keyUp = Keys.Up;
            keyDown = Keys.Down;
            keyLeft = Keys.Left;
            keyRight = Keys.Right;
        }
    }
}
