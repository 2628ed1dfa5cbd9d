// Stand-in for the Unity engine's objects and player loop, so that the game's scripts run under
// .NET: not Unity, only the members the scripts call, each doing its real work.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                GameObject.all.Remove(go);
                go.components.ForEach(c => c.destroyed = true);
            }
            obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).kept = true;
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public GameObject gameObject => this;
        public Transform transform => GetComponent<Transform>();

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            // A RectTransform takes the place of the plain Transform.
            if (component is Transform) components.RemoveAll(c => c is Transform);
            components.Add(component);
            Engine.Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value) => activeSelf = value;

        /// <summary>Calls the named method, private or public, on each behaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (components.ToList().Count(c => Engine.Call(c, methodName, value)) == 0)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        readonly List<(IEnumerator routine, float wake)> coroutines = new List<(IEnumerator, float)>();

        // Runs to the first yield at once, then resumes once the WaitForSeconds has passed in game time.
        public void StartCoroutine(IEnumerator routine) => Resume(routine);

        void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
        }

        internal void ResumeCoroutines()
        {
            var due = coroutines.Where(c => c.wake <= Time.time).ToList();
            coroutines.RemoveAll(due.Contains);
            due.ForEach(c => Resume(c.routine));
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.Euler(0, 0, 0);
        public Vector3 eulerAngles => rotation.eulerAngles;

        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            double pitch = Math.Atan2(-d.y, Math.Sqrt(d.x * d.x + d.z * d.z)), yaw = Math.Atan2(d.x, d.z);
            rotation = Quaternion.Euler((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0);
        }
    }

    public class RectTransform : Transform
    {
        public Vector3 anchoredPosition3D;
    }

    /// <summary>
    /// What Unity does as the host: the player loop, scene loading, and a fresh start for tests.
    /// </summary>
    public static class Engine
    {
        /// <summary>The host's scene layouts by name, built when LoadScene takes effect.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        internal static bool Call(Component component, string methodName, object value = null)
        {
            MethodInfo method = component is MonoBehaviour ? component.GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
            method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            return method != null;
        }

        static List<MonoBehaviour> Live() => GameObject.all.Where(g => g.activeSelf)
            .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        /// <summary>One frame of 1/50 s: Start once, Update, coroutines, then a pending scene load.</summary>
        static void Frame()
        {
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var b in Live().Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
            foreach (var b in Live().Where(b => b.started)) Call(b, "Update");
            foreach (var b in Live()) b.ResumeCoroutines();
            SceneManager.LoadPending();
        }

        /// <summary>Frames of 1/50 s for the given game seconds.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Mathf.RoundToInt(seconds * 50); i++) Frame();
        }

        /// <summary>Closes the app: every object destroyed, the clock back to 0. PlayerPrefs stay.</summary>
        public static void Reset()
        {
            GameObject.all.ToList().ForEach(Object.Destroy);
            SceneManager.Close();
            Time.time = 0;
            Time.timeScale = 1;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static string pending;
        static Scene active;

        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) => pending = sceneName;
        public static Scene GetActiveScene() => active;
        internal static void Close() { pending = null; active = default; }

        internal static void LoadPending()
        {
            if (pending == null) return;
            active.name = pending;
            pending = null;
            GameObject.all.Where(g => !g.kept).ToList().ForEach(Object.Destroy);
            Engine.scenes[active.name]();
        }
    }
}
