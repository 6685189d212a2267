using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Avatar_Jetpack
{
    /// <summary>
    /// A screen on Game1.GameScreenStack; only the top screen is updated and drawn.
    /// </summary>
    public abstract class GameScreen
    {
        // Set by a screen to end the game; Game1 exits once the top screen sets it.
        public bool Quit = false;

        public abstract void LoadContent(ContentManager Content);

        public abstract void Update(GameTime gameTime);

        public abstract void Draw(GameTime gameTime, ref SpriteBatch Sprite);
    }
}
