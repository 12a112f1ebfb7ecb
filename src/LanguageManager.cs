/*
 * Holds every UI string of the app as a static field, starting from built-in English, and replaces
 * them from a per-language XML resource. Changing the language stores the code, reloads the
 * strings with RefreshTexts, and then calls OnLanguageChange on each listed menu object, which
 * reads these fields back and asks GetFont for a font. Scene loads also drive it: loading build
 * index 1 reruns Start, and loading index 0 rereads the saved code. Because the strings are
 * static, every scene sees the last loaded language.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using TemplateStory;

public class LanguageManager : MonoBehaviour
{
    /// <summary>
    /// Appended to the resource name in RefreshTexts and tested by GetFont. Only the values "_ar"
    /// and "_ir" trigger the Arabic text pass.
    /// </summary>
    public static string chosenLanguage = "_eng";
    /// <summary>
    /// Codes are matched with Contains on these strings, so a partial code such as "_c" also
    /// matches; an empty code (no language chosen yet) keeps the regular font.
    /// </summary>
    public static string badLanguages = "_ch_jp_ar_ir";
    /// <summary>
    /// Codes contained here get koreanFont. This list is tested only after badLanguages, so a code
    /// found in both gets fallBackFont.
    /// </summary>
    public static string badLanguages2 = "_ko";

    public static string soundOn = "Sound ON";
    public static string soundOff = "Sound OFF";
    public static string languages = "Languages";
    public static string rate = "Rate App";
    public static string setName = "Set name";
    public static string removeAds = "Remove Ads";
    public static string restore = "Restore";

    public static string chooseLanguage = "Choose story language:";
    public static string insertName = "Insert name:";
    public static string end = "THE END";
    public static string moreGames = "MORE GAMES";
    public static string watchVideo = "WATCH VIDEO";

    //Chapter scene
    public static string chapter = "Chapter";
    public static string chooseChapter = "CHOOSE A CHAPTER";
    public static string toBeContinue = "To be continue...";
    public static string chapterUnlocked = "Chapter unlocked.";
    public static string updatePopUp = "New chapter available";
    public static string unlockAllChp = "Unlock all chapters";
    public static string completPrevious = "Complete all previous chapters!";

    //Aplication editor
    public static string settings = "Settings";
    public static string hairStyles = "Hairstyles";
    public static string hairColours = "Hair colours";
    public static string hairAccessories = "Hair accessories";
    public static string eyeColours = "Eye colours";
    public static string outfits = "Outfits";
    public static string season1 = "SEASON 1";
    public static string season2 = "SEASON 1";

    //HELP PANEL
    public static string reportProblem = "Report problem";
    public static string changeLang = "How to Change Language";
    public static string autoUpdate = "How to Auto Update Games";
    public static string clearCache = "How to clear cache memory to download update";
    public static string manualUpdate = "How to manually update apps";
    public static string missingUpdate = "How to fix the missing update button";
    public static string newChapter = "How to see new chapter release date";

    //INTERNT PANEL
    public static string adsQuestion = "Do you want to turn on Ad Personalization?";
    public static string yesContinue = "Yes, continue playing";
    public static string noExit = "No, exit the app";
    public static string noInternet = "No Internet connection!\nPlease turn on your data or WiFi.";
    public static string exit = "Exit the app";

    // ADS
    public static string adQuestion = "I bet you look even better without the dress...";
    public static string adAnswer1 = "Allow him to continue.";
    public static string adAnswer2 = "Say you're tired.";
    public static string adDownload = "Download now";

    //IN APP PURCHASER
    public static string purchaseFailed = "Purchase failed. Please try again later.";
    public static string noVideoAvailable = "No Video Available!";

    public static bool hasWhiteSpaces = true;

    public Font regularFont;
    /// <summary>
    /// fallBackFont is given to codes in badLanguages, and koreanFont to codes in badLanguages2.
    /// </summary>
    public Font fallBackFont;
    public Font koreanFont;

    public static Dictionary<string, string> dicDugmeJezik;
    public static Dictionary<string, string> dicJezikDugme;
    /// <summary>
    /// Every object here must carry a LanguageBase component, because SetChangeLanguageSceneMenu
    /// calls OnLanguageChange on GetComponent&lt;LanguageBase&gt;() without a null check.
    /// </summary>
    public GameObject[] arrAllMeniWithLanguage;

    /// <summary>
    /// Filled in Awake with three entries, each built from a short label such as "Reset design", a
    /// question and two button labels.
    /// </summary>
    public static DataPopUpText[] listPopUpText;

    public static bool languageActive = false;

    private Vector3 scaleSave = new Vector3();

    private static LanguageManager instance;
    /// <summary>
    /// Returns the cached instance and searches the loaded scenes with FindObjectOfType only while
    /// the cache is null. It still returns null when no LanguageManager exists, and
    /// TextStructura.SetFont calls GetFont on the result directly.
    /// </summary>
    public static LanguageManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(LanguageManager)) as LanguageManager;
            }

            return instance;
        }
    }

    /// <summary>
    /// Each Awake replaces the static array with a new one.
    /// </summary>
    void Awake()
    {
        ///lista dinamicko iskakanje prozora sa dva izbora
        listPopUpText = new DataPopUpText[]
            {new DataPopUpText("Reset design", "Da li zelite da uklonite dizajn sa nokta?", "Yes", "No"),
                new DataPopUpText("ResetAll design", "Da li zelite da uklonite dizajn sa cele sake?", "Yes", "No"),
                    new DataPopUpText("Delete save", "Da li zelite da obrisete save?", "Yes", "No")};
    }

    void Start()
    {
        // The menu scene (build index 0) is skipped here, because there the language comes from
        // PlayerPrefs in OnSceneLoaded.
        if (SceneManager.GetActiveScene().buildIndex != 0)
        {
            GeneralGlobalVariables.SetStoryShop();// setujemo strukture i scene koje su dozvoljene za pristup

            // Reapplies the stored language so this scene's menus get the current strings and
            // fonts.
            SetChangeLanguageSceneMenu(GeneralGlobalVariables.strMyLanguage);
        }
    }

    private void OnEnable()
    {
        // Subscribing in OnEnable and unsubscribing in OnDisable keeps a disabled or destroyed
        // manager from reacting to scene loads.
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.buildIndex == 1) // if we loaded game play scene than we call start
        {
            // Unity calls Start only once per component, so this call repeats its work on every
            // later load of index 1.
            Start();
        }

        if (scene.buildIndex == 0) // if we loaded menu scene than we retreive language from PlayerPrefs
        {
            // The key is read as "choosenLanguage". An unset key gives an empty code, and
            // RefreshTexts then looks for the resource name with no suffix. Only the strings are
            // reloaded here; no menu's OnLanguageChange is called.
            chosenLanguage = PlayerPrefs.GetString("choosenLanguage");
            RefreshTexts();
        }
    }

    /// <summary>
    /// The order matters. The code is stored and the statics are reloaded before any
    /// OnLanguageChange runs, because those callbacks read the static strings, and chosenLanguage
    /// for their fonts.
    /// </summary>
    public void SetChangeLanguageSceneMenu(string name)
    {
        GeneralGlobalVariables.SetMyLanguge(name);
        chosenLanguage = name;
        RefreshTexts();

        foreach (GameObject gameObj in arrAllMeniWithLanguage)
        {
            gameObj.GetComponent<LanguageBase>().OnLanguageChange();
        }
    }

    /// <summary>
    /// Loads the TextAsset named projectName + "/XML/Language/Language" + chosenLanguage from
    /// Resources. With "_eng" the name ends in "Language_eng".
    /// </summary>
    public static void RefreshTexts()
    {
        //Loading texts from Default XML File
        TextAsset textContent = (TextAsset)Resources.Load(GlobalVariables.projectName + "/XML/Language/Language" + chosenLanguage);

        // When the resource is missing, every string keeps its current value.
        if(textContent == null)
        {
            return;// null je na setanju jezika u gameplay-u
        }

        // Parsing happens outside the try block, so text that is not well-formed XML throws out of
        // RefreshTexts to its caller.
        var xmlDocument = XElement.Parse(textContent.ToString());
        var elements = xmlDocument.Elements();


        // Strings are taken by their position among the root's child elements, not by element
        // name, so the file must list them in exactly this index order. For example, the child at
        // index 24 becomes chooseChapter, even though that field is declared before toBeContinue.
        try
        {
            soundOn = elements.ElementAt(0).Value;
            soundOff = elements.ElementAt(1).Value;
            languages = elements.ElementAt(2).Value;
            rate = elements.ElementAt(3).Value;
            setName = elements.ElementAt(4).Value;
            removeAds = elements.ElementAt(5).Value;
            restore = elements.ElementAt(6).Value;
            chooseLanguage = elements.ElementAt(7).Value;
            insertName = elements.ElementAt(8).Value;
            end = elements.ElementAt(9).Value;
            moreGames = elements.ElementAt(10).Value;
            watchVideo = elements.ElementAt(11).Value;
            chapter = elements.ElementAt(12).Value;
            toBeContinue = elements.ElementAt(13).Value;
            chapterUnlocked = elements.ElementAt(14).Value;
            updatePopUp = elements.ElementAt(15).Value;
            unlockAllChp = elements.ElementAt(16).Value;
            completPrevious = elements.ElementAt(17).Value;
            settings = elements.ElementAt(18).Value;
            hairStyles = elements.ElementAt(19).Value;
            hairColours = elements.ElementAt(20).Value;
            hairAccessories = elements.ElementAt(21).Value;
            eyeColours = elements.ElementAt(22).Value;
            outfits = elements.ElementAt(23).Value;
            chooseChapter = elements.ElementAt(24).Value;
            season1 = elements.ElementAt(25).Value;
            season2 = elements.ElementAt(26).Value;

            reportProblem = elements.ElementAt(27).Value;
            changeLang = elements.ElementAt(28).Value;
            autoUpdate = elements.ElementAt(29).Value;
            clearCache = elements.ElementAt(30).Value;
            manualUpdate = elements.ElementAt(31).Value;
            missingUpdate = elements.ElementAt(32).Value;
            newChapter = elements.ElementAt(33).Value;

            purchaseFailed = elements.ElementAt(34).Value;

            adsQuestion = elements.ElementAt(35).Value;
            yesContinue = elements.ElementAt(36).Value;
            noExit = elements.ElementAt(37).Value;
            noInternet = elements.ElementAt(38).Value;
            exit = elements.ElementAt(39).Value;

            adQuestion = elements.ElementAt(40).Value;
            adAnswer1 = elements.ElementAt(41).Value;
            adAnswer2 = elements.ElementAt(42).Value;
            // Index 43 is the last one read, so a file needs at least 44 children, and any extra
            // children are ignored. With 40 children, the exception comes at index 40: adQuestion
            // through adDownload keep their previous text, and the Arabic pass below is skipped.
            adDownload = elements.ElementAt(43).Value;


            //Arapske fontove normalizujemo za unity
            if (chosenLanguage == "_ar" || chosenLanguage == "_ir")
            {
                // Only for "_ar" and "_ir" is every string read above passed through
                // ArabicFixer.Fix with both flags false. Every other code keeps the raw XML text.
                Debug.Log("RadimoFiksaciju Arapskog");
                soundOn = ArabicSupport.ArabicFixer.Fix(soundOn, false, false);
                soundOff = ArabicSupport.ArabicFixer.Fix(soundOff, false, false);
                languages = ArabicSupport.ArabicFixer.Fix(languages, false, false);
                rate = ArabicSupport.ArabicFixer.Fix(rate, false, false);
                setName = ArabicSupport.ArabicFixer.Fix(setName, false, false);
                removeAds = ArabicSupport.ArabicFixer.Fix(removeAds, false, false);
                restore = ArabicSupport.ArabicFixer.Fix(restore, false, false);
                chooseLanguage = ArabicSupport.ArabicFixer.Fix(chooseLanguage, false, false);
                insertName = ArabicSupport.ArabicFixer.Fix(insertName, false, false);
                end = ArabicSupport.ArabicFixer.Fix(end, false, false);
                moreGames = ArabicSupport.ArabicFixer.Fix(moreGames, false, false);
                watchVideo = ArabicSupport.ArabicFixer.Fix(watchVideo, false, false);


                chapter = ArabicSupport.ArabicFixer.Fix(chapter, false, false);
                chooseChapter = ArabicSupport.ArabicFixer.Fix(chooseChapter, false, false);
                toBeContinue = ArabicSupport.ArabicFixer.Fix(toBeContinue, false, false);
                chapterUnlocked = ArabicSupport.ArabicFixer.Fix(chapterUnlocked, false, false);
                updatePopUp = ArabicSupport.ArabicFixer.Fix(updatePopUp, false, false);
                unlockAllChp = ArabicSupport.ArabicFixer.Fix(unlockAllChp, false, false);
                completPrevious = ArabicSupport.ArabicFixer.Fix(completPrevious, false, false);


                //Apliaction editor
                settings = ArabicSupport.ArabicFixer.Fix(settings, false, false);
                hairStyles = ArabicSupport.ArabicFixer.Fix(hairStyles, false, false);
                hairColours = ArabicSupport.ArabicFixer.Fix(hairColours, false, false);
                hairAccessories = ArabicSupport.ArabicFixer.Fix(hairAccessories, false, false);
                eyeColours = ArabicSupport.ArabicFixer.Fix(eyeColours, false, false);
                outfits = ArabicSupport.ArabicFixer.Fix(outfits, false, false);
                season1 = ArabicSupport.ArabicFixer.Fix(season1, false, false);
                season2 = ArabicSupport.ArabicFixer.Fix(season2, false, false);

                //Help Panel
                reportProblem = ArabicSupport.ArabicFixer.Fix(reportProblem, false, false);
                changeLang = ArabicSupport.ArabicFixer.Fix(changeLang, false, false);
                autoUpdate = ArabicSupport.ArabicFixer.Fix(autoUpdate, false, false);
                clearCache = ArabicSupport.ArabicFixer.Fix(clearCache, false, false);
                manualUpdate = ArabicSupport.ArabicFixer.Fix(manualUpdate, false, false);
                missingUpdate = ArabicSupport.ArabicFixer.Fix(missingUpdate, false, false);
                newChapter = ArabicSupport.ArabicFixer.Fix(newChapter, false, false);


                purchaseFailed = ArabicSupport.ArabicFixer.Fix(purchaseFailed, false, false);

                //Internet panel
                adsQuestion = ArabicSupport.ArabicFixer.Fix(adsQuestion, false, false);
                yesContinue = ArabicSupport.ArabicFixer.Fix(yesContinue, false, false);
                noExit = ArabicSupport.ArabicFixer.Fix(noExit, false, false);
                noInternet = ArabicSupport.ArabicFixer.Fix(noInternet, false, false);
                exit = ArabicSupport.ArabicFixer.Fix(exit, false, false);

                //Ad panel
                adQuestion = ArabicSupport.ArabicFixer.Fix(adQuestion, false, false);
                adAnswer1 = ArabicSupport.ArabicFixer.Fix(adAnswer1, false, false);
                adAnswer2 = ArabicSupport.ArabicFixer.Fix(adAnswer2, false, false);
                adDownload = ArabicSupport.ArabicFixer.Fix(adDownload, false, false);
            }

        }
        catch { Debug.Log("Error XML parssing...."); }
    }
    /// <summary>
    /// Picks fallBackFont when the code occurs in badLanguages, otherwise koreanFont when it occurs
    /// in badLanguages2, otherwise the passed font unchanged. With "_jp" the first test matches and
    /// with "_ko" only the second does. With "_eng" neither matches, so myFont comes back, which
    /// restores a Text's starting font after switching back from another language.
    /// </summary>
    public Font GetFont(Font myFont)
    {
        Font retFont = myFont;
        if (chosenLanguage != string.Empty && badLanguages.Contains(chosenLanguage))
        {
            retFont = fallBackFont;
        }
        else if (chosenLanguage != string.Empty && badLanguages2.Contains(chosenLanguage))
        {
            retFont = koreanFont;
        }
        return retFont;
    }

}
