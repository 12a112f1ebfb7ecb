// Stand-in for the spring-bone physics scripts UnityChan.SpringManager and UnityChan.SpringBone (package not available here): components that keep their settings; no physics runs.
using UnityEngine;

namespace UnityChan
{
    public class SpringManager : MonoBehaviour
    {
        public Transform actorPosition;
    }

    public class SpringBone : MonoBehaviour
    {
        public float stiffnessForce = 0.01f;
    }
}
