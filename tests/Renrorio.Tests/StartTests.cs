/*
 * Checks how the game starts: the splash screen leading to the title menu, and a start that fails
 * while loading content. The second test runs a separate dotnet process from a folder whose
 * content lacks MainFont.xnb. Audio and video go to null drivers, and the test reads the process's
 * standard error. A game still running after the message appears is taken as showing the crash
 * screen.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Microsoft.Xna.Framework.Input;
using Renrorio.GameModes;
using Renrorio.Menus;
using Xunit;

namespace Renrorio.Tests
{
    public class StartTests
    {
        [Fact]
        public void The_splash_screen_leads_to_the_title_menu_whose_cursor_moves_and_wraps()
        {
            // Records each distinct scene in the order it first appears, until the title menu is
            // fully open.
            List<Control> scenes = new List<Control>();
            GameHost.Invoke(() =>
            {
                // The game is shared by the tests; one that ran first has left the splash already.
                if (SceneManager.CurrentScene != null && !(SceneManager.CurrentScene is SplashScreen))
                    SceneManager.SetScene(Scenes.SplashScreen);
            });
            Assert.True(GameHost.RunUntil(() =>
            {
                if (!scenes.Contains(SceneManager.CurrentScene))
                    scenes.Add(SceneManager.CurrentScene);
                return SceneManager.CurrentScene is TitleMenu && SceneManager.TitleMenu.Window.AnimationState == MenuAnimationStates.Open;
            }, 1200));
            // The first scene seen must be the splash screen.
            Assert.IsType<SplashScreen>(scenes[0]);

            // Down moves the cursor to row 1; two Ups from there pass row 0 and wrap to the last
            // item, Quit.
            GameHost.Press(Keys.Down);
            Assert.Equal(1, SceneManager.TitleMenu.CurrentMenu.CursorPosition);
            GameHost.Press(Keys.Up);
            GameHost.Press(Keys.Up);
            Assert.Equal("Quit", SceneManager.TitleMenu.CurrentMenu.SelectedItem.Text);
        }

        /// <summary>
        /// A copy of the built game whose main font is missing, so it fails while loading.
        /// </summary>
        static string BrokenGameFolder()
        {
            string built = Path.GetDirectoryName(typeof(SoulcasterOne).Assembly.Location);
            // A new Guid in "N" form gives each run its own folder, under StorageRoot, or under
            // the temp path when StorageRoot is null.
            string folder = Path.Combine(GameHost.StorageRoot ?? Path.GetTempPath(), "broken-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "Content"));
            foreach (string entry in Directory.GetFileSystemEntries(built))
            {
                string name = Path.GetFileName(entry);
                // Files named Renrorio.* are copied; every other entry except Content is linked to
                // the build output.
                if (name.StartsWith("Renrorio."))
                    File.Copy(entry, Path.Combine(folder, name));
                else if (name != "Content")
                    File.CreateSymbolicLink(Path.Combine(folder, name), entry);
            }
            // Content is rebuilt from links to each built content file except MainFont.xnb.
            foreach (string entry in Directory.GetFileSystemEntries(Path.Combine(built, "Content")))
            {
                if (Path.GetFileName(entry) != "MainFont.xnb")
                    File.CreateSymbolicLink(Path.Combine(folder, "Content", Path.GetFileName(entry)), entry);
            }
            return folder;
        }

        [Fact]
        public void A_failing_start_ends_on_the_crash_screen_with_the_message()
        {
            ProcessStartInfo start = new ProcessStartInfo("dotnet", "Renrorio.dll");
            start.WorkingDirectory = BrokenGameFolder();
            start.RedirectStandardError = true;
            start.Environment["SDL_VIDEODRIVER"] = "offscreen";
            start.Environment["ALSOFT_DRIVERS"] = "null";
            start.Environment["ALSOFT_LOGLEVEL"] = "0";
            // XDG_DATA_HOME puts user data under the temporary folder.
            start.Environment["XDG_DATA_HOME"] = start.WorkingDirectory;
            start.Environment.Remove("DISPLAY");
            using (Process game = Process.Start(start))
            {
                System.Text.StringBuilder errors = new System.Text.StringBuilder();
                // Standard error arrives on another thread, so the builder is written and read
                // under a lock.
                game.ErrorDataReceived += (sender, e) => { lock (errors) errors.AppendLine(e.Data); };
                game.BeginErrorReadLine();
                System.Func<string> written = () => { lock (errors) return errors.ToString(); };
                Stopwatch waited = Stopwatch.StartNew();
                // Polls every 100 ms until MainFont shows in standard error, the process exits, or
                // 60 seconds pass.
                while (!written().Contains("MainFont") && !game.HasExited && waited.ElapsedMilliseconds < 60000)
                    System.Threading.Thread.Sleep(100);
                // The crash screen stays up until a key is pressed.
                bool ended = game.WaitForExit(3000);
                // A process still running is killed and then waited on, so none outlives the test.
                if (!ended)
                    game.Kill();
                game.WaitForExit();
                Assert.False(ended, "the game ended instead of showing the crash screen");
                Assert.Contains("MainFont", written());
            }
        }
    }
}
