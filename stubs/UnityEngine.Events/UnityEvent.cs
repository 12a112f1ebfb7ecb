// Stand-in for Unity's UnityEngine.Events (engine not available here): UnityAction and UnityEvent with runtime listeners and inspector (persistent) listeners called by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public enum UnityEventCallState
    {
        Off = 0,
        EditorAndRuntime = 1,
        RuntimeOnly = 2
    }

    public abstract class UnityEventBase
    {
        private class PersistentCall
        {
            public Object target;
            public string methodName;
            public object argument;
            public UnityEventCallState state = UnityEventCallState.RuntimeOnly;
        }

        private List<PersistentCall> persistentCalls = new List<PersistentCall>();
        protected List<Delegate> runtimeCalls = new List<Delegate>();

        /// Host-facing: wires an inspector listener; target is a Component or a GameObject (its own
        /// method or the first component that has it; static methods too, as the inspector offers
        /// them); argument is the fixed inspector value, or null to pass the event's own argument (or nothing).
        public void AddPersistentListener(Object target, string methodName, object argument = null)
        {
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });
        }

        public int GetPersistentEventCount()
        {
            return persistentCalls.Count;
        }

        public string GetPersistentMethodName(int index)
        {
            return persistentCalls[index].methodName;
        }

        public Object GetPersistentTarget(int index)
        {
            return persistentCalls[index].target;
        }

        public void SetPersistentListenerState(int index, UnityEventCallState state)
        {
            persistentCalls[index].state = state;
        }

        public void RemoveAllListeners()
        {
            runtimeCalls.Clear();
        }

        /// Persistent listeners first, then runtime ones, as Unity orders them.
        protected void InvokePersistent(object[] args)
        {
            foreach (PersistentCall call in persistentCalls.ToArray())
            {
                if (call.state == UnityEventCallState.Off || call.target == null)
                {
                    continue;
                }
                object[] values = call.argument != null ? new[] { call.argument } : args;
                if (!TryCall(call, values) && (call.argument != null || args.Length == 0 || !TryCall(call, new object[0])))
                {
                    Debug.LogWarning("UnityEvent: no method " + call.methodName + " on " + call.target.name);
                }
            }
        }

        private static bool TryCall(PersistentCall call, object[] values)
        {
            var receivers = new List<object> { call.target };
            // Unity calls a persistent method only on the stored target object; searching the
            // GameObject's components as well is this stub's own addition.
            if (call.target is GameObject go)
            {
                receivers.AddRange(go.GetComponents<Component>());
            }
            foreach (object receiver in receivers)
            {
                // Unity binds a persistent call to one method with fixed argument types, while
                // this stub takes the first public method of that name and parameter count whose
                // parameters fit, converting primitives and strings with Convert.ChangeType.
                foreach (MethodInfo method in receiver.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
                {
                    ParameterInfo[] ps = method.GetParameters();
                    if (method.Name != call.methodName || ps.Length != values.Length)
                    {
                        continue;
                    }
                    object[] converted = new object[values.Length];
                    bool fits = true;
                    for (int i = 0; i < ps.Length && fits; i++)
                    {
                        Type type = ps[i].ParameterType;
                        object v = values[i];
                        if (v == null ? !type.IsValueType : type.IsInstanceOfType(v))
                        {
                            converted[i] = v;
                        }
                        else if (v is IConvertible && (type.IsPrimitive || type == typeof(string)))
                        {
                            converted[i] = Convert.ChangeType(v, type);
                        }
                        else
                        {
                            fits = false;
                        }
                    }
                    if (fits)
                    {
                        method.Invoke(receiver, BindingFlags.DoNotWrapExceptions, null, converted, null);
                        return true;
                    }
                }
            }
            return false;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            runtimeCalls.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            runtimeCalls.RemoveAll(c => c.Equals(call));
        }

        public void Invoke()
        {
            InvokePersistent(new object[0]);
            foreach (UnityAction call in runtimeCalls.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            runtimeCalls.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            runtimeCalls.RemoveAll(c => c.Equals(call));
        }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (UnityAction<T0> call in runtimeCalls.ToArray())
            {
                call(arg0);
            }
        }
    }
}
