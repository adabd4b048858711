/*
 * Draws short effects for destroyed things. Stars plays one sprite strip, a star burst or an
 * explosion, at a world position. setdead starts it and plays the destroy sound, and drawDead,
 * called once per draw, both advances the frame and draws it, switching itself off after the last
 * frame. Particles keeps a list of explosion particles stored as value structs. AddExplosion fills
 * the list, UpdateParticles moves, fades and scales each particle by its age and drops expired
 * ones, and DrawExplosion draws them shifted by the map's scroll offset.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Calbedex
{
    class Stars
    {
        /// <summary>
        /// World position and size of one animation frame. The width w also sets how many frames
        /// the strip holds.
        /// </summary>
        int x, y, w, h;

        /// <summary>
        /// Set to 1 while the animation plays and 0 when idle. drawDead draws nothing at 0.
        /// </summary>
        int active;

        /// <summary>
        /// A value of 1 picks the stars strip, and any other value picks the explosion strip.
        /// </summary>
        int anim;

        Texture2D stars_anim;
        Texture2D explosion_anim;

        int numberOfFrames;

        int currentFrame;

        /// <summary>
        /// Counts draw calls left before the next frame. Starting from 4, each frame is drawn on
        /// four calls.
        /// </summary>
        int frameTimer;

        public Stars(ContentManager Content)
        {
            y = x = 0;

            h = w = 32;

            active = 0;
            anim = 1;

            stars_anim = Content.Load<Texture2D>("Sprites//stars");
            explosion_anim = Content.Load<Texture2D>("Sprites//explosion");

            currentFrame = 0;
            numberOfFrames = 0;

            frameTimer = 4;
        }


        public void setdead(Gestion jeu, int Ax, int Ay, int animation)
        {
            anim = animation;
            x = Ax;
            y = Ay;
            active = 1;
            currentFrame = 0;
            // Frames lie side by side, so their count is the strip width divided by 32 using
            // integer division. For example, a 256-pixel strip gives 8 frames.
            if (anim == 1) numberOfFrames = stars_anim.Width / w;
            else numberOfFrames = explosion_anim.Width / w;
            // The destroy sound plays anim times when jeu.son is 1: twice for anim 2, and not at
            // all for anim 0 or below.
            for (int i = 0; i < anim; i++)
            {
                if (jeu.son == 1) jeu.destroy_sound.Play();
            }
        }

        public void drawDead(SpriteBatch spriteBatch, int startX, int startY)
        {
            if (active == 1)
            {
                // Subtracting the map's start offsets turns the world position into a screen
                // position.
                Vector2 position = new Vector2(x - startX, y - startY);

                if (frameTimer <= 0)
                {
                    frameTimer = 4;
                    currentFrame++;
                    // Past the last frame the animation ends at once, so no frame outside the
                    // strip is drawn.
                    if (currentFrame >= numberOfFrames)
                    {
                        active = 0;
                        return;
                    }
                }

                // Cuts frame currentFrame out of the strip as a 32 by 32 square.
                Rectangle sourceRectangle = new Rectangle(currentFrame * w, 0, w, h);

                if (anim == 1) spriteBatch.Draw(stars_anim, position, sourceRectangle, Color.White);
                else spriteBatch.Draw(explosion_anim, position, sourceRectangle, Color.White);

                frameTimer--;
            }
        }
    }


    //PARTICLES SYSTEM
    class Particles
    {
        public struct ParticleData
        {
            public float BirthTime;
            public float MaxAge;
            public Vector2 OrginalPosition;
            public Vector2 Accelaration;
            public Vector2 Direction;
            public Vector2 Position;
            public float Scaling;
            public Color ModColor;
        }
        public List<ParticleData> particleList = new List<ParticleData>();

        static readonly Random random = new Random();

        public void AddExplosion(float x, float y, int numberOfParticles, float size, float maxAge, GameTime gameTime)
        {
            Vector2 explosionPos = new Vector2(x, y);

            for (int i = 0; i < numberOfParticles; i++)
                AddExplosionParticle(explosionPos, size, maxAge, gameTime);
        }

        /// <summary>
        /// Each particle gets an offset of random length below explosionSize in a random
        /// whole-degree direction. Direction is twice that offset and Accelaration is its negative,
        /// so the particle slows to rest exactly at that offset when its age reaches MaxAge.
        /// </summary>
        public void AddExplosionParticle(Vector2 explosionPos, float explosionSize, float maxAge, GameTime gameTime)
        {
            ParticleData particle = new ParticleData();

            particle.OrginalPosition = explosionPos;
            particle.Position = particle.OrginalPosition;
            // Birth time and max age are in milliseconds of total game time, the same clock that
            // UpdateParticles reads.
            particle.BirthTime = (float)gameTime.TotalGameTime.TotalMilliseconds;
            particle.MaxAge = maxAge;
            // The value 0.25 equals the scale UpdateParticles computes at zero distance, (50 + 0)
            // / 200.
            particle.Scaling = 0.25f;
            particle.ModColor = Color.White;

            float distance = (float)random.NextDouble() * explosionSize;
            Vector2 direction = new Vector2(distance, 0);

            float angle = MathHelper.ToRadians(random.Next(360));

            direction = Vector2.Transform(direction, Matrix.CreateRotationZ(angle));

            particle.Direction = direction * 2;
            particle.Accelaration = -particle.Direction;

            particleList.Add(particle);
        }

        public void DrawExplosion(SpriteBatch spriteBatch, Texture2D explosionTexture, Map map)
        {
            for (int i = 0; i < particleList.Count; i++)
            {
                // ParticleData is a struct, so the shift below changes only this copy and the
                // stored world position stays as it is.
                ParticleData particle = particleList[i];
                particle.Position.X -= map.GetstartX();
                particle.Position.Y -= map.GetstartY();
                // Rotation is the list index in radians, so particles appear turned differently.
                // The texture is rotated and scaled about its pixel (256, 256).
                spriteBatch.Draw(explosionTexture, particle.Position,
                                              null, particle.ModColor,
                                        i, new Vector2(256, 256),
                                            particle.Scaling, SpriteEffects.None, 1);
            }
        }

        public void UpdateParticles(GameTime gameTime)
        {
            float now = (float)gameTime.TotalGameTime.TotalMilliseconds;

            //Loop through and update the particles
            for (int i = particleList.Count - 1; i >= 0; i--)
            {
                ParticleData particle = particleList[i];

                float particleAge = now - particle.BirthTime;

                if (particleAge > particle.MaxAge)
                {
                    particleList.RemoveAt(i);
                    continue;
                }

                float relAge = particleAge / particle.MaxAge;

                // Position is O + D(r - r²/2) for relative age r. With explosionSize 10 and a
                // random draw of 0.5, the offset is 5 and D has length 10, so at r = 0.5 the
                // particle is 3.75 away and at r = 1 it rests at 5.
                particle.Position = 0.5f * particle.Accelaration * relAge * relAge
                    + particle.Direction * relAge + particle.OrginalPosition;

                float invAge = 1.0f - relAge;
                // All four channels fade from 1 to 0 together, so the particle ends fully
                // transparent.
                particle.ModColor = new Color(new Vector4(invAge, invAge, invAge, invAge));

                Vector2 positionFromOrigin = particle.Position - particle.OrginalPosition;
                float distance = positionFromOrigin.Length();
                // Size grows with distance from the origin: 0.25 at the origin and 1.0 at 150
                // pixels.
                particle.Scaling = (50.0f + distance) / 200.0f;
                // Writes the changed copy back. Without this line, the struct's updates would be
                // lost.
                particleList[i] = particle;
            }
        }
    }
}
