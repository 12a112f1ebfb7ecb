/*
 * Sets the attached UI Text once at Start to the actor's display name for the chosen language,
 * read from the story book's actor data. The name is passed through ArabicFixer when the language
 * is "_ar" or "_ir".
 */
using TemplateStory;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace TemplateStory
{
    public class ActorNameForPhones : MonoBehaviour
    {
        public string actorName;

        string nameForActor;
        void Start()
        {
            // With no entry for actorName or the language, nameForActor stays null.
            if (GlobalVariables.storyBook.dicActorsData.ContainsKey(actorName) && GlobalVariables.storyBook.dicActorsData[actorName].dicNames.ContainsKey(LanguageManager.chosenLanguage))
            {
                nameForActor = GlobalVariables.storyBook.dicActorsData[actorName].dicNames[LanguageManager.chosenLanguage];
            }
            if (LanguageManager.chosenLanguage == "_ar" || LanguageManager.chosenLanguage == "_ir")
            {
                nameForActor = ArabicSupport.ArabicFixer.Fix(nameForActor, false, false);
            }
            GetComponent<Text>().text = nameForActor;
        }
    }
}
