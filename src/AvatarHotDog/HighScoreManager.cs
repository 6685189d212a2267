using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Highscores;

using Avatar_Jetpack;
using System;

namespace AvatarHotDog
{

    /// <summary>
    /// Tracks the signed-in player's win and loss totals on top of the saved score tables, and
    /// draws the top ten global lines plus the player's own line.
    /// </summary>
    public class HighScoreManager
    {
        private int TotalLosses = 0;
        Highscore[] LocalScores = new Highscore[20];
        public int TotalWins = 0;

        // This is true if some information on the user has already been found
        // if we are able to get some information about this user and he won some rounds in the past we
        // will grant him the wins he got in the past, and keep track of the new wins
        public bool LocalInfoFound = false;
        /// <summary>
        /// Both tables hold 20 entries, but Draw only shows the first 10 global entries and 1 local
        /// entry.
        /// </summary>
        Highscore[] GlobalScores = new Highscore[20];
        int NumGlobalScores = 0;
        int NumLocalScores = 0;

        public HighscoreComponent hsc;          // the HighScoreComponent
        private Color SelectedColor = new Color(55, 183, 211);
        private Color UnselectedColor = new Color(250, 247, 200);

        public void Initilize(Microsoft.Xna.Framework.Game G, ContentManager Content)
        {


        }

        public void InitilizeHSCompotent(Microsoft.Xna.Framework.Game G)
        {

            hsc = new HighscoreComponent(G, "Checkers", "CheckersMassage");
            // no information on the user has been found yet
            LocalInfoFound = false;

            // Storage is requested only after the component is built, so FindLocalInfo has to wait
            // until hsc.storage_ is set.
            hsc.GoodToGetStorage = true;

            hsc.Enabled = true;
            TotalWins = 0;
            TotalLosses = 0;
            // The local table is replaced here but the global table is kept, so earlier global
            // results stay in memory until GetHighScores reloads them.
            LocalScores = new Highscore[20];
            hsc.playerIndex = Avatar_Jetpack.Game1.GameHelper.FirstPlayerIndex;
        }

        public void Update(GameTime gameTime)
        {
            hsc.Update(gameTime);
        }

        // when the user wins a game he will go here, we will check that we are in the right mode,
        // that we have a valid storage container, record the new information and save it
        public void AddWin(PlayerIndex index)
        {
            // Trial mode and missing storage both drop the result without counting it, so a loss
            // in trial mode never reaches TotalLosses.
            if (Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode == false)
                if (HighscoreComponent.Global.storage_ != null)
                {
                    TotalWins++;
                    // The count goes up even before LocalInfoFound is set, but it is only saved
                    // once earlier results are merged. That way a save never writes totals that
                    // leave out the player's past games.
                    if (LocalInfoFound)
                    {
                        hsc.AddScore(index, TotalWins, TotalLosses);
                        MessageSystem.AddSecretMessage("Win Recorded");
                    }
                }

        }

        // when the user loses a game he will go here, we will check that we are in the right mode,
        // that we have a valid storage container, record the new information and save it
        public void AddLoss(PlayerIndex index)
        {
            if (Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode == false)
                if (HighscoreComponent.Global.storage_ != null)
                {
                    TotalLosses++;
                    if (LocalInfoFound)
                    {
                        hsc.AddScore(index, TotalWins, TotalLosses);
                        MessageSystem.AddSecretMessage("Loss Recorded");
                    }
                }
        }

        public void AddHighScore(int Score, PlayerIndex Index)
        {

        }


        public void StopNow()
        {
            hsc.Enabled = false;
        }

        // this function will try to find some information on the current user, who won in the past
        // and how many games he won
        public void FindLocalInfo()
        {
            // Runs at most once per session after LocalInfoFound is set. Calling it again before
            // then adds the local rows to the totals a second time.
            if (LocalInfoFound == false)
                if (hsc.storage_ != null)
                {
                    GetHighScores();
                    string ID = NameFromPlayer(Game1.GameHelper.FirstPlayerIndex);

                    // don't search for information if this user is a guest
                    if (ID != "Guest")
                    {
                        // first we'll look in the local scores list
                        for (int i = 0; i < NumLocalScores; ++i)
                        {
                            if (LocalScores[i] != null)
                            {
                                // Local rows are added to the running totals, so two matching
                                // local rows add up. With 3 wins now and a saved 5, TotalWins
                                // becomes 8.
                                if (LocalScores[i].Gamer == ID)
                                {
                                    LocalInfoFound = true;
                                    TotalWins += LocalScores[i].Wins;
                                    TotalLosses += LocalScores[i].Loses;
                                }
                            }
                        }

                        // now we look in the global scores, to see if there might be a better match
                        for (int i = 0; i < NumGlobalScores; ++i)
                        {
                            if (GlobalScores[i] != null)
                            {
                                if (GlobalScores[i].Gamer == ID)
                                {
                                    // Global rows only raise a total and never add to it. A global
                                    // 6 wins against a local total of 8 leaves 8.
                                    if (GlobalScores[i].Wins > TotalWins)
                                    {
                                        TotalWins = GlobalScores[i].Wins;
                                    }
                                    if (GlobalScores[i].Loses > TotalLosses)
                                    {
                                        TotalLosses = GlobalScores[i].Loses;
                                    }
                                }
                            }
                        }

                        // Even with no matching row, a file that has been read means the player
                        // truly has no history. Later wins can then be saved starting from zero.
                        if (hsc.HasReadFile)
                        {
                            LocalInfoFound = true;
                        }
                    }
                }

        }

        // converts a PlayerIndex to a string
        public static string NameFromPlayer(PlayerIndex player)
        {
            // Returned when no signed-in gamer has this index. FindLocalInfo skips the lookup for
            // that name.
            var name = "Guest";
            foreach (var gamer in SignedInGamer.SignedInGamers)
            {
                if (gamer.PlayerIndex == player)
                {
                    name = gamer.Gamertag;
                    break;
                }
            }
            return name;
        }

        public void GetHighScores()
        {

            if (HighscoreComponent.Global != null)
                if (HighscoreComponent.Global.storage_ != null)
                {
                    // loads in the local and global scores
                    NumGlobalScores = HighscoreComponent.Global.GetHighscores(GlobalScores);
                    NumLocalScores = HighscoreComponent.Global.GetHighscores(LocalScores, Game1.GameHelper.FirstPlayerIndex);

                    // this makes sure there are no duplicate gamers, if there are, it keeps only the higher score (more wins)
                    HighscoreComponent.Global.PurgeDuplicates(Game1.GameHelper.FirstPlayerIndex);

                }

        }

        public void Draw(Vector2 OffsetPos)
        {


            // With both tables empty, only the overlay is drawn.
            if ((NumLocalScores > 0) || (NumGlobalScores > 0))
            {
                float startX = 0, startY = 0;
                float YSpacing = 33;
                float Size = 0.4f;
                string scoreString;
                // Horizontal offset of the W/L column from the name column.
                float ScoreColumnOffset = 280.0f;
                // Any exception while drawing the names ends the score text for this frame without
                // reporting it.
                try
                {
                    // draw the top 10 global scores
                    for (int i = 0; i < Math.Min(10, NumGlobalScores); i++)
                    {
                        scoreString = GlobalScores[i].Wins.ToString() + "W/" + GlobalScores[i].Loses.ToString() + "L";
                        Game1.spriteBatch.DrawString(GlobalModelLibrary.Font,
                       (i + 1).ToString() + ") " + GlobalScores[i].Gamer.ToString(), new Vector2(startX, startY + i * YSpacing) + OffsetPos, UnselectedColor, 0,
                       Vector2.Zero, Size, SpriteEffects.None, 0);
                        Game1.spriteBatch.DrawString(GlobalModelLibrary.Font, scoreString, new Vector2(startX + ScoreColumnOffset, startY + i * YSpacing) + OffsetPos, UnselectedColor, 0,
                                        Vector2.Zero, Size, SpriteEffects.None, 0);

                    }
                    // draw the local score
                    startY = 390;
                    for (int i = 0; i < Math.Min(1, NumLocalScores); i++)
                    {
                        scoreString = LocalScores[i].Wins.ToString() + "W/" + LocalScores[i].Loses.ToString() + "L";
                        Game1.spriteBatch.DrawString(GlobalModelLibrary.Font,
                       LocalScores[i].Gamer.ToString(), new Vector2(startX, startY + i * YSpacing) + OffsetPos, SelectedColor, 0,
                       Vector2.Zero, Size, SpriteEffects.None, 0);
                        Game1.spriteBatch.DrawString(GlobalModelLibrary.Font, scoreString, new Vector2(startX + ScoreColumnOffset, startY + i * YSpacing) + OffsetPos, SelectedColor, 0,
                                        Vector2.Zero, Size, SpriteEffects.None, 0);
                    }
                }

                catch (Exception)
                {
                }

            }
            else
            {
                Game1.spriteBatch.Draw(GlobalModelLibrary.NoHighScoresOverlay, Vector2.Zero, Color.White);
            }

        }


    }
}
