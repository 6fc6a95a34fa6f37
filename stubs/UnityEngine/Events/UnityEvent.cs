// Stand-in for UnityEngine.Events: UnityEvent and UnityEvent<T0> with the persistent calls that
// Unity's inspector wires (kept in the asset, copied by Instantiate) and the listeners that code
// adds at run time. Invoke calls the persistent calls, then the listeners.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// A call wired in an asset: a method of the target component, with a fixed argument (an
    /// object, or a literal) or else the event's own.
    /// </summary>
    [Serializable]
    public class PersistentCall
    {
        /// <summary>
        /// Unity's persistent calls also carry a call state, and Unity skips any call set to Off;
        /// this stub keeps no state, so every call runs.
        /// </summary>
        public Object target;
        public string methodName;
        public Object objectArgument;
        public string argument;

        internal static MethodInfo FindMethod(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                // This takes the first method of that name with at most one parameter, searching
                // from the derived type upward, while Unity matches a persistent call by name and
                // its recorded argument type, so overloads may resolve differently.
                MethodInfo method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                if (method != null)
                {
                    return method;
                }
            }
            return null;
        }

        internal void Invoke(object[] eventArgs)
        {
            if (target == null)
            {
                return;
            }
            MethodInfo method = FindMethod(target.GetType(), methodName);
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = null;
            if (parameters.Length == 1)
            {
                Type type = parameters[0].ParameterType;
                args = new[]
                {
                    objectArgument != null ? objectArgument
                    : string.IsNullOrEmpty(argument) ? eventArgs.FirstOrDefault()
                    : type.IsEnum ? Enum.Parse(type, argument)
                    : Convert.ChangeType(argument, type, System.Globalization.CultureInfo.InvariantCulture)
                };
            }
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField]
        internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        [NonSerialized]
        private List<Delegate> _listeners = new List<Delegate>();

        private List<Delegate> Listeners
        {
            get { return _listeners ?? (_listeners = new List<Delegate>()); }
        }

        protected void AddDelegate(Delegate listener)
        {
            Listeners.Add(listener);
        }

        protected void RemoveDelegate(Delegate listener)
        {
            Listeners.Remove(listener);
        }

        public void RemoveAllListeners()
        {
            Listeners.Clear();
        }

        protected void InvokeAll(params object[] args)
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                call.Invoke(args);
            }
            foreach (Delegate listener in Listeners.ToArray())
            {
                listener.DynamicInvoke(args);
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            AddDelegate(call);
        }

        public void RemoveListener(UnityAction call)
        {
            RemoveDelegate(call);
        }

        public void Invoke()
        {
            InvokeAll();
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            AddDelegate(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            RemoveDelegate(call);
        }

        public void Invoke(T0 arg0)
        {
            InvokeAll(arg0);
        }
    }
}
