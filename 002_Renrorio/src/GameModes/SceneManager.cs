using System.Collections.Generic;
using Renrorio.Menus;

namespace Renrorio.GameModes
{
    /// <summary>
    /// Keeps one control per scene and runs the current one: each frame its input, update and
    /// drawing. A scene that closes by itself hands over to the title screen.
    /// </summary>
    public static class SceneManager
    {
        static readonly Dictionary<Scenes, Control> _scenes = new Dictionary<Scenes, Control>();
        static Control _current;

        public static ActionMode ActionMode
        {
            get { return (ActionMode)_scenes[Scenes.Action]; }
        }

        public static TitleMenu TitleMenu
        {
            get { return (TitleMenu)_scenes[Scenes.TitleScreen]; }
        }

        /// <summary>
        /// The scene now running, or null before the first one starts.
        /// </summary>
        public static Control CurrentScene
        {
            get { return _current; }
        }

        public static void SetSceneTableEntry(Scenes scene, Control control)
        {
            _scenes[scene] = control;
            control.Closed += scene_Closed;
        }

        static void scene_Closed(object sender, System.EventArgs e)
        {
            if (sender == _current)
                SetScene(Scenes.TitleScreen);
        }

        public static Control GetScene(Scenes scene)
        {
            Control control;
            _scenes.TryGetValue(scene, out control);
            return control;
        }

        /// <summary>
        /// Closes the current scene and focuses the new one, initializing it on its first use.
        /// </summary>
        public static void SetScene(Scenes scene)
        {
            Control next = _scenes[scene];
            Control previous = _current;
            _current = next;
            if (previous != null)
                previous.Close();
            if (!next.IsInitialized)
                next.Initialize();
            next.Focus();
        }

        public static void Update()
        {
            if (_current == null)
                return;
            Control scene = _current;
            scene.DispatchInput();
            // A scene change during input starts the new scene on the next frame.
            if (scene == _current)
                scene.Update();
        }

        public static void Draw()
        {
            if (_current != null)
                _current.Draw();
        }
    }
}
