/*
 * Each call flips the animator's "isOpen" bool, opening or closing the panel.
 */
using UnityEngine;

public class LikeUsOpener : MonoBehaviour {

	public Animator likeUsAnimator;

	public void OpenCloseLikeUs() {
		bool open = likeUsAnimator.GetBool("isOpen");
		likeUsAnimator.SetBool("isOpen", !open);
	}
}
