// A stand-in for the Unity engine, not Unity: the frame loop, time, input, camera, scenes and the log.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Runs the frames that Unity runs; the host program calls Frame and says what each
    /// scene index builds.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(GameObject obj, float at)> destroys = new List<(GameObject, float)>();
        internal static int sceneToLoad = -1;
        public static Action<int> buildScene;

        /// <summary>Awake, once, for each script of an active object that has not had it.</summary>
        internal static void Wake(){
            foreach(var b in Scripts().Where(b => !b.awoken)){
                b.awoken = true;
                b.Call("Awake");
            }
        }

        static List<MonoBehaviour> Scripts() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        public static void Frame(float deltaTime){
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var scripts = Scripts();
            foreach(var b in scripts.Where(b => !b.started && b.gameObject.activeInHierarchy)){
                b.started = true;
                b.Call("Start");
            }
            foreach(var b in scripts.Where(b => b.gameObject.activeInHierarchy))
                b.Call("Update");
            foreach(var i in invokes.Where(i => i.at <= Time.time).ToList()){
                invokes.Remove(i);
                if(i.target) i.target.Call(i.method);
            }
            foreach(var d in destroys.Where(d => d.at <= Time.time).ToList()){
                destroys.Remove(d);
                Remove(d.obj);
            }
            if(sceneToLoad < 0) return;
            var scene = sceneToLoad;
            sceneToLoad = -1;
            foreach(var o in objects.Where(o => o.transform.parent == null && !o.keep).ToList())
                Remove(o);
            buildScene(scene);
            Wake();
        }

        static void Remove(GameObject o){
            o.destroyed = true;
            foreach(var c in o.components) c.destroyed = true;
            objects.Remove(o);
            foreach(var child in o.transform.children.ToList()) Remove(child.gameObject);
            o.transform.parent = null;
        }
    }

    public static class Time
    {
        /// <summary>The length of the frame, in seconds.</summary>
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Input
    {
        /// <summary>In screen pixels; the host sets it.</summary>
        public static Vector3 mousePosition;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("log: " + message);
    }

    /// <summary>The screen is 1280 × 720 pixels, 100 to a world unit, its centre at the camera.</summary>
    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 p) =>
            transform.position + new Vector3((p.x - 640) / 100, (p.y - 360) / 100, p.z);

        public Vector3 WorldToScreenPoint(Vector3 p){
            var d = p - transform.position;
            return new Vector3(d.x * 100 + 640, d.y * 100 + 360, d.z);
        }
    }

    public static class Application
    {
        /// <summary>Cleared by Quit, which ends the host's loop.</summary>
        public static bool isPlaying = true;

        public static void Quit(){
            isPlaying = false;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex){
            Engine.sceneToLoad = sceneBuildIndex;
        }
    }
}
