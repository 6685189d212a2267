/*
 * Holds a position, rotation vector and uniform scale used to place an object.
 */
using Microsoft.Xna.Framework;

namespace AvatarHotDog
{
    public class PosRoScale
    {
        public Vector3 Position;
        public Vector3 Rotation;
        public float Scale;
        public PosRoScale()
        {
            Position = Rotation = Vector3.Zero;
            // Scale starts at 1 rather than 0, so the default placement keeps the object at its
            // own size.
            Scale = 1;
        }

        public PosRoScale(Vector3 Pos, Vector3 Rot, float Scale)
        {
            Position = Pos;
            Rotation = Rot;
            this.Scale = Scale;
        }
    }
}
