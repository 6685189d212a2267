/*
 * Plays an animation from a sprite sheet laid out as a grid of frameCountW columns by frameCountH
 * rows. A constructor derives each cell's pixel size from the sheet, and an Activate overload
 * rewinds to the first cell and resets done. Each Update call runs UpdateFilm, which adds elapsed
 * milliseconds to timer, steps to the next cell once timer passes interval, and rebuilds
 * sourceRect. The three-argument Update also recomputes destinationRect from a position whose Z
 * shrinks the drawn size.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Avatar_Jetpack
{
    public class MovieInstance
    {
        /// <summary>
        /// Milliseconds gathered since the last frame step.
        /// </summary>
        private float timer;

        public Rectangle sourceRect;
        public Rectangle destinationRect;
        public Texture2D Sprite;

        private int currentFrameW = 0;
        private int currentFrameH = 0;

        private int frameCountH = 10;
        private int frameCountW = 6;

        /// <summary>
        /// Milliseconds per frame; 1000 / 30 is about 33.3, so 30 frames a second.
        /// </summary>
        public float interval = 1000.0f / 30.0f;
        public int spriteHeight = 300;
        public int spriteWidth = 450;

        public bool done = false;
        public bool loop = false;
        public Vector3 Offset = Vector3.Zero;
        public int currentFrameCount = 0;
        public float Scale = 1;
        public float ScaleAmount = 1800;

        public MovieInstance(int frameW, int frameH,Rectangle Destination, ref Texture2D SpriteSheet, bool Done)
        {
            frameCountH = frameH;
            frameCountW = frameW;
            destinationRect = Destination;
            // Integer division, so a 3000-pixel-tall sheet with 10 rows gives 300 and any leftover
            // pixels are never shown.
            spriteHeight = SpriteSheet.Height / frameCountH;
            spriteWidth = SpriteSheet.Width / frameCountW;
            currentFrameCount = 0;
            Sprite = SpriteSheet;
            done = Done;
        }

        public MovieInstance(int frameW, int frameH, ref Texture2D SpriteSheet, bool Done)
        {
            frameCountH = frameH;
            frameCountW = frameW;
            destinationRect = new Rectangle(0, 0, 100, 100);
            spriteHeight = SpriteSheet.Height / frameCountH;
            spriteWidth = SpriteSheet.Width / frameCountW;
            Sprite = SpriteSheet;
            done = Done;
        }


        /// <summary>
        /// Leaves loop and destinationRect as they were.
        /// </summary>
        public void Activate()
        {
            timer = 0;
            currentFrameH = 0;
            currentFrameW = 0;
            done = false;
            currentFrameCount = 0;

        }

        public void Activate(Vector2 pos,int RockType)
        {

            timer = 0;
            currentFrameH = 0;
            currentFrameW = 0;
            // RockType 1, 2 or 3 centres a 100, 200 or 400 pixel square on pos; any other value
            // keeps the previous destinationRect.
            switch(RockType)
            {
                case 1:  destinationRect = new Rectangle((int)pos.X - 50, (int)pos.Y - 50, 100, 100);
                    break;

                case 2:  destinationRect = new Rectangle((int)pos.X - 100, (int)pos.Y - 100, 200, 200);
                    break;

                case 3:  destinationRect = new Rectangle((int)pos.X - 200, (int)pos.Y - 200, 400, 400);
                    break;

            }



            done = false;
            loop = false;
            currentFrameCount = 0;

        }

        public void Activate(Rectangle Destination)
        {
            currentFrameCount = 0;
            timer = 0;
            currentFrameH = 0;
            currentFrameW = 0;
            done = false;
            loop = false;
            destinationRect = Destination;

        }



        public void Update(GameTime gameTime,Vector3 Pos)
        {


            // the scale is based on the distance to the center of the world
                if (Pos.Z < 1.0f)
                {
                    // With ScaleAmount 1800, Z of 0.999 gives a Scale of about 1.8; Z of 1 or more
                    // gives 0, so nothing is drawn.
                    Scale = (1.0f - Pos.Z) * ScaleAmount;
                }
                else
                {
                    Scale = 0;

                }
          

            // Centres the scaled cell on Pos; with spriteWidth 450 and Scale 2 the rectangle is
            // 900 wide and starts 450 left of Pos.X.
            destinationRect = new Rectangle((int)(Pos.X - (spriteWidth / 2) * Scale), (int)(Pos.Y - (spriteHeight / 2) * Scale),
             (int)(spriteWidth * Scale), (int)(spriteHeight * Scale));

            UpdateFilm(gameTime);

        }

        public void Update(GameTime gameTime)
        {                   

            UpdateFilm(gameTime);
        }

        private void UpdateFilm(GameTime gameTime)
        {


            float elapsed = (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            timer += elapsed;

            // timer is reset rather than reduced by interval, so the overshoot is dropped and at
            // most one frame advances per call.
            if (timer > interval)
            {
                currentFrameCount++;
                currentFrameW++;
                // On a 6 by 10 grid, stepping past column 5 returns to column 0 of the next row;
                // stepping past row 9 returns to the first cell and, unless loop is set, sets
                // done.
                if (currentFrameW > frameCountW - 1)
                {
                    currentFrameW = 0;
                    currentFrameH++;
                    if (currentFrameH > frameCountH - 1)
                    {
                        currentFrameH = 0;
                        if (!loop)
                        {
                            done = true;
                        }
                    }
                }
                timer = 0f;
            }

            // Rebuilt on every call, even when the frame did not change.
            sourceRect = new Rectangle(currentFrameW * spriteWidth, currentFrameH * spriteHeight, spriteWidth, spriteHeight);

        }

        private void ClearInstance()
        {
            Offset = Vector3.Zero;
            destinationRect = Rectangle.Empty;
        }

    }
}
