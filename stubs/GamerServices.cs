// Stand-in for Microsoft.Xna.Framework.GamerServices (XNA 3.1): the Xbox LIVE Guide, sign-in,
// marketplace and trial services are not here. The Guide answers at once, no online profile signs
// in, and the game stays in trial unless a test's own call turns SimulateTrialMode off.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon { None, Error, Warning, Alert }

    public static class Guide
    {
        /// <summary>Trial (unpaid) unless a test turns it off.</summary>
        public static bool SimulateTrialMode = true;
        public static bool IsTrialMode { get { return SimulateTrialMode; } }
        public static bool IsVisible { get; private set; }

        class Answer : IAsyncResult
        {
            public object Value;
            public object AsyncState { get; set; }
            public WaitHandle AsyncWaitHandle { get { return new ManualResetEvent(true); } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }

        static IAsyncResult Complete(object value, AsyncCallback callback, object state)
        {
            var result = new Answer { Value = value, AsyncState = state };
            IsVisible = true;
            try { if (callback != null) callback(result); }
            finally { IsVisible = false; }
            return result;
        }

        /// <summary>
        /// Writes the box as a trace line and answers the focus button, as if A were pressed on
        /// it; a box with no button to press is dismissed (null).
        /// </summary>
        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons, int focusButton,
            MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            Trace.WriteLine(title + ": " + text);
            bool pressable = focusButton >= 0 && focusButton < new List<string>(buttons).Count;
            return Complete(pressable ? focusButton : (int?)null, callback, state);
        }

        public static int? EndShowMessageBox(IAsyncResult result) { return (int?)((Answer)result).Value; }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            Trace.WriteLine("Sign-in panel requested; no online service here.");
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
            Trace.WriteLine("Marketplace requested; no purchase service here, the game stays in trial.");
        }

        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            return Complete(new StorageDevice(), callback, state);
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result) { return (StorageDevice)((Answer)result).Value; }
    }

    public class GamerPrivileges
    {
        public bool AllowOnlineSessions;
    }

    public class Gamer
    {
        public string Gamertag;
        public static SignedInGamerCollection SignedInGamers = new SignedInGamerCollection();
    }

    public class SignedInGamer : Gamer
    {
        public PlayerIndex PlayerIndex;
        public bool IsSignedInToLive;
        public GamerPrivileges Privileges = new GamerPrivileges();
    }

    /// <summary>Empty at start; a test may sign a gamer in with Add.</summary>
    public class SignedInGamerCollection : IEnumerable<SignedInGamer>
    {
        readonly List<SignedInGamer> gamers = new List<SignedInGamer>();
        public int Count { get { return gamers.Count; } }
        public SignedInGamer this[PlayerIndex index] { get { return gamers.Find(g => g.PlayerIndex == index); } }
        public void Add(SignedInGamer gamer) { gamers.Add(gamer); }
        public void Clear() { gamers.Clear(); }
        public IEnumerator<SignedInGamer> GetEnumerator() { return gamers.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
