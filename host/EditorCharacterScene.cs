// The EditorCharacter scene.
using UnityEngine;

namespace Host
{
    static partial class Scenes
    {
        static void EditorCharacter()
        {
            Build.Root("Canvas", typeof(AudioSource));
        }
    }
}
