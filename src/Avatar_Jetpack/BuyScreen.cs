/*
 * Shows the offer to buy the full game over the shared background. From here the player can open
 * the marketplace or return to the previous screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Avatar_Jetpack
{
    /// <summary>
    /// Offers the full game to a trial player: A opens the marketplace, B or Back returns.
    /// </summary>
    public class BuyScreen : GameScreen
    {
        public override void LoadContent(ContentManager Content)
        {
        }

        public override void Update(GameTime gameTime)
        {
            // CheckInput only fires on the frame the button goes down, so holding A or Enter opens
            // the marketplace once per press rather than once per frame.
            if (Game1.GameHelper.CheckInput(Buttons.A) || Game1.GameHelper.CheckInput(Keys.Enter))
                Guide.ShowMarketplace(Game1.GameHelper.FirstPlayerIndex);
            // Back only starts the transition; this screen stays on top of the stack until the
            // sweep reaches halfway.
            if (MainGame.BackPressed())
                MenuScreen.Transition.Back();
        }

        public override void Draw(GameTime gameTime, ref SpriteBatch Sprite)
        {
            // PreDraw renders the transition pieces into their own render target and then restores
            // the back buffer, so it runs before this batch begins.
            MenuScreen.Transition.PreDraw(MainGame.GameCamera, Game1.graphics.GraphicsDevice);
            Sprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            Sprite.Draw(GlobalModelLibrary.Background, Vector2.Zero, Color.White);
            Sprite.Draw(GlobalModelLibrary.RumblePurchaseOverlay, Vector2.Zero, Color.White);
            // The transition overlay is drawn last so that it covers the background and the
            // purchase overlay.
            MenuScreen.Transition.Draw(Sprite);
            Sprite.End();
        }
    }
}
