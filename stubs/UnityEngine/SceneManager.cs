// Stand-in for Unity's scene loading: the host registers a builder for each build index.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        private static int active = -1, pending = -1;

        /// <summary>
        /// Done at the end of the frame.
        /// </summary>
        public static void LoadScene(int _buildIndex)
        {
            pending = _buildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = active };
        }

        /// <summary>
        /// Destroys every object not kept by DontDestroyOnLoad, builds the scene, then wakes its
        /// scripts.
        /// </summary>
        internal static void LoadPending()
        {
            if (pending < 0) return;

            foreach (GameObject gameObject in Engine.objects.Where(o => o.transform.parent == null && !o.kept).ToList())
            {
                Engine.Kill(gameObject);
            }

            active = pending;
            pending = -1;
            builders[active]();
            Engine.AwakePending();
        }
    }
}
