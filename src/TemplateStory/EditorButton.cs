using UnityEngine;

namespace TemplateStory
{
    /// <summary>
    /// A category button of the avatar editor: selecting it marks the button and fades its option
    /// panel in, and the previous category fades out.
    /// </summary>
    public class EditorButton : MonoBehaviour
    {
        public GameObject selected;
        public EditorScroll panel;

        public void ChangeMode(bool active)
        {
            selected.SetActive(active);
            panel.ToggleScroll(active);
        }
    }
}
