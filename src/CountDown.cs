/*
 * Runs a five-minute countdown held in milliseconds. InitCountDown rearms it, and UpdateCountDown
 * subtracts each frame's elapsed time, fires explosions near the end and sets player and game
 * flags once time is out. DrawCountDown shows the remaining minutes and seconds as pulsing,
 * shadowed text. The pulse state advances once per draw call.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics.PackedVector;

namespace Calbedex
{
	class CountDown
	{
		/// <summary>
		/// Remaining time in milliseconds; 5*60*1000 is 300000, five minutes.
		/// </summary>
		private double timer;
		/// <summary>
		/// Set only by InitCountDown in this class; neither the update nor the draw method reads
		/// it.
		/// </summary>
		public bool isActive;
		
		private float scale;
		/// <summary>
		/// Pulse direction for scale: 1 grows, 2 shrinks.
		/// </summary>
		private int zoom;
		
		public CountDown()
		{
			timer = 5*60*1000;
			isActive = false;
			scale = 1;
			zoom = 1;
		}
		
		public void InitCountDown()
		{
			timer = 5*60*1000;
			isActive = true;
		}
		
		public void UpdateCountDown(GameTime gameTime, GameObject player, Gestion jeu, Particles explosion, ContentManager content)
		{
			// Nothing clamps the timer, so it keeps falling below zero.
			timer = timer - gameTime.ElapsedGameTime.TotalMilliseconds;
			
			// The final 300 ms spawn 20 explosions and sounds every frame, spread over one screen
			// from the map origin. A sound past the platform's free voices is skipped.
			if(timer < 30*10)
			{
				Random alea = new Random();
				int dx;
				int dy;
				
				for(int i=0; i<20; i++)
				{
					dx = alea.Next(640);
					dy = alea.Next(480);
					
					explosion.AddExplosion(Map.startX + dx, Map.startY + dy, 8, 30f, 1000f, gameTime);
					if(jeu.son == 1) try { jeu.destroy_sound.Play(); } catch(InstancePlayLimitException) { }
				}
			}
			
			// Checked on every update, so once time is out these two assignments repeat each
			// frame.
			if(timer <= 0)
			{
				player.thinkTime = 1;
				jeu.norespawn = true;
			}
			
			//on change l'ambiance
			if(jeu.musicNumber != 4)
			{
				// This runs whatever the timer value is, so changeSong is called only on an update
				// where the music number is not already 4.
				jeu.musicNumber = 4;
				jeu.changeSong(content);
			}
		}
		
		public void DrawCountDown(SpriteFont font, SpriteBatch spriteBatch, Gestion jeu)
		{
			// Integer division drops the remainder: 125400 ms gives total 125, minute 2, seconde
			// 5, drawn as "2m.5s.".
			int total = (int)timer / 1000;
			int minute = total / 60;
			int seconde = total - minute*60;
			
			Color color;
			// Yellow while a full minute remains, red in the last minute.
			if(minute > 0) color = Color.Yellow;
			else color = Color.Red;
			
			// Scale moves 0.01 per draw call between 1 and 1.5, about 50 calls each way.
			if(zoom == 1)
			{
				scale = scale + 0.01f;
				if(scale >= 1.5f)
				{
					zoom = 2;
				}
			}
			else
			{
				scale = scale - 0.01f;
				if(scale <= 1f)
				{
					zoom = 1;
				}
			}
			
			int y;
			// Text sits lower when a boss is present.
			if(jeu.boss_exists == 1) y = 105;
			else y = 90;
			
			string text = minute.ToString() + "m." + seconde.ToString() + "s.";
			
			// The black copy is one pixel right and down and is drawn first, so it shows as a
			// shadow under the coloured text.
			Vector2 position = new Vector2(456, y+1);
			Vector2 position2 = new Vector2(455, y);
			
			spriteBatch.DrawString(font, text, position, Color.Black, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
			spriteBatch.DrawString(font, text, position2, color, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
		}
	}
}
