/*
 * Keeps the options screen and its FAQ panel in the current language. SetList registers the six
 * main-panel texts with the base class after calling Inicijalizacija. OnLanguageChange applies the
 * font and then refills those texts from LanguageManager. FAQOpened does the same for the six FAQ
 * texts, which are not registered in the list and are filled only when it is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class Language_Options : LanguageBase
{    
    // Font language text array SO
    public Text languages;
    public Text rate;
    public Text setName;
    public Text sound;
    public Text settings;
    public Text report;

    [Header("FAQ Panel:")]
    public Text changeLanguage;
    public Text autoUpdate;
    public Text clearCache;
    public Text manualUpdate;
    public Text updateFix;    
    public Text newChapter;



    /// <summary>
    /// Inicijalizacija runs before the Add calls, and only the main-panel fields are added here.
    /// </summary>
    protected override void SetList(){
        // Dodajem u listu elemente koji se presecaju
        Inicijalizacija();
        listTextStructura.Add(new TextStructura(languages));
        listTextStructura.Add(new TextStructura(rate));        
        listTextStructura.Add(new TextStructura(setName));
        listTextStructura.Add(new TextStructura(sound));
        listTextStructura.Add(new TextStructura(settings));
        listTextStructura.Add(new TextStructura(report));
    }
	
	// GUI language change
    public override void OnLanguageChange(){
        SetFont();        
        languages.text = LanguageManager.languages;
        rate.text = LanguageManager.rate;
        setName.text = LanguageManager.setName;
        settings.text = LanguageManager.settings;
        report.text = LanguageManager.reportProblem;
        // The sound label shows whatever SoundManager.soundOn holds at the moment of the call, so
        // it changes only when this method runs again.
        if(SoundManager.soundOn){
            sound.text = LanguageManager.soundOn;
        }else{
            sound.text = LanguageManager.soundOff;
        }
    }

    /// <summary>
    /// Fills the FAQ texts with the current font and language each time the panel opens.
    /// </summary>
    public void FAQOpened(){
        SetFont();
        changeLanguage.text = LanguageManager.changeLang;
        autoUpdate.text = LanguageManager.autoUpdate;
        clearCache.text = LanguageManager.clearCache;
        manualUpdate.text = LanguageManager.manualUpdate;
        updateFix.text = LanguageManager.missingUpdate;
        newChapter.text = LanguageManager.newChapter; 
    }   
}
