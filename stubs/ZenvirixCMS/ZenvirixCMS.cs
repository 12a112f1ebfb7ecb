// Stand-in for the ads, analytics and push SDK class ZenvirixCMS (service not available here): each call is logged, no ad shows and no reward is granted; the start-ad event works.
using UnityEngine;

public class ZenvirixCMS : MonoBehaviour
{
    public static ZenvirixCMS Instance;

    public delegate void StartAdFinished();
    public static event StartAdFinished OnStartAdFinished;

    public static void StartAdFinishedEvent()
    {
        if (OnStartAdFinished != null)
        {
            OnStartAdFinished();
        }
    }

    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ShowAd(string placement)
    {
        Debug.Log("ZenvirixCMS.ShowAd(" + placement + "): no ad shown");
    }

    public void EnableAds(string state)
    {
        Debug.Log("ZenvirixCMS.EnableAds(" + state + ")");
    }

    public void FlurryEvent(string eventName)
    {
        Debug.Log("ZenvirixCMS.FlurryEvent(" + eventName + ")");
    }

    public void TestChangeFireBaseSubscribe()
    {
        Debug.Log("ZenvirixCMS.TestChangeFireBaseSubscribe()");
    }
}
