//Stand-in for the Unity engine: the members these scripts call, in one process, with the console for a screen
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static void Destroy(GameObject target)
        {
            // Removes the object at once; Unity destroys it at the end of the frame.
            GameObject.scene.Remove(target);
        }

        //No scene is unloaded here
        public static void DontDestroyOnLoad(GameObject target)
        {
        }
    }

    public class GameObject : Object
    {
        public static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();

        public GameObject()
        {
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T() { gameObject = this };
            components.Add(component);
            Call(component, "Awake", null);
            return component;
        }

        //Calls the method, whatever its access, on each component that has it
        public void SendMessage(string methodName, params object[] args)
        {
            // Unlike Unity, which passes one value and by default logs an error when no component
            // has the method, this spreads args over the method's parameters and stays silent.
            foreach (Component component in scene.Contains(this) ? components.ToArray() : new Component[0])
            {
                Call(component, methodName, args);
            }
        }

        static void Call(Component component, string methodName, object[] args)
        {
            component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, args);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public T GetComponent<T>() where T : Component
        {
            return (T)gameObject.components.Find(component => component is T);
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class AudioSource : Component
    {
        public void Play()
        {
            Debug.Log("Sound played");
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public static class Random
    {
        public static int Range(int min, int max)
        {
            return System.Random.Shared.Next(min, max);
        }
    }

    public static class GUILayout
    {
        public static void Label(string text)
        {
            Debug.Log(text);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Debug.Log("Loaded scene " + sceneBuildIndex);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }
}
