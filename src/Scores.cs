/*
 * Holds four integer counters, all starting at zero, and does no work of its own beyond storing
 * them.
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
    // Scores
    public class Scores
    {
        /// <summary>
        /// These are public fields, so other code reads and changes them directly.
        /// </summary>
        public int scoremax = 0, emeraudes = 0, box = 0, monstres = 0;
        public Scores()
        {
        }
    }
}
