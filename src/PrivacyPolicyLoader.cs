/*
 * Loads the privacy policy from an XML text asset in Resources and shows its text, link and email
 * in a panel. The panel is controlled through a CanvasGroup. Awake keeps a single instance. Start
 * hides the panel and begins the asynchronous load. The coroutine fills the fields and then
 * toggles the content holder. GoToSitePrivacyPolicy and GoToEmail can only use the link and email
 * after the load has finished.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Xml.Linq;
using System.Collections.Generic;
public class PrivacyPolicyLoader : MonoBehaviour {

    public static PrivacyPolicyLoader instance;
    public CanvasGroup privacyPanel;
    public Text privacyPolicyTitleText;
    public Text privacyPolicyText;
    public Text privacyPolicyLink;
    public Text privacyPolicyEmail;
    public GameObject contentHolder;
    string textPrivacyPolicy = string.Empty;
    string linkPrivacyPolicy = string.Empty;
    string emailPrivacyPolicy = string.Empty;

    private void Awake()
    {
        // A second loader destroys its own GameObject and leaves instance as it is.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
    }

    // Use this for initialization
    void Start () {
        DisablePanel();
        privacyPolicyTitleText.text = "Privacy Policy";
        StartCoroutine(LoadPrivacy());
    }

    IEnumerator LoadPrivacy()
    {
		// The request is polled once per frame until it is done, so parsing never blocks the
		// frame.
		ResourceRequest rr = Resources.LoadAsync<TextAsset>("privacy_policy");
		while(!rr.isDone)
		{
			yield return null;
		}
		TextAsset asset = rr.asset as TextAsset;
		XElement root = XElement.Parse(asset.ToString());
		XElement resources = root.Element("resources");
		// Only direct string children of the root are read. Each one is matched by its name
		// attribute.
		IEnumerable<XElement> strings = root.Elements("string");
		foreach (XElement element in strings)
		{
			// The link is the text of the nested a element, not of the whole string element.
			if (element.Attribute("name").Value == "privacy_policy_link_text")
			{
				linkPrivacyPolicy = element.Element("a").Value;
			}

			if (element.Attribute("name").Value == "name_of_account")
			{
				// The account name and the body are appended in the order they appear in the file.
				// The email is appended the same way.
				textPrivacyPolicy += element.Value;
			}

			if (element.Attribute("name").Value == "privacy_policy_body_text")
			{
				textPrivacyPolicy += element.Value;
			}

			if (element.Attribute("name").Value == "email"){
				emailPrivacyPolicy += element.Value;
			}			
		}

		privacyPolicyLink.text = linkPrivacyPolicy;
		privacyPolicyText.supportRichText = true;
		privacyPolicyText.text = textPrivacyPolicy;
		privacyPolicyEmail.text = emailPrivacyPolicy;


		//refresh content
		contentHolder.SetActive(false);
		yield return null;
		contentHolder.SetActive(true);
		yield return null;
		contentHolder.SetActive(false);
		yield return null;
		contentHolder.SetActive(true);
    }

    public void DisablePanel()
    {
        privacyPanel.alpha = 0;
        privacyPanel.blocksRaycasts = false;
        privacyPanel.interactable = false;
    }

    public void EnablePanel()
    {
        privacyPanel.alpha = 1;
        privacyPanel.blocksRaycasts = true;
        privacyPanel.interactable = true;
    }

    public void GoToSitePrivacyPolicy()
    {
        Application.OpenURL(linkPrivacyPolicy);
    }

    public void GoToEmail()
    {
        // Opens a mailto: link built from the loaded address.
        Application.OpenURL("mailto:" + emailPrivacyPolicy);
    }
}
