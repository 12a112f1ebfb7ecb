using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Share popup whose button is registered so its font is swapped along with the rest.
/// </summary>
public class Language_PopUpShare : LanguageBase
{    
    // Font language text array SO
    public Text btnShare;
    

    protected override void SetList(){
        // Dodajem u listu elemente koji se presecaju
        Inicijalizacija();        
        listTextStructura.Add(new TextStructura(btnShare));
    }
	
	// GUI language change
    public override void OnLanguageChange(){
        // The button caption is never written here, only its font changes.
        SetFont();  
    }
}
