using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Alert popup with no labels of its own; it only needs its font set.
/// </summary>
public class Language_PopUpAlert : LanguageBase
{    
    // Font language text array SO
    protected override void SetList(){
        // Dodajem u listu elemente koji se presecaju
        Inicijalizacija();
    }
	
	// GUI language change
    public override void OnLanguageChange(){
        // Only the font follows the language here; the message text is set by whoever opens the
        // popup.
        SetFont();        
    }
}
