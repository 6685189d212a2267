/*
 * Sets up the game's shared statics and screens, then each frame updates and draws the screen on
 * top of GameScreenStack. Initialize creates the input helper, the background task worker and the
 * high-score manager. LoadContent fills GlobalModelLibrary before anything reads its assets,
 * builds the camera, loads every screen once and pushes the intro screen. Screens reach each other
 * only through these statics, and screen changes push or pop the stack.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AvatarHotDog;
using PririVo.Runtime.Support;

namespace Avatar_Jetpack
{
    /// <summary>
    /// The game: holds the shared statics, loads every asset and runs the top screen of
    /// GameScreenStack.
    /// </summary>
    public class Game1 : Game
    {
        public static GraphicsDeviceManager graphics;
        public static SpriteBatch spriteBatch;
        public static InputHelper GameHelper;
        public static HighScoreManager HSManager;
        public static TaskManager multiThreading;
        public static Stack<GameScreen> GameScreenStack = new Stack<GameScreen>();
        public static IntroScreen Introscreen;
        public static MenuScreen MainMenuScreen;
        public static MainGame MainGameScreen;
        public static HighScoreScreen HSScreen;
        public static BuyScreen buyScreen;
        MessageSystem Messages;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            // This is a 1280x720 back buffer; the transition's render target is sized from it, and
            // the screens draw their full-screen background at the origin.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";
        }

        protected override void Initialize()
        {
            GameHelper = new InputHelper();
            multiThreading = new TaskManager();
            HSManager = new HighScoreManager();
            HSManager.InitilizeHSCompotent(this);
            Components.Add(new GuideFunctions(this));
            base.Initialize();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // This has to come first: MessageSystem takes GlobalModelLibrary.Font, and the screens
            // draw its textures.
            new GlobalModelLibrary().Load(Content);
            Messages = new MessageSystem(GlobalModelLibrary.Font, spriteBatch);

            MainGame.GameCamera = new AvatarCamera();
            MainGame.GameCamera.Initilize(GraphicsDevice);
            // The camera is created before the screens because their Draw methods read
            // MainGame.GameCamera.
            MainGame.GameCamera.Update();

            MainMenuScreen = new MenuScreen();
            MainMenuScreen.LoadContent(Content);
            Introscreen = new IntroScreen();
            Introscreen.LoadContent(Content);
            MainGameScreen = new MainGame();
            MainGameScreen.LoadContent(Content);
            HSScreen = new HighScoreScreen();
            HSScreen.LoadContent(Content);
            buyScreen = new BuyScreen();
            buyScreen.LoadContent(Content);
            // Stack.Peek throws on an empty stack, so a screen must be pushed before the first
            // Update.
            GameScreenStack.Push(Introscreen);
        }

        protected override void Update(GameTime gameTime)
        {
            // Input is read before the screen updates, so CheckInput compares this frame with the
            // previous one.
            GameHelper.Update();
            GameScreenStack.Peek().Update(gameTime);
            if (GameScreenStack.Peek().Quit)
                Exit();
            Messages.Update();
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            GameScreenStack.Peek().Draw(gameTime, ref spriteBatch);
            // Messages get a batch of their own after the screen, so they appear over every
            // screen.
            spriteBatch.Begin();
            Messages.Draw();
            spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
