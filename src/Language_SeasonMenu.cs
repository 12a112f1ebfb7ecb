using UnityEngine;
using UnityEngine.UI;

public class Language_SeasonMenu : LanguageBase
{   
    // Font language text array SO
    public Text season1;
    public Text season2;

    protected override void SetList(){
        // Dodajem u listu elemente koji se presecaju
        Inicijalizacija();
        listTextStructura.Add(new TextStructura(season1));
        listTextStructura.Add(new TextStructura(season2));
    }
	
	// GUI language change
    public override void OnLanguageChange(){
        SetFont();
        season1.text = LanguageManager.season1;
        season2.text = LanguageManager.season2;
    }

    /// <summary>
    /// Labels are refreshed on every enable, so a language change made while the menu was hidden
    /// still shows up.
    /// </summary>
    void OnEnable(){
        SetFont();
        season1.text = LanguageManager.season1;
        season2.text = LanguageManager.season2;
    }
}
