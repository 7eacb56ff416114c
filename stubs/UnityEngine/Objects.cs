// Stand-in for the game engine's objects and components: only the members that the scripts in
// src/ call, plus what the frame loop (Engine.cs) needs to run them. It draws nothing.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public override string ToString()
        {
            return name;
        }

        // Copies a GameObject, the only kind the scripts copy, with new components of the same types.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject;
            var copy = new GameObject(source.name + "(Clone)");
            copy.transform.position = position; copy.transform.rotation = rotation; copy.transform.localScale = source.transform.localScale;
            foreach (var component in source.components)
            {
                if (!(component is Transform)) { copy.Add((Component)Activator.CreateInstance(component.GetType())); }
            }
            return copy as T;
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        internal T Add<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return Add(new T());
        }

        public T GetComponent<T>() where T : Component
        {
            TryGetComponent(out T component);
            return component;
        }

        public bool TryGetComponent<T>(out T component) where T : Component
        {
            component = components.Find(c => c is T) as T;
            return component != null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        // Called by the frame loop once a frame, after every Update.
        internal virtual void Tick()
        {
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        bool started;
        Action update;
        readonly List<(Action call, float wait, float rate)> invocations = new List<(Action, float, float)>();

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invocations.Add((Method(methodName), time, repeatRate));
        }

        // As the engine does, finds a message such as Start or Update by name, public or not.
        Action Method(string methodName)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            return method == null ? null : (Action)Delegate.CreateDelegate(typeof(Action), this, method);
        }

        internal void StartOnce()
        {
            if (started) { return; }
            started = true;
            update = Method("Update");
            Method("Start")?.Invoke();
        }

        internal void UpdateFrame()
        {
            update?.Invoke();
        }

        internal override void Tick()
        {
            for (int i = 0; i < invocations.Count; i++)
            {
                var (call, wait, rate) = invocations[i];
                wait -= Time.deltaTime;
                if (wait <= 0) { call(); wait += rate; }
                invocations[i] = (call, wait, rate);
            }
        }
    }

    public enum Space { Self }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        // Parenting only files the child under its parent; positions stay world positions.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        // Moves along the object's own axes.
        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        // Each renderer has a material of its own, so colouring one copy leaves the others alone.
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer
    {
    }
}
