/*
 * Shows a no-internet panel over the scene's UI while a periodic web request fails. On each scene
 * load InitPanels puts a new copy of the panel under the object named "Canvas". The first load of
 * a scene other than "Loading" starts a loop that sends a request every five seconds and shows or
 * hides that panel. A nonzero "RemoveAds" preference counts as being online, both in that loop and
 * in HasInternet.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class InternetManager : MonoBehaviour
{
    public static InternetManager instance;

    public GameObject noInternetPanel;
    private GameObject refNI;
    private GameObject canvasInScene;
    private bool startedChecking;
    private bool hasInternet = true;

    private void Awake()
    {
        // A second instance only removes the component and leaves the static reference as it is.
        if (instance != null)
        {
            Destroy(this);
            return;
        }

        instance = this;
    }

    public void InitPanels(Scene scene, LoadSceneMode mode)
    {
        canvasInScene = GameObject.Find("Canvas");

        if (canvasInScene != null)
        {
            // refNI is replaced on each load, so EnableNoInternetPanel only touches the copy made
            // for the latest scene.
            refNI = Instantiate(noInternetPanel, canvasInScene.transform, false);
        }

        if (scene.name != "Loading")
        {
            // The flag keeps a single checking loop running across all later scene loads.
            if (!startedChecking)
            {
                startedChecking = true;
                StartCoroutine(CheckingForInternet());
            }
        }
    }

    private System.Collections.IEnumerator CheckingForInternet()
    {
        while (true)
        {
            UnityWebRequest www = new UnityWebRequest("https://www.google.com/");
            var async = www.SendWebRequest();
            while (!async.isDone)
                yield return null;

            
            // Any non-null error string from the request counts as offline.
            if (async.webRequest.error == null)
            {
 
                Debug.Log("Has Internet");
                hasInternet = true;
            }
            else
            {
                Debug.Log("No Internet");
                hasInternet = false;
            }
            www.Dispose();

            if (PlayerPrefs.GetInt("RemoveAds", 0) != 0)
            {
                hasInternet = true;
            }

            if (!hasInternet)
            {
                EnableNoInternetPanel(true);
            }
            else
            {
                EnableNoInternetPanel(false);
            }

            // WaitForSeconds runs on scaled time, so while Time.timeScale is 0 the next check does
            // not start.
            yield return new WaitForSeconds(5);
        }
    }

    public bool HasInternet()
    {
        if (PlayerPrefs.GetInt("RemoveAds", 0) != 0)
        {
            return true;
        }

        // Unlike the loop, this sends no request and reads only the device's reported
        // reachability.
        if (Application.internetReachability == NetworkReachability.NotReachable)
            return false;

        return true;
    }

    private void OnEnable()
    {
        SceneManager.sceneLoaded += InitPanels;
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= InitPanels;
    }

    public void EnableNoInternetPanel(bool enable)
    {
        if (refNI != null)
            refNI.SetActive(enable);
    }
}
