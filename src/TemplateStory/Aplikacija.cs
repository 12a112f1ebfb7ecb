using UnityEngine;

namespace TemplateStory
{
    /// <summary>
    /// The app object of each scene ("Aplikacija"): saves story progress and holds the store link.
    /// </summary>
    public class Aplikacija : MonoBehaviour
    {
        private static Aplikacija instance;
        public static Aplikacija Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<Aplikacija>();
                }
                return instance;
            }
        }

        /// <summary>
        /// The app's store page, sent along with shared pictures.
        /// </summary>
        public string rateUrlGooglePlay;

        public void SaveProgress()
        {
            GlobalVariables.SaveCurrentProgress();
        }
    }
}
