/*
 * Coordinates a moment animation with the story's next-line controls. Toggle activates the moment
 * at the parsed index and marks the animation started; "Off" or a null array ends it instead.
 * Ending before the animation's end event hides enableNextLine and disables touch.
 * AnimationEndedEvent then re-shows next-line and continueStory, and CloseMoment hides the moment
 * and resets the flags. While TextWritting(true) is in effect, next-line is not re-shown.
 */
using UnityEngine;

namespace TemplateStory
{
	public class MomentHolder : MonoBehaviour {

		public static MomentHolder instance;
		public GameObject[] moment;
		[HideInInspector]
		public bool startedAnimation;
		[HideInInspector]
		public bool stoppedAnimation;
		[HideInInspector]
		public bool momentEndCalled;
		private bool disableTouch;

		public GameObject enableNextLine;
		public GameObject continueStory;

		private int counter = 0;
		private bool textWritting = false;
		
		void Awake() {
			instance = this;
		}

        public void Toggle(string active)
        {
            if (moment != null && active != "Off")
            {
                // On a parse failure counter becomes 0, so the first moment is shown; an index at
                // or past the array length shows nothing but still marks the animation started.
                int.TryParse(active, out counter);
                if (counter < moment.Length)
                {
                    moment[counter].SetActive(true);
                }
                startedAnimation = true;
            }
            else
            {
                EndMomentAnim();
            }
        }

		public void EndMomentAnim() {
			momentEndCalled = true;
			if(startedAnimation) {
				if(stoppedAnimation) {
					if(!textWritting) {
						enableNextLine.SetActive(true);
					}
					disableTouch = false;
					if(counter < moment.Length) {
						moment[counter].SetActive(false);
					}
					ResetBooleans();
				} else {
					enableNextLine.SetActive(false);
					disableTouch = true;
				}
			}
		}

		// Animation Event : After moment is finished
		public void AnimationEndedEvent() {
			stoppedAnimation = true;
			if(disableTouch && !textWritting) {
				enableNextLine.SetActive(true);
				continueStory.SetActive(true);
			}
		}

		public void CloseMoment() {
			continueStory.SetActive(false);
			if(counter < moment.Length) {
				moment[counter].SetActive(false);
			}
			ResetBooleans();
		}

		private void ResetBooleans() {
			startedAnimation = false;
			stoppedAnimation = false;
			disableTouch = false;
			momentEndCalled = false;
		}

		public void TextWritting(bool t) {
			textWritting = t;
		}
	}
}
