// Stand-in for the 2D skeletal animation package's Anima2D.SpriteMeshInstance (package not available here): a component that keeps its tint.
using UnityEngine;

namespace Anima2D
{
    public class SpriteMeshInstance : MonoBehaviour
    {
        public Color color = Color.white;
    }
}
