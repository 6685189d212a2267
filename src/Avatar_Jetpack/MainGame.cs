using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using AvatarHotDog;

namespace Avatar_Jetpack
{
    /// <summary>
    /// The game screen; B or Back returns to the menu.
    /// </summary>
    public class MainGame : GameScreen
    {
        public static AvatarCamera GameCamera;
        public static ChessGame CGame = new ChessGame();

        public override void LoadContent(ContentManager Content)
        {
        }

        public override void Update(GameTime gameTime)
        {
            if (BackPressed())
                MenuScreen.Transition.Back();
        }

        /// <summary>
        /// B on the pad or keyboard, or Back; used by every screen that returns to the menu.
        /// </summary>
        public static bool BackPressed()
        {
            return Game1.GameHelper.CheckInput(Buttons.B) || Game1.GameHelper.CheckInput(Buttons.Back) || Game1.GameHelper.CheckInput(Keys.B);
        }

        public override void Draw(GameTime gameTime, ref SpriteBatch Sprite)
        {
            MenuScreen.Transition.PreDraw(GameCamera, Game1.graphics.GraphicsDevice);
            Sprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            Sprite.Draw(GlobalModelLibrary.Background, Vector2.Zero, Color.White);
            MenuScreen.Transition.Draw(Sprite);
            Sprite.End();
        }
    }
}
