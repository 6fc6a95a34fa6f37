// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: a component lives on a
// GameObject; a behaviour gets Awake, OnEnable, OnDisable and OnDestroy (found by name, whatever
// their access) as Unity calls them. Start, Update and OnGUI are the host's to call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        internal virtual void DestroyComponent()
        {
            destroyed = true;
            if (!gameObject.destroying)
            {
                gameObject.components.Remove(this);
            }
        }
    }

    public class Behaviour : Component
    {
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> Methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        [SerializeField]
        private bool m_Enabled = true;
        private bool _awoken;
        private bool _enabledState;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                RefreshState();
            }
        }

        public bool isActiveAndEnabled
        {
            get { return !destroyed && m_Enabled && gameObject.activeInHierarchy; }
        }

        internal void RefreshState()
        {
            if (destroyed || gameObject.isAsset || !gameObject.activeInHierarchy)
            {
                SetEnabledState(false);
                return;
            }
            if (!_awoken)
            {
                _awoken = true;
                SendMessage("Awake");
                if (destroyed || !gameObject.activeInHierarchy)
                {
                    return;
                }
            }
            SetEnabledState(m_Enabled);
        }

        private void SetEnabledState(bool value)
        {
            if (_enabledState != value)
            {
                _enabledState = value;
                SendMessage(value ? "OnEnable" : "OnDisable");
            }
        }

        internal override void DestroyComponent()
        {
            if (destroyed)
            {
                return;
            }
            SetEnabledState(false);
            if (_awoken)
            {
                SendMessage("OnDestroy");
            }
            base.DestroyComponent();
        }

        /// <summary>
        /// Calls this behaviour's method of that name with no arguments, whatever its access, as
        /// the engine calls Awake, Start or Update. Returns whether there was one.
        /// </summary>
        public bool SendMessage(string methodName)
        {
            // Unity's SendMessage calls the method on every MonoBehaviour of the game object and,
            // by default, logs an error when none has it; this stub calls only this behaviour's
            // own method and just returns false.
            MethodInfo method = FindMethod(GetType(), methodName);
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        private static MethodInfo FindMethod(Type type, string methodName)
        {
            Dictionary<string, MethodInfo> methods;
            if (!Methods.TryGetValue(type, out methods))
            {
                Methods[type] = methods = new Dictionary<string, MethodInfo>();
            }
            MethodInfo result;
            if (!methods.TryGetValue(methodName, out result))
            {
                for (Type t = type; t != null && result == null; t = t.BaseType)
                {
                    result = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[methodName] = result;
            }
            return result;
        }
    }

    public class MonoBehaviour : Behaviour
    {
    }
}
