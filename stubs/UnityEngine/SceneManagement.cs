// Part of the plain stand-in for the Unity engine: SceneManager, Scene and LoadSceneMode over the scenes the host registers.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        readonly SceneSlot slot;
        internal Scene(SceneSlot slot) { this.slot = slot; }

        public string name { get { return slot?.name; } }
        public int buildIndex { get { return slot != null ? slot.buildIndex : -1; } }
        public bool isLoaded { get { return slot != null && slot.loaded; } }

        public static bool operator ==(Scene a, Scene b) { return a.slot == b.slot; }
        public static bool operator !=(Scene a, Scene b) { return a.slot != b.slot; }
        public override bool Equals(object other) { return other is Scene s && s == this; }
        public override int GetHashCode() { return slot != null ? slot.GetHashCode() : 0; }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        internal static void ClearEvents() { sceneLoaded = null; }

        internal static void RaiseLoaded(Scene scene, LoadSceneMode mode)
        {
            var handlers = sceneLoaded;
            if (handlers == null) return;
            // Each handler runs in its own try, so one that throws is logged and the handlers
            // after it still run. Unity raises sceneLoaded as a single delegate call, so there a
            // throwing handler stops the ones after it.
            foreach (Action<Scene, LoadSceneMode> h in handlers.GetInvocationList())
            {
                try { h(scene, mode); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        public static int sceneCount { get { return Engine.scenes.Count; } }

        public static Scene GetActiveScene() { return new Scene(Engine.ActiveSlot); }
        public static Scene GetSceneAt(int index) { return new Scene(Engine.scenes[index]); }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            int index = Engine.SceneIndex(sceneName);
            if (index < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            Engine.QueueLoad(index, mode);
        }

        // The scene's objects are destroyed at the end of the frame; null when no such scene is loaded.
        public static AsyncOperation UnloadSceneAsync(string sceneName) { return Engine.QueueUnload(sceneName); }
    }
}
