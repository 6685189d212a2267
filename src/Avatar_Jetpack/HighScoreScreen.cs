/*
 * Shows the high-score tables over the shared background. On the first update after the screen
 * comes up it asks the high-score manager for fresh scores, and on B or Back it starts the
 * transition back.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Avatar_Jetpack
{
    /// <summary>
    /// Shows the score tables, refreshed as the screen opens; B or Back returns to the menu.
    /// </summary>
    public class HighScoreScreen : GameScreen
    {
        /// <summary>
        /// This flag is false until the first update of a visit, and it is cleared on leaving so
        /// that the next visit fetches the scores again.
        /// </summary>
        bool Refreshed = false;

        public override void LoadContent(ContentManager Content)
        {
        }

        public override void Update(GameTime gameTime)
        {
            if (!Refreshed)
            {
                Game1.HSManager.GetHighScores();
                Refreshed = true;
            }
            if (MainGame.BackPressed())
            {
                MenuScreen.Transition.Back();
                Refreshed = false;
            }
        }

        public override void Draw(GameTime gameTime, ref SpriteBatch Sprite)
        {
            MenuScreen.Transition.PreDraw(MainGame.GameCamera, Game1.graphics.GraphicsDevice);
            Sprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            Sprite.Draw(GlobalModelLibrary.Background, Vector2.Zero, Color.White);
            // The high-score manager draws the tables with the anchor at (440, 150) on the
            // 1280x720 screen.
            Game1.HSManager.Draw(new Vector2(440, 150));
            MenuScreen.Transition.Draw(Sprite);
            Sprite.End();
        }
    }
}
