/*
 * Produces rising, fading smoke. Emitters are registered into a fixed-size array owned by the
 * caller and counted in jeu.nombreSmokeEmitter. Each UpdateSmokeEmitters call adds one particle
 * per emitter near the screen. UpdateSmoke ages, moves, fades and grows the particles and removes
 * expired ones. DrawSmoke draws them relative to the map's start position.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics.PackedVector;

namespace Calbedex
{
	class SmokeParticles
	{
		/// <summary>
		/// Fills the next free slot; once MaxSmokeEmitters are registered, further calls are
		/// ignored without error.
		/// </summary>
		public void initSmokeEmitter(Gestion jeu, int type, SimpleGameObject[] smokeEmitters, int x, int y)
		{
			if(jeu.nombreSmokeEmitter < Constantes.MaxSmokeEmitters)
			{
				smokeEmitters[jeu.nombreSmokeEmitter].x = x;
				smokeEmitters[jeu.nombreSmokeEmitter].y = y;
				smokeEmitters[jeu.nombreSmokeEmitter].type = type;
				smokeEmitters[jeu.nombreSmokeEmitter].timer = 0;
				jeu.nombreSmokeEmitter++;
			}
			
		}

		public struct ParticleData
		{
			public float BirthTime;
			public float MaxAge;
			public Vector2 OriginalPosition;
			public Vector2 Accelaration;
			public Vector2 Direction;
			public Vector2 Position;
			public float Scaling;
			public Color ModColor;
		};
		
		/// <summary>
		/// Holds structs, so changing a read element alters only a copy until it is stored back.
		/// </summary>
		public List<ParticleData> particleList = new List<ParticleData>();
		
		public void AddParticle(Vector2 Position, float Size, float maxAge, GameTime gameTime)
		{
			ParticleData p = new ParticleData();
			Random ran = new Random();
			p.OriginalPosition = Position;
			p.Position         = p.OriginalPosition;
			// Total game time in milliseconds, which UpdateSmoke compares with MaxAge.
			p.BirthTime        = (float)gameTime.TotalGameTime.TotalMilliseconds;
			p.MaxAge           = maxAge;
			p.Scaling          = 0.25f;
			p.ModColor         = Color.White;

			float Dist = (float)ran.NextDouble() * Size;
			Vector2 v = new Vector2(Dist, 0);
			float angle = MathHelper.ToRadians(ran.Next(360));
			v = Vector2.Transform(v, Matrix.CreateRotationZ(angle));
			p.Direction = v * 2;
			p.Accelaration = -p.Direction;			
			p.Direction = new Vector2(0,5);
			p.Accelaration = new Vector2(1,5);
			
			particleList.Add(p);
		}
		
		//The Draw Code
		
		public void DrawSmoke(SpriteBatch spriteBatch, Texture2D SmokeTexture, Map map)
		{
			for (int i = 0; i < particleList.Count; i++ )
			{
				ParticleData p = particleList[i];
				
				// p is a copy, so this world-to-screen shift is not stored and does not build up
				// over frames.
				p.Position.X = p.Position.X - map.GetstartX();
				p.Position.Y = p.Position.Y - map.GetstartY();
				spriteBatch.Draw(SmokeTexture, p.Position, null , p.ModColor, 
							0, new Vector2(256, 256), p.Scaling, SpriteEffects.None, 1.0f);
			}
		}
		
		//The Update Code
		
		public void UpdateSmokeEmitters(SimpleGameObject[] SmokeEmitters, Gestion jeu, Map map, GameTime gameTime)
		{
			for(int i=0; i < jeu.nombreSmokeEmitter; i++)
			{
				if(IsOnScreen(SmokeEmitters[i], map.GetstartX(), map.GetstartY()) == 1)
				{
					Vector2 origine = new Vector2();
					float taille;
					float vie;
					// Type 1 gives large, long smoke: offset (+50, +32), size 30, 800 ms. Any
					// other type gives small, short puffs: offset (+50, +64), size 10, 70 ms.
					if (SmokeEmitters[i].type == 1)
					{
						origine.X = SmokeEmitters[i].x + 32 + 18;
						origine.Y = SmokeEmitters[i].y + 32;
						taille = 30f;
						vie = 800f;
						AddParticle(origine, taille, vie, gameTime);
					}
					else
					{
						origine.X = SmokeEmitters[i].x + 32 + 18;
						origine.Y = SmokeEmitters[i].y + 64;
						taille = 10f;
						vie = 70f;
						AddParticle(origine, taille, vie, gameTime);
					}
				}
			}
		}
		
		public static int IsOnScreen(SimpleGameObject SmokeEmitter, int startX, int startY)
		{
			//Vérifie si l'émetteur est sur l'écran (dans une marge d'un écran au sud, au nord, à l'est et à l'ouest)
			if (SmokeEmitter.x > startX-640 && SmokeEmitter.x < startX+1280 && SmokeEmitter.y > startY-480 && SmokeEmitter.y < startY+960)
			{
				return 1;
			}
			else
			{
				return 0;
			}
		}
		
		
		public void UpdateSmoke(GameTime gameTime)
		{
			float now = (float)gameTime.TotalGameTime.TotalMilliseconds;
			Random ran = new Random();

			// Walks backwards so RemoveAt does not skip the element after a removed one.
			for (int i = particleList.Count - 1; i >= 0; i--)
			{
				ParticleData p = particleList[i];

				float timeAlive = now - p.BirthTime;

				if (timeAlive > p.MaxAge)
				{
					particleList.RemoveAt(i);
				}
				else
				{
					// Runs from 0 to 1 over the lifetime; 400 ms into an 800 ms life gives 0.5, a
					// half-grey, half-transparent tint.
					float relAge = timeAlive / p.MaxAge;
					// Rises 0–4 pixels per update. X shifts right when Next(10) returns 6 to 9 (4
					// in 10) and left otherwise.
					p.Position.Y = p.Position.Y - ran.Next(5);
					if (ran.Next(10) > 5) p.Position.X = p.Position.X + ran.Next(5);
					else p.Position.X = p.Position.X - ran.Next(5);
					
					float invAge = 1.0f - relAge;
					p.ModColor = new Color(new Vector4(invAge,invAge,invAge,invAge));
					
					Vector2 posDif = p.Position - p.OriginalPosition;
					float Dist = posDif.Length();
					// Grows with drift: 0 pixels gives 0.25, the starting scale, and 150 pixels
					// gives 1.0.
					p.Scaling = (50 + Dist) / 200;
					
					// Stores the modified copy back; without this, the aging and movement would be
					// lost.
					particleList[i] = p;
				}
			}
		}
	}
}
