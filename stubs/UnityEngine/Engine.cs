// Stand-in for the Unity engine's player loop: what the host calls to load a scene, run frames and deliver input.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Engine
    {
        private const int RandomSeed = 12345;
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static bool building;

        // Where PlayerPrefs keeps its file (Application.persistentDataPath).
        public static string PersistentDataPath { get; set; } = DefaultDataPath();

        // Set by Application.Quit.
        public static bool QuitRequested { get; set; }

        // Filled by Application.OpenURL.
        public static List<string> OpenedURLs { get; } = new List<string>();

        // Unloads everything, resets the engine state, runs build (its objects get no messages while
        // it runs), then sends Awake to the components of every active object in creation order.
        // Start comes on the first Frame.
        public static void LoadScene(Action build)
        {
            Unload();
            Time.Reset();
            Application.Reset();
            Input.Reset();
            AudioListener.Reset();
            QuitRequested = false;
            OpenedURLs.Clear();
            Random.InitState(RandomSeed);
            PlayerPrefs.Reload();
            building = true;
            try
            {
                build?.Invoke();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in SceneObjects())
            {
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour behaviour && go.activeInHierarchy) AwakeBehaviour(behaviour);
            }
        }

        // Turns go and everything under it into an asset: no messages, not found, not ticked.
        // Object.Instantiate of it gives a live copy.
        public static void MakePrefab(GameObject go)
        {
            go.isPrefab = true;
        }

        // One frame of 1 / Application.targetFrameRate seconds (60 when unset): pending Start,
        // Update, coroutines, LateUpdate, then the destroys of the frame.
        public static void Frame()
        {
            int rate = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
            Time.Advance(1f / rate);
            Input.BeginFrame();
            List<MonoBehaviour> pending;
            while ((pending = Behaviours(b => b.awoken && !b.started && b.enabled)).Count > 0)
            {
                foreach (MonoBehaviour b in pending)
                {
                    if (b.started || !b.enabled || !IsLive(b)) continue;
                    b.started = true;
                    Messages.Send(b, "Start");
                }
            }
            Tick("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (!IsLive(c.owner)) c.done = true;
                else if (c.Ready) c.Step();
            }
            coroutines.RemoveAll(c => c.done);
            Tick("LateUpdate");
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object obj in batch) DestroyNow(obj);
            }
        }

        // Runs frames until that many (unscaled) seconds have passed.
        public static void Run(float seconds)
        {
            double end = Time.unscaledExact + seconds;
            while (Time.unscaledExact < end - 1e-6) Frame();
        }

        // The pointer as the host sees it; kept until changed. Down/up edges show on the next frame.
        public static void SetMouse(bool pressed, Vector3 position)
        {
            Input.SetMouse(pressed, position);
        }

        // The key reads as pressed (GetKeyDown) during the next frame only.
        public static void PressKey(KeyCode key)
        {
            Input.PressKey(key);
        }

        // Sends OnApplicationFocus(focus), then OnApplicationPause(!focus), to the live scripts.
        public static void SetFocus(bool focus)
        {
            List<MonoBehaviour> targets = Behaviours(b => b.awoken);
            foreach (MonoBehaviour b in targets)
                if (IsLive(b)) Messages.Send(b, "OnApplicationFocus", focus);
            foreach (MonoBehaviour b in targets)
                if (IsLive(b)) Messages.Send(b, "OnApplicationPause", !focus);
        }

        public static void SetScreen(int width, int height)
        {
            Screen.SetSize(width, height);
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        // Live, non-prefab objects in creation order (a copy, safe to iterate while objects change).
        internal static List<GameObject> SceneObjects()
        {
            return objects.FindAll(go => !go.destroyed && !go.IsPrefab);
        }

        internal static void AwakeBehaviour(MonoBehaviour b)
        {
            if (b.awoken || building || !IsLive(b) || b.gameObject.IsPrefab) return;
            b.awoken = true;
            Messages.Send(b, "Awake");
        }

        // Awake for every not-yet-awoken script in go's active hierarchy, parents first.
        internal static void AwakeHierarchy(GameObject go)
        {
            if (building || !go.activeInHierarchy || go.IsPrefab) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour behaviour) AwakeBehaviour(behaviour);
            var children = new List<GameObject>();
            for (int i = 0; i < go.transform.childCount; i++) children.Add(go.transform.GetChild(i).gameObject);
            foreach (GameObject child in children) AwakeHierarchy(child);
        }

        // Called after go's activeSelf or parent changed: activation sends pending Awakes,
        // deactivation stops the coroutines under it.
        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool isActive = go.activeInHierarchy;
            if (!wasActive && isActive) AwakeHierarchy(go);
            else if (wasActive && !isActive) StopCoroutines(c => IsUnder(c.owner.gameObject, go));
        }

        internal static void AddCoroutine(Coroutine c)
        {
            coroutines.Add(c);
        }

        internal static void StopCoroutines(Predicate<Coroutine> which)
        {
            foreach (Coroutine c in coroutines)
                if (which(c)) c.done = true;
        }

        internal static void QueueDestroy(Object obj)
        {
            destroyQueue.Add(obj);
        }

        private static bool IsLive(MonoBehaviour b)
        {
            return !b.destroyed && (object)b.gameObject != null && !b.gameObject.destroyed && b.gameObject.activeInHierarchy;
        }

        private static bool IsUnder(GameObject go, GameObject root)
        {
            for (Transform t = go.transform; (object)t != null; t = t.parent)
                if (ReferenceEquals(t.gameObject, root)) return true;
            return false;
        }

        private static List<MonoBehaviour> Behaviours(Predicate<MonoBehaviour> which)
        {
            var found = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (c is MonoBehaviour b && which(b)) found.Add(b);
            }
            return found;
        }

        private static void Tick(string message)
        {
            foreach (MonoBehaviour b in Behaviours(b => b.started && b.enabled))
                if (b.enabled && IsLive(b)) Messages.Send(b, message);
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var subtree = new List<GameObject>();
                CollectSubtree(go, subtree);
                foreach (GameObject g in subtree)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour b && b.awoken && !b.destroyed) Messages.Send(b, "OnDestroy");
                go.transform.Attach(null);
                foreach (GameObject g in subtree)
                {
                    foreach (Component c in g.components) c.destroyed = true;
                    g.destroyed = true;
                    objects.Remove(g);
                }
                StopCoroutines(c => c.owner.destroyed);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Can't destroy the Transform component of '" + obj.name + "'; destroy the GameObject instead.");
            }
            else if (obj is Component component)
            {
                if (component is MonoBehaviour b && b.awoken) Messages.Send(b, "OnDestroy");
                component.destroyed = true;
                component.gameObject?.components.Remove(component);
                StopCoroutines(c => ReferenceEquals(c.owner, component));
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void CollectSubtree(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            for (int i = 0; i < go.transform.childCount; i++) CollectSubtree(go.transform.GetChild(i).gameObject, into);
        }

        private static void Unload()
        {
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (!go.destroyed && c is MonoBehaviour b && b.awoken && !b.destroyed) Messages.Send(b, "OnDestroy");
            foreach (GameObject go in objects)
            {
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            foreach (Object obj in destroyQueue) obj.destroyed = true;
            destroyQueue.Clear();
        }

        private static string DefaultDataPath()
        {
            string root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            if (string.IsNullOrEmpty(root)) root = Path.GetTempPath();
            return Path.Combine(root, "HeadlessPlayer");
        }
    }
}
