/*
 * Runs a one-shot shooting mini-game. The static animalName, read in Awake, chooses whether the
 * Boar or the Bear child is shown. Fire triggers the kill and stop animations, restarts both
 * particle systems and plays a matching sound. LateUpdate then waits until the first particle
 * system stops emitting, and MiniGameFinished clicks the sibling ButtonNext and hides this object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TemplateStory
{
	public class MiniGameInScene : MonoBehaviour {

		public static string animalName = "Boar";

		private Button btnNext;

		private GameObject boar, bear, animal;
		private ParticleSystem particle1, particle2;
		private bool isFireStarted = false;

		void Awake() {
			btnNext = transform.parent.Find("ButtonNext").GetComponent<Button>();
			boar = transform.Find("Boar").gameObject;
			bear = transform.Find("Bear").gameObject;

			particle1 = transform.Find("Particle System").GetComponent<ParticleSystem>();
			particle2 = transform.Find("Particle System/Particle System").GetComponent<ParticleSystem>();

			// Any name other than "Boar" selects the bear.
			if(animalName == "Boar") {
				animal = boar;
				boar.SetActive(true);
				bear.SetActive(false);
			} else {
				animal = bear;
				bear.SetActive(true);
				boar.SetActive(false);
			}
		}

		void LateUpdate () {
			// Runs in LateUpdate so it sees the emission state after this frame's updates; the
			// flag is cleared first so finishing runs once per Fire.
			if(isFireStarted && !particle1.isEmitting) {
				isFireStarted = false;
				MiniGameFinished();
			}
		}

		public void Fire() {
			if(animal != null) {
				animal.GetComponent<Animator>().SetTrigger("isKilled");
				GetComponent<Animator>().SetTrigger("isStoped");
				ParticleSystem.EmissionModule newmod = particle1.emission;
				newmod.enabled = true;
				particle1.Stop();
				particle1.Play();

				newmod = particle2.emission;
				newmod.enabled = true;
				particle2.Stop();
				particle2.Play();
				isFireStarted = true;

				if(animalName == "Boar") {
					SoundManager.SoundAction("FireArrow");
				} else {
					SoundManager.SoundAction("FireBall");
				}
			}
		}

		public void MiniGameFinished() {
			btnNext.onClick.Invoke();
			gameObject.SetActive(false);
		}
	}
}
