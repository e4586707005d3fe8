// A stand-in for the Unity engine, not Unity: objects, components, messages and Instantiate.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object tests false.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        /// <summary>Copies the object with its children and components as a child of parent, at
        /// its position; references inside the copy point at the copy's own parts.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent){
            var map = new Dictionary<Object, Object>();
            var copy = Clone(original, parent, map);
            copy.transform.position = parent.position;
            foreach(var c in map.Values.OfType<Component>())
                for(var t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach(var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if(f.GetValue(c) is Object o && map.TryGetValue(o, out var own))
                            f.SetValue(c, own);
            Engine.Wake();
            return copy;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map){
            var copy = new GameObject(original.name){ tag = original.tag };
            copy.SetActive(original.activeSelf);
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.parent = parent;
            foreach(var c in original.components.Skip(1)){
                // A shallow copy: arrays and lists stay shared with the original and private
                // fields keep their values, unlike Unity's Instantiate, which copies serialized
                // fields into new arrays and lists.
                var own = (Component)c.MemberwiseClone();
                own.gameObject = copy;
                if(own is MonoBehaviour b) b.awoken = b.started = false;
                copy.components.Add(own);
                map[c] = own;
            }
            foreach(var child in original.transform.children.ToList())
                Clone(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>Takes effect at the end of the frame, or after t seconds.</summary>
        public static void Destroy(GameObject obj, float t = 0){
            Engine.destroys.Add((obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(GameObject target){
            target.keep = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Component =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>The object itself first, then its children, depth first.</summary>
        public T GetComponentInChildren<T>(){
            // Activity is not checked, unlike Unity, whose default GetComponentInChildren skips
            // inactive objects.
            var own = GetComponent<T>();
            if(own != null) return own;
            foreach(var child in transform.children){
                var found = child.GetComponentInChildren<T>();
                if(found != null) return found;
            }
            return default;
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// A world position that a parent does not carry, unlike Unity, where moving a parent moves
        /// its children.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        public Transform parent{
            get => _parent;
            set{ _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
        }
        public void Translate(float x, float y, float z){
            // Moves along world axes, unlike Unity, whose Translate moves along the object's own
            // rotated axes by default.
            position += new Vector3(x, y, z);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time){
            Engine.invokes.Add((this, methodName, Time.time + time));
        }

        /// <summary>Messages are found by name on the class and its base classes, private ones
        /// included.</summary>
        internal void Call(string message){
            for(var t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType){
                var m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if(m == null) continue;
                try{ m.Invoke(this, null); }
                catch(TargetInvocationException e){ ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                return;
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform => (Transform)components[0];

        public GameObject(string name){
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new(){
            var c = new T{ gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value){
            // Only the flag changes, unlike Unity, where SetActive also calls OnEnable or
            // OnDisable on the object's scripts.
            activeSelf = value;
        }

        /// <summary>Calls the method named on every script of the object.</summary>
        public void SendMessage(string methodName){
            foreach(var b in components.OfType<MonoBehaviour>().ToList())
                b.Call(methodName);
        }

        /// <summary>The first active object with the tag, in the order they were made.</summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }
}
