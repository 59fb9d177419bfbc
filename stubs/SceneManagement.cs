// Stand-in for Unity's SceneManager: a build list of scene names, each built by code that the host
// registers; not a port of Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> buildList = new List<(string, Action)>();
        static Scene active = new Scene { name = "", buildIndex = -1 };
        static int? pending;

        /// <summary>Adds a scene to the build list; the builder makes its objects.</summary>
        public static void AddToBuild(string name, Action build) => buildList.Add((name, build));

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName)
        {
            int index = buildList.FindIndex(s => s.name == sceneName);
            if (index < 0) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
            else LoadScene(index);
        }

        /// <summary>Loads at the end of the frame; asked between frames, at once.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= buildList.Count)
            {
                Debug.LogError("Cannot load scene: Invalid scene build index " + sceneBuildIndex);
                return;
            }
            pending = sceneBuildIndex;
            if (!Engine.InFrame) Engine.Flush();
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            int index = pending.Value;
            pending = null;
            Engine.UnloadScene();
            active = new Scene { name = buildList[index].name, buildIndex = index };
            Engine.Build(buildList[index].build);
            Engine.Flush();
        }

        internal static void Reset()
        {
            buildList.Clear();
            pending = null;
            active = new Scene { name = "", buildIndex = -1 };
        }
    }
}
