/*
 * Declares an empty internal class JetpackAvatar, which has no members and so holds no state or
 * behaviour.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Avatar_Jetpack;
using AvatarHotDog;
using PririVo.Runtime.Support;

namespace Avatar_Jetpack
{
    internal class JetpackAvatar
    {
    }
}
