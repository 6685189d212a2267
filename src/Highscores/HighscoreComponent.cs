using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;

namespace Highscores
{
    /// <summary>
    /// Delegate for the HighscoresChanged event
    /// </summary>
    public delegate void HighscoresChanged(HighscoreComponent sender, Highscore highestScore);

    /// <summary>
    /// Keeps the score tables in a file on a storage device, one Encode line a score. The global
    /// table is every score known; scores recorded here by AddScore are also local.
    /// </summary>
    public class HighscoreComponent : GameComponent
    {
        public static HighscoreComponent Global;
        public static string HostType = Environment.MachineName;

        public event HighscoresChanged HighscoresChanged;
        public bool GoodToGetStorage = false;
        public PlayerIndex playerIndex = PlayerIndex.One;
        public StorageDevice storage_;
        public bool HasReadFile = false;

        string ContainerName;
        string FileName;
        // Every score known, ranked by Highscore.CompareTo; also the lock for the tables.
        List<Highscore> Scores = new List<Highscore>();
        bool Changed = false;

        public HighscoreComponent(Game game, string containerName, string fileName)
            : base(game)
        {
            ContainerName = containerName;
            FileName = fileName;
            Global = this;
        }

        public override void Update(GameTime gameTime)
        {
            if (!Enabled)
                return;
            if (storage_ == null && GoodToGetStorage)
                storage_ = Guide.EndShowStorageDeviceSelector(Guide.BeginShowStorageDeviceSelector(playerIndex, null, null));
            if (storage_ == null || !storage_.IsConnected)
                return;
            bool read = false;
            lock (Scores)
            {
                using (StorageContainer container = storage_.OpenContainer(ContainerName))
                {
                    string path = Path.Combine(container.Path, FileName);
                    if (!HasReadFile)
                    {
                        if (File.Exists(path))
                            foreach (string line in File.ReadAllLines(path))
                            {
                                var score = new Highscore();
                                if (score.Decode(line))
                                    Scores.Add(score);
                            }
                        Scores.Sort();
                        HasReadFile = read = true;
                    }
                    if (Changed)
                    {
                        File.WriteAllLines(path, Scores.ConvertAll(score => score.Encode()));
                        Changed = false;
                    }
                }
            }
            if (read)
                OnChanged();
        }

        /// <summary>
        /// Records the player's totals as that gamer's local score, dated now, in place of the
        /// local score recorded before.
        /// </summary>
        public void AddScore(PlayerIndex player, int wins, int loses)
        {
            string gamer = AvatarHotDog.HighScoreManager.NameFromPlayer(player);
            lock (Scores)
            {
                Scores.RemoveAll(score => score.IsLocal && score.Gamer == gamer);
                Scores.Add(new Highscore { When = DateTime.Now, Gamer = gamer, Wins = wins, Loses = loses, IsLocal = true });
                Scores.Sort();
                Changed = true;
            }
            OnChanged();
        }

        public int GetHighscores(Highscore[] space)
        {
            lock (Scores)
                return Fill(space, Scores);
        }

        public int GetHighscores(Highscore[] space, PlayerIndex player)
        {
            string gamer = AvatarHotDog.HighScoreManager.NameFromPlayer(player);
            lock (Scores)
                return Fill(space, Scores.FindAll(score => score.IsLocal && score.Gamer == gamer));
        }

        private static int Fill(Highscore[] space, List<Highscore> scores)
        {
            int count = Math.Min(space.Length, scores.Count);
            for (int i = 0; i < space.Length; i++)
                space[i] = (i < count) ? scores[i] : null;
            return count;
        }

        /// <summary>
        /// Leaves one score per gamer, the best by CompareTo; the list is ranked, so that is the
        /// first one met.
        /// </summary>
        public void PurgeDuplicates(PlayerIndex player)
        {
            var seen = new HashSet<string>();
            lock (Scores)
                if (Scores.RemoveAll(score => !seen.Add(score.Gamer)) > 0)
                    Changed = true;
        }

        private void OnChanged()
        {
            Highscore highest;
            lock (Scores)
                highest = (Scores.Count > 0) ? Scores[0] : null;
            if (HighscoresChanged != null)
                HighscoresChanged(this, highest);
        }
    }
}
