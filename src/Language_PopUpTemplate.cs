using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empty popup base that only sets the font for the current language.
/// </summary>
public class Language_PopUpTemplate : LanguageBase
{    
    // Font language text array SO

    protected override void SetList(){
        // Dodajem u listu elemente koji se presecaju
        Inicijalizacija();
    }
	
	// GUI language change
    public override void OnLanguageChange(){
        SetFont();  
    }
}
