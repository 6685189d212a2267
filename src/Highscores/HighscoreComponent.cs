namespace Highscores
{
    /// <summary>
    /// Delegate for the HighscoresChanged event
    /// </summary>
    public delegate void HighscoresChanged(HighscoreComponent sender, Highscore highestScore);
}
