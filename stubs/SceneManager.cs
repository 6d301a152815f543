// Stand-in for Unity's scene management. There are no scene files: the host registers a builder for
// each scene, in build order, that creates the scene's objects.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static Scene active;
        static string pending;

        /// <summary>
        /// Registers the next scene in build order.
        /// </summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// Takes effect after the current frame.
        /// </summary>
        public static void LoadScene(string sceneName) => pending = sceneName;

        internal static void LoadPending()
        {
            if (pending == null)
            {
                return;
            }
            var index = scenes.FindIndex(s => s.name == pending);
            pending = null;
            active = new Scene { name = scenes[index].name, buildIndex = index };
            Engine.Load(scenes[index].build);
        }
    }
}
