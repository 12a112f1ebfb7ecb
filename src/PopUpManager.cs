/*
 * Drives one shared popup whose message and buttons change per case. Each Show method first hides
 * the switchable buttons with DisableAll, then enables the pair it needs, plays the open animation
 * and sets the localized message. A failed in-app purchase opens the same popup through the
 * OnBuyingFailed event.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpManager : MonoBehaviour
{
    public static PopUpManager instance;
    public Text textMessage;
    public Button btnUpdate;
    public Button btnUpdateClose;

    public Button btnPrevious;
    public Button btnClosePrevious;
    public Button btnPlay;

    void Awake()
    {
        instance = this;
		// The subscription lives as long as this object, because OnDestroy removes it.
		InAppPurchaser.OnBuyingFailed+=ShowInformation;
    }

    private void OnDestroy()
    {
        InAppPurchaser.OnBuyingFailed-=ShowInformation;
    }

    public void ShowPopUpMenu()
    {
        // This depends on an object named Canvas that carries a MenuManager, and on this object
        // having an Animator.
        GameObject.Find("Canvas").GetComponent<MenuManager>().PlayOpenAnimation(this.gameObject.GetComponent<Animator>());
    }

    public void ShowUpdate()
    {
        DisableAll();
        btnUpdate.gameObject.SetActive(true);
        btnUpdateClose.gameObject.SetActive(true);
        ShowPopUpMenu();
        textMessage.text = LanguageManager.updatePopUp;
    }

    public void ShowFinishPrevious()
    {
        DisableAll();
        btnPrevious.gameObject.SetActive(true);
        btnClosePrevious.gameObject.SetActive(true);
        ShowPopUpMenu();
        textMessage.text = LanguageManager.completPrevious;
    }

    public void ShowPromoAfterName()
    {
        // The shownPromo flag persists in PlayerPrefs, so ShowPromo runs here at most once per
        // install.
        if (!PlayerPrefs.HasKey("shownPromo"))
        {
            ShowPromo();
        }
    }

    public void ShowPromo()
    {
        PlayerPrefs.SetInt("shownPromo", 1);
        PlayerPrefs.Save();     //zamrzavao je ostatak setovanja
    }

    public void ShowInformation(){
        DisableAll();
        btnUpdateClose.gameObject.SetActive(true);
        ShowPopUpMenu();
        textMessage.text = LanguageManager.purchaseFailed;
	}

	public void ConfirmFinishPrevios()
    {
        // Runs every listener on btnPlay, whose state DisableAll never changes.
        btnPlay.onClick.Invoke();
    }

    public void DisableAll()
    {
        btnUpdate.gameObject.SetActive(false);
        btnUpdateClose.gameObject.SetActive(false);
        btnPrevious.gameObject.SetActive(false);
        btnClosePrevious.gameObject.SetActive(false);
    }

}
