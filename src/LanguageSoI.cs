/*
 * Provides the per-menu LanguageBase subclasses that apply LanguageManager's strings and fonts,
 * plus a plain holder for two-choice pop-up texts and GetComponent shortcut extensions. Each
 * subclass's SetList registers its Text fields on the first SetFont. OnLanguageChange then sets
 * the fonts before writing the texts.
 */
using UnityEngine;
using System.Xml.Linq;
using UnityEngine.UI;

using TemplateStory;

public class DataPopUpText
{
    public string naslov;
    public string pitanje;
    public string buttonNo;
    public string buttonYes;

    /// <summary>
    /// Stores its arguments as given, in the order naslov, pitanje, buttonNo, buttonYes.
    /// </summary>
    public DataPopUpText(string naslov_C, string pitanje_C, string buttonNo_C, string buttonYes_C)
    {
        naslov = naslov_C;
        pitanje = pitanje_C;
        buttonNo = buttonNo_C;
        buttonYes = buttonYes_C;
    }
}

/// <summary>
/// Each method is a one-call wrapper around GetComponent, so it returns null when the component is
/// missing, just as GetComponent does.
/// </summary>
internal static class Extensions
{
    public static Animator Animator(this GameObject gameObject)
    {
        return gameObject.GetComponent<Animator>();
    }
    public static TextMesh TextMesh(this GameObject gameObject)
    {
        return gameObject.GetComponent<TextMesh>();
    }
    public static SpriteRenderer SpriteRenderer(this GameObject gameObject)
    {
        return gameObject.GetComponent<SpriteRenderer>();
    }

    //---------------------------------
    public static Animator Animator(this Transform transform)
    {
        return transform.GetComponent<Animator>();
    }
    public static TextMesh TextMesh(this Transform transform)
    {
        return transform.GetComponent<TextMesh>();
    }
    public static SpriteRenderer SpriteRenderer(this Transform transform)
    {
        return transform.GetComponent<SpriteRenderer>();
    }
}


public class Language_EditorCharacter : LanguageBase
{
    public Text hairStyle;
    public Text hairColor;
    public Text hairAccessories;
    public Text eyeColor;
    public Text outfits;

    /// <summary>
    /// TextStructura reads each Text's font in its constructor, so every field here must be
    /// assigned before the first SetFont. The fonts captured at that point are the ones restored
    /// for languages without a special font.
    /// </summary>
    protected override void SetList()
    {
        Inicijalizacija();

        Debug.Log("Awake");
        listTextStructura.Add(new TextStructura(hairStyle));
        listTextStructura.Add(new TextStructura(hairColor));
        listTextStructura.Add(new TextStructura(hairAccessories));
        listTextStructura.Add(new TextStructura(eyeColor));
        listTextStructura.Add(new TextStructura(outfits));
    }


    // CALLBACK WHEN CHANGE LANGUAGE
    public override void OnLanguageChange()
    {
        // SetFont runs before the text assignments, and its first call builds the list through
        // SetList.
        SetFont();

        hairStyle.text = LanguageManager.hairStyles;
        hairColor.text = LanguageManager.hairColours;
        hairAccessories.text = LanguageManager.hairAccessories;
        eyeColor.text = LanguageManager.eyeColours;
        outfits.text = LanguageManager.outfits;
    }
}


public class Language_EndMenu : LanguageBase
{
    public Text end;
    public Text moreGames;
    public Text watchVideo;


    protected override void SetList()
    {
        Inicijalizacija();

        Debug.Log("Awake");
        listTextStructura.Add(new TextStructura(end));
        listTextStructura.Add(new TextStructura(moreGames));
        listTextStructura.Add(new TextStructura(watchVideo));
    }


    // CALLBACK WHEN CHANGE LANGUAGE
    public override void OnLanguageChange()
    {
        SetFont();
        end.text = LanguageManager.end;
        moreGames.text = LanguageManager.moreGames;
        watchVideo.text = LanguageManager.watchVideo;
    }
}

public class Language_InsertName : LanguageBase
{
    public Text insertName;

    protected override void SetList()
    {
        Inicijalizacija();
        listTextStructura.Add(new TextStructura(insertName));
    }

    public override void OnLanguageChange()
    {
        SetFont();
        insertName.text = LanguageManager.insertName;
    }
}

public class Language_MainMenu : LanguageBase
{
    public Text removeAds;
    public Text restore;

    protected override void SetList()
    {
        Inicijalizacija();

        listTextStructura.Add(new TextStructura(removeAds));
        listTextStructura.Add(new TextStructura(restore));
    }

    public override void OnLanguageChange()
    {
        SetFont();

        // The price from InAppPurchaser is appended straight after the label, so
        // InAppPurchaser.Instance must exist whenever the language changes on this menu.
        removeAds.text = LanguageManager.removeAds + InAppPurchaser.Instance.GetRemoveAdsPrice();
        restore.text = LanguageManager.restore;
    }
}
