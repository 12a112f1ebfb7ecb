// The Gameplay scene.
using UnityEngine;

namespace Host
{
    static partial class Scenes
    {
        static void Gameplay()
        {
            Build.Root("Canvas", typeof(AudioSource));
        }
    }
}
