/*
 * After a language is chosen, either opens the name-entry animation or stops the language
 * animation, depending on a flag that is true by default.
 */
using UnityEngine;

namespace TemplateStory
{
	public class StartNameAfterLanguage : MonoBehaviour {

		public MenuManager menuManager;
		public Animator insertName;
		public Animator startLanguage;

		private bool enableInsertName = true;

		public void OpenNameAfterLanguage(bool t) {
			enableInsertName = t;
		}

		public void LanguageChosen() {
			if(enableInsertName) {
				menuManager.PlayOpenAnimation(insertName);
			} else {
				menuManager.PlayStopSingleAnimaton(startLanguage);
			}
		}
	}
}
