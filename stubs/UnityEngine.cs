// Unity engine stand-in: only what the hot-fix code and the host's part call. No scenes, no drawing;
// the host calls MonoBehaviour.RunFrame once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        private readonly List<MonoBehaviour> components = new List<MonoBehaviour>();

        //和引擎一样: 先 Awake 再 OnEnable
        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            // Components are never taken off this list, so every one added keeps getting Update in
            // each later frame.
            MonoBehaviour.all.Add(component);
            component.Send("Awake");
            component.Send("OnEnable");
            return component;
        }

        public T GetComponent<T>() where T : MonoBehaviour
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class MonoBehaviour
    {
        internal static readonly List<MonoBehaviour> all = new List<MonoBehaviour>();
        private static readonly List<IEnumerator> routines = new List<IEnumerator>();
        private bool started;

        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() where T : MonoBehaviour
        {
            return gameObject.GetComponent<T>();
        }

        //协程先运行到第一个 yield
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add(routine);
        }

        //每帧一次: 第一次 Update 之前 Start, 然后 Update, 然后继续条件已满足的协程
        public static void RunFrame()
        {
            foreach (MonoBehaviour behaviour in all.ToArray())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
                behaviour.Send("Update");
            }
            foreach (IEnumerator routine in routines.ToArray())
            {
                if (routine.Current is WaitUntil wait && !wait.predicate())
                    continue;
                if (!routine.MoveNext())
                    routines.Remove(routine);
            }
        }

        internal void Send(string method)
        {
            MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            info?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class WaitUntil
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Writable fields under the build directory here; in Unity both are read-only properties
        /// set by the platform.
        /// </summary>
        public static string dataPath = Path.Combine(AppContext.BaseDirectory, "Assets");
        public static string persistentDataPath = Path.Combine(AppContext.BaseDirectory, "Persistent");
    }

    //只存在内存里
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            ints.TryGetValue(key, out int value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteKey(string key)
        {
            ints.Remove(key);
        }
    }

    //包里只有文字 (FairyGUI 的描述); 美术资源是空白的占位
    public class AssetBundle
    {
        internal string text;

        public static AssetBundle LoadFromFile(string path)
        {
            // A missing file throws here; Unity's LoadFromFile returns null instead.
            return new AssetBundle { text = File.ReadAllText(path) };
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    //没有引擎: 只有一个场景
    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { name = "Main" };
        }
    }
}
