/*
 * Destroys the assigned TextBoxShadow component on request and does nothing when it is unassigned.
 */
using UnityEngine;

namespace TemplateStory
{
	public class Message : MonoBehaviour {

		public TextBoxShadow textScript;

		public void RemoveTextBoxShadow(){
			if(textScript != null)
				Destroy(textScript);
		}
	}
}
