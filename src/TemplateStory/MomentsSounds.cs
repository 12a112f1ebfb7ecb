/*
 * Animation events: each PlayNextSound adds a new AudioSource playing the next clip in
 * audioInOrder, and AnimationEndEvent forwards to MomentHolder's static instance.
 */
using UnityEngine;

namespace TemplateStory
{
	public class MomentsSounds : MonoBehaviour {

		public AudioClip[] audioInOrder;
		private int counter;

		// ANIMATION EVENTS
		public void PlayNextSound() {
		  AudioSource source = gameObject.AddComponent<AudioSource>();
		  source.clip = audioInOrder[counter];
		  counter += 1;
		  source.Play();
		}

		// ANIMATION EVENTS
		public void AnimationEndEvent() {
			MomentHolder.instance.AnimationEndedEvent();
		}
	}
}
