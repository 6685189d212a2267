/*
 * Keeps a 3D camera that orbits a target point. MoveCamera changes the target, tilt, spin and
 * distance from gamepad and keyboard state held in Game1.GameHelper, and UpdateRegularMode puts
 * them back to their defaults. Update turns these values into Position, View and Frustum, so it
 * must run after Initilize and after any change.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Microsoft.Xna.Framework.Input;

namespace AvatarHotDog
{
    //Camera class used for most everything
    //Avatar Hotdog
    public class AvatarCamera
    {
        /// <summary>
        /// These are the values UpdateRegularMode restores, and arc and rotation are in radians;
        /// 3.14 is close to pi, so the camera starts on the negative Z side of the target.
        /// </summary>
        const float CameraDefaultArc = 0.49f;
        const float CameraDefaultRotation = 3.14f;
        const float CameraDefaultDistance = 13.3f;

        public Matrix Projection;
        public Matrix SkyProjection;
        public Viewport ViewPort;
        public Matrix View;
        public Matrix World;

        public Vector3 Position;
        public BoundingFrustum Frustum;

        public void Initilize(GraphicsDevice Device)
        {
            ViewPort = Device.Viewport;
            // Both projections share the same field of view and near plane, but the sky one
            // reaches 20000 instead of 200 so distant sky geometry is not clipped.
            Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45), Device.Viewport.AspectRatio, 0.01f, 200);
            SkyProjection = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45), Device.Viewport.AspectRatio, 0.01f, 20000);
            World = Matrix.Identity;
        }
        private Vector3 DefaultLocation = Vector3.Zero;
        public float cameraArc = CameraDefaultArc;
        public float cameraRotation = CameraDefaultRotation;
        public float cameraDistance = CameraDefaultDistance;
        public Vector3 CameraPosition = Vector3.Zero;
        public float YOffset = 1.2f;
        public void UpdateRegularMode()
        {
            CameraPosition = DefaultLocation;
            cameraDistance = CameraDefaultDistance;
            cameraRotation = CameraDefaultRotation;
            cameraArc = CameraDefaultArc;
        }
        /// <summary>
        /// Updates the view matrix by calculating the camera location.
        /// </summary>
        public void Update()
        {		
            World.Translation = CameraPosition;

            // The camera starts behind and above the target at distance d on both Y and Z, so its
            // true range is d times root two. For example, arc 0 gives (0, 13.3, 13.3), and a
            // growing arc lowers Y until it reaches zero near pi/4.
            Vector3 campos = new Vector3(0, cameraDistance, cameraDistance);
            campos = Vector3.Transform(campos, Matrix.CreateRotationX(cameraArc));
            campos = Vector3.Transform(campos, Matrix.CreateRotationY(cameraRotation));
            campos += World.Translation;

            Position = campos;

            // The camera aims YOffset above the target rather than at it, and the frustum uses the
            // 200-unit Projection, not SkyProjection.
            View = Matrix.CreateLookAt(campos, World.Translation + new Vector3(0, YOffset, 0), Vector3.Up);
            Frustum = new BoundingFrustum(View * Projection);
        }

        /// <summary>
        /// Each call applies one frame of input with no clamping, so distance can pass zero and the
        /// angles can grow without bound. Paired keys use else-if, so Up wins over Down, Left over
        /// Right and W over S.
        /// </summary>
        public void MoveCamera()
        {
            CameraPosition.Y += Avatar_Jetpack.Game1.GameHelper.GS.ThumbSticks.Left.Y / 10;
            CameraPosition.Z += Avatar_Jetpack.Game1.GameHelper.GS.ThumbSticks.Left.X / 10;

            cameraArc -= Avatar_Jetpack.Game1.GameHelper.GS.ThumbSticks.Right.Y * 0.05f;
            cameraRotation += Avatar_Jetpack.Game1.GameHelper.GS.ThumbSticks.Right.X * 0.1f;

            cameraDistance += Avatar_Jetpack.Game1.GameHelper.GS.Triggers.Left * 0.1f;
            cameraDistance -= Avatar_Jetpack.Game1.GameHelper.GS.Triggers.Right * 0.1f;
            if (Avatar_Jetpack.Game1.GameHelper.KS.IsKeyDown(Keys.Up))
            {
                cameraArc -= 0.05f;
            }
            else if (Avatar_Jetpack.Game1.GameHelper.KS.IsKeyDown(Keys.Down))
            {
                cameraArc += 0.05f;
            }

            if (Avatar_Jetpack.Game1.GameHelper.KS.IsKeyDown(Keys.Left))
            {
                cameraRotation += 0.1f;
            }
            else if (Avatar_Jetpack.Game1.GameHelper.KS.IsKeyDown(Keys.Right))
            {
                cameraRotation -= 0.1f;
            }

            if (Avatar_Jetpack.Game1.GameHelper.KS.IsKeyDown(Keys.W))
            {
                cameraDistance += 0.1f;
            }
            else if (Avatar_Jetpack.Game1.GameHelper.KS.IsKeyDown(Keys.S))
            {
                cameraDistance -= 0.1f;
            }
        }
    }


}
