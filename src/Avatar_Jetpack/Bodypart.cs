/*
 * Animates a burst of sprite pieces that fly from one point, spin, pulse in scale and leave blood
 * marks. BodyPartExplosion.Load stores the sheet grids and textures, and Activate builds fresh
 * BodyParts and launches them. Update then moves only the parts still moving and sets Done once
 * none are. Each part adds a BloodSplatter to the explosion's shared list when its scale drops
 * back under its resting size while it is still flying.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace Avatar_Jetpack
{
    public class BloodSplatter
    {
        public Vector2 Pos;//Position
        public Rectangle SourceRect;//Location on the sprite sheet
        public Vector2 Origin;//Center of the rectangle
        public float Rotation;//Rotation of the texture

        //Initilize
        public BloodSplatter(Rectangle Source, Vector2 Pos,float Rotation)
        {
            SourceRect = Source;
            // Integer division rounds odd sizes down, so a 33x33 cell pivots at (16, 16).
            Origin = new Vector2(SourceRect.Width / 2, SourceRect.Height / 2);
            this.Pos = Pos;
            this.Rotation = Rotation;
        }
        
    }
    public class BodyPart
    {
        public Rectangle TextRec;
        public Vector2 Position;
        public Vector2 Velocity;
        public Vector2 Offset;
        public float Scale = 0;
        public bool ScaleUp;
        public float ScaleSpeed;
        public float RotationSpeed;
        public bool Moving;
        public float Rotation;

        Rectangle SplatterDim;
        float MaxScale = 1;
        /// <summary>
        /// Width and Height are the column and row counts of SpriteSheet, and BloodW and BloodH are
        /// those of BloodSpriteSheet. SplatterDim reuses a Rectangle to hold the blood grid: X and
        /// Y are the counts, and Width and Height are one cell's pixel size.
        /// </summary>
        public BodyPart(ref Random rand,int Width,int Height,ref Texture2D SpriteSheet,int BloodW,int BloodH,ref Texture2D BloodSpriteSheet,float maxScale)
        {
            MaxScale = maxScale;
            //Setting up the fading splatters
            SplatterDim = new Rectangle(BloodW, BloodH, BloodSpriteSheet.Width / BloodW, BloodSpriteSheet.Height / BloodH);


            
            // Picks a random cell as column index times cell width. For example, a 256-pixel sheet
            // with 4 columns has 64-pixel cells, so X is 0, 64, 128 or 192.
            TextRec = new Rectangle(rand.Next(Width) * (SpriteSheet.Width / Width), rand.Next(Height) * (SpriteSheet.Height / Height), SpriteSheet.Width / Width, SpriteSheet.Height / Height);
            
            Position = Vector2.Zero;
            Velocity = Vector2.Zero;
            Offset = new Vector2(TextRec.Width / 2, TextRec.Height / 2);

            Rotation = 0;
            RotationSpeed = 0;
            Scale = 0;
            ScaleSpeed = 0;
            Moving = false;
            ScaleUp = false;
                       
            
        }
        /// <summary>
        /// Each velocity axis is drawn from (-4, 4) pixels per update, spin from up to 0.2 radians
        /// either way, and ScaleSpeed from up to 0.25. Scale starts at 1, not MaxScale, and grows
        /// first.
        /// </summary>
        public void Activate(ref Random Rand, Vector2 EmitterPos)
        {
            Moving = true;
            Position = EmitterPos;
            int Sign = (Rand.Next(2) == 1) ? 1 : -1;
            Velocity.X = (float)(Sign * Rand.NextDouble() * 4);
            Sign = (Rand.Next(2) == 1) ? 1 : -1;
            Velocity.Y = (float)(Sign * Rand.NextDouble() * 4);

            Rotation = (float)(Rand.NextDouble() * MathHelper.Pi * 2);
            RotationSpeed = (float)(Rand.NextDouble() / 5) * ((Rand.Next(2) == 1) ? 1 : -1);
            ScaleSpeed = (float)(Rand.NextDouble() / 4);
            Scale = 1;
            ScaleUp = true;
        }
        public void Update(ref Random Rand,ref List<BloodSplatter> Splatters)
        {
            Position += Velocity;

            // Velocity and spin keep 97% each update while ScaleSpeed keeps 99%, so the pulse
            // fades more slowly than the motion.
            float Damping = 0.97f;

            Velocity *= Damping;
            RotationSpeed *= Damping;
            ScaleSpeed *= (Damping + 0.02f);//Compressing ScaleSpeed;

            //If the velocity, rotation, and scaling has stopped, it isn't moving
            if (Velocity.Length() < 1)
            {
                if (ScaleSpeed < 0.05f)
                {
                    // The spin counts as stopped once its size, either way round, is below 0.01.
                    if (Math.Abs(RotationSpeed) < 0.01f)
                    {
                        Moving = false;
                    }
                }
            }

            Rotation += RotationSpeed;

            //Checks if scaling up or down
            if (ScaleUp)
            {
                Scale += ScaleSpeed;
                // The scale peaks above MaxScale by an amount that shrinks with ScaleSpeed, so each
                // bounce gets smaller as it slows.
                if (Scale > MaxScale + ScaleSpeed * 15)
                {
                    ScaleUp = false;
                }
            }
            else
            {
                Scale -= ScaleSpeed;
                // Dropping below MaxScale ends one pulse and starts the next. With MaxScale 1 and
                // ScaleSpeed 0.1, the peak had to pass 2.5 before the scale turned down.
                if (Scale < MaxScale)
                {
                    ScaleUp = true;

                    //Only makes a blood splatter if it was flying
                    if (Velocity.Length() > 0.2f)
                    {
                        // Picks a blood cell the same way the constructor picks its body cell, and
                        // stamps it at the part's current position and angle.
                        Splatters.Add(new BloodSplatter(new Rectangle(Rand.Next(SplatterDim.X) * SplatterDim.Width, Rand.Next(SplatterDim.Y) * SplatterDim.Height, SplatterDim.Width, SplatterDim.Height), Position, Rotation));
                    }
                }
                
            }
        }
        public void Draw(ref SpriteBatch sprite,ref Texture2D BodyText)
        {
            sprite.Draw(BodyText, Position, TextRec, Color.White, Rotation, Offset, Scale, SpriteEffects.None, 1);
        }
    }
    class BodyPartExplosion
    {
        private List<BodyPart> Parts = new List<BodyPart>();
        public List<BloodSplatter> Splatters = new List<BloodSplatter>();//Blood Splatter Draw
        public Vector2 Position;
        public bool Done = false;
        public bool Drawn = false;

        public Texture2D Texture;
        public Texture2D BloodTexture;

        Random Rand;

        //Bodypartexplosion loading data
        int numRows;
        int numColums;
        int numBloodRows;
        int numBloodColums;
        int numParts;
        /// <summary>
        /// Load only stores settings, and no parts exist until Activate. Setting Done and Drawn
        /// true marks the explosion idle.
        /// </summary>
        public void Load(ref Texture2D Texture, ref Texture2D BloodTexture, int numRow, int numCol,int numBloodR,int numBloodCol, int NumParts)
        {
            numBloodRows = numBloodR;
            numBloodColums = numBloodCol;

            numRows = numRow;
            numColums = numCol;
            numParts = NumParts;
            Parts = new List<BodyPart>();
            Rand = new Random();
            this.BloodTexture = BloodTexture;
            this.Texture = Texture;
            Splatters = new List<BloodSplatter>();
            Done = true;
            Drawn = true;
        }
        public void Activate(Vector2 inPos,float inScale)
        {
            // Each call makes a new Random and new parts and splatters, so the previous burst is
            // dropped. inScale becomes every part's MaxScale.
            Rand = new Random();
            Parts = new List<BodyPart>();
            // As many parts as Load was given; each takes a cell of the sheet's columns by rows.
            for (int i = 0; i < numParts; i++)
            {
                Parts.Add(new BodyPart(ref Rand, numColums, numRows, ref Texture, numBloodColums, numBloodRows, ref BloodTexture, inScale));
            }
            Position = inPos;
            for (int i = 0; i < Parts.Count; i++)
                Parts[i].Activate(ref Rand, Position);

            Splatters = new List<BloodSplatter>();
            Done = false;
            Drawn = false;
        }
        public void Update()
        {
            // Done stays true only if no part is moving. A stopped part is no longer updated but
            // is still drawn where it stopped.
            Done = true;
            for (int i = 0; i < Parts.Count; i++)
            {
                if (Parts[i].Moving)
                {
                    Done = false;
                    Parts[i].Update(ref Rand,ref Splatters);
                }
            }
        }
        public void Draw(ref SpriteBatch Sprite)
        {
            // Splatters are drawn first so the parts cover them when the batch draws in call
            // order.
            for (int i = 0; i < Splatters.Count; i++)
            {
                Sprite.Draw(BloodTexture, Splatters[i].Pos, Splatters[i].SourceRect, Color.White, Splatters[i].Rotation, Splatters[i].Origin, 1, SpriteEffects.None, 0);
            }
            for (int i = 0; i < Parts.Count; i++)
                Parts[i].Draw(ref Sprite,ref Texture);
        }
    }
}
