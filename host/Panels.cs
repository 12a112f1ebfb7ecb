// Two states of a panel's animator controller that the host plays: the closed state a panel starts
// in, and a close clip that leaves its panel shown.
using UnityEngine;

namespace Host
{
    /// <summary>Starts in its animator's closed state ("IsOpen" false), as its controller does, until it is opened.</summary>
    class StartsClosed : MonoBehaviour
    {
        void Awake() => GetComponent<Animator>().SetBool("IsOpen", false);
    }

    /// <summary>A panel whose close clip leaves it shown.</summary>
    class ShownWhenClosed : MonoBehaviour
    {
    }
}
