// Stand-in for the Unity engine (not Unity's code): the host's one entry. The start (example/) and
// the tests register scene builders, load a scene, run frames and set the input through it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        public static bool quit;

        // Drops every object and starts over with the given data folder.
        public static void Reset(string dataPath)
        {
            foreach (GameObject go in Engine.objects.ToList()) go.keep = false;
            Engine.scenes["<none>"] = () => { };
            Engine.Load("<none>");
            Engine.scenes.Clear();
            Engine.invokes.Clear();
            Engine.pendingDestroy.Clear();
            Engine.pendingScene = null;
            Application.persistentDataPath = dataPath;
            PlayerPrefs.Forget();
            Time.timeScale = 1;
            Time.time = 0;
            Input.keysDown.Clear();
            Input.touchList.Clear();
            GUI.labels.Clear();
            Cursor.visible = true;
            quit = false;
        }

        public static void AddScene(string name, Action build) { Engine.scenes[name] = build; }
        public static void Load(string name) { Engine.Load(name); }

        public static void Frames(int count)
        {
            for (int i = 0; i < count && !quit; i++)
            {
                Engine.Frame();
                Input.keysDown.Clear();
            }
        }

        public static IEnumerable<GameObject> Objects() { return Engine.objects.Where(o => !o.destroyed).ToList(); }
        public static IEnumerable<KeyValuePair<string, Color>> Labels() { return GUI.labels; }

        public static void Key(KeyCode key) { Input.keysDown.Add(key); }

        // The pointer: held down it is also touch 0.
        public static void Pointer(Vector2 position, bool held)
        {
            Input.mousePosition = position;
            Input.touchList.Clear();
            if (held) Input.touchList.Add(new Touch { fingerId = 0, position = position });
        }
    }
}
