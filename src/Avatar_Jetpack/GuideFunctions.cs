/*
 * Shows Xbox Guide message boxes telling the player that online play needs a Gold account, and
 * turns a choice of Sign In into a sign-in prompt. The answer arrives asynchronously in
 * ShowSignIn, which only sets the static WantToSignIn flag. The component's Update then opens the
 * sign-in screen on a later frame, once the Guide is no longer showing, and only while the
 * component is registered with the game. That flag is the only state shared between the callback
 * and the game loop.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace Avatar_Jetpack
{
    public class GuideFunctions : GameComponent
    {

        public static bool WantToSignIn = false;
        public GuideFunctions(Game game)
            : base(game)
        {
        }
        public static void ActivateGamerPrivilegesExceptionNotification()
        {
            // The Guide shows one dialog at a time, so when it is already visible the request is
            // dropped, not queued.
            if (!Guide.IsVisible)
            {
                var text = new System.Collections.Generic.List<string>();
                text.Add("Sign In");
                text.Add("Continue Without Signing In");

                Guide.BeginShowMessageBox("Gold Account Required For Online Play",
                                         "Checkers is an online game.  This requires the full version of the game as well as Xbox Live Gold accounts for all signed in controllers",
                                          text,
                                          0,
                                          MessageBoxIcon.Alert,
                                                // Pass a reference to our method so the Guide can callback
                                          ShowSignIn,
                                          // State object that gets passed into ShowSignIn
                                          null);
            }
        }

        public static void ActivateInvalidOnlineProfile()
        {
            if (!Guide.IsVisible)
            {
                var text = new System.Collections.Generic.List<string>();
                text.Add("Sign In");
                text.Add("Continue Without Signing In");

                Guide.BeginShowMessageBox("Gold Account Required For Online Play",
                                         "Checkers Online is mostly an online game.  This requires the full version of the game and an Xbox Live Gold account.  Practice mode is available for offline play",
                                         text,
                                         0,
                                         MessageBoxIcon.Alert,
                        // Pass a reference to our method so the Guide can callback
                                         ShowSignIn,
                                         // State object that gets passed into ShowSignIn
                                         null);
            }
        }

        public static void ShowSignIn(System.IAsyncResult Result)
        {
            // EndShowMessageBox returns the index of the chosen button, or null when the box is
            // dismissed without a choice. Index 0 is "Sign In", the first entry in the button
            // list.
            int? code = Guide.EndShowMessageBox(Result);

            if ((code != null) &&
                (code == 0))
            {
                WantToSignIn = true;
            }
        }

        public override void Update(GameTime gameTime)
        {
            if (WantToSignIn)
            {
                if (!Guide.IsVisible)
                {
                    // Asks for one sign-in pane limited to online profiles, which matches the
                    // Gold-account message.
                    Guide.ShowSignIn(1, true);
                    WantToSignIn = false;
                }
            }
        }
    }
}
