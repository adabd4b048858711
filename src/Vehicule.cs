/*
 * Places the vehicle the player can board and reports when the player touches it. initVehicule
 * sets its position, number and, on request, hit points in the shared Gestion state, except for
 * characters 6 to 9. doVehicule runs the overlap test each update and stores the result in
 * jeu.toucheVehicule, which drawVehicule reads to show the Y button prompt.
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
	class Vehicule
	{
        public Texture2D voiture;
        public Texture2D phares;
        public Texture2D moto;
        public Texture2D bateau;
        public Texture2D fusee;

        public int VehicleX, VehicleY;

        public Vehicule(ContentManager Content)
        {
            voiture = Content.Load<Texture2D>("Sprites//voiture2");
            phares = Content.Load<Texture2D>("Lights//phares");
            moto = Content.Load<Texture2D>("Sprites//moto2");
            bateau = Content.Load<Texture2D>("Sprites//bateau2");
            fusee = Content.Load<Texture2D>("Sprites//fusee2");
            VehicleX = VehicleY = 0;
        }
        public void initVehicule(Gestion jeu, int x, int y, int h, bool reinitHP)
        {
            if (jeu.persoControlle != 6 && jeu.persoControlle != 7 && jeu.persoControlle != 8 && jeu.persoControlle != 9)
            {
                jeu.afficheVehicule = true;
                VehicleX = x;
                // Bottom-aligns the voiture sprite with the given box. For example, y 300, h 32
                // and a 48 px tall sprite give 284, so the vehicle's bottom sits at 332.
                VehicleY = y - voiture.Height + h;
                jeu.vehiculeNumber = jeu.vehicleType;

                if (reinitHP)
                    jeu.VehicleLife = 2 + jeu.vehicleType;
            }
        }
        public void drawVehicule(SpriteBatch spriteBatch, Gestion jeu)
        {
            // Numbers 1 to 4 pick the voiture, moto, bateau or fusee sprite, and any other value
            // draws none. The bateau ignores VehicleY and sits at world y 336.
            if (jeu.vehiculeNumber == 1)
                spriteBatch.Draw(voiture, new Vector2(VehicleX - Map.startX, VehicleY - Map.startY), Color.White);
            else if (jeu.vehiculeNumber == 2)
                spriteBatch.Draw(moto, new Vector2(VehicleX - Map.startX, VehicleY - Map.startY), Color.White);
            else if (jeu.vehiculeNumber == 3)
                spriteBatch.Draw(bateau, new Vector2(VehicleX - Map.startX, 336 - Map.startY), Color.White);
            else if (jeu.vehiculeNumber == 4)
                spriteBatch.Draw(fusee, new Vector2(VehicleX - Map.startX, VehicleY - Map.startY), Color.White);

            // The prompt is drawn 20 px right of and 50 px above the vehicle.
            if (jeu.toucheVehicule)
                spriteBatch.Draw(jeu.Ybutton,
                    new Vector2(VehicleX - Map.startX + 20, VehicleY - Map.startY - 50),
                    Color.White);
        }
        public void drawPhares(SpriteBatch spriteBatch, GameObject player)
        {
            // The phares texture is offset by the voiture width: to the left when face is 0, and
            // to the right and flipped otherwise, cut to the voiture size.
            if (player.face == 0)
                spriteBatch.Draw(phares, new Vector2(player.x - voiture.Width - Map.startX, player.y - Map.startY), Color.White);
            else spriteBatch.Draw(phares, new Vector2(player.x + voiture.Width - Map.startX, player.y - Map.startY), new Rectangle(0, 0, voiture.Width, voiture.Height), Color.White, 0, Vector2.Zero, 1, SpriteEffects.FlipHorizontally, 0);
        }
        public void doVehicule(Gestion jeu, GameObject player)
        {
            if (collide(player) == 1)
                jeu.toucheVehicule = true;
            else jeu.toucheVehicule = false;
        }
        public int collide(GameObject player)
        {
            // Axis-aligned box test that uses the voiture size for every vehicle number. Boxes
            // that only touch at an edge count as apart and return 0.
            if (player.x >= VehicleX + voiture.Width || player.x + player.w <= VehicleX || player.y >= VehicleY + voiture.Height || player.y + player.h <= VehicleY)
                return 0;
            else return 1;
        }
    }
}
