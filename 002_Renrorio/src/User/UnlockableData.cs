/*
 * Keeps the set of unlocked items and the best campaign time of each mode in static collections,
 * saved to a text file in Settings.StorageFolder. A line holding just a name is an unlock. A line
 * "name=ticks" is a best time. Load replaces everything in memory with the file's contents. Unlock
 * only changes memory, while SaveCampaignBestTime writes the file.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Renrorio.User
{
    /// <summary>
    /// What the player has unlocked and the best campaign time of each mode (zero when never
    /// finished), kept as lines in the game's storage folder.
    /// </summary>
    static class UnlockableData
    {
        const string FileName = "Unlockables.txt";

        static readonly HashSet<Unlockables> _unlocked = new HashSet<Unlockables>();
        static readonly Dictionary<Unlockables, TimeSpan> _bestTimes = new Dictionary<Unlockables, TimeSpan>();

        public static void Unlock(Unlockables unlockable)
        {
            // A HashSet, so unlocking twice has no extra effect; this method does not save.
            _unlocked.Add(unlockable);
        }

        public static bool IsUnlocked(Unlockables unlockable)
        {
            return _unlocked.Contains(unlockable);
        }

        public static TimeSpan GetBestCampaignTime(Unlockables mode)
        {
            TimeSpan time;
            return _bestTimes.TryGetValue(mode, out time) ? time : TimeSpan.Zero;
        }

        /// <summary>
        /// Keeps the shorter of the saved and the given time, and saves.
        /// </summary>
        public static void SaveCampaignBestTime(Unlockables mode, TimeSpan time)
        {
            TimeSpan best = GetBestCampaignTime(mode);
            // Zero means no record yet, so the first finished run is always stored. After that,
            // only a strictly shorter time replaces the record.
            if (best == TimeSpan.Zero || time < best)
                _bestTimes[mode] = time;
            // Saves even when the time did not beat the record.
            Save();
        }

        public static void Load()
        {
            _unlocked.Clear();
            _bestTimes.Clear();
            string path = Path.Combine(Settings.StorageFolder, FileName);
            if (!File.Exists(path))
                return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('=');
                Unlockables unlockable;
                long ticks;
                // A line whose name is not an Unlockables value is skipped.
                if (!Enum.TryParse(parts[0].Trim(), out unlockable))
                    continue;
                if (parts.Length == 1)
                    _unlocked.Add(unlockable);
                else if (long.TryParse(parts[1].Trim(), out ticks))
                    _bestTimes[unlockable] = TimeSpan.FromTicks(ticks);
            }
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (Unlockables unlockable in _unlocked)
                lines.Add(unlockable.ToString());
            foreach (KeyValuePair<Unlockables, TimeSpan> best in _bestTimes)
                lines.Add(best.Key + "=" + best.Value.Ticks);
            Directory.CreateDirectory(Settings.StorageFolder);
            File.WriteAllLines(Path.Combine(Settings.StorageFolder, FileName), lines);
        }
    }
}
