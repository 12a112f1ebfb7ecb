// The EndMenu scene.
using UnityEngine;

namespace Host
{
    static partial class Scenes
    {
        static void EndMenu()
        {
            Build.Root("Canvas", typeof(AudioSource));
        }
    }
}
