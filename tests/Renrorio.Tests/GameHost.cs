using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Xna.Framework.Input;
using Renrorio;
using Renrorio.GameModes;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Renrorio.Tests
{
    /// <summary>
    /// The real game, started once per test run on a thread of its own with no window and no
    /// sound, its saved files in a fresh folder. Tests hand it work and drive it frame by frame.
    /// </summary>
    static class GameHost
    {
        static readonly BlockingCollection<Action> _work = new BlockingCollection<Action>();
        static readonly FieldInfo _keys = typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static);

        [DllImport("libc")]
        static extern int setenv(string name, string value, int overwrite);

        public static SoulcasterOne Game { get; private set; }

        public static string StorageRoot { get; private set; }

        static readonly object _startLock = new object();
        static bool _started;

        /// <summary>
        /// Starts the game's thread and the game on first use.
        /// </summary>
        static void EnsureStarted()
        {
            lock (_startLock)
            {
                if (_started)
                    return;
                _started = true;
                StorageRoot = Path.Combine(Path.GetTempPath(), "renrorio-tests-" + Guid.NewGuid().ToString("N"));
                SetEnvironment("XDG_DATA_HOME", StorageRoot);
                SetEnvironment("SDL_VIDEODRIVER", "offscreen");
                SetEnvironment("ALSOFT_DRIVERS", "null");
                SetEnvironment("ALSOFT_LOGLEVEL", "0");
                Thread thread = new Thread(() =>
                {
                    foreach (Action work in _work.GetConsumingEnumerable())
                        work();
                });
                thread.IsBackground = true;
                thread.Start();
            }
            Invoke(() =>
            {
                Game = new SoulcasterOne();
                Game.IsFixedTimeStep = false;
                Game.RunOneFrame();
            });
        }

        static void SetEnvironment(string name, string value)
        {
            Environment.SetEnvironmentVariable(name, value);
            setenv(name, value, 1);
        }

        /// <summary>
        /// Runs the work on the game's thread and waits for it.
        /// </summary>
        public static void Invoke(Action work)
        {
            if (!_started)
                EnsureStarted();
            ExceptionDispatchInfo error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                _work.Add(() =>
                {
                    try { work(); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null)
                error.Throw();
        }

        public static void Frames(int count)
        {
            Invoke(() =>
            {
                for (int i = 0; i < count; i++)
                    Game.RunOneFrame();
            });
        }

        /// <summary>
        /// Runs frames until the condition holds; false if it did not within the frames given.
        /// </summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames)
        {
            bool met = false;
            Invoke(() =>
            {
                for (int i = 0; i < maxFrames && !(met = condition()); i++)
                    Game.RunOneFrame();
            });
            return met;
        }

        /// <summary>
        /// Holds the keys down for a frame, then lets go for a frame.
        /// </summary>
        public static void Press(params Keys[] keys)
        {
            Hold(keys);
            Frames(1);
            Hold();
            Frames(1);
        }

        /// <summary>
        /// The keys held from now on, in place of any held before.
        /// </summary>
        public static void Hold(params Keys[] keys)
        {
            Invoke(() =>
            {
                List<Keys> held = (List<Keys>)_keys.GetValue(null);
                held.Clear();
                held.AddRange(keys);
            });
        }

        /// <summary>
        /// Moves the menu's cursor to the entry whose text starts so, chooses it with Enter and
        /// lets its windows settle.
        /// </summary>
        public static void Choose(Renrorio.Menus.MenuMode menuMode, string text)
        {
            int index = menuMode.CurrentMenu.Items.FindIndex(i => i.Text.StartsWith(text));
            Assert.True(index >= 0, text + " is not offered");
            Invoke(() => menuMode.CurrentMenu.CursorPosition = index);
            Press(Keys.Enter);
            Frames(8);
        }

        /// <summary>
        /// A private field of the object or of one of its base classes.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
            throw new ArgumentException("No field " + name);
        }

        /// <summary>
        /// From the title: New Game, Normal; runs until the first floor plays.
        /// </summary>
        public static void StartNewGame()
        {
            GoToTitle();
            Invoke(() => SceneManager.TitleMenu.CurrentMenu.CursorReset());
            bool overwrite = ActionMode.AutosaveExists;
            Press(Keys.Enter);
            Frames(8);
            Press(Keys.Enter);
            if (overwrite)
            {
                // "Autosave found. Overwrite?" starts on No.
                Frames(8);
                Press(Keys.Up);
                Press(Keys.Enter);
            }
            Assert.True(RunUntil(() => SceneManager.CurrentScene is ActionMode, 120));
        }

        /// <summary>
        /// Runs the game to its title screen, leaving any scene it is in.
        /// </summary>
        public static void GoToTitle()
        {
            Hold();
            Invoke(() => SceneManager.SetScene(Scenes.TitleScreen));
            Assert.True(RunUntil(() => SceneManager.TitleMenu.HasExclusiveFocus && SceneManager.TitleMenu.Window.AnimationState == Renrorio.Menus.MenuAnimationStates.Open, 100));
        }
    }
}
