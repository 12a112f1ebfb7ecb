/*
 * While talking, shows the in-call phone and hides the calling one; otherwise it does the reverse.
 */
using UnityEngine;

namespace TemplateStory
{
	public class PhoneManager : MonoBehaviour {

		public GameObject inCallPhone;
		public GameObject callPhone;

		public void InCall(bool talking) {
			inCallPhone.SetActive(talking);
			callPhone.SetActive(!talking);
		}
	}
}
