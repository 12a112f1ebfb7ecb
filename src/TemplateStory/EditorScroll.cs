/*
 * Fades a CanvasGroup in or out over frames and blocks its input whenever it is not fully shown.
 */
namespace TemplateStory
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    [RequireComponent(typeof(CanvasGroup))]
    public class EditorScroll : MonoBehaviour
    {
        //opening and closing!
        [HideInInspector]
        public CanvasGroup myVisibility;
        /// <summary>
        /// Alpha change per second: at 1 a full fade takes about one second, at 2 about half a
        /// second.
        /// </summary>
        public float animationSpeed = 1f;

        void Awake()
        {
            myVisibility = GetComponent<CanvasGroup>();
        }

        public void ToggleScroll(bool open)
        {
            // Stops any fade still running, so opening and closing never adjust alpha at the same
            // time.
            StopAllCoroutines();
            if (open)
            {
                StartCoroutine(OpenScroll());
            }
            else
            {
                StartCoroutine(CloseScroll());
            }
        }

        IEnumerator OpenScroll()
        {
            while (myVisibility.alpha < 1f)
            {
                myVisibility.alpha += Time.deltaTime * animationSpeed;
                yield return null;
            }
            // Input is enabled only once alpha has reached 1.
            myVisibility.blocksRaycasts = true;
            myVisibility.interactable = true;
        }

        IEnumerator CloseScroll()
        {
            // Input is disabled before the fade starts.
            myVisibility.blocksRaycasts = false;
            myVisibility.interactable = false;
            while (myVisibility.alpha > 0f)
            {
                myVisibility.alpha -= Time.deltaTime * animationSpeed;
                yield return null;
            }
        }
    }
}
