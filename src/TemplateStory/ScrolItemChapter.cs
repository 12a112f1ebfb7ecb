/*
 * A scroll item that shows one StoryChapter. SetData fills the thumbnail and title, then
 * OnStatusChange sets sliders, texts and materials by chapter state. Chapters waiting on a timer
 * refresh their countdown through SetDurationTime and RefreshUnlockTime, and unlock themselves
 * when the time runs out. OnClick either hands the chapter to ChapterPreview or, when isEndChapter
 * is set, acts on the state directly: it opens the chapter, shows a reward ad, shows a popup or
 * opens a promotion link.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

namespace TemplateStory
{
    public class ScrolItemChapter : ScrollItem<StoryChapter>
    {
        /// <summary>
        /// When false, clicks go through ChapterPreview; when true, OnClick acts on the chapter
        /// state itself.
        /// </summary>
        public bool isEndChapter;
        public Material lockedMaterial;
        public Material unlockedMaterial;
        /// <summary>
        /// Seconds between countdown refreshes; it is set to 1 once less than an hour remains and
        /// is not raised again here.
        /// </summary>
        float refreshrate = 60f;

        public new void Start()
        {
            base.Start();
        }

        public override void OnClick()
        {
            Debug.Log("Klikno na ItemChapter " + data.name);

            if(!isEndChapter)
            {
                ChapterPreview.instance.SetStoryChapter(data, this);

                if (data.state == GlobalEnum.ChapterStatus.FreeToUnlock) {               
                    // Stores the zero-based chapter index for the reward, so chapter "5" saves 4;
                    // int.Parse throws for a name that is not a number.
                    PlayerPrefs.SetInt("ChapterReward", int.Parse(data.name) - 1);
                    PlayerPrefs.Save();
                    ZenvirixCMS.Instance.FlurryEvent("GetReward" + data.name);
                    ZenvirixCMS.Instance.ShowAd("Reward");
                }
            }
            else
            {
                switch (data.state) {
                    case GlobalEnum.ChapterStatus.Unlock:
                        GlobalVariables.SetChapterStory(int.Parse(data.name) - 1);
                        // The chapter is stored as a zero-based index, chapter "3" as 2, before
                        // moving to the next scene through the Canvas controller.
                        GameObject.Find("Canvas").GetComponent<ScenaControler>().GoToNextScene();
                        break;
                    case GlobalEnum.ChapterStatus.FreeToUnlock:
                        PlayerPrefs.SetInt("ChapterReward", int.Parse(data.name) - 1);
                        PlayerPrefs.Save();
                        ZenvirixCMS.Instance.FlurryEvent("GetReward" + data.name);
                        ZenvirixCMS.Instance.ShowAd("Reward");
                        break;
                    case GlobalEnum.ChapterStatus.Lock:
                        // A player name equal to this exact string unlocks the chapter on click
                        // and redraws it; other players only get a popup, and only in the MainMenu
                        // scene.
                        if (GlobalVariables.strMyName == "TestericLock") {
                            GlobalVariables.storyBook.SetChaoterUnlock(data);
                            OnStatusChange();
                        } else if (SceneManager.GetActiveScene().name == "MainMenu") {
                            GameObject.Find("Canvas").transform.Find("PopUp").GetComponent<PopUpManager>().ShowFinishPrevious();
                        }
                        break;
                    case GlobalEnum.ChapterStatus.End:
                        break;
                    case GlobalEnum.ChapterStatus.Promotion:
                        if(data.name == "teenStory")
                        {
                            ZenvirixCMS.Instance.FlurryEvent("Promotion_Teen");
                        }
                        else
                        {
                            ZenvirixCMS.Instance.FlurryEvent("Promotion_Vampire");
                        }
                        
                        // The name only picks which event is logged; the page opened always comes
                        // from data.linkgp.
                        Application.OpenURL(data.linkgp);
                        break;
                    default:
                        break;
                }
            }
        }

        public override void SetData(object objData)
        {
            data = (StoryChapter)objData;

            // A component added and given data in the same frame has not yet had Start called by
            // Unity, so it is called here before button is used.
            if (button == null) {
                Start();
            }
            
            // Thumbnails are looked up by "chapter_" plus the chapter name in ScrollManager's
            // static dictionary; a missing sprite throws KeyNotFoundException.
            button.transform.Find("Chapter_Img").GetComponent<Image>().sprite = ScrollManager.dicSpriteChapterThumb["chapter_" + data.name];

            switch (data.state) {
                case GlobalEnum.ChapterStatus.Promotion:
                    // Promotion titles come from the per-language name table keyed by the current
                    // language; other states show the localized word for chapter followed by the
                    // name.
                    button.transform.Find("Chapter/Text").GetComponent<Text>().text = data.dicNameLanguages[GeneralGlobalVariables.strMyLanguage];
                    button.transform.Find("Chapter/TextLock").GetComponent<Text>().text = data.dicNameLanguages[GeneralGlobalVariables.strMyLanguage];
                    break;
                case GlobalEnum.ChapterStatus.End:
                    // End chapters show their own title only in the EndMenu scene; elsewhere they
                    // read like numbered chapters.
                    if(SceneManager.GetActiveScene().name == "EndMenu")
                    {
                        button.transform.Find("Chapter/Text").GetComponent<Text>().text = data.dicNameLanguages[GeneralGlobalVariables.strMyLanguage];
                        button.transform.Find("Chapter/TextLock").GetComponent<Text>().text = data.dicNameLanguages[GeneralGlobalVariables.strMyLanguage];
                    }
                    else
                    {
                        button.transform.Find("Chapter/Text").GetComponent<Text>().text = LanguageManager.chapter + " " + data.name;
                        button.transform.Find("Chapter/TextLock").GetComponent<Text>().text = LanguageManager.chapter + " " + data.name;
                    }                        
                    break;
                default:
                    button.transform.Find("Chapter/Text").GetComponent<Text>().text = LanguageManager.chapter + " " + data.name;
                    button.transform.Find("Chapter/TextLock").GetComponent<Text>().text = LanguageManager.chapter + " " + data.name;
                    break;
            }

            // Visibility and materials depend on state, so they are set last, after the texts are
            // filled.
            OnStatusChange();
        }

        public void OnStatusChange()
        {
            switch (data.state) {
                // Unlock and Promotion share one look; stopping the string-started
                // RefreshUnlockTime ends any countdown left from an earlier FreeToUnlock state.
                case GlobalEnum.ChapterStatus.Unlock:                   
                case GlobalEnum.ChapterStatus.Promotion:
                    button.transform.Find("Slider").gameObject.SetActive(false);
                    button.transform.Find("Chapter/ButtonWatchVideo").gameObject.SetActive(false);
                    button.transform.Find("Chapter_Img").GetComponent<Image>().material = unlockedMaterial;
                    button.transform.Find("Chapter/Text").GetComponent<Text>().color = Color.white;
                    button.transform.Find("Chapter/Text").gameObject.SetActive(true);
                    button.transform.Find("Chapter/TextLock").gameObject.SetActive(false);
                    StopCoroutine("RefreshUnlockTime");
                    break;
                case GlobalEnum.ChapterStatus.FreeToUnlock:
                    button.transform.Find("Slider").gameObject.SetActive(true);
                    button.transform.Find("Chapter/ButtonWatchVideo").gameObject.SetActive(true);
                    button.transform.Find("Chapter_Img").GetComponent<Image>().material = lockedMaterial;
                    button.transform.Find("Chapter/Text").GetComponent<Text>().color = Color.white;
                    button.transform.Find("Chapter/Text").gameObject.SetActive(false);
                    button.transform.Find("Chapter/TextLock").gameObject.SetActive(true);
                    // Starts the countdown; SetDurationTime may unlock the chapter and call back
                    // into this method.
                    SetDurationTime();
                    break;
                case GlobalEnum.ChapterStatus.Lock:
                    button.transform.Find("Slider").gameObject.SetActive(false);
                    button.transform.Find("Chapter/ButtonWatchVideo").gameObject.SetActive(false);
                    button.transform.Find("Chapter_Img").GetComponent<Image>().material = lockedMaterial;
                    button.transform.Find("Chapter/Text").GetComponent<Text>().color = Color.white;
                    button.transform.Find("Chapter/Text").gameObject.SetActive(true);
                    button.transform.Find("Chapter/TextLock").gameObject.SetActive(false);
                    break;
                case GlobalEnum.ChapterStatus.End:
                    // End items are made non-clickable, and the optional Month and Date children
                    // are shown only when they exist.
                    button.interactable = false;
                    button.transform.Find("Slider").gameObject.SetActive(false);
                    button.transform.Find("Chapter/ButtonWatchVideo").gameObject.SetActive(false);
                    button.transform.Find("Chapter_Img").GetComponent<Image>().material = unlockedMaterial;
                    button.transform.Find("Chapter/Text").GetComponent<Text>().color = Color.white;
                    button.transform.Find("Chapter/Text").gameObject.SetActive(true);
                    button.transform.Find("Chapter/TextLock").gameObject.SetActive(false);
                    var dateChild = button.transform.Find("Month");
                    if (dateChild != null)
                    {
                        dateChild.gameObject.SetActive(true);
                    }
                    dateChild = button.transform.Find("Date");
                    if(dateChild != null)
                    {
                        dateChild.gameObject.SetActive(true);
                    }
                    break;
                default:
                    break;
            }
        }

        public override void OnLanguageChange()
        {
        }

        public override void RefreshUnlockItemData()
        {
            
        }

        IEnumerator RefreshUnlockTime()
        {
            // Waits refreshrate seconds, then SetDurationTime starts the next wait, so the
            // countdown repeats until the time runs out or the state changes.
            yield return new WaitForSeconds(refreshrate);

            SetDurationTime();
        }

        public void SetDurationTime()
        {
            NotificationLogic script = ZenvirixCMS.Instance.gameObject.GetComponent<NotificationLogic>();

            // The remaining seconds come from the NotificationLogic component found on the ad
            // singleton's GameObject.
            int timeSeconds = script.CheckChapterTime(data.name);

            // Zero or less means the wait is over: the chapter is unlocked in the story book,
            // redrawn, and the preview refreshed if one exists.
            if (timeSeconds <= 0) {
                GlobalVariables.storyBook.SetChaoterUnlock(data);
                OnStatusChange();
                if(ChapterPreview.instance != null)
                {
                    ChapterPreview.instance.CheckIfNeedUpdate(data, this);
                }
            } else {
                button.transform.Find("Slider/TextTime").GetComponent<Text>().text = script.GetFormatedTime(timeSeconds);

                // The fill is the finished share of the wait. With a 3600 s duration and 3000 s
                // left, 1 - 3000/3600 gives about 0.17; with 3500 s left it gives about 0.03 and
                // is raised to 0.05.
                float valueOfSlider = 1f - (float)timeSeconds / (float)script.GetChapterDurationInSeconds(data.name);
                valueOfSlider = valueOfSlider < 0.05f ? 0.05f : valueOfSlider; //setujemo minimalnu vrednost slider-a na 0.05 da bude vidljiv 

                button.transform.Find("Slider").GetComponent<Slider>().value = valueOfSlider;

                // Under an hour the text refreshes every second; otherwise it keeps the starting
                // rate of 60 s.
                if (timeSeconds < (60 * 60)) {
                    refreshrate = 1;
                }

                // Started by name so that OnStatusChange can stop it with StopCoroutine using the
                // same string.
                StartCoroutine("RefreshUnlockTime");
            }            
        }
    }
}
