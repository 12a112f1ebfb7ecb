/*
 * Runs the startup screen as three progress bars in turn: an in-app wait, a start-ad wait, then
 * async loading of build scene 1. If there is no connection, it shows a no-internet panel, polls
 * each second, and resumes the step stored in function. Scene activation is held back until the
 * start ad finishes or ads are removed, and the screen stays awake until then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartLoading : MonoBehaviour {

    [Header("Loading")]
    public Slider loadingBarInApp;
    public Slider loadingBarStartAd;
    public Slider loadingBarScene;
    public float inAppTime;
    public float inAppTimeShort;
    public float startAdTime;
    public float startAdTimeShort;
    bool useLongTimeAd;
    bool enabledAds;
    AsyncOperation asyncOperation;
    int function;
    int oldTimeout;

    private void Start() {
        // The current sleep timeout is saved so EnableSceneActivation can restore it once loading
        // ends.
        oldTimeout = Screen.sleepTimeout;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        loadingBarInApp.value = 0f;
        loadingBarStartAd.value = 0f;
        loadingBarScene.value = 0f;

        // Subscribed before any coroutine starts, so the finish event can allow activation
        // whenever it arrives; OnDestroy removes the handler again.
        ZenvirixCMS.OnStartAdFinished += EnableSceneActivation;

        if (InternetManager.instance.HasInternet()) {
            StartCoroutine(WaitForInApp());
        } else {
            function = 0;
            InternetManager.instance.EnableNoInternetPanel(true);
            StartCoroutine(CheckingForInternet());
        }
    }

    IEnumerator CheckingForInternet() {
        // Polls once per second and leaves only after a connection is found, hiding the panel and
        // resuming the step stored in function: 0 for the in-app wait, 1 for the start-ad wait.
        while (true) {
            if (InternetManager.instance.HasInternet()) {
                InternetManager.instance.EnableNoInternetPanel(false);
                ContinueCoroutines();
                break;
            }
            yield return new WaitForSeconds(1f);
        }
    }

    public void ContinueCoroutines() {
        switch (function) {
            case 0:
                StartCoroutine(WaitForInApp());
                break;
            case 1:
                // Set to true because a connection now exists, so the start-ad wait can use
                // startAdTime when ads are enabled.
                useLongTimeAd = true;
                StartCoroutine(WaitForStartAd());
                break;
        }
    }

    IEnumerator WaitForInApp() {
        float currentTime = 0f;
        float percentage;
        float maxTime;
        if (InternetManager.instance.HasInternet()) {
            // Each 0.01 s that passes adds 0.01/time: for 2 s that is 0.005 per 0.01 s.
            percentage = 1f / (inAppTime / 0.01f);
            maxTime = inAppTime;
        } else {
            percentage = 1f / (inAppTimeShort / 0.01f);
            maxTime = inAppTimeShort;
        }

        while (currentTime < maxTime) {
            yield return null;
            currentTime += Time.deltaTime;
            // Each frame adds deltaTime / maxTime to the bar: with inAppTime 2 at 60 frames a
            // second, each frame adds about 0.008, and the bar is near full when currentTime
            // reaches maxTime.
            loadingBarInApp.value += percentage * Time.deltaTime / 0.01f;
        }

        // The connection is checked again after the wait. Online goes to the start-ad wait;
        // offline with ads enabled waits for internet with function 1; offline without ads goes
        // straight to the short wait.
        useLongTimeAd = InternetManager.instance.HasInternet();
        enabledAds = InAppPurchaser.Instance.CheckToEnableAds();
        
        if (useLongTimeAd) {
            StartCoroutine(WaitForStartAd());
        } else if (enabledAds) {
            function = 1;
            InternetManager.instance.EnableNoInternetPanel(true);
            StartCoroutine(CheckingForInternet());
        } else {
            StartCoroutine(WaitForStartAd());
        }
    }



    IEnumerator WaitForStartAd() {
        float currentTime = 0f;
        float percentage;
        float maxTime;
        // The long time needs both a connection and enabled ads; if either is missing,
        // startAdTimeShort is used.
        if (useLongTimeAd && enabledAds) {
            percentage = 1f / (startAdTime / 0.01f);
            maxTime = startAdTime;
        } else {
            percentage = 1f / (startAdTimeShort / 0.01f);
            maxTime = startAdTimeShort;
        }

        while (currentTime < maxTime) {
            yield return null;
            currentTime += Time.deltaTime;
            loadingBarStartAd.value += percentage * Time.deltaTime / 0.01f;
        }

        StartCoroutine(LoadScene());
    }

    bool callOnce;

    IEnumerator LoadScene() {
        asyncOperation = SceneManager.LoadSceneAsync(1);
        // With activation off, Unity stops progress at 0.9 and isDone stays false, so this loop
        // keeps polling until EnableSceneActivation allows activation.
        asyncOperation.allowSceneActivation = false;

        while (!asyncOperation.isDone) {
            yield return null;
            loadingBarScene.value = asyncOperation.progress;

            // callOnce makes the ad open only once, even though progress stays at 0.9 for many
            // frames.
            if (asyncOperation.progress >= 0.9f && !callOnce) {
                callOnce = true;
                OpenStartAd();
            }
        }
    }

    private void EnableSceneActivation() {
        startAdObject.SetActive(false);
        Screen.sleepTimeout = oldTimeout;
        if(asyncOperation != null) {
            asyncOperation.allowSceneActivation = true;
        }
    }

    [Header("Start Ad")]
    public GameObject startAdObject;
    private bool adShown = false;

    public void OpenStartAd() {
        // A RemoveAds value of 0 shows the ad object and waits for its finish event; any other
        // value activates the scene at once.
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 0) {
            startAdObject.SetActive(true);
        } else {
            EnableSceneActivation();
        }
    }

    private void OnDestroy() {
        ZenvirixCMS.OnStartAdFinished -= EnableSceneActivation;
    }

}
