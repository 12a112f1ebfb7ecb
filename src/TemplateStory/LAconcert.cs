/*
 * Awake publishes the most recent instance statically; each method activates its assigned object
 * and does nothing when it is unassigned.
 */
using UnityEngine;

namespace TemplateStory
{
	public class LAconcert : MonoBehaviour {

		public static LAconcert instance;

		public GameObject john, tyler;

		void Awake() {
			instance = this;
		}

		public void EnableJohn(){
			if(john != null)
				john.SetActive(true);
		}
		public void EnableTyler(){
			if(tyler != null)
				tyler.SetActive(true);
		}
	}
}
