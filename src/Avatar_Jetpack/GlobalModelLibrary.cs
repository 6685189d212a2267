/*
 * Loads the game's board, piece, selector and table models, overlay textures, font and sounds from
 * a ContentManager into static fields that other code can read without holding an instance. Load
 * must run before those fields are used, because each one is null until then. After the graphics,
 * Load calls LoadSounds, which also starts the theme song looping on the MediaPlayer, so calling
 * Load starts music as a side effect.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

namespace Avatar_Jetpack
{
    public class GlobalModelLibrary
    {
        /// <summary>
        /// These fields are static and shared by every instance, so a second Load call reassigns
        /// all of them.
        /// </summary>
        public static Model Board;
        public static Model FullBoard;
        public static Model BlackPiece;
        public static Model WhitePiece;
        public static Model BlackKing;
        public static Model WhiteKing;
        public static Model TransitionModel;
        public static Model Table;
        public static Model MoveOption;
        public static Model PieceOption;

        public static Texture2D SelectPiece;
        public static Texture2D SelectMove;
        public static Texture2D WaitForOpponent;
        public static Texture2D FindingOpponent;
        public static Texture2D AvatarAnimationOptions;
        public static Texture2D Paused;
        public static Texture2D Victory;
        public static Texture2D Defeat;
        public static Texture2D RumbleMeter;
        /// <summary>
        /// Filled from the asset named RumbleBar in Load.
        /// </summary>
        public static Texture2D RumberMeterBar;
        public static Texture2D RumblePurchaseOverlay;
        public static Texture2D Background;

        public static Song MainTheme;
        public static SoundEffect MenuSelect;
        public static Texture2D NoHighScoresOverlay;
        public static Texture2D MustJump;

        public static SpriteFont Font;

        /// <summary>
        /// Asset names are relative to the ContentManager's RootDirectory. A missing or wrongly
        /// typed asset makes Content.Load throw, which leaves every later field unassigned and
        /// skips the sound setup.
        /// </summary>
        public void Load(ContentManager Content)
        {
            MustJump = Content.Load<Texture2D>("Textures/MustJump");
            NoHighScoresOverlay = Content.Load<Texture2D>("Textures/HighScoresOnlineOnly");
            Background = Content.Load<Texture2D>("Textures/Background");

            RumbleMeter = Content.Load<Texture2D>("Textures/RumbleMeter");
            RumberMeterBar = Content.Load<Texture2D>("Textures/RumbleBar");
            RumblePurchaseOverlay=Content.Load<Texture2D>("Textures/RumblePurchaseOverlay");

            PieceOption = Content.Load<Model>("PieceSelector");
            MoveOption = Content.Load<Model>("MoveSelector");

            Paused = Content.Load<Texture2D>("Textures/Pause");

            SelectPiece = Content.Load<Texture2D>("Textures/SelectPiece");
            SelectMove = Content.Load<Texture2D>("Textures/SelectMove");
            WaitForOpponent = Content.Load<Texture2D>("Textures/WaitingForOpponent");
            FindingOpponent = Content.Load<Texture2D>("Textures/LocatingOpponent");

            BlackKing = Content.Load<Model>("BlackKing");
            WhiteKing = Content.Load<Model>("WhiteKing");
            Table = Content.Load<Model>("Table");
            Board = Content.Load<Model>("CheckerBoard");
            FullBoard = Content.Load<Model>("FullBoard");
            BlackPiece = Content.Load<Model>("BlackPiece");
            WhitePiece = Content.Load<Model>("WhitePiece");
            Victory = Content.Load<Texture2D>("Textures/Victory");
            Defeat = Content.Load<Texture2D>("Textures/Defeat");

            Font = Content.Load<SpriteFont>("Font");
            TransitionModel = Content.Load<Model>("TransitionPieces");

            LoadSounds(Content);
        }

        /// <summary>
        /// Volume 0.45 is on MediaPlayer's 0 to 1 scale. IsRepeating is set before Play so the song
        /// loops from its first playthrough.
        /// </summary>
        public void LoadSounds(ContentManager Content)
        {
            MenuSelect = Content.Load<SoundEffect>("Sound/MenuSelect");
            MainTheme = Content.Load<Song>("Sound/Martini");
            MediaPlayer.Volume = 0.45f;
            MediaPlayer.IsRepeating = true;
            MediaPlayer.Play(MainTheme);
        }
    }
}
