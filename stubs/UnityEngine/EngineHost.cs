/*
 * The host's side of the engine stand-in: what the Unity player does around the scripts.
 * It registers scene and prefab builders, sets the PlayerPrefs file, steps frames with a chosen
 * delta, pauses and resumes, holds input, and lists the objects of the running game.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static TextWriter Log { get; set; } = Console.Out;
        public static int Errors { get; internal set; }
        public static string SceneName => World.sceneName;

        /// <summary>Empties the world and opens the PlayerPrefs file (null keeps them in memory).</summary>
        public static void Reset(string prefsFile)
        {
            World.Reset();
            Errors = 0;
            PlayerPrefs.Open(prefsFile);
        }

        public static void RegisterScene(string name, Action build) => World.scenes[name] = build;

        public static GameObject RegisterPrefab(string path, Func<GameObject> build) =>
            Resources.prefabs[path] = new GameObject(Path.GetFileName(path), build);

        public static void LoadScene(string name) => World.LoadScene(name);

        public static void Step(float deltaTime) => World.Step(deltaTime);

        public static void Pause(bool paused)
        {
            foreach (var b in World.behaviours.ToArray())
                if (b.awakened && !b.destroyed) World.Call(b, "OnApplicationPause", paused);
        }

        public static void SetAxis(string name, float value) => Input.axes[name] = value;

        public static void AddTouch(Touch touch) => Input.pending.Add(touch);

        /// <summary>Every live object, in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects => World.objects.Where(o => !o.destroyed).ToArray();

        public static IEnumerable<Component> Components(GameObject go) => go.components.ToArray();

        /// <summary>Runs a call as the engine runs a script's: an exception is logged, not thrown.</summary>
        public static void Run(Action action) => World.Guard(action);

        /// <summary>Destroys every object, so that each OnDestroy runs, as when the player quits.</summary>
        public static void Quit()
        {
            foreach (var go in World.objects.Where(o => o.transform.parent == null).ToArray()) World.DestroyNow(go);
            PlayerPrefs.Save();
        }
    }
}
