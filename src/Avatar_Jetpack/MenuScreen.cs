/*
 * Runs the main menu screen. LoadContent builds the transition, the spinning board and selector
 * models, and the option lists. Each Update trims the screen stack, stops rumble, queues a
 * background HSCrap task if none is pending, spins the models and moves the selectors to the
 * highlighted row. It also disposes any network session, then handles input for either the main
 * list or the Novice/Expert list. Draw layers the background, board, overlay text, black selector
 * and transition.
 */
using System.Collections.Generic;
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
    //Main Menu Class
    public class MenuScreen : GameScreen
    {
        /// <summary>
        /// These are the selector positions for the first row. Update moves both down by
        /// CheckerSelecterYOffset for each row below it.
        /// </summary>
        private Vector3 BlackCheckerSelecterStartPos = new Vector3(-1f, 3.84f, -9.669971f);

        private Vector3 WhiteCheckerSelecterStartPos = new Vector3(-3.2f, 2.7075f, -10.9f);
        private float CheckerSelecterYOffset = -.5649998f;
        //Menu textures
        private Texture2D MenuScreenImage;
        private Texture2D MenuScreenOverlay;

        //Checker booards
        public static DrawModel FullBoard;
        /// <summary>
        /// These are public and static, so any instance or other screen reaches the same models and
        /// transition.
        /// </summary>
        public static DrawModel CheckerSelector;
        public static DrawModel BlackCheckerSelector;
        public static TransitionCheckers Transition;
        //Menu options
        int MenuSelectedIndex = 0;
        int DifficultyMenuIndex = 0;
        /// <summary>
        /// While true, the highlighted text and the selectors follow the Novice/Expert list and
        /// DifficultyMenuIndex instead of the main list.
        /// </summary>
        bool DifficultyMode = false;
        private List<string> MenuOptions;
        private List<string> DifficultyMenuOptions;

        //Menu text
        private Vector2 TextOffset = new Vector2(765, 280);
        /// <summary>
        /// Row i is drawn at TextOffset + i * (0, 53), so row 2 sits at (765, 386).
        /// </summary>
        private Vector2 YOffset = new Vector2(0, 53);
        private float TextScale = 0.7f;
        private float SelectedTextScale = 0.7f;
        private Color UnselectedColor = Color.White;
        private Color SelectedColor = new Color(190, 50, 17);
        private Color SelectedShadowColor = Color.Black;
        private Color UnselectedShandowColor = Color.Black;
        //This loads the textures
        public override void LoadContent(ContentManager Content)
        {
            // LoadContent must run before Update or Draw, since both use these statics.
            Transition = new TransitionCheckers(Game1.graphics.GraphicsDevice);
            MenuScreenOverlay = Content.Load<Texture2D>("Textures/MainScreen");
            MenuScreenImage = GlobalModelLibrary.Background;

            FullBoard = new DrawModel(GlobalModelLibrary.FullBoard, new Vector3(6.765386f, -3.22618f, 5.909722f), new Vector3(0, 0, 0), 0.035730954f);

            CheckerSelector = new DrawModel(GlobalModelLibrary.WhitePiece, new Vector3(-4.3f, 2.5f, -10.9f), new Vector3(4.74f, .594f, 6.24f), 0.01f);
            BlackCheckerSelector = new DrawModel(GlobalModelLibrary.BlackPiece, new Vector3(.9f, 2.5f, -10.9f), new Vector3(4.74f, .594f, 6.24f), 0.01f);

            LoadMenu();
        }

        public void ResetRumble()
        {
            GamePad.SetVibration(Game1.GameHelper.FirstPlayerIndex, 0.0f, 0.0f);
        }

        /// <summary>
        /// Only one HSCrap task is queued at a time: the flag is set before queuing and cleared
        /// when HSCrap ends.
        /// </summary>
        public static bool DoingHSCrap = false;

        /// <summary>
        /// Runs through Game1.multiThreading and takes no arguments, so it reads the game time that
        /// Update stored in gt.
        /// </summary>
        public void HSCrap()
        {
            if (Game1.HSManager.hsc != null)
            {
                Game1.HSManager.Update(gt);
                Game1.HSManager.hsc.Enabled = true;
                if (Game1.HSManager.hsc.storage_ != null)
                {
                    Game1.HSManager.FindLocalInfo();
                }
            }
            DoingHSCrap = false;
        }
        public static GameTime gt;
        public override void Update(GameTime gameTime)
        {
            // When more than two screens are stacked, the stack is rebuilt with Introscreen at the
            // bottom and MainMenuScreen on top, and the rest are dropped.
            if (Game1.GameScreenStack.Count > 2)
            {
                Game1.GameScreenStack.Clear();
                Game1.GameScreenStack.Push(Game1.Introscreen);
                Game1.GameScreenStack.Push(Game1.MainMenuScreen);                
            }

            ResetRumble();
            // Stored before the task is queued so HSCrap sees this update's time.
            gt = gameTime;
            if (!DoingHSCrap)
            {
                DoingHSCrap = true;
                Game1.multiThreading.AddTask(HSCrap, null, null);
            }

            // The increment inside the call already changes Rotation.Y, and WrapAngle then keeps
            // it within [-pi, pi]. The board turns 0.025 radians per update.
            FullBoard.Rotation.Y = MathHelper.WrapAngle(FullBoard.Rotation.Y += .025f);
            FullBoard.UpdateWorld();

            //Select the checkers to pick off
            BlackCheckerSelector.Rotation.Y = MathHelper.WrapAngle(BlackCheckerSelector.Rotation.Y -= 0.07f);
            CheckerSelector.Rotation.Y = MathHelper.WrapAngle(CheckerSelector.Rotation.Y -= 0.07f);

            // The position is rebuilt from the start point each update before the row offset is
            // added, so it never drifts. For example, white at row 2 lands at Y = 2.7075 - 2 *
            // 0.565, about 1.5775.
            CheckerSelector.Position = WhiteCheckerSelecterStartPos;
            CheckerSelector.Position.Y += ((DifficultyMode) ? DifficultyMenuIndex : MenuSelectedIndex) * CheckerSelecterYOffset;


            BlackCheckerSelector.Position = BlackCheckerSelecterStartPos;
                BlackCheckerSelector.Position.Y += ((DifficultyMode) ? DifficultyMenuIndex : MenuSelectedIndex) * CheckerSelecterYOffset;

            CheckerSelector.UpdateWorld();
            BlackCheckerSelector.UpdateWorld();

            // Any leftover session is disposed, unless it already was, and then cleared on every
            // menu update.
            if (ChessGame.networkSession != null)
            {
                if (!ChessGame.networkSession.IsDisposed)
                    ChessGame.networkSession.Dispose();
                ChessGame.networkSession = null;
            }
            if (DifficultyMode)
            {
                UpdateSelectDifficultyMenu();
            }
            else
            {
                UpdateMenu();
            }
        }

        public override void Draw(GameTime gameTime, ref SpriteBatch Sprite)
        {
            // PreDraw runs before any batch begins. Later draws land on top, and the transition is
            // drawn last.
            Transition.PreDraw(MainGame.GameCamera, Game1.graphics.GraphicsDevice);

            Sprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            Sprite.Draw(MenuScreenImage, Vector2.Zero, Color.White);
            Sprite.End();

            FullBoard.Draw(MainGame.GameCamera);

            Sprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            Sprite.Draw(MenuScreenOverlay, Vector2.Zero, Color.White);
            DrawText(Sprite);
            Sprite.End();

            BlackCheckerSelector.Draw(MainGame.GameCamera);

            Sprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);

            Transition.Draw(Sprite);
            Sprite.End();
            
        }

        private void LoadMenu()
        {
            MenuOptions = new List<string>();
            MenuOptions.Add("Practice");
            MenuOptions.Add("Online");
            MenuOptions.Add("Scores");
            MenuOptions.Add("Exit");

            DifficultyMenuOptions = new List<string>();
            DifficultyMenuOptions.Add("Novice");
            DifficultyMenuOptions.Add("Expert");
        }

        private void UpdateSelectDifficultyMenu()
        {
            // Leaving difficulty mode keeps DifficultyMenuIndex, so the same choice is highlighted
            // next time.
            if (Game1.GameHelper.CheckInput(Buttons.B) || Game1.GameHelper.CheckInput(Buttons.Back) || Game1.GameHelper.CheckInput(Keys.B))
                DifficultyMode = false;

            if (Game1.GameHelper.CheckInput(Keys.Enter) || Game1.GameHelper.CheckInput(Buttons.A))
            {
                SelectDifficultyMenuOption();
            }

            //Down
            if (Game1.GameHelper.CheckInput(Keys.Down) || Game1.GameHelper.CheckInput(Buttons.LeftThumbstickDown) || Game1.GameHelper.CheckInput(Buttons.RightThumbstickDown) || Game1.GameHelper.CheckInput(Buttons.DPadDown))
            {
                // The index wraps: with two options, Down from 1 goes to 0. If Down and Up both
                // register in one update, they cancel.
                if (DifficultyMenuIndex < DifficultyMenuOptions.Count - 1)
                    DifficultyMenuIndex++;
                else
                    DifficultyMenuIndex = 0;
            }

            //Up
            if (Game1.GameHelper.CheckInput(Keys.Up) || Game1.GameHelper.CheckInput(Buttons.LeftThumbstickUp) || Game1.GameHelper.CheckInput(Buttons.RightThumbstickUp) || Game1.GameHelper.CheckInput(Buttons.DPadUp))
            {
                if (DifficultyMenuIndex > 0)
                    DifficultyMenuIndex--;
                else
                    DifficultyMenuIndex = DifficultyMenuOptions.Count - 1;
            }
        }

        private void UpdateMenu()
        {
            // Back on the main list goes to the transition's Back instead of changing any index
            // here.
            if (Game1.GameHelper.CheckInput(Buttons.Back) || Game1.GameHelper.CheckInput(Keys.B))
                Transition.Back();

            if (Game1.GameHelper.CheckInput(Keys.Enter) || Game1.GameHelper.CheckInput(Buttons.A))
            {
                SelectMenuOption();
            }

            //Down
            if (Game1.GameHelper.CheckInput(Keys.Down) || Game1.GameHelper.CheckInput(Buttons.LeftThumbstickDown) || Game1.GameHelper.CheckInput(Buttons.RightThumbstickDown) || Game1.GameHelper.CheckInput(Buttons.DPadDown))
            {
                // With four options, Down from row 3 wraps to 0 and Up from 0 wraps to 3.
                if (MenuSelectedIndex < MenuOptions.Count - 1)
                    MenuSelectedIndex++;
                else
                    MenuSelectedIndex = 0;
            }

            //Up
            if (Game1.GameHelper.CheckInput(Keys.Up) || Game1.GameHelper.CheckInput(Buttons.LeftThumbstickUp) || Game1.GameHelper.CheckInput(Buttons.RightThumbstickUp) || Game1.GameHelper.CheckInput(Buttons.DPadUp))
            {
                if (MenuSelectedIndex > 0)
                    MenuSelectedIndex--;
                else
                    MenuSelectedIndex = MenuOptions.Count - 1;

            }
        }

        /// <summary>
        /// Both cases set OnlineMode true and differ only in the value written to
        /// sessionProperties[0], 0 or 2. In trial mode the buy screen opens instead and
        /// DifficultyMode stays on.
        /// </summary>
        private void SelectDifficultyMenuOption()
        {
            switch (DifficultyMenuIndex)
            {
                case 0:
                    if (!Guide.IsTrialMode)
                    {
                        ChessGame.OnlineMode = true;
                        Transition.ChangeScreen(Game1.MainGameScreen);
                        MainGame.CGame.TotallyResetGame();

                        // Written after TotallyResetGame, so whatever the reset leaves in this
                        // slot is replaced.
                        MainGame.CGame.sessionProperties[0] = 0;
                        DifficultyMode = false;
                    }
                    else
                    {
                        GoToBuyScreen();
                    }
                    break;
                case 1:
                    if (!Guide.IsTrialMode)
                    {
                        ChessGame.OnlineMode = true;
                        Transition.ChangeScreen(Game1.MainGameScreen);
                        MainGame.CGame.TotallyResetGame();
                        MainGame.CGame.sessionProperties[0] = 2;
                        DifficultyMode = false;
                    }
                    else
                    {
                        GoToBuyScreen();
                    }
                    break;
            }

        }

        private void SelectMenuOption()
        {
            // Row 0 sets OnlineMode false after the reset, row 1 only opens the difficulty list,
            // row 2 changes to Game1.HSScreen, and row 3 sets the inherited Quit flag.
            switch (MenuSelectedIndex)
            {
                case 0:
                    Transition.ChangeScreen(Game1.MainGameScreen);
                    MainGame.CGame.TotallyResetGame();
                    ChessGame.OnlineMode = false;
                    break;

                case 1:
                    DifficultyMode = true;
                    break;

                case 2:
                    Transition.ChangeScreen(Game1.HSScreen);
                    break;

                case 3:
                    Quit = true;
                    break;
            }
        }

        
        private void GoToBuyScreen()
        {
            Transition.ChangeScreen(Game1.buyScreen);
        }

        private void DrawText(SpriteBatch sprite)
        {
            if (DifficultyMode)
                DrawMenuText(sprite, ref DifficultyMenuOptions, DifficultyMenuIndex);
            else
                DrawMenuText(sprite, ref MenuOptions, MenuSelectedIndex);
        }

        /// <summary>
        /// Each option is drawn twice: a shadow one pixel down and right, then the coloured text
        /// over it. Both scales are 0.7, so the selected row differs only in colour.
        /// </summary>
        private void DrawMenuText(SpriteBatch sprite, ref List<string> Options, int SelectedIndex)
        {
            for (int i = 0; i < Options.Count; i++)
            {
                if (i != SelectedIndex)
                {
                    sprite.DrawString(GlobalModelLibrary.Font, Options[i], TextOffset + (YOffset * i) + Vector2.One, UnselectedShandowColor, 0, Vector2.Zero, TextScale, SpriteEffects.None, 0);
                    sprite.DrawString(GlobalModelLibrary.Font, Options[i], TextOffset + (YOffset * i), UnselectedColor, 0, Vector2.Zero, TextScale, SpriteEffects.None, 0);
                }
                else
                {
                    sprite.DrawString(GlobalModelLibrary.Font, Options[i], TextOffset + (YOffset * i) + Vector2.One, SelectedShadowColor, 0, Vector2.Zero, SelectedTextScale, SpriteEffects.None, 0);
                    sprite.DrawString(GlobalModelLibrary.Font, Options[i], TextOffset + (YOffset * i), SelectedColor, 0, Vector2.Zero, SelectedTextScale, SpriteEffects.None, 0);
                }
            }
        }
    }
}
