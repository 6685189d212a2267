/*
 * Shows the intro image over the shared background. It waits for Start on any of the four
 * gamepads, or Enter on the keyboard, and then switches to the main menu through
 * MenuScreen.Transition. Input is ignored while a transition is running. The pad that pressed
 * Start becomes the first player. If that pad's gamer is not signed in to Live with online-session
 * privileges (or trial mode), the guide's invalid-profile prompt is tried before the menu opens
 * anyway.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
namespace Avatar_Jetpack
{
    public class IntroScreen : GameScreen
    {
        Texture2D IntroScreenImage;
        Texture2D Background;

        public override void LoadContent(ContentManager Content)
        {
            Background = GlobalModelLibrary.Background;
            IntroScreenImage = Content.Load<Texture2D>("Textures/IntroScreen");
        }

        public override void Update(GameTime gameTime)
        {
            // Skipping input during a transition keeps a held button from calling ChangeScreen
            // again while the switch is underway.
            if (!MenuScreen.Transition.Active)
            {
                // PlayerIndex 0 is PlayerIndex.One, so this checks pads One to Four and acts only
                // on the first pad whose Start is pressed.
                for (PlayerIndex player = 0; player <= PlayerIndex.Four; player++)
                {
                    if (GamePad.GetState(player).Buttons.Start == ButtonState.Pressed)
                    {
                        if (Gamer.SignedInGamers.Count > 0)
                        {
                            if (Gamer.SignedInGamers[player] != null)
                            {
                                if (Gamer.SignedInGamers[player].IsSignedInToLive &&
                                    (Gamer.SignedInGamers[player].Privileges.AllowOnlineSessions ||
                                     Guide.IsTrialMode))
                                {
                                    Game1.GameHelper.FirstPlayerIndex = player;
                                    MenuScreen.Transition.ChangeScreen(Game1.MainMenuScreen);
                                    // This break leaves the pad loop, so the fallback below runs
                                    // only when the pressing pad's gamer failed the checks above.
                                    break;
                                }
                            }
                        }
                        // Exceptions from the prompt are swallowed, and finally still records the
                        // pad and changes screen, so the menu opens whether or not the prompt
                        // works.
                        try
                        {
                            GuideFunctions.ActivateInvalidOnlineProfile();
                        }
                        catch (System.Exception)
                        {
                        }
                        finally
                        {
                            Game1.GameHelper.FirstPlayerIndex = player;
                            
                            MenuScreen.Transition.ChangeScreen(Game1.MainMenuScreen);
                            
                        }

                        break;
                    }
                }

                // The keyboard path does not set FirstPlayerIndex, so it keeps whatever value it
                // already held.
                if (Game1.GameHelper.CheckInput(Keys.Enter))
                {
                    MenuScreen.Transition.ChangeScreen(Game1.MainMenuScreen);
                }
            }
        }

        public override void Draw(GameTime gameTime, ref SpriteBatch Sprite)
        {
            MenuScreen.Transition.PreDraw(MainGame.GameCamera, Game1.graphics.GraphicsDevice);

            Sprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);

            // The background is drawn first, then the intro image over it, and the transition
            // last, so the transition covers both.
            Sprite.Draw(Background, Vector2.Zero, Color.White);
            Sprite.Draw(IntroScreenImage, Vector2.Zero, Color.White);
            MenuScreen.Transition.Draw(Sprite);
            Sprite.End();
        }
    }
}
