/*
 * Holds light particles in map coordinates and draws each one with a texture picked by its type,
 * shifted by the Map.startX and Map.startY offset. UpdateParticles drops any light that leaves a
 * margin around the view and writes it back into the map as a tile at its stored tile coordinates
 * and layer. A light therefore stays in this list only while it is near the screen.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Calbedex
{
    class Lights
    {
        public struct ParticleData
        {
            public Vector2 Position;
            public float Scaling;
            public Color ModColor;
            public int glow;
            public int timer;
            public int sens;
            public int beginX;
            public int beginY;
            public int beginLayer;
            public int type;
        }

        public Texture2D[] lightTexture;

        public List<ParticleData> particleList = new List<ParticleData>();

        public Lights(ContentManager Content)
        {
            // Sized one past NombreLumieres so a particle's type indexes its texture directly;
            // slot 0 is never loaded and stays null.
            lightTexture = new Texture2D[Constantes.NombreLumieres + 1];
            for (int i = 1; i <= Constantes.NombreLumieres; i++)
            {
                lightTexture[i] = Content.Load<Texture2D>("Lights//light" + i);
            }

        }

        public void AddLight(float x, float y, float scaling, int begx, int begy, int layer, int type)
        {
            Vector2 position = new Vector2(x, y);
            AddLightParticle(position, scaling, begx, begy, layer, type);
        }

        public void AddLightParticle(Vector2 position, float scaling, int begx, int begy, int layer, int type)
        {
            ParticleData p = new ParticleData();

            p.Position = position;
            p.Scaling = scaling;
            p.ModColor = Color.White;
            p.glow = 3;
            p.timer = p.sens = 1;
            p.type = type;
            p.beginX = begx;
            p.beginY = begy;
            p.beginLayer = layer;

            particleList.Add(p);
        }

        public void DrawLights(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < particleList.Count; i++)
            {
                // ParticleData is a struct, so this is a copy: the shift below changes only what
                // is drawn, and the stored particle keeps its map position.
                ParticleData p = particleList[i];
                p.Position.X -= Map.startX;
                p.Position.Y -= Map.startY;

                // Each type uses its own texture origin, so the anchor point differs per light; a
                // type other than 1 to 6 is not drawn.
                if (p.type == 1)
                    spriteBatch.Draw(lightTexture[p.type], p.Position, null, p.ModColor, 0f, new Vector2(256, 256), p.Scaling, SpriteEffects.None, 1f);
 
                else if (p.type == 2)
                    spriteBatch.Draw(lightTexture[p.type], p.Position, null, p.ModColor, 0f, new Vector2(470, -5), p.Scaling, SpriteEffects.None, 1f);
                
                else if (p.type == 3)
                    spriteBatch.Draw(lightTexture[p.type], p.Position, null, p.ModColor, 0f, new Vector2(512, 0), p.Scaling, SpriteEffects.None, 1f);
                
                else if (p.type == 4 || p.type == 6)
                    spriteBatch.Draw(lightTexture[p.type], p.Position, null, p.ModColor, 0f, new Vector2(0, 0), p.Scaling, SpriteEffects.None, 1f);
                
                else if (p.type == 5)
                    spriteBatch.Draw(lightTexture[p.type], p.Position, null, p.ModColor, 0f, new Vector2(245, -12), p.Scaling, SpriteEffects.None, 1f);
            }
        }

        public void UpdateParticles(Map map)
        {
            // Walks backwards so RemoveAt does not shift the indexes still to be visited.
            for (int i = particleList.Count - 1; i >= 0; i--)
            {
                ParticleData p = particleList[i];

                if (OnScreen(p) == 0)
                {
                    // The tile id is offset from TileLumiere_debut by type minus 1, so type 2
                    // becomes TileLumiere_debut + 1, placed at the particle's begin coordinates
                    // and layer.
                    map.TransformLightIntoTile(p.beginX, p.beginY, Constantes.TileLumiere_debut + p.type - 1, p.beginLayer);
                    particleList.RemoveAt(i);
                }
            }
        }

        public void destroyLights()
        {
            for (int i = particleList.Count - 1; i >= 0; i--)
            {
                particleList.RemoveAt(i);
            }
        }

        /// <summary>
        /// Returns 1 inside a window from 640 left of Map.startX to 1280 past it, and from 480
        /// above Map.startY to 960 below it, bounds excluded; with startX 1000, X must lie strictly
        /// between 360 and 2280.
        /// </summary>
        public static int OnScreen(ParticleData particle)
        {
            if (particle.Position.X > Map.startX - 640 && particle.Position.X < Map.startX + 1280 && particle.Position.Y > Map.startY - 480 && particle.Position.Y < Map.startY + 960)
                return 1;
            else
                return 0;
        }
    }
}
