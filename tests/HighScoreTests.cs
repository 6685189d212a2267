/*
 * Tests HighScoreManager together with its highscore component, each test using a storage folder
 * of its own. The constructor points CHECKERS_STORAGE at that folder, turns simulated trial mode
 * off and signs in "Ann" on pad One. Dispose puts back the fixture's folder, trial mode and the
 * game's own global component. Start creates a manager bound to the shared game and runs one
 * Update. The tests check saving and reloading, duplicate purging, skipping lines that fail to
 * decode, trial mode recording nothing, and Highscore's encoding, packet format and ordering.
 */
using System;
using System.IO;
using Avatar_Jetpack;
using AvatarHotDog;
using Highscores;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Xunit;

namespace Tests
{
    /// <summary>
    /// HighScoreManager and its component as the game joins them, with trial off, a signed-in
    /// gamer and storage in a folder of the test's own.
    /// </summary>
    [Collection("Game")]
    public class HighScoreTests : IDisposable
    {
        readonly GameFixture Fixture;
        /// <summary>
        /// A separate folder keeps these files apart from the fixture's three-gamer score file.
        /// </summary>
        readonly string Storage = Path.Combine(Path.GetTempPath(), "checkers-hs-" + Guid.NewGuid().ToString("N"));
        string ScoreFile { get { return Path.Combine(Storage, "Checkers", "CheckersMassage"); } }

        public HighScoreTests(GameFixture fixture)
        {
            Fixture = fixture;
            Environment.SetEnvironmentVariable("CHECKERS_STORAGE", Storage);
            Guide.SimulateTrialMode = false;
            Game1.GameHelper.FirstPlayerIndex = PlayerIndex.One;
            Gamer.SignedInGamers.Add(new SignedInGamer { Gamertag = "Ann", PlayerIndex = PlayerIndex.One });
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("CHECKERS_STORAGE", GameFixture.Storage);
            Guide.SimulateTrialMode = true;
            Gamer.SignedInGamers.Clear();
            // Each Start builds a new component, and this line sets Global back to the game's own
            // component.
            HighscoreComponent.Global = Game1.HSManager.hsc;
        }

        void SaveLines(params string[] lines)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ScoreFile));
            File.WriteAllLines(ScoreFile, lines);
        }

        /// <summary>
        /// LineThatDoesNotDecodeIsSkipped checks HasReadFile right after Start, so the file has
        /// been read by the time Start returns.
        /// </summary>
        HighScoreManager Start()
        {
            var manager = new HighScoreManager();
            manager.InitilizeHSCompotent(Fixture.Game);
            manager.Update(new GameTime());
            return manager;
        }

        [Fact]
        public void WinSavedIsReadBackByANewComponent()
        {
            // Two wins and a loss are saved by the next Update, and a second manager reads them
            // back as two wins and one row with one loss.
            HighScoreManager manager = Start();
            manager.FindLocalInfo();
            manager.AddWin(PlayerIndex.One);
            manager.AddWin(PlayerIndex.One);
            manager.AddLoss(PlayerIndex.One);
            manager.Update(new GameTime());

            HighScoreManager restarted = Start();
            restarted.FindLocalInfo();
            Assert.Equal(2, restarted.TotalWins);
            var space = new Highscore[20];
            Assert.Equal(1, restarted.hsc.GetHighscores(space));
            Assert.Equal(1, space[0].Loses);
        }

        [Fact]
        public void FindLocalInfoAddsLocalRowsAndOnlyRaisesFromGlobalRows()
        {
            // The file holds 6 wins for Ann. Locally, 5 plus three AddWin calls gives 8, which
            // beats 6, so 8 stays. A manager with no local score takes 6 from the file.
            SaveLines("100;Ann;6;0");
            HighScoreManager manager = Start();
            manager.hsc.AddScore(PlayerIndex.One, 5, 0);
            for (int i = 0; i < 3; i++)
                manager.AddWin(PlayerIndex.One);
            manager.FindLocalInfo();
            Assert.Equal(8, manager.TotalWins);

            HighScoreManager globalOnly = Start();
            globalOnly.FindLocalInfo();
            Assert.Equal(6, globalOnly.TotalWins);
        }

        [Fact]
        public void PurgeDuplicatesKeepsTheBetterRowAndSavesIt()
        {
            // Ann's rows with 3 and 7 wins collapse to the 7-win row, which ranks above Bob's 4.
            // After the Update the file holds two lines.
            SaveLines("100;Ann;3;0", "200;Bob;4;0", "300;Ann;7;1");
            HighScoreManager manager = Start();
            manager.hsc.PurgeDuplicates(PlayerIndex.One);
            var space = new Highscore[20];
            Assert.Equal(2, manager.hsc.GetHighscores(space));
            Assert.Equal(new[] { "Ann", "Bob" }, new[] { space[0].Gamer, space[1].Gamer });
            Assert.Equal(7, space[0].Wins);
            Assert.Null(space[2]);
            manager.Update(new GameTime());
            Assert.Equal(2, File.ReadAllLines(ScoreFile).Length);
        }

        [Fact]
        public void LineThatDoesNotDecodeIsSkipped()
        {
            // "garbage" and Bob's non-numeric wins field fail to decode, leaving one row, and the
            // file still counts as read.
            SaveLines("100;Ann;3;0", "garbage", "200;Bob;x;0");
            HighScoreManager manager = Start();
            Assert.True(manager.hsc.HasReadFile);
            Assert.Equal(1, manager.hsc.GetHighscores(new Highscore[20]));
        }

        [Fact]
        public void TrialModeRecordsNothing()
        {
            // In trial mode the win is not counted and no file is written.
            Guide.SimulateTrialMode = true;
            HighScoreManager manager = Start();
            manager.FindLocalInfo();
            manager.AddWin(PlayerIndex.One);
            manager.Update(new GameTime());
            Assert.Equal(0, manager.TotalWins);
            Assert.False(File.Exists(ScoreFile));
        }

        [Fact]
        public void ScoreLineRoundTripsAndANameWithTheSeparatorFails()
        {
            var score = new Highscore { When = new DateTime(2009, 5, 1), Gamer = "Ann", Wins = 4, Loses = 2 };
            var decoded = new Highscore();
            Assert.True(decoded.Decode(score.Encode()));
            Assert.Equal(new object[] { score.When, "Ann", 4, 2 }, new object[] { decoded.When, decoded.Gamer, decoded.Wins, decoded.Loses });

            // ";" separates the fields, so a name containing it makes the encoded line fail to
            // decode.
            score.Gamer = "A;nn";
            Assert.False(new Highscore().Decode(score.Encode()));
        }

        [Fact]
        public void PacketRoundTripsAndCutsLongNames()
        {
            // A 40-character name comes back cut to 32 characters, and three bytes are too few to
            // read a score.
            var score = new Highscore { When = new DateTime(2009, 5, 1), Gamer = new string('n', 40), Wins = 4, Loses = 2 };
            var writer = new PacketWriter();
            Assert.True(score.Write(writer));
            var read = new Highscore();
            Assert.True(read.Read(new PacketReader(((MemoryStream)writer.BaseStream).ToArray())));
            Assert.Equal(new object[] { score.When, new string('n', 32), 4, 2 }, new object[] { read.When, read.Gamer, read.Wins, read.Loses });
            Assert.False(read.Read(new PacketReader(new byte[3])));
        }

        [Fact]
        public void CompareToRanksByWinsThenNewerDateThenName()
        {
            var older = new Highscore { When = new DateTime(2009, 1, 1), Gamer = "Bob", Wins = 5 };
            var newer = new Highscore { When = new DateTime(2009, 2, 1), Gamer = "Bob", Wins = 5 };
            var more = new Highscore { When = new DateTime(2008, 1, 1), Gamer = "Cid", Wins = 6 };
            var sameAnn = new Highscore { When = newer.When, Gamer = "Ann", Wins = 5 };
            var list = new System.Collections.Generic.List<Highscore> { older, newer, sameAnn, more };
            list.Sort();
            Assert.Equal(new[] { more, newer, sameAnn, older }, list);
            Assert.Equal(-1, more.CompareTo(null));
        }
    }
}
