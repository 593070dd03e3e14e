/*
 * Lists debug HUD display options: actor totals or visible gates and triggers.
 */
namespace Renrorio.Graphics {
    public enum DebugHudModes {
        TotalActors,
        GatesAndTriggersVisible
    }
}
