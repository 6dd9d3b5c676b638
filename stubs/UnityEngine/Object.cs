// Stand-in for the Unity engine, written for this project: objects, components, and their copies.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public override string ToString() => name;

        /// <summary>
        /// Copies the original's GameObject with its components into the scene. References to the
        /// original's own components point at the copy's, and List fields are copied.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var source = original as GameObject ?? ((Component) (Object) original).gameObject;
            var copy = (GameObject) source.MemberwiseClone();
            copy.name = source.name + "(Clone)";
            var map = new Dictionary<object, object> { [source] = copy };
            foreach (var component in source.Components)
            {
                map[component] = component.MemberwiseClone();
            }

            foreach (var target in map.Values)
            {
                for (var type = target.GetType(); type != null; type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public |
                                                         BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(target);
                        if (value != null && map.TryGetValue(value, out var mapped))
                        {
                            field.SetValue(target, mapped);
                        }
                        else if (value is IList list && value.GetType().IsGenericType)
                        {
                            var listCopy = (IList) System.Activator.CreateInstance(value.GetType());
                            foreach (var item in list)
                            {
                                listCopy.Add(item != null && map.TryGetValue(item, out var m) ? m : item);
                            }

                            field.SetValue(target, listCopy);
                        }
                    }
                }
            }

            Scene.Add(copy);
            return (T) map[original];
        }

        /// <summary>
        /// Takes the GameObject out of the scene at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) => Scene.Destroy((GameObject) obj);

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Scene.Objects.SelectMany(o => o.Components).OfType<T>().ToArray();

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    }

    /// <summary>
    /// Out of the scene (a prefab) until the scene loads it or Instantiate copies it.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal List<Component> Components = new List<Component>();

        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            Components.Add(component);
            return component;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public virtual bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Started;
    }

    /// <summary>
    /// The stand-in has no parents, so the local position is the position.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 localPosition
        {
            get => position;
            set => position = value;
        }

        public void Rotate(Vector3 axis, float angle) => rotation *= Quaternion.AngleAxis(angle, axis);
    }
}
