using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace TemplateStory
{
    /// <summary>
    /// Runs a story action: the public method of that name, with as many parameters, on the first
    /// of these types that has one; instance methods run on every active object of the type.
    /// </summary>
    public class ActionManager : MonoBehaviour
    {
        private static readonly Type[] actionTypes =
        {
            typeof(StoryManager), typeof(ActorManager), typeof(SoundManager), typeof(SMSManager),
            typeof(LAconcert), typeof(MomentHolder), typeof(GlobalVariables)
        };

        public void DoAction(ActionStory action)
        {
            // "Name_" (as the test tools copy a parameterless action) has one empty parameter.
            string[] parameters = action.parameters.Where(p => p != string.Empty).ToArray();
            if (action.name == "AnimationActorCurrActor")
            {
                // The extra animation is named for the current actor, e.g. "SMSnotif".
                GlobalVariables.strAnimActor = parameters[0];
                parameters = new string[0];
            }

            foreach (Type type in actionTypes)
            {
                MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == action.name && m.GetParameters().Length == parameters.Length);
                if (method == null)
                {
                    continue;
                }
                object[] args = method.GetParameters().Select((p, i) => ToType(parameters[i], p.ParameterType)).ToArray();
                object[] targets = method.IsStatic ? new object[] { null } : FindObjectsOfType(type);
                foreach (object target in targets)
                {
                    method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
                }
                return;
            }
            Debug.LogError("Nepostojeca akcija: " + action.name + "(" + string.Join(", ", parameters) + ")");
        }

        private static object ToType(string value, Type type)
        {
            if (type == typeof(bool))
            {
                return value == "On" || value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase);
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
