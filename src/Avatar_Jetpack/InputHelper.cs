using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Avatar_Jetpack
{
    /// <summary>
    /// Keyboard and pad state of this frame and the last; CheckInput is true only on the frame a
    /// key or button goes down, so a menu steps once for each press.
    /// </summary>
    public class InputHelper
    {
        public GamePadState GS;
        public KeyboardState KS;
        GamePadState PreviousGS;
        KeyboardState PreviousKS;
        public PlayerIndex FirstPlayerIndex = PlayerIndex.One;

        public void Update()
        {
            Update(Keyboard.GetState(), GamePad.GetState(FirstPlayerIndex));
        }

        public void Update(KeyboardState Keys, GamePadState Pad)
        {
            PreviousKS = KS;
            PreviousGS = GS;
            KS = Keys;
            GS = Pad;
        }

        public bool CheckInput(Keys Key)
        {
            return KS.IsKeyDown(Key) && PreviousKS.IsKeyUp(Key);
        }

        public bool CheckInput(Buttons Button)
        {
            return GS.IsButtonDown(Button) && PreviousGS.IsButtonUp(Button);
        }
    }
}
