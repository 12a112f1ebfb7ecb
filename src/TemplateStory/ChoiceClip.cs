using UnityEngine;

namespace TemplateStory
{
    /// <summary>
    /// On a choice panel: its clip's events tell StoryManager how far the panel is (1 opening, 2 closing, 0 still).
    /// </summary>
    public class ChoiceClip : MonoBehaviour
    {
        void ChoserAnima(int state) => GlobalVariables.isChoserAnima = state;
    }
}
