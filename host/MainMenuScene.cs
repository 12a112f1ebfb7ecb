// The MainMenu scene.
using UnityEngine;

namespace Host
{
    static partial class Scenes
    {
        static void MainMenu()
        {
            Build.Root("Canvas", typeof(AudioSource));
        }
    }
}
