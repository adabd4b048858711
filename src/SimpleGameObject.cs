/*
 * Holds integer position, type and timer fields for a simple game object that has no behaviour of
 * its own; a new instance starts at the origin with type 1 and timer zero.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Media;
namespace Calbedex
{
    class SimpleGameObject : System.Object
    {
        public int x, y, type, timer;

        public SimpleGameObject()
        {
            x = y = 0;
            type = 1;
            timer = 0;
        }
    }
}
