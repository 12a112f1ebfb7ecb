/*
 * Schedules and cancels Android local notifications for chapter unlocks and keeps each chapter's
 * wait in PlayerPrefs. SetChapterTime starts a chapter's timer once: it sends a notification
 * through the current Unity activity and stores the start time. CheckChapterTime adds a duration
 * to that start time to give the seconds left. The duration comes from SetChapterDuration or a
 * built-in table. GetFormatedTime turns that count into a short label. getId and getText map a
 * notification key to the Java-side id and the message shown.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class NotificationLogic : MonoBehaviour
{
    /// <summary>
    /// These tables are built lazily: the id and second tables are filled once, and the text table
    /// is rebuilt on every getText call.
    /// </summary>
    private Dictionary<string, int> dicNotifikacijeID;
    private Dictionary<string, string> dicNotifikacijeText;
    private Dictionary<string, int> dicNotifikacijeSecond;
    /// <summary>
    /// getSecond uses this default when a chapter has no table entry: 3 * 60 * 60 = 10800 seconds.
    /// </summary>
    private int defaultDuration = 3; // 3 sata default

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Any exception is caught and only logged, so callers never see a failure.
    /// </summary>
    public void SendNotification(string text, int secDuration)
    {
        Debug.Log("......................................................SendNotification " + text + " : " + DateTime.Now.AddSeconds(secDuration).ToString());
        try
        {
            // The id is read from the original key before text is overwritten with the message.
            int id = getId(text);
            text = getText(text);
            Debug.Log("+++++++++++++++++++++++++++++++ Saljem notifikaciju: " + text + " - za period: " + secDuration + " s  ; id = " + id);
            using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject javaObject = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    javaObject.Call("sendNotification", text, secDuration, id);
                }
            }
        }
        catch
        {
            Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! ERROR Saljem notifikaciju: " + text + " - za period: " + secDuration + " s");
        }
    }

    /// <summary>
    /// Cancels by id alone. The same key yields the same id as in SendNotification, so a pending
    /// notification can be cancelled with the key it was sent with.
    /// </summary>
    public void CloseNotification(string text)
    {
        Debug.Log("......................................................closeNotification " + text);
        try
        {
            int id = getId(text);
            text = getText(text);
            Debug.Log("+++++++++++++++++++++++++++++++ Zatvaram notifikaciju: " + text + " ; id = " + id);
            using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject javaObject = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    javaObject.Call("cancelNotification", id);
                }
            }
        }
        catch
        {
            Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! ERROR Zatvaram notifikaciju: " + text);
        }
    }

    /// <summary>
    /// Keys chapter2 to chapter20 have their own ids. Any other key, backGame included, gets the
    /// same id as chapter4.
    /// </summary>
    private int getId(string text)
    {
        if (dicNotifikacijeID == null)
        {
            dicNotifikacijeID = new Dictionary<string, int>();
            dicNotifikacijeID.Add("chapter2", 1112332);
            dicNotifikacijeID.Add("chapter3", 1112333);
            dicNotifikacijeID.Add("chapter4", 1112334);
            dicNotifikacijeID.Add("chapter5", 1112335);
            dicNotifikacijeID.Add("chapter6", 1112336);
            dicNotifikacijeID.Add("chapter7", 1112337);
            dicNotifikacijeID.Add("chapter8", 1112338);
            dicNotifikacijeID.Add("chapter9", 1112339);
            dicNotifikacijeID.Add("chapter10", 1112340);
            dicNotifikacijeID.Add("chapter11", 1112341);
            dicNotifikacijeID.Add("chapter12", 1112342);
            dicNotifikacijeID.Add("chapter13", 1112343);
            dicNotifikacijeID.Add("chapter14", 1112344);
            dicNotifikacijeID.Add("chapter15", 1112345);
            dicNotifikacijeID.Add("chapter16", 1112346);
            dicNotifikacijeID.Add("chapter17", 1112347);
            dicNotifikacijeID.Add("chapter18", 1112348);
            dicNotifikacijeID.Add("chapter19", 1112349);
            dicNotifikacijeID.Add("chapter20", 1112350);
        }

        if (dicNotifikacijeID.ContainsKey(text))
        {
            return dicNotifikacijeID[text];
        }
        return 1112334; // Novi Chapter je spreman
    }

    /// <summary>
    /// The keys are bare chapter numbers, not the prefixed keys. For example, "3" gives 60 seconds,
    /// "7" gives 7200, and "8" or any unlisted value gives 10800.
    /// </summary>
    private int getSecond(string text)
    {
        if (dicNotifikacijeSecond == null)
        {
            dicNotifikacijeSecond = new Dictionary<string, int>();
            dicNotifikacijeSecond.Add("2", 10);
            dicNotifikacijeSecond.Add("3", 60);
            dicNotifikacijeSecond.Add("4", 300);
            dicNotifikacijeSecond.Add("5", 1500);
            dicNotifikacijeSecond.Add("6", 3600);
            dicNotifikacijeSecond.Add("7", 7200);
        }

        if (dicNotifikacijeSecond.ContainsKey(text))
        {
            return dicNotifikacijeSecond[text];
        }
        return defaultDuration * 60 * 60; // 3 sata default
    }

    /// <summary>
    /// The table is rebuilt on every call so the chapter entries pick up the current
    /// LanguageManager.chapterUnlocked text. Keys outside chapter2 to chapter7 fall back to the
    /// fixed backGame text.
    /// </summary>
    private string getText(string text)
    {
        if (dicNotifikacijeText == null)
        {
            dicNotifikacijeText = new Dictionary<string, string>();
        }
        else
        {
            dicNotifikacijeText.Clear();
        }
        dicNotifikacijeText.Add("backGame", "Back to story!");
        dicNotifikacijeText.Add("chapter2", LanguageManager.chapterUnlocked);
        dicNotifikacijeText.Add("chapter3", LanguageManager.chapterUnlocked);
        dicNotifikacijeText.Add("chapter4", LanguageManager.chapterUnlocked);
        dicNotifikacijeText.Add("chapter5", LanguageManager.chapterUnlocked);
        dicNotifikacijeText.Add("chapter6", LanguageManager.chapterUnlocked);
        dicNotifikacijeText.Add("chapter7", LanguageManager.chapterUnlocked);

        if (dicNotifikacijeText.ContainsKey(text))
        {
            return dicNotifikacijeText[text];
        }
        return dicNotifikacijeText["backGame"];
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
        }
    }

    // Nakon skidanja nove knjige, resetuj vreme novog chaptera!!!
    public void SetChapterTime(string chapterName)
    {
        // Chapter "3" uses the key Notify_Time_Chapter_3. Once that key exists, this method never
        // restarts the timer.
        string time = "Notify_Time_Chapter_" + chapterName;
        if (PlayerPrefs.HasKey(time))
        {
            Debug.Log("Vec je podeseno vreme za chapter_" + chapterName);
        }
        else
        {
            SendNotification("chapter" + chapterName, GetChapterDurationInSeconds(chapterName));            
            // The start time is stored in the round-trip format, whatever the device's culture,
            // and GetChapterTime parses it back with the same culture-independent rules.
            PlayerPrefs.SetString(time, DateTime.Now.ToString("o", CultureInfo.InvariantCulture));
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// If no start time is stored yet, this starts the timer as a side effect, which also schedules
    /// the notification, and returns now.
    /// </summary>
    public DateTime GetChapterTime(string chapterName)
    {
        Debug.Log("GetChapterTime");
        string time = "Notify_Time_Chapter_" + chapterName;
        if (PlayerPrefs.HasKey(time))
        {
            string s = PlayerPrefs.GetString(time);
            DateTime vraceno = DateTime.Parse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            return vraceno;
        }
        SetChapterTime(chapterName);
        return DateTime.Now;
    }

    /// <summary>
    /// Overrides the table value for later duration and remaining-time checks. It does not
    /// reschedule a notification that was already sent.
    /// </summary>
    public void SetChapterDuration(string chapterName, int sec)
    {
        string time = "Notify_Duration_Chapter_" + chapterName;
        PlayerPrefs.SetInt(time, sec);
        PlayerPrefs.Save();
    }

    public int GetChapterDurationInSeconds(string chapterName)
    {
        string time = "Notify_Duration_Chapter_" + chapterName;
        if (PlayerPrefs.HasKey(time))
        {
            return PlayerPrefs.GetInt(time);
        }
        return getSecond(chapterName); // 3 sata default
    }

    // Vraca preostalo vreme u sekundama do otkljucavanja chaptera
    public int CheckChapterTime(string chapterName)
    {
        // Example: with a start of 12:00:00 and a duration of 300, at 12:03:20 this returns 100.
        // The result goes negative after the wait ends. For a chapter with no stored start, this
        // call starts its timer.
        DateTime actualTime = DateTime.Now;
        DateTime time = GetChapterTime(chapterName);
        int duration = GetChapterDurationInSeconds(chapterName);
        time = time.AddSeconds(duration);
        return (int)(time - actualTime).TotalSeconds;
    }

    /// <summary>
    /// 45 gives "45 s", 75 gives "01:15 min", and 3725 gives "1:02 h", with the leftover seconds
    /// dropped.
    /// </summary>
    public string GetFormatedTime(int second)
    {
        if (second < 60)
        {
            return CheckBitNumber(second) + " s";
        }
        else if (second < 3600)
        {
            int min = second / 60;
            return CheckBitNumber(min) + ":" + CheckBitNumber(second % 60) + " min";
        }
        else
        {
            int hours = second / 3600;
            int min = (second % 3600) / 60;
            return hours + ":" + CheckBitNumber(min) + " h";
        }
    }

    /// <summary>
    /// Pads values below 10 with one leading zero: 7 gives "07".
    /// </summary>
    public string CheckBitNumber(int value)
    {
        if (value < 10)
        {
            return "0" + value;
        }
        return value + "";
    }
}
