// Stand-in for the Unity player loop, not part of the engine's API: the host calls Engine.Frame to
// run one frame (Start, Update, tweens, then coroutines), Engine.Prefab to make a prefab asset,
// Engine.PressKey to press a key for the next frame, and Engine.Reset to start a fresh world. Also
// the loader's filling of serialized fields (SerializedFields). The world is static: one scene at
// a time.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public static void Frame(float _deltaTime = 1f / 60f)
        {
            Time.Advance(_deltaTime);
            keysDown.Clear();
            keysDown.UnionWith(keysPressed);
            keysPressed.Clear();

            var behaviours = new List<MonoBehaviour>();
            foreach (var gameObject in objects.ToArray())
            {
                foreach (var component in gameObject.components.ToArray())
                {
                    if (component is MonoBehaviour behaviour) behaviours.Add(behaviour);
                }
            }
            foreach (var behaviour in behaviours)
            {
                if (behaviour.isOn && !behaviour.started && !behaviour.destroyed)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (var behaviour in behaviours)
            {
                // Only Start and Update are sent here; FixedUpdate, LateUpdate and the engine's
                // other per-frame messages are never called.
                if (behaviour.isOn && behaviour.started && !behaviour.destroyed) Send(behaviour, "Update");
            }

            LeanTween.Tick(_deltaTime);

            foreach (var coroutine in coroutines.ToArray())
            {
                if (coroutine.owner.destroyed || !coroutine.owner.isOn) coroutine.done = true;
                if (coroutine.done) continue;
                if (Time.frameCount >= coroutine.readyFrame && Time.timeAsDouble >= coroutine.resumeAt - 1e-6) Step(coroutine);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // A prefab asset: outside the scene, its components get no messages until it is instantiated.
        public static GameObject Prefab(string _name)
        {
            var prefab = new GameObject(_name);
            prefab.inScene = false;
            objects.Remove(prefab);
            return prefab;
        }

        public static void PressKey(KeyCode _key) { keysPressed.Add(_key); }

        // Every object counts as destroyed afterwards, so singletons that point at them read null.
        public static void Reset()
        {
            foreach (var gameObject in objects)
            {
                foreach (var component in gameObject.components) component.destroyed = true;
                gameObject.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            keysDown.Clear();
            keysPressed.Clear();
            Time.Restart();
            LeanTween.Clear();
            Steamworks.SteamAPI.Restart();
            UnityEngine.EventSystems.EventSystem.current = null;
            SceneManagement.SceneManager.Restart();
        }

        internal static void Activate(Behaviour _behaviour)
        {
            if (!_behaviour.awoken)
            {
                _behaviour.awoken = true;
                Send(_behaviour, "Awake");
            }
            if (_behaviour.destroyed || _behaviour.isOn || !_behaviour.enabled || !_behaviour.gameObject.activeInHierarchy) return;
            _behaviour.isOn = true;
            Send(_behaviour, "OnEnable");
        }

        internal static void Deactivate(Behaviour _behaviour)
        {
            if (!_behaviour.isOn) return;
            _behaviour.isOn = false;
            // Disabling a component also stops its coroutines here, and Frame ends any coroutine
            // whose owner is not on; in the engine only deactivating the object or destroying the
            // behaviour stops them.
            if (_behaviour is MonoBehaviour monoBehaviour) monoBehaviour.StopAllCoroutines();
            Send(_behaviour, "OnDisable");
        }

        // Messages are found by name on the class or its bases, whatever their access.
        internal static void Send(Behaviour _behaviour, string _message)
        {
            var key = (_behaviour.GetType(), _message);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var type = _behaviour.GetType(); method == null && type != null; type = type.BaseType)
                {
                    method = type.GetMethod(_message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[key] = method;
            }
            if (method == null) return;
            try
            {
                // The return value is dropped, so a Start or other message written as an
                // IEnumerator never runs its body; the engine would start it as a coroutine.
                method.Invoke(_behaviour, null);
            }
            catch (TargetInvocationException exception)
            {
                // As in the engine, an exception in a message is logged and the loop goes on.
                Debug.LogException(exception.InnerException);
            }
        }

        internal static void Step(Coroutine _coroutine)
        {
            try
            {
                if (!_coroutine.routine.MoveNext())
                {
                    _coroutine.done = true;
                    return;
                }
            }
            catch (Exception exception)
            {
                _coroutine.done = true;
                Debug.LogException(exception);
                return;
            }
            var wait = _coroutine.routine.Current as WaitForSeconds;
            _coroutine.readyFrame = Time.frameCount + 1;
            _coroutine.resumeAt = Time.timeAsDouble + (wait != null ? wait.seconds : 0);
        }
    }

    // What the engine's loader leaves in serialized fields: empty strings, arrays, lists and
    // instances of [Serializable] classes where the field is still null.
    internal static class SerializedFields
    {
        const int maxDepth = 7;

        internal static bool IsSerialized(FieldInfo _field)
        {
            if (_field.IsStatic || _field.IsInitOnly || _field.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            return _field.IsPublic || _field.IsDefined(typeof(SerializeField), true);
        }

        internal static void FillDefaults(object _target, int _depth)
        {
            if (_depth > maxDepth) return;
            for (var type = _target.GetType(); type != null && type.Assembly != typeof(Object).Assembly; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(field)) continue;
                    var value = field.GetValue(_target);
                    var fieldType = field.FieldType;
                    if (value == null)
                    {
                        if (fieldType == typeof(string)) value = "";
                        else if (fieldType.IsArray) value = Array.CreateInstance(fieldType.GetElementType(), 0);
                        else if (fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(fieldType);
                        else if (IsSerializableClass(fieldType)) value = Activator.CreateInstance(fieldType);
                        field.SetValue(_target, value);
                    }
                    if (value != null && IsSerializableClass(fieldType)) FillDefaults(value, _depth + 1);
                }
            }
        }

        static bool IsSerializableClass(Type _type)
        {
            return _type.IsClass && !_type.IsAbstract && _type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(_type)
                && _type.Assembly != typeof(object).Assembly && _type.GetConstructor(Type.EmptyTypes) != null;
        }
    }
}
