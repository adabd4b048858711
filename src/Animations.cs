/*
 * Loads the game's sprite sheets into one object and draws animated characters from them, each
 * sheet being a single row of equal-width frames picked by a column index. DrawAnimatedEntity
 * advances an entity's own frame counter and converts its world position to screen space by
 * subtracting Map.startX and Map.startY. DrawFollowers draws the companion characters from the
 * player's recorded positions and reuses the frame the player is on. drawHealingAnimation steps an
 * overlay through its frames using counters kept on Gestion. The invincibility blink is held in
 * two static fields, so every entity drawn shares it.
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
    /// <summary>
    /// Holds every texture as a public field, filled once by the constructor. The same instance is
    /// passed to DrawFollowers and drawHealingAnimation, which read the fields directly; the draw
    /// methods are static and keep no other state apart from the two blink fields.
    /// </summary>
    class Animations
    {
        /// <summary>
        /// walk, idle, jump1 and jump2 are drawn by DrawFollowers with a 40x50 frame rectangle, so
        /// frame n starts at x = n * 40 on these sheets.
        /// </summary>
        public Texture2D walk;
        public Texture2D idle;
        public Texture2D crouch;
        public Texture2D jump1;
        public Texture2D jump2;
        public Texture2D death;
        public Texture2D push;

        public Texture2D crache;

        /// <summary>
        /// The wiwi sheets are cut into 25x40 frames by DrawFollowers, so they are narrower and 10
        /// pixels shorter than the 40x50 sheets.
        /// </summary>
        public Texture2D wiwiwalk;
        public Texture2D wiwiidle;
        public Texture2D wiwijump1;
        public Texture2D wiwijump2;
        public Texture2D wiwideath;
        public Texture2D wiwiattack;

        /// <summary>
        /// The arwell sheets use 40x50 frames and are placed from two different entries of
        /// positionFollowers, one for X and one for Y.
        /// </summary>
        public Texture2D arwellwalk;
        public Texture2D arwellidle;
        public Texture2D arwellcrouch;
        public Texture2D arwelljump1;
        public Texture2D arwelljump2;
        public Texture2D arwelldeath;
        public Texture2D arwellattack;

        public Texture2D wagon;
        public Texture2D wagondeath;

        public Texture2D voiture;
        public Texture2D moto;
        public Texture2D bateau;
        public Texture2D fusee;
        
        /// <summary>
        /// Blink phase shared by all entities: it flips between 1 and 2, and the invincible player
        /// is tinted only while it is 1. Being static, it is not tied to any one entity or
        /// Animations instance.
        /// </summary>
        public static int invincibleState;
        /// <summary>
        /// Counts calls to DrawAnimatedEntity, not game frames. Starting at 10, it is decremented
        /// on calls that see 10 down to 0 and the phase flips on the next call, when it reads -1,
        /// so one phase lasts 12 calls. With several entities drawn per frame, the blink runs that
        /// many times faster.
        /// </summary>
        public static int invincibleTimer;

        /// <summary>
        /// Sheet of 50x90 frames; drawHealingAnimation shows indices 0 to 10, so frame 10 reads x
        /// 500 to 550.
        /// </summary>
        public Texture2D healAnimation;
        
        /// <summary>
        /// Each Content.Load call reads one compiled asset by its name relative to the content
        /// root; ContentManager caches loaded assets by name, and a missing asset makes Load throw,
        /// so construction fails on the first absent sprite. Building another instance also resets
        /// the shared static blink fields below.
        /// </summary>
        public Animations(ContentManager Content)
        {
            walk = Content.Load<Texture2D>("Sprites//walk");
            idle = Content.Load<Texture2D>("Sprites//idle");
            crouch = Content.Load<Texture2D>("Sprites//crouch");
            jump1 = Content.Load<Texture2D>("Sprites//jump1");
            jump2 = Content.Load<Texture2D>("Sprites//jump2");
            // The field is named death but the asset is Sprites/dead; wiwideath and arwelldeath
            // follow the same pattern.
            death = Content.Load<Texture2D>("Sprites//dead");
            push = Content.Load<Texture2D>("Sprites//push");

            crache = Content.Load<Texture2D>("Sprites//crache");

            wiwiwalk = Content.Load<Texture2D>("Sprites//wiwiwalk");
            wiwiidle = Content.Load<Texture2D>("Sprites//wiwiidle");
            wiwijump1 = Content.Load<Texture2D>("Sprites//wiwijump1");
            wiwijump2 = Content.Load<Texture2D>("Sprites//wiwijump2");
            wiwideath = Content.Load<Texture2D>("Sprites//wiwidead");
            wiwiattack = Content.Load<Texture2D>("Sprites//wiwiattack");

            arwellwalk = Content.Load<Texture2D>("Sprites//arwellwalk");
            arwellidle = Content.Load<Texture2D>("Sprites//arwellidle");
            arwellcrouch = Content.Load<Texture2D>("Sprites//arwellcrouch");
            arwelljump1 = Content.Load<Texture2D>("Sprites//arwelljump1");
            arwelljump2 = Content.Load<Texture2D>("Sprites//arwelljump2");
            arwelldeath = Content.Load<Texture2D>("Sprites//arwelldead");
            arwellattack = Content.Load<Texture2D>("Sprites//arwellattack");

            wagon = Content.Load<Texture2D>("Sprites//wagonsprite");
            wagondeath = Content.Load<Texture2D>("Sprites//wagondeath");

            voiture = Content.Load<Texture2D>("Sprites//voiture");
            moto = Content.Load<Texture2D>("Sprites//moto");
            bateau = Content.Load<Texture2D>("Sprites//bateau");
            fusee = Content.Load<Texture2D>("Sprites//fusee"); 
            
            // Starts the shared blink in the tinted phase with a full count, so an invincible
            // player is tinted on the first 12 draw calls.
            invincibleState = 1;
            invincibleTimer = 10;

            // This sheet comes from the Gestion folder rather than Sprites.
            healAnimation = Content.Load<Texture2D>("Gestion//heal");      
        }

        /// <summary>
        /// Draws one entity at its current frame and moves its animation forward. It writes
        /// Entity.position, frameTimer, currentFrame and possibly crachefini, and also steps the
        /// static blink, so calling it twice for one entity in a frame makes that entity animate
        /// twice as fast. The spriteBatch must already be between Begin and End, as
        /// SpriteBatch.Draw requires.
        /// </summary>
        public static void DrawAnimatedEntity(SpriteBatch spriteBatch, GameObject Entity, bool isplayer, Gestion jeu)
        {
            // World to screen: with x = 300 and Map.startX = 120, the sprite is drawn at 180.
            // position is overwritten on every call, so it holds screen and not world coordinates
            // afterwards.
            Entity.position.X = Entity.x - Map.startX;
            Entity.position.Y = Entity.y - Map.startY;

            Rectangle sourceRectangle;

            // The frame advances only when the timer has run out. Since the timer is reset to T
            // here and decremented once at the end of every call, the frame advances on calls 1,
            // T+1, 2T+1 and so on. With a reset value of 6, each frame stays on screen for 6
            // calls.
            if (Entity.frameTimer <= 0)
            {
                // A stopped player uses the full interval. Every other case subtracts half the
                // velocity, so faster entities cycle faster. The cast binds before the division: a
                // velocity of 5.8 becomes 5 and then 2. A velocity large enough to make the
                // interval zero or less makes the frame advance on every call, and a negative
                // velocity lengthens the interval.
                if (isplayer && Entity.stopped) 
                    Entity.frameTimer = Constantes.timeBetweenTwoFrames;
                else 
                    Entity.frameTimer = Constantes.timeBetweenTwoFrames - (int)Entity.velocity/2;

                // Frames run from 0 to numberOfFrames - 1. With numberOfFrames at 1 or less, the
                // index is sent back to 0 at once, so column 0 is always drawn.
                Entity.currentFrame++;

                if (Entity.currentFrame >= Entity.numberOfFrames)
                {
                    // Both branches send the frame back to 0; the only difference is that an
                    // entity with crache set gets crachefini raised once its cycle completes.
                    // Nothing in this method clears crachefini again.
                    if (Entity.crache)
                    {
                        Entity.currentFrame = 0;
                        Entity.crachefini = true;
                    }
                    else Entity.currentFrame = 0;
                }
            }

            // Column currentFrame * w on row 0. With w = 40 and frame 3, the rectangle spans x 120
            // to 160. The sheet must be at least numberOfFrames * w wide for the last frame to
            // fall inside the texture.
            sourceRectangle = new Rectangle(Entity.currentFrame * Entity.w, 0, Entity.w, Entity.h);
         
            // Runs for every entity drawn, player or not. The flip happens before drawing, so the
            // call that flips already draws with the new phase.
            if (invincibleTimer < 0)
            {
                if (invincibleState == 1)
                    invincibleState = 2;
                else invincibleState = 1;
                invincibleTimer = 10;
            }
            else invincibleTimer--;

            // Salmon only for the player, only while jeu.invincible is 1, and only during phase 1.
            // In every other case the entity is drawn with White, which leaves the texture colours
            // unchanged, so an invincible player alternates between tinted and plain.
            if (isplayer && jeu.invincible == 1 && invincibleState == 1)
            {
                // face 0 draws the frame as stored and any other value mirrors it. With origin
                // Vector2.Zero, scale 1 and no rotation, the mirror happens inside the frame
                // rectangle, so the top-left corner stays at position.
                if (Entity.face == 0)
                    spriteBatch.Draw(Entity.sprite, Entity.position, sourceRectangle, Color.Salmon, 0, Vector2.Zero,
                        1.0f, SpriteEffects.None, 0);
                else
                {
                    spriteBatch.Draw(Entity.sprite, Entity.position, sourceRectangle, Color.Salmon, 0, Vector2.Zero,
                        1.0f, SpriteEffects.FlipHorizontally, 0);
                }
            }
            else
            {
                if (Entity.face == 0)
                    spriteBatch.Draw(Entity.sprite, Entity.position, sourceRectangle, Color.White, 0, Vector2.Zero, 1.0f,
                        SpriteEffects.None,
                        0);
                else
                {
                    spriteBatch.Draw(Entity.sprite, Entity.position, sourceRectangle, Color.White, 0, Vector2.Zero, 1.0f,
                        SpriteEffects.FlipHorizontally,
                        0);
                }
            }

            // Decremented after drawing, so the call that reset the timer already counts as one of
            // the T calls that show the frame.
            Entity.frameTimer--;
        }

        /// <summary>
        /// Draws the companions behind the controlled character at points taken from
        /// player.positionFollowers, a trail of past positions read at index 0, 8 or 10. It
        /// advances no frames of its own: it borrows player.currentFrame, state and face, so the
        /// companions move in step with the player. Each companion sheet therefore needs at least
        /// as many frames as the player's current sheet to keep the rectangle inside the texture.
        /// persoControlle values other than 1, 3 and 5 draw nothing.
        /// </summary>
        public static void DrawFollowers(SpriteBatch spriteBatch, GameObject player, bool isplayer, Gestion jeu, Animations animation)
        {
            Rectangle sourceRectangle;          

            // Controlling character 1: wiwi is always drawn, and arwell is added when switchPersos
            // is 2.
            if (jeu.persoControlle == 1)
            {
                // 25x40 wiwi frames, so frame 2 reads x 50 to 75.
                sourceRectangle = new Rectangle(player.currentFrame * 25, 0, 25, 40);

                // Every block in this method maps state the same way: 0 gives idle, 3 gives jump1,
                // 4 gives jump2, and any other value gives walk.
                if (player.state == 0)
                {
                    // The +10 lowers the 40-pixel wiwi frame so its bottom edge lands where a
                    // 50-pixel frame placed at the same Y would end (10 + 40 = 50).
                    if (player.face == 0)
                        spriteBatch.Draw(animation.wiwiidle,
                            new Vector2(player.positionFollowers[0].X - Map.startX,
                                player.positionFollowers[0].Y + 10 - Map.startY), sourceRectangle, Color.White, 0,
                            Vector2.Zero, 1.0f,
                            SpriteEffects.None, 0);
                    else
                    {
                        spriteBatch.Draw(animation.wiwiidle,
                            new Vector2(player.positionFollowers[0].X - Map.startX,
                                player.positionFollowers[0].Y + 10 - Map.startY), sourceRectangle, Color.White, 0,
                            Vector2.Zero, 1.0f,
                            SpriteEffects.FlipHorizontally, 0);
                    }
                }
                else if (player.state == 3)
                {
                    if (player.face == 0)
                        spriteBatch.Draw(animation.wiwijump1,
                            new Vector2(player.positionFollowers[0].X - Map.startX,
                                player.positionFollowers[0].Y + 10 - Map.startY), sourceRectangle, Color.White, 0,
                            Vector2.Zero, 1.0f,
                            SpriteEffects.None, 0);
                    else
                    {
                        spriteBatch.Draw(animation.wiwijump1,
                            new Vector2(player.positionFollowers[0].X - Map.startX,
                                player.positionFollowers[0].Y + 10 - Map.startY), sourceRectangle, Color.White, 0,
                            Vector2.Zero, 1.0f,
                            SpriteEffects.FlipHorizontally, 0);
                    }
                }
                else if (player.state == 4)
                {
                    if (player.face == 0)
                        spriteBatch.Draw(animation.wiwijump2,
                            new Vector2(player.positionFollowers[0].X - Map.startX,
                                player.positionFollowers[0].Y + 10 - Map.startY), sourceRectangle, Color.White, 0,
                            Vector2.Zero, 1.0f,
                            SpriteEffects.None, 0);
                    else
                    {
                        spriteBatch.Draw(animation.wiwijump2,
                            new Vector2(player.positionFollowers[0].X - Map.startX,
                                player.positionFollowers[0].Y + 10 - Map.startY), sourceRectangle, Color.White, 0,
                            Vector2.Zero, 1.0f,
                            SpriteEffects.FlipHorizontally, 0);
                    }
                }
                else
                {
                    if (player.face == 0)
                        spriteBatch.Draw(animation.wiwiwalk,
                            new Vector2(player.positionFollowers[0].X - Map.startX,
                                player.positionFollowers[0].Y + 10 - Map.startY), sourceRectangle, Color.White, 0,
                            Vector2.Zero, 1.0f,
                            SpriteEffects.None, 0);
                    else
                    {
                        spriteBatch.Draw(animation.wiwiwalk,
                            new Vector2(player.positionFollowers[0].X - Map.startX,
                                player.positionFollowers[0].Y + 10 - Map.startY), sourceRectangle, Color.White, 0,
                            Vector2.Zero, 1.0f,
                            SpriteEffects.FlipHorizontally, 0);
                    }
                }

                // A second companion. Its X is taken from trail entry 8 and its Y from entry 10,
                // so it lags further behind vertically than horizontally.
                if (jeu.switchPersos == 2)
                {
                    // Rebuilt for 40x50 frames, because the previous rectangle was cut to wiwi's
                    // 25x40 size.
                    sourceRectangle = new Rectangle(player.currentFrame * 40, 0, 40, 50);

                    // Here persoControlle is already 1, so this branch runs and arwell is drawn
                    // without a Y offset.
                    if (jeu.persoControlle == 1)
                    {
                        if (player.state == 0)
                        {
                            if (player.face == 0)
                                spriteBatch.Draw(animation.arwellidle,
                                    new Vector2(player.positionFollowers[8].X - Map.startX,
                                        player.positionFollowers[10].Y - Map.startY), sourceRectangle, Color.White, 0,
                                    Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                            else
                            {
                                spriteBatch.Draw(animation.arwellidle,
                                    new Vector2(player.positionFollowers[8].X - Map.startX,
                                        player.positionFollowers[10].Y - Map.startY), sourceRectangle, Color.White, 0,
                                    Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                            }
                        }
                        else if (player.state == 3)
                        {
                            if (player.face == 0)
                                spriteBatch.Draw(animation.arwelljump1,
                                    new Vector2(player.positionFollowers[8].X - Map.startX,
                                        player.positionFollowers[10].Y - Map.startY), sourceRectangle, Color.White, 0,
                                    Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                            else
                            {
                                spriteBatch.Draw(animation.arwelljump1,
                                    new Vector2(player.positionFollowers[8].X - Map.startX,
                                        player.positionFollowers[10].Y - Map.startY), sourceRectangle, Color.White, 0,
                                    Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                            }
                        }
                        else if (player.state == 4)
                        {
                            if (player.face == 0)
                                spriteBatch.Draw(animation.arwelljump2,
                                    new Vector2(player.positionFollowers[8].X - Map.startX,
                                        player.positionFollowers[10].Y - Map.startY), sourceRectangle, Color.White, 0,
                                    Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                            else
                            {
                                spriteBatch.Draw(animation.arwelljump2,
                                    new Vector2(player.positionFollowers[8].X - Map.startX,
                                        player.positionFollowers[10].Y - Map.startY), sourceRectangle, Color.White, 0,
                                    Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                            }
                        }
                        else
                        {
                            if (player.face == 0)
                                spriteBatch.Draw(animation.arwellwalk,
                                    new Vector2(player.positionFollowers[8].X - Map.startX,
                                        player.positionFollowers[10].Y - Map.startY), sourceRectangle, Color.White, 0,
                                    Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                            else
                            {
                                spriteBatch.Draw(animation.arwellwalk,
                                    new Vector2(player.positionFollowers[8].X - Map.startX,
                                        player.positionFollowers[10].Y - Map.startY), sourceRectangle, Color.White, 0,
                                    Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                            }
                        }
                    }
                    else
                    {
                        if (player.state == 0)
                        {
                            if (player.face == 0)
                                spriteBatch.Draw(animation.arwellidle,
                                    new Vector2(player.positionFollowers[8].X - Map.startX,
                                        player.positionFollowers[10].Y - 10 - Map.startY), sourceRectangle, Color.White,
                                    0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                            else
                            {
                                spriteBatch.Draw(animation.arwellidle,
                                    new Vector2(player.positionFollowers[8].X - Map.startX,
                                        player.positionFollowers[10].Y - 10 - Map.startY), sourceRectangle, Color.White,
                                    0, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                            }
                        }
                        else if (player.state == 3)
                        {
                            if (player.face == 0)
                                spriteBatch.Draw(animation.arwelljump1,
                                    new Vector2(player.positionFollowers[8].X - Map.startX,
                                        player.positionFollowers[10].Y - 10 - Map.startY), sourceRectangle, Color.White,
                                    0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                            else
                            {
                                spriteBatch.Draw(animation.arwelljump1,
                                    new Vector2(player.positionFollowers[8].X - Map.startX,
                                        player.positionFollowers[10].Y - 10 - Map.startY), sourceRectangle, Color.White,
                                    0, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                            }
                        }
                        else if (player.state == 4)
                        {
                            if (player.face == 0)
                                spriteBatch.Draw(animation.arwelljump2,
                                    new Vector2(player.positionFollowers[8].X - Map.startX,
                                        player.positionFollowers[10].Y - 10 - Map.startY), sourceRectangle, Color.White,
                                    0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                            else
                            {
                                spriteBatch.Draw(animation.arwelljump2,
                                    new Vector2(player.positionFollowers[8].X - Map.startX,
                                        player.positionFollowers[10].Y - 10 - Map.startY), sourceRectangle, Color.White,
                                    0, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                            }
                        }
                        else
                        {
                            if (player.face == 0)
                                spriteBatch.Draw(animation.arwellwalk,
                                    new Vector2(player.positionFollowers[8].X - Map.startX,
                                        player.positionFollowers[10].Y - 10 - Map.startY), sourceRectangle, Color.White,
                                    0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                            else
                            {
                                spriteBatch.Draw(animation.arwellwalk,
                                    new Vector2(player.positionFollowers[8].X - Map.startX,
                                        player.positionFollowers[10].Y - 10 - Map.startY), sourceRectangle, Color.White,
                                    0, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                            }
                        }
                    }
                }
            }
            else
            {
                // Controlling character 3: the 40x50 set from walk, idle and jump is drawn at
                // trail entry 0, raised 10 pixels, and arwell is added when switchPersos is 2.
                if (jeu.persoControlle == 3)
                {
                    // Same 40x50 cut as the arwell sheets, with frame n at x = n * 40.
                    sourceRectangle = new Rectangle(player.currentFrame * 40, 0, 40, 50);

                    if (player.state == 0)
                    {
                        // The -10 raises this companion 10 pixels. The persoControlle 5 branch
                        // draws the same sheets with no offset.
                        if (player.face == 0)
                            spriteBatch.Draw(animation.idle,
                                new Vector2(player.positionFollowers[0].X - Map.startX,
                                    player.positionFollowers[0].Y - 10 - Map.startY), sourceRectangle, Color.White, 0,
                                Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                        else
                        {
                            spriteBatch.Draw(animation.idle,
                                new Vector2(player.positionFollowers[0].X - Map.startX,
                                    player.positionFollowers[0].Y - 10 - Map.startY), sourceRectangle, Color.White, 0,
                                Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                        }
                    }
                    else if (player.state == 3)
                    {
                        if (player.face == 0)
                            spriteBatch.Draw(animation.jump1,
                                new Vector2(player.positionFollowers[0].X - Map.startX,
                                    player.positionFollowers[0].Y - 10 - Map.startY), sourceRectangle, Color.White, 0,
                                Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                        else
                        {
                            spriteBatch.Draw(animation.jump1,
                                new Vector2(player.positionFollowers[0].X - Map.startX,
                                    player.positionFollowers[0].Y - 10 - Map.startY), sourceRectangle, Color.White, 0,
                                Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                        }
                    }
                    else if (player.state == 4)
                    {
                        if (player.face == 0)
                            spriteBatch.Draw(animation.jump2,
                                new Vector2(player.positionFollowers[0].X - Map.startX,
                                    player.positionFollowers[0].Y - 10 - Map.startY), sourceRectangle, Color.White, 0,
                                Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                        else
                        {
                            spriteBatch.Draw(animation.jump2,
                                new Vector2(player.positionFollowers[0].X - Map.startX,
                                    player.positionFollowers[0].Y - 10 - Map.startY), sourceRectangle, Color.White, 0,
                                Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                        }
                    }
                    else
                    {
                        if (player.face == 0)
                            spriteBatch.Draw(animation.walk,
                                new Vector2(player.positionFollowers[0].X - Map.startX,
                                    player.positionFollowers[0].Y - 10 - Map.startY), sourceRectangle, Color.White, 0,
                                Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                        else
                        {
                            spriteBatch.Draw(animation.walk,
                                new Vector2(player.positionFollowers[0].X - Map.startX,
                                    player.positionFollowers[0].Y - 10 - Map.startY), sourceRectangle, Color.White, 0,
                                Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                        }
                    }
                    
                    // persoControlle is 3 in this branch, so the check below fails and the else
                    // branch draws arwell 10 pixels higher than the persoControlle 1 path does.
                    if (jeu.switchPersos == 2)
                    {
                        // The rectangle is rebuilt with the same 40x50 size already set above, so
                        // it selects the same column.
                        sourceRectangle = new Rectangle(player.currentFrame * 40, 0, 40, 50);

                        if (jeu.persoControlle == 1)
                        {
                            if (player.state == 0)
                            {
                                if (player.face == 0)
                                    spriteBatch.Draw(animation.arwellidle,
                                        new Vector2(player.positionFollowers[8].X - Map.startX,
                                            player.positionFollowers[10].Y - Map.startY), sourceRectangle,
                                        Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                                else
                                {
                                    spriteBatch.Draw(animation.arwellidle,
                                        new Vector2(player.positionFollowers[8].X - Map.startX,
                                            player.positionFollowers[10].Y - Map.startY), sourceRectangle,
                                        Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                                }
                            }
                            else if (player.state == 3)
                            {
                                if (player.face == 0)
                                    spriteBatch.Draw(animation.arwelljump1,
                                        new Vector2(player.positionFollowers[8].X - Map.startX,
                                            player.positionFollowers[10].Y - Map.startY), sourceRectangle,
                                        Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                                else
                                {
                                    spriteBatch.Draw(animation.arwelljump1,
                                        new Vector2(player.positionFollowers[8].X - Map.startX,
                                            player.positionFollowers[10].Y - Map.startY), sourceRectangle,
                                        Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                                }
                            }
                            else if (player.state == 4)
                            {
                                if (player.face == 0)
                                    spriteBatch.Draw(animation.arwelljump2,
                                        new Vector2(player.positionFollowers[8].X - Map.startX,
                                            player.positionFollowers[10].Y - Map.startY), sourceRectangle,
                                        Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                                else
                                {
                                    spriteBatch.Draw(animation.arwelljump2,
                                        new Vector2(player.positionFollowers[8].X - Map.startX,
                                            player.positionFollowers[10].Y - Map.startY), sourceRectangle,
                                        Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                                }
                            }
                            else
                            {
                                if (player.face == 0)
                                    spriteBatch.Draw(animation.arwellwalk,
                                        new Vector2(player.positionFollowers[8].X - Map.startX,
                                            player.positionFollowers[10].Y - Map.startY), sourceRectangle,
                                        Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                                else
                                {
                                    spriteBatch.Draw(animation.arwellwalk,
                                        new Vector2(player.positionFollowers[8].X - Map.startX,
                                            player.positionFollowers[10].Y - Map.startY), sourceRectangle,
                                        Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                                }
                            }
                        }
                        else
                        {
                            if (player.state == 0)
                            {
                                if (player.face == 0)
                                    spriteBatch.Draw(animation.arwellidle,
                                        new Vector2(player.positionFollowers[8].X - Map.startX,
                                            player.positionFollowers[10].Y - 10 - Map.startY), sourceRectangle,
                                        Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                                else
                                {
                                    spriteBatch.Draw(animation.arwellidle,
                                        new Vector2(player.positionFollowers[8].X - Map.startX,
                                            player.positionFollowers[10].Y - 10 - Map.startY), sourceRectangle,
                                        Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                                }
                            }
                            else if (player.state == 3)
                            {
                                if (player.face == 0)
                                    spriteBatch.Draw(animation.arwelljump1,
                                        new Vector2(player.positionFollowers[8].X - Map.startX,
                                            player.positionFollowers[10].Y - 10 - Map.startY), sourceRectangle,
                                        Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                                else
                                {
                                    spriteBatch.Draw(animation.arwelljump1,
                                        new Vector2(player.positionFollowers[8].X - Map.startX,
                                            player.positionFollowers[10].Y - 10 - Map.startY), sourceRectangle,
                                        Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                                }
                            }
                            else if (player.state == 4)
                            {
                                if (player.face == 0)
                                    spriteBatch.Draw(animation.arwelljump2,
                                        new Vector2(player.positionFollowers[8].X - Map.startX,
                                            player.positionFollowers[10].Y - 10 - Map.startY), sourceRectangle,
                                        Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                                else
                                {
                                    spriteBatch.Draw(animation.arwelljump2,
                                        new Vector2(player.positionFollowers[8].X - Map.startX,
                                            player.positionFollowers[10].Y - 10 - Map.startY), sourceRectangle,
                                        Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                                }
                            }
                            else
                            {
                                if (player.face == 0)
                                    spriteBatch.Draw(animation.arwellwalk,
                                        new Vector2(player.positionFollowers[8].X - Map.startX,
                                            player.positionFollowers[10].Y - 10 - Map.startY), sourceRectangle,
                                        Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                                else
                                {
                                    spriteBatch.Draw(animation.arwellwalk,
                                        new Vector2(player.positionFollowers[8].X - Map.startX,
                                            player.positionFollowers[10].Y - 10 - Map.startY), sourceRectangle,
                                        Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Controlling character 5: both the 40x50 set at trail entry 0 and wiwi are
                    // always drawn, with no switchPersos check.
                    if (jeu.persoControlle == 5)
                    {
                        sourceRectangle = new Rectangle(player.currentFrame * 40, 0, 40, 50);

                        if (player.state == 0)
                        {
                            // No Y offset here, unlike the -10 used for the same sheets under
                            // persoControlle 3.
                            if (player.face == 0)
                                spriteBatch.Draw(animation.idle,
                                    new Vector2(player.positionFollowers[0].X - Map.startX,
                                        player.positionFollowers[0].Y - Map.startY), sourceRectangle, Color.White, 0,
                                    Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                            else
                            {
                                spriteBatch.Draw(animation.idle,
                                    new Vector2(player.positionFollowers[0].X - Map.startX,
                                        player.positionFollowers[0].Y - Map.startY), sourceRectangle, Color.White, 0,
                                    Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                            }
                        }
                        else if (player.state == 3)
                        {
                            if (player.face == 0)
                                spriteBatch.Draw(animation.jump1,
                                    new Vector2(player.positionFollowers[0].X - Map.startX,
                                        player.positionFollowers[0].Y - Map.startY), sourceRectangle, Color.White, 0,
                                    Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                            else
                            {
                                spriteBatch.Draw(animation.jump1,
                                    new Vector2(player.positionFollowers[0].X - Map.startX,
                                        player.positionFollowers[0].Y - Map.startY), sourceRectangle, Color.White, 0,
                                    Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                            }
                        }
                        else if (player.state == 4)
                        {
                            if (player.face == 0)
                                spriteBatch.Draw(animation.jump2,
                                    new Vector2(player.positionFollowers[0].X - Map.startX,
                                        player.positionFollowers[0].Y - Map.startY), sourceRectangle, Color.White, 0,
                                    Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                            else
                            {
                                spriteBatch.Draw(animation.jump2,
                                    new Vector2(player.positionFollowers[0].X - Map.startX,
                                        player.positionFollowers[0].Y - Map.startY), sourceRectangle, Color.White, 0,
                                    Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                            }
                        }
                        else
                        {
                            if (player.face == 0)
                                spriteBatch.Draw(animation.walk,
                                    new Vector2(player.positionFollowers[0].X - Map.startX,
                                        player.positionFollowers[0].Y - Map.startY), sourceRectangle, Color.White, 0,
                                    Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                            else
                            {
                                spriteBatch.Draw(animation.walk,
                                    new Vector2(player.positionFollowers[0].X - Map.startX,
                                        player.positionFollowers[0].Y - Map.startY), sourceRectangle, Color.White, 0,
                                    Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                            }
                        }


                        // Recut for wiwi's 25x40 frames before its draw. Without this, wiwi would
                        // be sampled with the 40x50 rectangle left over from the drawing above.
                        sourceRectangle = new Rectangle(player.currentFrame * 25, 0, 25, 40);

                        if (player.state == 0)
                        {
                            // wiwi takes its X from trail entry 8 but its Y from entry 0, plus the
                            // same +10 that aligns its bottom edge with a 50-pixel frame.
                            if (player.face == 0)
                                spriteBatch.Draw(animation.wiwiidle,
                                    new Vector2(player.positionFollowers[8].X - Map.startX,
                                        player.positionFollowers[0].Y + 10 - Map.startY), sourceRectangle, Color.White,
                                    0,
                                    Vector2.Zero, 1.0f,
                                    SpriteEffects.None, 0);
                            else
                            {
                                spriteBatch.Draw(animation.wiwiidle,
                                    new Vector2(player.positionFollowers[8].X - Map.startX,
                                        player.positionFollowers[0].Y + 10 - Map.startY), sourceRectangle, Color.White,
                                    0,
                                    Vector2.Zero, 1.0f,
                                    SpriteEffects.FlipHorizontally, 0);
                            }
                        }
                        else if (player.state == 3)
                        {
                            if (player.face == 0)
                                spriteBatch.Draw(animation.wiwijump1,
                                    new Vector2(player.positionFollowers[8].X - Map.startX,
                                        player.positionFollowers[0].Y + 10 - Map.startY), sourceRectangle, Color.White,
                                    0,
                                    Vector2.Zero, 1.0f,
                                    SpriteEffects.None, 0);
                            else
                            {
                                spriteBatch.Draw(animation.wiwijump1,
                                    new Vector2(player.positionFollowers[8].X - Map.startX,
                                        player.positionFollowers[0].Y + 10 - Map.startY), sourceRectangle, Color.White,
                                    0,
                                    Vector2.Zero, 1.0f,
                                    SpriteEffects.FlipHorizontally, 0);
                            }
                        }
                        else if (player.state == 4)
                        {
                            if (player.face == 0)
                                spriteBatch.Draw(animation.wiwijump2,
                                    new Vector2(player.positionFollowers[8].X - Map.startX,
                                        player.positionFollowers[0].Y + 10 - Map.startY), sourceRectangle, Color.White,
                                    0,
                                    Vector2.Zero, 1.0f,
                                    SpriteEffects.None, 0);
                            else
                            {
                                spriteBatch.Draw(animation.wiwijump2,
                                    new Vector2(player.positionFollowers[8].X - Map.startX,
                                        player.positionFollowers[0].Y + 10 - Map.startY), sourceRectangle, Color.White,
                                    0,
                                    Vector2.Zero, 1.0f,
                                    SpriteEffects.FlipHorizontally, 0);
                            }
                        }
                        else
                        {
                            if (player.face == 0)
                                spriteBatch.Draw(animation.wiwiwalk,
                                    new Vector2(player.positionFollowers[8].X - Map.startX,
                                        player.positionFollowers[0].Y + 10 - Map.startY), sourceRectangle, Color.White,
                                    0,
                                    Vector2.Zero, 1.0f,
                                    SpriteEffects.None, 0);
                            else
                            {
                                spriteBatch.Draw(animation.wiwiwalk,
                                    new Vector2(player.positionFollowers[8].X - Map.startX,
                                        player.positionFollowers[0].Y + 10 - Map.startY), sourceRectangle, Color.White,
                                    0,
                                    Vector2.Zero, 1.0f,
                                    SpriteEffects.FlipHorizontally, 0);
                            }
                        }
                    }
                }
            }            
        }

        /// <summary>
        /// Plays the healing overlay over the player, using jeu.healingTimer, healingFrame and
        /// isHealing as its counters. After a reset by this method (frame 0, timer 2), frame 0
        /// shows for 2 calls and frames 1 to 10 for 3 calls each: 32 drawn calls. On the next call
        /// the overlay stops, isHealing is cleared and nothing is drawn.
        /// </summary>
        public static void drawHealingAnimation(SpriteBatch spriteBatch, GameObject player, Gestion jeu, Animations animation)
        {
            Rectangle sourceRectangle;
            
            // The timer is set to 2 when the frame advances and counts down on the next two calls,
            // so the advance happens on the third call. The decrement sits in the else branch,
            // unlike DrawAnimatedEntity, which decrements after every draw.
            if (jeu.healingTimer <= 0)
            {
                jeu.healingTimer = 2;
                jeu.healingFrame++;

                // Past frame 10, the counters go back to their start values so the next heal
                // begins at frame 0. The early return skips the draw, so a stale frame 11 is never
                // sampled.
                if (jeu.healingFrame >= 11)
                {
                    jeu.healingTimer = 2;
                    jeu.healingFrame = 0;
                    jeu.isHealing = false;
                    return;
                }
            }
            else
                jeu.healingTimer--;
            
            // Frame n of the 50x90 heal sheet starts at x = n * 50.
            sourceRectangle = new Rectangle(jeu.healingFrame * 50, 0, 50, 90);
            // The overlay is centred horizontally on the player for any width: its left edge is x
            // - (90 - w)/2 + 20 and it is 50 wide, so its centre is x + w/2, up to rounding of the
            // halved term. With w = 40, the left edge is x - 5 and the centre x + 20. It starts 35
            // pixels above the player's y, and the map offset converts it to screen space.
            spriteBatch.Draw(animation.healAnimation, new Vector2(player.x - (90 - player.w)/2 + 20 - Map.startX,player.y - 35 - Map.startY), sourceRectangle, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
        }
    }
}
