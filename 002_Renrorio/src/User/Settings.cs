/*
 * Holds the player's settings in static fields that the rest of the game reads directly. Load
 * resets the defaults and then overrides them with any recognised lines from the settings file.
 * Save rewrites the whole file from the current fields. Load must run before the fields are used,
 * or the key and mouse dictionaries stay empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Input;

namespace Renrorio.User
{
    /// <summary>
    /// The player's settings: volumes from 0 to 10, full screen, and the key and mouse mappings.
    /// They are kept as lines of "name=value" in the game's storage folder, under the user's data
    /// folder ($XDG_DATA_HOME or ~/.local/share on Linux).
    /// </summary>
    static class Settings
    {
        const string FileName = "Settings.txt";

        /// <summary>
        /// Both volumes default to 8 when the file is missing or has no valid line for them.
        /// </summary>
        public static int SfxVolume = 8;
        public static int MusicVolume = 8;
        public static bool FullScreen;
        public static readonly Dictionary<PlayerActions, Keys> KeyMappings = new Dictionary<PlayerActions, Keys>();
        public static readonly Dictionary<MouseButtons, PlayerActions> MouseMappings = new Dictionary<MouseButtons, PlayerActions>();

        /// <summary>
        /// The folder of this game's saved files.
        /// </summary>
        public static string StorageFolder
        {
            get
            {
                // DoNotVerify returns the path even if the folder does not exist yet; Save creates
                // it before writing.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
                    Environment.SpecialFolderOption.DoNotVerify), SoulcasterGame.StorageContainerName);
            }
        }

        public static void RestoreDefaultKeys()
        {
            // Cleared first, so any action not listed here is left unmapped.
            KeyMappings.Clear();
            KeyMappings[PlayerActions.MoveUp] = Keys.Up;
            KeyMappings[PlayerActions.MoveDown] = Keys.Down;
            KeyMappings[PlayerActions.MoveLeft] = Keys.Left;
            KeyMappings[PlayerActions.MoveRight] = Keys.Right;
            KeyMappings[PlayerActions.SummonArcher] = Keys.D1;
            KeyMappings[PlayerActions.SummonTank] = Keys.D2;
            KeyMappings[PlayerActions.SummonBomber] = Keys.D3;
            KeyMappings[PlayerActions.DispelSummons] = Keys.D4;
            KeyMappings[PlayerActions.UseScroll] = Keys.D5;
        }

        /// <summary>
        /// Reads the settings file; anything missing or unreadable keeps its default.
        /// </summary>
        public static void Load()
        {
            // Defaults are set before the file is read, so a missing file or a bad line still
            // leaves every action with a mapping.
            RestoreDefaultKeys();
            MouseMappings[MouseButtons.LeftButton] = PlayerActions.ClickToMove;
            MouseMappings[MouseButtons.RightButton] = PlayerActions.UseScroll;

            string path = Path.Combine(StorageFolder, FileName);
            if (!File.Exists(path))
                return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('=');
                // A line with no '=', or with more than one, is skipped.
                if (parts.Length != 2)
                    continue;
                string name = parts[0].Trim();
                string value = parts[1].Trim();
                int number;
                bool flag;
                Keys key;
                PlayerActions action;
                MouseButtons button;
                // Out-of-range volumes are clamped rather than rejected. For example,
                // "SfxVolume=14" loads as 10 and "-3" loads as 0.
                if (name == "SfxVolume" && int.TryParse(value, out number))
                    SfxVolume = Math.Max(0, Math.Min(10, number));
                else if (name == "MusicVolume" && int.TryParse(value, out number))
                    MusicVolume = Math.Max(0, Math.Min(10, number));
                else if (name == "FullScreen" && bool.TryParse(value, out flag))
                    FullScreen = flag;
                else if (name.StartsWith("Key.") && Enum.TryParse(name.Substring(4), out action) && Enum.TryParse(value, out key))
                    KeyMappings[action] = key;
                else if (name.StartsWith("Mouse.") && Enum.TryParse(name.Substring(6), out button) && Enum.TryParse(value, out action))
                    MouseMappings[button] = action;
            }
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            lines.Add("SfxVolume=" + SfxVolume);
            lines.Add("MusicVolume=" + MusicVolume);
            // A bool is written as "True" or "False", which bool.TryParse reads back in Load.
            lines.Add("FullScreen=" + FullScreen);
            foreach (KeyValuePair<PlayerActions, Keys> mapping in KeyMappings)
                lines.Add("Key." + mapping.Key + "=" + mapping.Value);
            foreach (KeyValuePair<MouseButtons, PlayerActions> mapping in MouseMappings)
                lines.Add("Mouse." + mapping.Key + "=" + mapping.Value);
            Directory.CreateDirectory(StorageFolder);
            // The whole file is overwritten each time, so it holds only what the fields hold now.
            File.WriteAllLines(Path.Combine(StorageFolder, FileName), lines);
        }
    }
}
