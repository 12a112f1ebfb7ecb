/*
 * Lets menu components switch fonts by language. Each TextStructura keeps the font its Text
 * started with, so the original font can be given back when the language needs no special font.
 * LanguageBase builds its list through the subclass's SetList.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextStructura
{
    public Text textGUI;
    public Font fontStart;

    public TextStructura(Text txt)
    {
        textGUI = txt;
        fontStart = textGUI.font;
    }

    public void SetFont()
    {
        textGUI.font = LanguageManager.Instance.GetFont(fontStart);


    }
}

public abstract class LanguageBase : MonoBehaviour
{
    public List<TextStructura> listTextStructura;

    public abstract void OnLanguageChange();
    protected abstract void SetList();

    public void Inicijalizacija()
    {
        if (listTextStructura == null)
        {
            listTextStructura = new List<TextStructura>();
        }
    }

    public void SetFont()
    {
        // SetList runs only while the list is null, so it runs once and the list is reused after
        // that.
        if (listTextStructura == null)
        {
            SetList();
        }

        foreach (TextStructura ts in listTextStructura)
        {
            ts.SetFont();
        }
    }
}
