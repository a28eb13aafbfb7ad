// Stand-in for Unity: the host's side of the engine, which only the start (example/) and the tests
// call: naming the scenes, making prefabs, running frames and clearing everything. Not Unity's
// code.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        /// <summary>
        /// Counts the scene loads; objects made in an earlier load are dropped.
        /// </summary>
        internal static int loads;
        internal static int pending = -1;
        internal static int active;
        internal static List<(string name, Action build)> scenes = new List<(string name, Action build)>();

        /// <summary>
        /// The objects of the loaded scene that are active in the hierarchy.
        /// </summary>
        public static IEnumerable<GameObject> Live()
        {
            return objects.Where(o => o.Live).ToList();
        }

        /// <summary>
        /// Names the scenes in build order with what builds each, and loads scene 0.
        /// </summary>
        public static void Scenes(params (string name, Action build)[] buildOrder)
        {
            scenes = buildOrder.ToList();
            Load(0);
        }

        /// <summary>
        /// An object to be instantiated only: it is in no scene, gets no messages and is never
        /// found.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            prefab.scene = -1;
            return prefab;
        }

        /// <summary>
        /// One frame: Start for each behaviour not yet started, then FixedUpdate and the physics
        /// step unless time is stopped, then Update, then any scene load asked for. True when a
        /// scene was loaded.
        /// </summary>
        public static bool Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> unstarted;
            while ((unstarted = Behaviours().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour behaviour in unstarted.Where(b => b.Live))
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            if (Time.timeScale != 0)
            {
                foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
                    behaviour.Call("FixedUpdate");
                Physics2D.Step(Time.deltaTime);
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
                behaviour.Call("Update");
            bool loading = pending >= 0 && pending < scenes.Count;
            if (loading)
                Load(pending);
            pending = -1;
            return loading;
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Live().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
        }

        static void Load(int index)
        {
            DropObjects();
            active = index;
            scenes[index].build();
        }

        static void DropObjects()
        {
            objects.Clear();
            Physics2D.touching.Clear();
            loads++;
        }

        /// <summary>
        /// Drops every object and scene and sets time back to its start, for the next test.
        /// </summary>
        public static void Clear()
        {
            DropObjects();
            scenes.Clear();
            pending = -1;
            active = 0;
            Time.time = 0;
            Time.timeScale = 1;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pending = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            Engine.pending = Engine.scenes.FindIndex(s => s.name == sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.active, name = Engine.active < Engine.scenes.Count ? Engine.scenes[Engine.active].name : "" };
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float maxValue = 1;
        public float value;
    }
}

namespace UnityEngine.InputSystem
{
    /// <summary>
    /// The value of an Input System action, as sent with its On[Action] message.
    /// </summary>
    public class InputValue
    {
        readonly object value;

        public InputValue(object value = null)
        {
            this.value = value;
        }

        public T Get<T>()
        {
            return (T)value;
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }

    /// <summary>
    /// A TMP input field calls Validate for each typed character; a zero char refuses it.
    /// </summary>
    [System.Serializable]
    public abstract class TMP_InputValidator
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
