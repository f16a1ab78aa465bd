// Stand-in for the Unity engine, which is not rebuilt: only the members the game's scripts call.
using UnityEngine.SceneManagement;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static string pending;

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }
    }
}

namespace UnityEngine
{
    /// <summary>
    /// The engine's frame: Start once before a script's first Update, then Update, on the scripts
    /// of active objects; a scene load asked for during the frame empties the scene at its end.
    /// </summary>
    internal static class PlayerLoop
    {
        /// <summary>
        /// Returns the name of the scene to build in place of the old one, or null.
        /// </summary>
        internal static string Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (GameObject g in GameObject.all.ToArray())
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour script && g.activeInHierarchy)
                    {
                        if (!script.started)
                        {
                            script.started = true;
                            script.Send("Start");
                        }
                        script.Send("Update");
                    }
                }
            }
            Input.leftButtonDown = false;
            string scene = SceneManager.pending;
            SceneManager.pending = null;
            if (scene != null)
            {
                GameObject.all.Clear();
            }
            return scene;
        }
    }
}
