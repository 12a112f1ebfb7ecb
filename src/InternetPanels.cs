/*
 * Each time the object is enabled, fills whichever of these panel texts are assigned with the
 * current LanguageManager strings, and handles the panel's buy and exit buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class InternetPanels : MonoBehaviour
{
    public Text adPersonalizationQuestion;
    public Text yesContinue;
    public Text removeAds;
    public Text noExitApp;
    public Text noInternet;
    public Text exitApp;

    private void OnEnable()
    {
        if (adPersonalizationQuestion != null)
        {
            adPersonalizationQuestion.text = LanguageManager.adsQuestion;
        }

        if (yesContinue != null)
        {
            yesContinue.text = LanguageManager.yesContinue;
        }

        if (removeAds != null)
        {
            // The price string is appended right after the label, with no separator.
            removeAds.text = LanguageManager.removeAds + InAppPurchaser.Instance.GetRemoveAdsPrice();
        }

        if (noExitApp != null)
        {
            noExitApp.text = LanguageManager.noExit;
        }


        if (noInternet != null)
        {
            noInternet.text = LanguageManager.noInternet;
        }
        
        if (exitApp != null)
        {
            exitApp.text = LanguageManager.exit;
        }

    }

    public void BuyInApp()
    {
        InAppPurchaser.Instance.BuyRemoveAds();
    }

    public void ExitApp()
    {
        // Progress is saved only in scenes whose name contains "scene_".
        if (SceneManager.GetActiveScene().name.Contains("scene_"))
        {
            TemplateStory.Aplikacija.Instance.SaveProgress();
        }

        // Quit is invoked by name after half a second, so renaming that method breaks the exit.
        Invoke("Quit", 0.5f);
    }

    void Quit()
    {
        Application.Quit();
    }
}
