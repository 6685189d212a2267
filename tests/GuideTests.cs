/*
 * Checks sign-in requests from GuideFunctions by counting the trace lines that begin "Sign-in
 * panel" while an action runs. It also checks the stored WantToSignIn flag, and that
 * NameFromPlayer returns the signed-in gamertag or "Guest".
 */
using System.Collections.Generic;
using System.Diagnostics;
using Avatar_Jetpack;
using AvatarHotDog;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace Tests
{
    [Collection("Game")]
    public class GuideTests
    {
        readonly GameFixture Fixture;

        public GuideTests(GameFixture fixture)
        {
            Fixture = fixture;
        }

        /// <summary>
        /// Keeps every message passed to Write or WriteLine, one entry per call.
        /// </summary>
        class Lines : TraceListener
        {
            public List<string> Written = new List<string>();
            public override void Write(string message) { Written.Add(message); }
            public override void WriteLine(string message) { Written.Add(message); }
        }

        /// <summary>
        /// The listener is removed in finally so that a failing action does not leave it attached
        /// to the global Trace listeners.
        /// </summary>
        int SignInRequests(System.Action action)
        {
            var lines = new Lines();
            Trace.Listeners.Add(lines);
            try
            {
                action();
            }
            finally
            {
                Trace.Listeners.Remove(lines);
            }
            return lines.Written.FindAll(line => line.StartsWith("Sign-in panel")).Count;
        }

        [Fact]
        public void SignInAnswerRequestsThePanelOnTheNextUpdate()
        {
            // After the invalid-profile answer the flag is raised, two frames produce exactly one
            // request, and the flag is cleared, so the request is made once and not on every
            // Update.
            GuideFunctions.ActivateInvalidOnlineProfile();
            Assert.True(GuideFunctions.WantToSignIn);
            Assert.Equal(1, SignInRequests(() => Fixture.Frames(2)));
            Assert.False(GuideFunctions.WantToSignIn);

            GuideFunctions.ActivateGamerPrivilegesExceptionNotification();
            // A GuideFunctions created after the privileges notification also issues one request
            // across two Updates.
            var guide = new GuideFunctions(Fixture.Game);
            Assert.Equal(1, SignInRequests(() => { guide.Update(new GameTime()); guide.Update(new GameTime()); }));
        }

        [Fact]
        public void DismissedBoxRequestsNothing()
        {
            // With no button to press, the box can only be dismissed.
            Guide.BeginShowMessageBox("Title", "Text", new List<string>(), 0, MessageBoxIcon.Alert, GuideFunctions.ShowSignIn, null);
            Assert.False(GuideFunctions.WantToSignIn);
            // The flag stays false, so an Update on a new GuideFunctions makes no request.
            Assert.Equal(0, SignInRequests(() => new GuideFunctions(Fixture.Game).Update(new GameTime())));
        }

        [Fact]
        public void NameFromPlayerGivesTheGamertagOrGuest()
        {
            Gamer.SignedInGamers.Add(new SignedInGamer { Gamertag = "Ann", PlayerIndex = PlayerIndex.Two });
            try
            {
                Assert.Equal("Ann", HighScoreManager.NameFromPlayer(PlayerIndex.Two));
                Assert.Equal("Guest", HighScoreManager.NameFromPlayer(PlayerIndex.One));
            }
            finally
            {
                // Cleared in finally so the added gamer does not reach other tests that read the
                // static list.
                Gamer.SignedInGamers.Clear();
            }
        }
    }
}
