// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform,
// RectTransform, Behaviour and MonoBehaviour, with the messages the engine sends them. The engine
// is not rebuilt; a host builds a scene in code and runs frames through Engine (Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextInstanceID;

        int instanceID = ++nextInstanceID;
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public int GetInstanceID() { return instanceID; }

        /// <summary>
        /// Only the name is returned here; the engine adds the type in brackets.
        /// </summary>
        public override string ToString() { return name; }

        // A destroyed object equals null and is false as a bool, as in the engine.
        static bool IsNull(Object _obj) { return ReferenceEquals(_obj, null) || _obj.destroyed; }

        public static bool operator ==(Object _a, Object _b)
        {
            bool aNull = IsNull(_a), bNull = IsNull(_b);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(_a, _b);
        }

        public static bool operator !=(Object _a, Object _b) { return !(_a == _b); }

        public static implicit operator bool(Object _obj) { return !IsNull(_obj); }

        public override bool Equals(object _other)
        {
            if (_other == null) return IsNull(this);
            return _other is Object other && this == other;
        }

        public override int GetHashCode() { return instanceID; }

        internal Object CloneObject()
        {
            var copy = (Object)MemberwiseClone();
            copy.instanceID = ++nextInstanceID;
            return copy;
        }

        // Destruction is immediate here; the engine defers it to the end of the frame.
        public static void Destroy(Object _obj)
        {
            if (!IsNull(_obj)) _obj.DestroyNow();
        }

        internal virtual void DestroyNow() { destroyed = true; }

        // There is one scene and LoadScene unloads nothing, so nothing is left to keep.
        public static void DontDestroyOnLoad(Object _target) { }

        public static T Instantiate<T>(T _original) where T : Object
        {
            if (_original is GameObject go)
                return (T)(Object)go.CloneTree(null);
            if (_original is Component component)
            {
                var clone = component.gameObject.CloneTree(null);
                return (T)(Object)clone.components[component.gameObject.components.IndexOf(component)];
            }
            return (T)_original.CloneObject();
        }

        public static T Instantiate<T>(T _original, Vector3 _position, Quaternion _rotation) where T : Object
        {
            var copy = Instantiate(_original);
            var transform = copy is GameObject go ? go.transform : ((Component)(Object)copy).transform;
            transform.position = _position;
            transform.rotation = _rotation;
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        // A prefab asset is not in the scene: its components get no messages until it is instantiated.
        internal bool inScene = true;
        bool active = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string _name)
        {
            name = _name;
            Attach(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !active) return false;
                return transform.parent != null ? transform.parent.gameObject.activeInHierarchy : inScene;
            }
        }

        // The active object of that name.
        public static GameObject Find(string _name)
        {
            return Engine.objects.Find(gameObject => gameObject.name == _name && gameObject.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type _type)
        {
            foreach (RequireComponent required in _type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.m_Type0) == null) AddComponent(required.m_Type0);
            }

            if (typeof(Transform).IsAssignableFrom(_type))
            {
                // A RectTransform takes the place of the plain Transform.
                if (_type.IsInstanceOfType(transform)) return transform;
                var replacement = (Transform)Activator.CreateInstance(_type);
                replacement.TakeOver(transform);
                components[0] = replacement;
                return replacement;
            }

            var component = (Component)Activator.CreateInstance(_type, true);
            SerializedFields.FillDefaults(component, 0);
            Attach(component);
            if (component is Behaviour behaviour && activeInHierarchy) Engine.Activate(behaviour);
            return component;
        }

        void Attach(Component _component)
        {
            _component.gameObject = this;
            components.Add(_component);
        }

        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

        public Component GetComponent(Type _type)
        {
            foreach (var component in components)
            {
                if (!component.destroyed && _type.IsInstanceOfType(component)) return component;
            }
            return null;
        }

        public void SetActive(bool _value)
        {
            if (destroyed || active == _value) return;
            bool wasActive = activeInHierarchy;
            active = _value;
            if (wasActive != activeInHierarchy) Propagate(activeInHierarchy);
        }

        // Sends OnEnable (with Awake first, once) or OnDisable down the hierarchy.
        internal void Propagate(bool _nowActive)
        {
            foreach (var component in components.ToArray())
            {
                if (component is Behaviour behaviour && !behaviour.destroyed)
                {
                    if (_nowActive) Engine.Activate(behaviour);
                    else Engine.Deactivate(behaviour);
                }
            }
            foreach (var child in transform.children.ToArray())
            {
                if (child.gameObject.active) child.gameObject.Propagate(_nowActive);
            }
        }

        internal GameObject CloneTree(Transform _parent)
        {
            var copy = new GameObject(_parent == null ? name + "(Clone)" : name);
            copy.active = active;
            if (transform is RectTransform) copy.AddComponent<RectTransform>();
            copy.transform.CopyFrom(transform);
            if (_parent != null) copy.transform.SetParent(_parent);
            for (int i = 1; i < components.Count; i++)
            {
                // MemberwiseClone copies every field, serialized or not, and the copy shares lists
                // and referenced objects with the original. Fields that point at objects of the
                // copied hierarchy keep pointing at the original's, where the engine's Instantiate
                // points them at the copies.
                var component = (Component)components[i].CloneObject();
                component.gameObject = copy;
                if (component is Behaviour behaviour) behaviour.ResetMessages();
                copy.components.Add(component);
            }
            foreach (var child in transform.children.ToArray())
            {
                child.gameObject.CloneTree(copy.transform);
            }
            if (_parent == null && copy.activeInHierarchy) copy.Propagate(true);
            return copy;
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (activeInHierarchy) Propagate(false);
            foreach (var child in transform.children.ToArray())
            {
                child.gameObject.DestroyNow();
            }
            foreach (var component in components.ToArray())
            {
                if (component is Behaviour behaviour && behaviour.awoken) Engine.Send(behaviour, "OnDestroy");
                component.destroyed = true;
            }
            if (transform.parent != null) transform.parent.children.Remove(transform);
            destroyed = true;
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

        internal override void DestroyNow()
        {
            // A Transform is removed here like any other component, though the engine refuses to
            // destroy one.
            if (destroyed) return;
            if (this is Behaviour behaviour)
            {
                Engine.Deactivate(behaviour);
                if (behaviour.awoken) Engine.Send(behaviour, "OnDestroy");
            }
            gameObject.components.Remove(this);
            destroyed = true;
        }
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Position and rotation are stored per object and do not follow the parent, so moving a
        /// parent leaves its children where they are, and there is no local position. In the
        /// engine, children move with their parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent { get; private set; }

        public void SetParent(Transform _parent)
        {
            bool wasActive = gameObject.activeInHierarchy;
            if (parent != null) parent.children.Remove(this);
            parent = _parent;
            if (parent != null) parent.children.Add(this);
            if (wasActive != gameObject.activeInHierarchy) gameObject.Propagate(gameObject.activeInHierarchy);
        }

        public void Rotate(float _xAngle, float _yAngle, float _zAngle)
        {
            Rotate(_xAngle, _yAngle, _zAngle, Space.Self);
        }

        public void Rotate(float _xAngle, float _yAngle, float _zAngle, Space _relativeTo)
        {
            var turn = Quaternion.Euler(_xAngle, _yAngle, _zAngle);
            rotation = _relativeTo == Space.Self ? rotation * turn : turn * rotation;
        }

        internal virtual void CopyFrom(Transform _other)
        {
            position = _other.position;
            rotation = _other.rotation;
        }

        internal void TakeOver(Transform _old)
        {
            gameObject = _old.gameObject;
            CopyFrom(_old);
            parent = _old.parent;
            if (parent != null) parent.children[parent.children.IndexOf(_old)] = this;
            children.AddRange(_old.children);
            foreach (var child in children) child.parent = this;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;

        internal override void CopyFrom(Transform _other)
        {
            base.CopyFrom(_other);
            if (_other is RectTransform rect)
            {
                anchoredPosition = rect.anchoredPosition;
                sizeDelta = rect.sizeDelta;
            }
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken;
        internal bool started;
        internal bool isOn;   // OnEnable sent and OnDisable not yet

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (value && gameObject.activeInHierarchy) Engine.Activate(this);
                else if (!value) Engine.Deactivate(this);
            }
        }

        public bool isActiveAndEnabled { get { return isOn; } }

        internal void ResetMessages()
        {
            awoken = started = isOn = false;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator _routine)
        {
            // The routine starts even on an inactive object, where the engine logs an error and
            // starts nothing. Its first step runs now, and the next frame ends it because its
            // owner is not on.
            var coroutine = new Coroutine(this, _routine);
            Engine.Step(coroutine);
            if (!coroutine.done) Engine.coroutines.Add(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine _routine)
        {
            _routine.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (var coroutine in Engine.coroutines)
            {
                if (coroutine.owner == this) coroutine.done = true;
            }
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal double resumeAt;
        internal int readyFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour _owner, IEnumerator _routine)
        {
            owner = _owner;
            routine = _routine;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float _seconds) { seconds = _seconds; }
    }

    public class ScriptableObject : Object { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type _requiredComponent) { m_Type0 = _requiredComponent; }
    }
}
