// Stand-in for Unity's SceneManager (UnityEngine.SceneManagement): scenes are not written, so loading one
// destroys the objects not kept by DontDestroyOnLoad; the load completes at the start of the next frame.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly List<AsyncOperation> pending = new List<AsyncOperation>();

        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            pending.Add(op);
            return op;
        }

        internal static void CompleteLoads()
        {
            if (pending.Count == 0)
            {
                return;
            }
            AsyncOperation[] done = pending.ToArray();
            pending.Clear();
            foreach (GameObject root in Player.Roots)
            {
                if (!root.kept)
                {
                    Player.DestroyNow(root);
                }
            }
            foreach (AsyncOperation op in done)
            {
                op.isDone = true;
            }
        }

        internal static void Clear() => pending.Clear();
    }
}
