/*
 * Drives the game's screens through the fixture: starting on the intro, menu navigation with
 * wrap-around, the Practice and Online entries, the buy screen in trial mode, the scores screen,
 * exit, and the screen transition. One test creates virtual SDL joysticks and pumps MonoGame's
 * private SDL loop to press Start on the fourth pad. Many tests begin with Fixture.Menu and use
 * Press, which waits out any transition. Tests that change shared statics, such as
 * FirstPlayerIndex, trial mode, the Exiting handler and Quit, set them back before ending.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Avatar_Jetpack;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Tests
{
    [Collection("Game")]
    public class ScreenTests
    {
        readonly GameFixture Fixture;

        public ScreenTests(GameFixture fixture)
        {
            Fixture = fixture;
        }

        [Fact]
        public void GameStartsOnTheIntroAndEnterOpensTheMenu()
        {
            // Three frames on the intro confirm a 1280-wide back buffer, loaded menu models and
            // playing music before Enter opens the main menu.
            Fixture.Run(() =>
            {
                Game1.GameScreenStack.Clear();
                Game1.GameScreenStack.Push(Game1.Introscreen);
            });
            Fixture.Frames(3);
            Assert.Same(Game1.Introscreen, Game1.GameScreenStack.Peek());
            Assert.Equal(1280, Game1.graphics.GraphicsDevice.PresentationParameters.BackBufferWidth);
            Assert.NotNull(GlobalModelLibrary.TransitionModel);
            Assert.NotNull(GlobalModelLibrary.MenuSelect);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);

            Fixture.Press(Keys.Enter);
            Assert.Same(Game1.MainMenuScreen, Game1.GameScreenStack.Peek());
        }

        /// <summary>
        /// These delegates match the native SDL functions that are called through pointers taken
        /// from MonoGame's loaded SDL library.
        /// </summary>
        delegate int AttachVirtual(int type, int axes, int buttons, int hats);
        delegate IntPtr OpenJoystick(int index);
        delegate int SetVirtualButton(IntPtr joystick, int button, byte value);
        delegate int DetachVirtual(int index);

        [Fact]
        public void StartOnTheFourthPadOpensTheMenuForPlayerFour()
        {
            // Four virtual SDL game controllers, the fourth holding Start (button 6), read by
            // MonoGame as pads One to Four when the game's SDL event loop runs.
            IntPtr sdl = (IntPtr)typeof(Game).Assembly.GetType("Sdl").GetField("NativeLibrary", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);
            // Finds the named export in that library and wraps it as a delegate of type T.
            T Export<T>(string name) => Marshal.GetDelegateForFunctionPointer<T>(NativeLibrary.GetExport(sdl, name));
            object platform = typeof(Game).GetField("Platform", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Fixture.Game);
            // SdlRunLoop is MonoGame's private event pump, and invoking it refreshes GamePad state
            // without running a full frame.
            MethodInfo pump = platform.GetType().GetMethod("SdlRunLoop", BindingFlags.Instance | BindingFlags.NonPublic);
            Fixture.Run(() =>
            {
                Game1.GameScreenStack.Clear();
                Game1.GameScreenStack.Push(Game1.Introscreen);
                IntPtr pad = IntPtr.Zero;
                // Each call attaches a device with type 1, 6 axes, 15 buttons and no hats and
                // opens it, and only the last handle, the fourth pad, is kept.
                for (int i = 0; i < 4; i++)
                    pad = Export<OpenJoystick>("SDL_JoystickOpen")(Export<AttachVirtual>("SDL_JoystickAttachVirtual")(1, 6, 15, 0));
                Export<SetVirtualButton>("SDL_JoystickSetVirtualButton")(pad, 6, 1);
                pump.Invoke(platform, null);
                Assert.Equal(ButtonState.Pressed, GamePad.GetState(PlayerIndex.Four).Buttons.Start);
                Game1.Introscreen.Update(new GameTime());
                // Detaching from the highest index down and pumping again removes the pads before
                // other tests read input.
                for (int i = 3; i >= 0; i--)
                    Export<DetachVirtual>("SDL_JoystickDetachVirtual")(i);
                pump.Invoke(platform, null);
            });
            while (MenuScreen.Transition.Active)
                Fixture.Frames(1);
            Assert.Equal(PlayerIndex.Four, Game1.GameHelper.FirstPlayerIndex);
            Assert.Same(Game1.MainMenuScreen, Game1.GameScreenStack.Peek());
            // FirstPlayerIndex is shared, so it is set back to pad One.
            Game1.GameHelper.FirstPlayerIndex = PlayerIndex.One;
        }

        /// <summary>
        /// The worked numbers: Y = 2.7075 gives row 0, and Y = 2.7075 − 3 × 0.565 = 1.0125 gives
        /// row 3. Rounding absorbs float error.
        /// </summary>
        static int SelectedRow()
        {
            // The selector piece moves down about 0.565 units a row from 2.7075.
            return (int)System.Math.Round((MenuScreen.CheckerSelector.Position.Y - 2.7075f) / -.5649998f);
        }

        [Fact]
        public void MenuStepsWrapAroundAndBackReturnsToTheIntro()
        {
            // From row 0, Up wraps to row 3 and Down wraps back to 0, and B returns to the intro.
            Fixture.Menu();
            Fixture.Press(Keys.Up);
            Fixture.Frames(1);
            Assert.Equal(3, SelectedRow());
            Fixture.Press(Keys.Down);
            Fixture.Frames(1);
            Assert.Equal(0, SelectedRow());

            Fixture.Press(Keys.B);
            Assert.Same(Game1.Introscreen, Game1.GameScreenStack.Peek());
        }

        [Fact]
        public void PracticeStartsAnOfflineGameAndBReturns()
        {
            // OnlineMode starts true so the assert shows that Practice clears it.
            ChessGame.OnlineMode = true;
            Fixture.Menu();
            Fixture.Press(Keys.Enter);
            Assert.Same(Game1.MainGameScreen, Game1.GameScreenStack.Peek());
            Assert.False(ChessGame.OnlineMode);

            Fixture.Press(Keys.B);
            Assert.Same(Game1.MainMenuScreen, Game1.GameScreenStack.Peek());
        }

        [Fact]
        public void OnlineOpensTheBuyScreenInTrialAndExpertStoresTwoOtherwise()
        {
            // With trial mode simulated, Down, Enter, Down, Enter reach the buy screen. Enter
            // there leaves trial mode on, and B returns to the main menu.
            Fixture.Menu();
            Fixture.Press(Keys.Down);
            Fixture.Press(Keys.Enter);
            Fixture.Press(Keys.Down);
            Fixture.Press(Keys.Enter);
            Assert.Same(Game1.buyScreen, Game1.GameScreenStack.Peek());
            Fixture.Press(Keys.Enter);
            Assert.True(Guide.IsTrialMode);
            Fixture.Press(Keys.B);
            Assert.Same(Game1.MainMenuScreen, Game1.GameScreenStack.Peek());

            // Trial mode is restored in finally even if Press throws. The menu keeps its
            // selection, so one Enter starts the online game with the first session property set
            // to 2.
            Guide.SimulateTrialMode = false;
            try
            {
                Fixture.Press(Keys.Enter);
            }
            finally
            {
                Guide.SimulateTrialMode = true;
            }
            Assert.Same(Game1.MainGameScreen, Game1.GameScreenStack.Peek());
            Assert.True(ChessGame.OnlineMode);
            Assert.Equal(2, MainGame.CGame.sessionProperties[0]);
        }

        [Fact]
        public void ScoresShowTheSavedScoresRankedAndBReturns()
        {
            Fixture.Menu();
            Fixture.Frames(1);
            // The menu's background task reads the score file.
            for (int i = 0; i < 200 && !Game1.HSManager.hsc.HasReadFile; i++)
                Fixture.Frames(1);
            Fixture.Press(Keys.Down);
            Fixture.Press(Keys.Down);
            Fixture.Press(Keys.Enter);
            Assert.Same(Game1.HSScreen, Game1.GameScreenStack.Peek());
            // After one frame the fixture's rows, Bob 4, Ann 9 and Cid 6, show ranked by wins as
            // Ann, Cid and Bob.
            Fixture.Frames(1);

            var shown = (Highscores.Highscore[])GameFixture.Get(Game1.HSManager, "GlobalScores");
            Assert.Equal(3, GameFixture.Get(Game1.HSManager, "NumGlobalScores"));
            Assert.Equal(new[] { "Ann", "Cid", "Bob" }, new[] { shown[0].Gamer, shown[1].Gamer, shown[2].Gamer });

            Fixture.Press(Keys.B);
            Assert.Same(Game1.MainMenuScreen, Game1.GameScreenStack.Peek());
        }

        [Fact]
        public void ExitEndsTheGameLoop()
        {
            bool exiting = false;
            // The handler cancels the exit, so the shared game keeps running after the test.
            System.EventHandler<Microsoft.Xna.Framework.ExitingEventArgs> handler = (sender, e) => { exiting = true; e.Cancel = true; };
            Fixture.Game.Exiting += handler;
            Fixture.Menu();
            // Up from row 0 wraps to the last entry, whose Enter makes the next frame raise
            // Exiting. Quit is reset afterwards so the menu does not try to exit again.
            Fixture.Press(Keys.Up);
            Fixture.Press(Keys.Enter);
            Fixture.Frames(1);
            Fixture.Game.Exiting -= handler;
            Game1.MainMenuScreen.Quit = false;
            Assert.True(exiting);
        }

        [Fact]
        public void TransitionChangesScreenOnlyOnceItCoversTheScreen()
        {
            Fixture.Menu();
            Fixture.Run(() =>
            {
                var device = Game1.graphics.GraphicsDevice;
                // The second ChangeScreen, made while the first transition is active, does not
                // replace it, so HSScreen ends on top.
                MenuScreen.Transition.ChangeScreen(Game1.HSScreen);
                MenuScreen.Transition.ChangeScreen(Game1.buyScreen);
                // After 14 PreDraw calls the stack still holds only the intro and menu, and the
                // push happens only when the transition completes.
                for (int i = 0; i < 14; i++)
                    MenuScreen.Transition.PreDraw(MainGame.GameCamera, device);
                Assert.Equal(2, Game1.GameScreenStack.Count);
                while (MenuScreen.Transition.Active)
                    MenuScreen.Transition.PreDraw(MainGame.GameCamera, device);
                Assert.Equal(3, Game1.GameScreenStack.Count);
                Assert.Same(Game1.HSScreen, Game1.GameScreenStack.Peek());
            });
        }
    }
}
