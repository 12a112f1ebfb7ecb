using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StartAd : MonoBehaviour
{
    public Text adQuestion;
    public Text adAnswer1;
    public Text adAnswer2;
    public Text adDownload;

    bool stopCheckingForClose = true;

   private void OnEnable()
    {
        adQuestion.text = LanguageManager.adQuestion;
        adAnswer1.text = LanguageManager.adAnswer1;
        adAnswer2.text = LanguageManager.adAnswer2;
        adDownload.text = LanguageManager.adDownload;

    }

    public void ClickedOnAd()
    {
        Application.OpenURL("https://storyapp.example/DramaPromo");
    }

    public void EnableClose()
    {
        stopCheckingForClose = false;
        StartCoroutine(AdShowing());
    }

    IEnumerator AdShowing()
    {
        while (!stopCheckingForClose)
        {
#if UNITY_EDITOR
            if (Input.GetKey(KeyCode.Escape))
            {
                CloseStartAd();
            }
#elif UNITY_ANDROID
            if (Input.GetKey(KeyCode.Escape))
            {
                CloseStartAd();
            }
#elif UNITY_IOS
#endif
            yield return null;
        }
    }

    public void CloseStartAd()
    {
        stopCheckingForClose = true;

        ZenvirixCMS.StartAdFinishedEvent();
    }
}
