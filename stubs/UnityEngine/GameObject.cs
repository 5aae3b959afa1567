// Stand-in for UnityEngine.GameObject: a named object in the scene with a Transform, its other
// components and its active flag. Activation wakes its scripts and deactivation stops their
// coroutines, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Each GameObject keeps its Transform first in its component list. Adding a UI component swaps
    /// that Transform for a RectTransform copied from it. SetActive tells Engine only when
    /// activeInHierarchy really flips. Component and Behaviour read their object, name and active
    /// state through their owner.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent;
        internal bool isAsset;
        private bool active = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.Register(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any int is stored here, unlike Unity, which accepts only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!active || isAsset || destroyed)
                    return false;
                Transform parent = transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            bool wasActive = activeInHierarchy;
            active = value;
            bool isActive = activeInHierarchy;
            if (wasActive != isActive)
                Engine.OnActiveChanged(this, isActive);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                    return t;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                    return c;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform))
            {
                if (type == typeof(RectTransform))
                    UseRectTransform();
                return transform;
            }
            if (RequiresRectTransform(type))
                UseRectTransform();
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.OnComponentAdded(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                mb.startOrder = ++Engine.scriptCount;
                Engine.scripts.Add(mb);
            }
            else if (c is Collider2D col)
                Physics2D.colliders.Add(col);
        }

        // UI components sit on a RectTransform, as Unity gives them.
        private static bool RequiresRectTransform(Type type)
        {
            return type.Namespace == "UnityEngine.UI" || type.Namespace == "UnityEngine.EventSystems";
        }

        private void UseRectTransform()
        {
            if (transform is RectTransform)
                return;
            Transform old = transform;
            RectTransform rect = new RectTransform();
            rect.owner = this;
            rect.CopyFrom(old);
            components[0] = rect;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner == null ? null : owner.transform; }
        }

        public override string name
        {
            get { return owner == null ? base.name : owner.name; }
            set
            {
                if (owner == null)
                    base.name = value;
                else
                    owner.name = value;
            }
        }

        internal override bool IsAlive
        {
            get { return !destroyed && owner != null && !owner.destroyed; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (owner != null && owner.activeInHierarchy)
                    Engine.OnEnabledChanged(this, value);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return isEnabled && owner != null && owner.activeInHierarchy; }
        }
    }
}
