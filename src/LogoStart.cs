/*
 * On Awake, shows the logo only if a language choice is already saved in PlayerPrefs.
 */
using UnityEngine;

public class LogoStart : MonoBehaviour {

	public GameObject logo;

	void Awake () {
		if(PlayerPrefs.HasKey("choosenLanguage"))
			logo.SetActive(true);
	}
}
