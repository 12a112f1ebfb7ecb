// Plays the part of an animation clip that starts when its object is enabled and sends its event,
// by method name, to the object once the clip's length has passed.
using System.Collections;
using UnityEngine;

namespace Host
{
    class ClipOnEnable : MonoBehaviour
    {
        public float length;
        public string eventName;

        public static void Add(GameObject obj, float length, string eventName)
        {
            ClipOnEnable clip = obj.AddComponent<ClipOnEnable>();
            clip.length = length;
            clip.eventName = eventName;
        }

        void OnEnable() => StartCoroutine(Play());

        IEnumerator Play()
        {
            yield return new WaitForSeconds(length);
            SendMessage(eventName);
        }
    }
}
