/*
 * Holds one model's position, rotation and scale together with a world matrix built from them, and
 * draws the model half-transparent using a camera's view and projection. World is cached: Draw
 * only reads it, so any change to the three fields must be followed by UpdateWorld or by a method
 * that rebuilds it. PositionRotate reads the gamepad state in Game1.GameHelper.GS to nudge
 * position, rotation and scale on each call. UpdatePosition applies that to this instance's own
 * fields.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Avatar_Jetpack;
namespace AvatarHotDog
{
    public class DrawModel
    {
        public Model model;
        public Matrix World;
        /// <summary>
        /// These starting values are always replaced, because both constructors assign all three
        /// fields.
        /// </summary>
        public Vector3 Position = new Vector3(0.0893f, 3, 14.82617f);
        public Vector3 Rotation = new Vector3(0f, -4.5499f, 0f);
        public float Scale = 0.1f;
        /// <summary>
        /// Leaves model null, so model must be assigned before Draw, which walks model.Meshes.
        /// </summary>
        public  DrawModel(Vector3 Position,Vector3 Rotation,float Scale)
        {
            this.Position = Position;
            this.Rotation = Rotation;
            this.Scale = Scale;
            this.model = null;
            // With XNA's row-vector matrices, the scale is applied first, then rotation about X, Y
            // and Z in that order, then the translation.
            World = Matrix.CreateScale(Scale) * Matrix.CreateRotationX(Rotation.X) * Matrix.CreateRotationY(Rotation.Y) * Matrix.CreateRotationZ(Rotation.Z) * Matrix.CreateTranslation(Position);
        }
        public DrawModel(Model model, Vector3 Position, Vector3 Rotation, float Scale)
        {
            this.Position = Position;
            this.Rotation = Rotation;
            this.Scale = Scale;
            this.model = model;
            World = Matrix.CreateScale(Scale) * Matrix.CreateRotationX(Rotation.X) * Matrix.CreateRotationY(Rotation.Y) * Matrix.CreateRotationZ(Rotation.Z) * Matrix.CreateTranslation(Position);
        }

        public void UpdateWorld()
        {
            World = Matrix.CreateScale(Scale) * Matrix.CreateRotationX(Rotation.X) * Matrix.CreateRotationY(Rotation.Y) * Matrix.CreateRotationZ(Rotation.Z) * Matrix.CreateTranslation(Position);
        }
        public void Draw(AvatarCamera Camera)
        {

            foreach (ModelMesh mesh in model.Meshes)
            {

                // The typed foreach casts, so every effect of every mesh must be a BasicEffect.
                foreach (BasicEffect be in mesh.Effects)
                {
                    be.AmbientLightColor = Color.White.ToVector3();

                    be.Alpha = .5f;
                    be.LightingEnabled = true;
                    be.EnableDefaultLighting();
                    be.World = World;
                    be.View = Camera.View;
                    be.Projection = Camera.Projection;
                
                }
                mesh.Draw();

            }





        }

        public void UpdatePosition()
        {
            // Passing the fields by ref lets PositionRotate change them in place, so its closing
            // World rebuild sees the new values.
            PositionRotate(ref Position, ref Rotation, ref Scale);
        }

        public void Update2dPos(Vector3 inPosition)
        {
            // Only X and Z move; the Y part of inPosition is ignored.
            Position.X += inPosition.X;
            Position.Z += inPosition.Z;
            World = Matrix.CreateScale(Scale) * Matrix.CreateRotationX(Rotation.X) * Matrix.CreateRotationY(Rotation.Y) * Matrix.CreateRotationZ(Rotation.Z) * Matrix.CreateTranslation(Position);
        }

        public void PositionRotate(ref Vector3 Pos, ref Vector3 Rot,ref float Scal)
        {
            // Stick axes run from -1 to 1, so each call moves at most 0.1; a stick held at 0.5
            // adds 0.05.
            Pos.X += Game1.GameHelper.GS.ThumbSticks.Left.X / 10;

            if (Game1.GameHelper.GS.Triggers.Left > 0)
            {
                Pos.Y += 0.05f;
            }
            if (Game1.GameHelper.GS.IsButtonDown(Buttons.LeftShoulder))
            {
                Pos.Y -= 0.05f;
            }

            Pos.Z += Game1.GameHelper.GS.ThumbSticks.Left.Y / 10;


            Rot.X += Game1.GameHelper.GS.ThumbSticks.Right.X / 10;

            if (Game1.GameHelper.GS.Triggers.Right > 0)
            {
                Rot.Y += 0.05f;
            }
            if (Game1.GameHelper.GS.IsButtonDown(Buttons.RightShoulder))
            {
                Rot.Y -= 0.05f;
            }

            Rot.Z += Game1.GameHelper.GS.ThumbSticks.Right.Y / 10;

            if (Game1.GameHelper.GS.IsButtonDown(Buttons.Y))
            {
                Scal += 0.001f;
            }
            if (Game1.GameHelper.GS.IsButtonDown(Buttons.A))
            {
                Scal -= 0.001f;
            }





            // World is rebuilt from the fields, not from the ref parameters, so it matches them
            // only when the parameters are this instance's fields.
            World = Matrix.CreateScale(Scale) * Matrix.CreateRotationX(Rotation.X) * Matrix.CreateRotationY(Rotation.Y) * Matrix.CreateRotationZ(Rotation.Z) * Matrix.CreateTranslation(Position);

        }
    }
}
