/*
 * Shows the chooseLanguage prompt in the current font and language, and registers its text in the
 * base class list during SetList.
 */
using UnityEngine;
using UnityEngine.UI;


public class Language_StartLanguage : LanguageBase
{    
        public Text chooseLanguage;
        protected override void SetList(){
                // Dodajem u listu elemente koji se presecaju
                Inicijalizacija();
                listTextStructura.Add(new TextStructura(chooseLanguage));
        }
	
        // GUI language change
        public override void OnLanguageChange()
        {
                SetFont();
                chooseLanguage.text = LanguageManager.chooseLanguage;
        }
}
