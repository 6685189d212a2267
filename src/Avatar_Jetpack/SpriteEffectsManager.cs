/*
 * Runs pooled sprite-sheet explosion animations in four groups. Three groups are drawn at screen
 * rectangles, and one is placed at a 3D world position. LoadMovieInstances must run first: it
 * loads one texture per group and fills fixed pools of six, six, five and two instances, which are
 * never grown. Each Add method reuses the first instance whose done flag is set and drops the
 * request when none is free. Update advances active instances, re-projecting the world-positioned
 * ones through the camera each frame, and Draw renders them inside a sprite batch the caller has
 * already begun.
 */
using System.Collections.Generic;

using Microsoft.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;


namespace Avatar_Jetpack
{
    public class SpriteEffectsManager
    {
        Texture2D BulletExplosion;
        Texture2D RockExplosion;
        Texture2D ShipExplosion;
        Texture2D ExplosionTexture;

        List<MovieInstance> BulletExplosions = new List<MovieInstance>();
        List<MovieInstance> RockExplosions = new List<MovieInstance>();
        List<MovieInstance> ShipExplosions = new List<MovieInstance>();
        List<MovieInstance> Explosions = new List<MovieInstance>();

        public void LoadMovieInstances(ContentManager Content)
        {
            ShipExplosion = Content.Load<Texture2D>("Fw1");
            // All six instances share the one texture loaded above. The ref keyword passes the
            // field variable itself, not a copy of its value.
            ShipExplosions.Add(new MovieInstance(9, 4, ref ShipExplosion, true));
            ShipExplosions.Add(new MovieInstance(9, 4, ref ShipExplosion, true));
            ShipExplosions.Add(new MovieInstance(9, 4, ref ShipExplosion, true));
            ShipExplosions.Add(new MovieInstance(9, 4, ref ShipExplosion, true));
            ShipExplosions.Add(new MovieInstance(9, 4, ref ShipExplosion, true));
            ShipExplosions.Add(new MovieInstance(9, 4, ref ShipExplosion, true));

            BulletExplosion = Content.Load<Texture2D>("Fw2");
            BulletExplosions.Add(new MovieInstance(9, 4, ref BulletExplosion, true));
            BulletExplosions.Add(new MovieInstance(9, 4, ref BulletExplosion, true));
            BulletExplosions.Add(new MovieInstance(9, 4, ref BulletExplosion, true));
            BulletExplosions.Add(new MovieInstance(9, 4, ref BulletExplosion, true));
            BulletExplosions.Add(new MovieInstance(9, 4, ref BulletExplosion, true));
            BulletExplosions.Add(new MovieInstance(9, 4, ref BulletExplosion, true));

            RockExplosion = Content.Load<Texture2D>("Fw3");
            RockExplosions.Add(new MovieInstance(9, 4, ref RockExplosion, true));
            RockExplosions.Add(new MovieInstance(9, 4, ref RockExplosion, true));
            RockExplosions.Add(new MovieInstance(9, 4, ref RockExplosion, true));
            RockExplosions.Add(new MovieInstance(9, 4, ref RockExplosion, true));
            RockExplosions.Add(new MovieInstance(9, 4, ref RockExplosion, true));

            ExplosionTexture = Content.Load<Texture2D>("BulletExplosion2");
            // This pool holds only two instances, so a third explosion requested while both are
            // playing is ignored.
            Explosions.Add(new MovieInstance(5,4,ref ExplosionTexture,true));
            Explosions.Add(new MovieInstance(5, 4, ref ExplosionTexture, true));
        }

        /// <summary>
        /// Cam supplies the View and Projection matrices, which are used only for the
        /// world-positioned group.
        /// </summary>
        public void Update(GameTime gameTime, AvatarHotDog.AvatarCamera Cam)
        {
            for (int i = 0; i < ShipExplosions.Count; i++)
                if (!ShipExplosions[i].done)
                {
                    ShipExplosions[i].Update(gameTime);
                }
            for (int i = 0; i < BulletExplosions.Count; i++)
                if (!BulletExplosions[i].done)
                {
                    BulletExplosions[i].Update(gameTime);
                }
            for (int i = 0; i < RockExplosions.Count; i++)
                if (!RockExplosions[i].done)
                {
                    RockExplosions[i].Update(gameTime);
                }
            for (int i = 0; i < Explosions.Count; i++)
                if (!Explosions[i].done)
                {
                    // Projects the stored world position with an identity world matrix, so Offset
                    // is treated as already in world space. The resulting screen position goes to
                    // this Update overload. The projection is redone every frame so the effect
                    // follows camera movement.
                    Vector3 TempVect = Game1.graphics.GraphicsDevice.Viewport.Project(Explosions[i].Offset, Cam.Projection, Cam.View, Matrix.Identity);
                    Explosions[i].Update(gameTime, TempVect);
                }
        }

        /// <summary>
        /// Only calls spriteBatch.Draw, so the caller must call Begin before and End after. Done
        /// instances are skipped. With the default sort mode, groups appear in this fixed order, so
        /// later groups cover earlier ones.
        /// </summary>
        public void Draw(ref SpriteBatch spriteBatch)
        {
            for (int i = 0; i < ShipExplosions.Count; i++)
                if (!ShipExplosions[i].done)
                {
                    spriteBatch.Draw(ShipExplosions[i].Sprite, ShipExplosions[i].destinationRect, ShipExplosions[i].sourceRect, Color.White);
                }
            for (int i = 0; i < BulletExplosions.Count; i++)
                if (!BulletExplosions[i].done)
                {
                    spriteBatch.Draw(BulletExplosions[i].Sprite, BulletExplosions[i].destinationRect, BulletExplosions[i].sourceRect, Color.White);
                }
            for (int i = 0; i < RockExplosions.Count; i++)
                if (!RockExplosions[i].done)
                {
                    spriteBatch.Draw(RockExplosions[i].Sprite, RockExplosions[i].destinationRect, RockExplosions[i].sourceRect, Color.White);
                }
            for (int i = 0; i < Explosions.Count; i++)
                if (!Explosions[i].done)
                {
                    spriteBatch.Draw(Explosions[i].Sprite, Explosions[i].destinationRect, Explosions[i].sourceRect, Color.White);
                }
        }

        public void AddShipExplosion(Rectangle Pos)
        {
            for (int i = 0; i < ShipExplosions.Count; i++)
                if (ShipExplosions[i].done)
                {
                    ShipExplosions[i].Activate(Pos);
                    // Setting i to Count ends the loop after the first free instance, so one
                    // request starts at most one explosion.
                    i = ShipExplosions.Count;
                }
        }

        public void AddExplosion(Vector3 Pos)
        {
            for (int i = 0; i < Explosions.Count; i++)
                if (Explosions[i].done)
                {
                    Explosions[i].Activate();
                    // Scale and Offset are set after Activate, so a reused instance starts at
                    // scale 1 at the newly requested position.
                    Explosions[i].Scale = 1;
                    Explosions[i].Offset = Pos;
                    i = Explosions.Count;
                }
        }

        public void AddBulletExplosion(Rectangle Pos)
        {
            for (int i = 0; i < BulletExplosions.Count; i++)
                if (BulletExplosions[i].done)
                {
                    BulletExplosions[i].Activate(Pos);
                    i = BulletExplosions.Count;
                }
        }

        public void AddRockExplosion(Rectangle Pos)
        {
            for (int i = 0; i < RockExplosions.Count; i++)
                if (RockExplosions[i].done)
                {
                    RockExplosions[i].Activate(Pos);
                    i = RockExplosions.Count;
                }
        }
    }
}
