/*
 * Names the scenes SceneManager.SetScene can switch to, such as TitleScreen.
 */
namespace Renrorio.GameModes {
    public enum Scenes {
        SplashScreen,
        TitleScreen,
        Action,
        Credits,
        PlayStatistics,
        Editor
    }
}
