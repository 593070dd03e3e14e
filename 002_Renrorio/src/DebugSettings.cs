/*
 * Holds process-wide static switches for debug drawing, the timer display, sound and music,
 * movement style, auto-farm choices and window mode. Each field starts at the value shown, and any
 * assignment to one is seen by every later reader.
 */
using Renrorio.Actors.Creatures.Heroes;
using Renrorio.MapData;

namespace Renrorio
{
    static class DebugSettings
    {
        public static bool ShowTimer = false;
        public static bool PlaySoundEffects = true;
        public static bool PlayMusic = true;
        public static bool DrawCollisionBackground = false;
        public static bool DrawCollisionActors = false;
        public static bool DrawFloorCollisions = false;
        public static bool DrawLineOfSightTracers = false;
        public static bool ShowPathingColors = false;
        public static bool UseGauntletStyleMovement = true;        
        public static AutoFarmModes AutoFarmMode = AutoFarmModes.Random;
        public static CreatureTypes AutoFarmFavoredSummon = CreatureTypes.None;
        public static UpgradeTypes AutoFarmFavoredType = UpgradeTypes.None;
        public static bool DrawColoredBorderArea = true;

        public static bool FullScreenWindows = false;
    }
}
