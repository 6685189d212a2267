/*
 * Runs one shared Game1 on a background thread that executes queued actions in order, so every
 * call that touches the game goes through Run from the test thread. The constructor points
 * CHECKERS_STORAGE at a fresh temp folder and writes three score lines there before the game is
 * created, so the game starts with them on disk. Run blocks until its action has finished and
 * rethrows any failure wrapped in a new exception. Frames, Press and Menu are built on Run, and
 * Get and Set reach fields by reflection. The assembly attribute makes xUnit run tests one at a
 * time, since they all share the game's static state.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Threading;
using Avatar_Jetpack;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// One Game1 for the whole run, on a thread of its own that holds the GL context; tests hand
    /// it work with Run. The storage folder holds three gamers' scores before the game starts.
    /// </summary>
    public class GameFixture : IDisposable
    {
        /// <summary>
        /// A GUID makes the folder unique per run, and HighScoreTests points the variable back here
        /// when it finishes.
        /// </summary>
        public static readonly string Storage = Path.Combine(Path.GetTempPath(), "checkers-tests-" + Guid.NewGuid().ToString("N"));
        readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();
        public Game1 Game;

        public GameFixture()
        {
            Environment.SetEnvironmentVariable("CHECKERS_STORAGE", Storage);
            Directory.CreateDirectory(Path.Combine(Storage, "Checkers"));
            File.WriteAllLines(Path.Combine(Storage, "Checkers", "CheckersMassage"),
                new[] { "100;Bob;4;1", "200;Ann;9;2", "300;Cid;6;0" });
            // The loop blocks on the empty queue and only ends after CompleteAdding has been
            // called and the queue is drained.
            var thread = new Thread(() => { foreach (Action action in Work.GetConsumingEnumerable()) action(); });
            thread.IsBackground = true;
            thread.Start();
            // The game is created and runs its first frame on the worker thread, so that thread
            // owns it from then on.
            Run(() => { Game = new Game1(); Game.RunOneFrame(); });
        }

        public void Run(Action action)
        {
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                // done is set after the catch, so Wait returns even when the action throws, and
                // error is read only after Wait has returned.
                Work.Add(() => { try { action(); } catch (Exception e) { error = e; } done.Set(); });
                done.Wait();
            }
            if (error != null)
                throw new Exception("On the game thread", error);
        }

        public void Frames(int count)
        {
            // All count frames run inside a single Run, so the test thread waits once rather than
            // once per frame.
            Run(() => { for (int i = 0; i < count; i++) Game.RunOneFrame(); });
        }

        /// <summary>Presses a key for one Update of the top screen, then lets a transition finish.</summary>
        public void Press(Keys key)
        {
            Run(() =>
            {
                // GameHelper gets a pressed state before the top screen's Update and an empty
                // state after it, so the key is down for exactly that one Update.
                Game1.GameHelper.Update(new KeyboardState(key), new GamePadState());
                Game1.GameScreenStack.Peek().Update(new GameTime());
                Game1.GameHelper.Update(new KeyboardState(), new GamePadState());
            });
            // Each check of Active happens on the test thread between separate single-frame Runs,
            // and the loop keeps going as long as the transition stays active.
            while (MenuScreen.Transition.Active)
                Frames(1);
        }

        /// <summary>Intro with the main menu on top, Practice selected.</summary>
        public void Menu()
        {
            Run(() =>
            {
                Game1.GameScreenStack.Clear();
                Game1.GameScreenStack.Push(Game1.Introscreen);
                Game1.GameScreenStack.Push(Game1.MainMenuScreen);
                Set(Game1.MainMenuScreen, "MenuSelectedIndex", 0);
                Set(Game1.MainMenuScreen, "DifficultyMode", false);
            });
        }

        public static object Get(object target, string name)
        {
            // Walks from the runtime type up through its base types and includes static fields,
            // whereas Set looks only at instance fields declared on the runtime type.
            for (Type type = target.GetType(); ; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return field.GetValue(target);
            }
        }

        public static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }

        public void Dispose()
        {
            // Ends the worker's consuming loop once any queued work has run, and the thread, being
            // a background thread, does not hold the process open.
            Work.CompleteAdding();
        }
    }

    /// <summary>
    /// Classes marked with the collection name "Game" share the single GameFixture instance.
    /// </summary>
    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }
}
