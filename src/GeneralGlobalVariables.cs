using TemplateStory;
using UnityEngine;

/// <summary>
/// App-wide state shared by the menus and the story: the chosen language and small UI settings.
/// </summary>
public static class GeneralGlobalVariables
{
    public static string strMyLanguage = "_eng";
    /// <summary>
    /// Raised while a scroll bar is held, so that touch does not also turn the model.
    /// </summary>
    public static bool disableGUI = false;
    /// <summary>
    /// Seconds the chapter lists wait for their layout before they are filled and scrolled.
    /// </summary>
    public static float timeForScrollRefresh = 0.1f;

    public static void SetMyLanguge(string name)
    {
        strMyLanguage = name;
        PlayerPrefs.SetString("choosenLanguage", name);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Sets the structures and scenes allowed: the saved language comes back and the story book is
    /// read with the saved progress. It needs the main menu loaded, since reading the player's
    /// name shows or hides its test button.
    /// </summary>
    public static void SetStoryShop()
    {
        strMyLanguage = PlayerPrefs.GetString("choosenLanguage", strMyLanguage);
        GlobalVariables.SetStoryBook();
    }

    public static string GetDataPath()
    {
        return Application.persistentDataPath;
    }
}
