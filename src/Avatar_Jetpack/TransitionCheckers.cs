using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AvatarHotDog;

namespace Avatar_Jetpack
{
    /// <summary>
    /// Sweeps the transition pieces across the camera's view; the screen changes once they cover
    /// it, halfway through. A change asked for while one runs is ignored.
    /// </summary>
    public class TransitionCheckers
    {
        public bool Active = false;
        // Fraction of the sweep done, advanced by each PreDraw: 30 frames in all.
        float Progress = 0;
        const float Step = 1 / 30f;
        GameScreen NextScreen;
        bool Pop;
        bool Changed;
        RenderTarget2D Target;
        DrawModel Pieces;

        public TransitionCheckers(GraphicsDevice Device)
        {
            Target = new RenderTarget2D(Device, Device.PresentationParameters.BackBufferWidth, Device.PresentationParameters.BackBufferHeight,
                false, SurfaceFormat.Color, DepthFormat.Depth24);
            Pieces = new DrawModel(GlobalModelLibrary.TransitionModel, Vector3.Zero, Vector3.Zero, 0.035730954f);
        }

        public void ChangeScreen(GameScreen Screen)
        {
            Start(Screen, false);
        }

        public void Back()
        {
            Start(null, true);
        }

        private void Start(GameScreen Screen, bool pop)
        {
            if (Active)
                return;
            NextScreen = Screen;
            Pop = pop;
            Changed = false;
            Progress = 0;
            Active = true;
        }

        public void PreDraw(AvatarCamera Camera, GraphicsDevice Device)
        {
            if (!Active)
                return;
            Progress += Step;
            if (!Changed && Progress >= 0.5f)
            {
                Changed = true;
                if (Pop)
                    Game1.GameScreenStack.Pop();
                else
                    Game1.GameScreenStack.Push(NextScreen);
            }
            if (Progress >= 1)
            {
                Active = false;
                return;
            }
            // The pieces cross from one side of the camera's target to the other.
            Pieces.Position = Camera.World.Translation + new Vector3(MathHelper.Lerp(-15, 15, Progress), Camera.YOffset, 0);
            Pieces.UpdateWorld();
            Device.SetRenderTarget(Target);
            Device.Clear(Color.Transparent);
            Pieces.Draw(Camera);
            Device.SetRenderTarget(null);
        }

        public void Draw(SpriteBatch Sprite)
        {
            if (Active)
                Sprite.Draw(Target, Vector2.Zero, Color.White);
        }
    }
}
