/*
 * Shows one selected chapter in a preview panel and acts on its play button according to the
 * chapter's state. SetStoryChapter either opens a promotion link or stores the chapter, with the
 * list item that sent it, and fills in name, number, thumbnail and sepia level. playChapter then
 * starts, rewards, unlocks or reports on that stored chapter, and CheckIfNeedUpdate refreshes the
 * panel when the same chapter changes. Thumbnails come from a static name-to-sprite dictionary
 * built in Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TemplateStory
{
    public class ChapterPreview : MonoBehaviour
    {
        public static ChapterPreview instance;
        public GameObject playButton;
        public Image bigChapterImage;
        public Text chapterName;
        public Text chapterNumber;
        public Text chooseChapter;
        public Sprite[] spriteChapterThumb;
        /// <summary>
        /// Filled from spriteChapterThumb in Awake; sprite names must be unique, because
        /// Dictionary.Add throws on a repeated key.
        /// </summary>
        public static Dictionary<string, Sprite> dicSpriteChapterThumb;

        private StoryChapter data;
        private ScrolItemChapter scriptReference;

        private void Awake()
        {
            if (instance != null) { Destroy(this); return; }
            instance = this;

            dicSpriteChapterThumb = new Dictionary<string, Sprite>();
            foreach (Sprite spr in spriteChapterThumb)
            {
                dicSpriteChapterThumb.Add(spr.name, spr);
            }
        }

        private void OnEnable()
        {
            chooseChapter.text = LanguageManager.chooseChapter;
        }

        public void CheckIfNeedUpdate(StoryChapter chapter, ScrolItemChapter script)
        {
            // Refreshes only when the changed chapter has the same name as the stored one, so data
            // must already be set by an earlier SetStoryChapter.
            if (data.name == chapter.name)
            {
                SetStoryChapter(chapter, script);
            }
        }

        public void SetStoryChapter(StoryChapter chapter, ScrolItemChapter script)
        {
            // Promotion chapters are not stored: an analytics event is logged and the store link
            // is opened, and the panel keeps showing the previous chapter.
            if (chapter.state == GlobalEnum.ChapterStatus.Promotion)
            {
                if (chapter.name == "teenStory")
                {
                    ZenvirixCMS.Instance.FlurryEvent("Promotion_Teen");
                }
                else {
                    ZenvirixCMS.Instance.FlurryEvent("Promotion_Vampire");
                }
                Application.OpenURL(chapter.linkgp);
            }
            else
            {
                data = chapter;
                scriptReference = script;
                if (data != null)
                {
                    // The name is looked up by the current language code; a code missing from
                    // dicNameLanguages throws.
                    string name = data.dicNameLanguages[GeneralGlobalVariables.strMyLanguage];
                    if (GeneralGlobalVariables.strMyLanguage == "_ar" || GeneralGlobalVariables.strMyLanguage == "_ir")
                    {
                        name = ArabicSupport.ArabicFixer.Fix(name, false, false);
                    }
                    chapterName.text = name;
                    chapterNumber.text = LanguageManager.chapter + " " + data.name;
                    // The thumbnail key is "chapter_preview_" plus the chapter name, so chapter 4
                    // needs a sprite named chapter_preview_4.
                    bigChapterImage.sprite = dicSpriteChapterThumb["chapter_preview_" + data.name];

                    // Only Unlock sets _SepiaAmount to 0; FreeToUnlock and Lock set it to 1, and
                    // End leaves the button and image as they were.
                    switch (data.state)
                    {
                        case GlobalEnum.ChapterStatus.Unlock:
                            playButton.SetActive(true);
                            bigChapterImage.material.SetFloat("_SepiaAmount", 0);
                            break;

                        case GlobalEnum.ChapterStatus.FreeToUnlock:
                            playButton.SetActive(false);
                            bigChapterImage.material.SetFloat("_SepiaAmount", 1);
                            break;

                        case GlobalEnum.ChapterStatus.Lock:
                            playButton.SetActive(false);
                            // A player with exactly this name gets the play button on locked
                            // chapters too, and playChapter then unlocks them.
                            if (GlobalVariables.strMyName == "TestericLock")
                            {
                                playButton.SetActive(true);
                            }
                            bigChapterImage.material.SetFloat("_SepiaAmount", 1);
                            break;
                        case GlobalEnum.ChapterStatus.End:
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        public void playChapter()
        {
            // Chapter names are numbers starting at 1 and are turned into zero-based indexes, so
            // chapter 3 becomes index 2; a non-numeric name makes int.Parse throw.
            switch (data.state)
            {
                case GlobalEnum.ChapterStatus.Unlock:
                    GlobalVariables.SetChapterStory(int.Parse(data.name) - 1);
                    GameObject.Find("Canvas").GetComponent<ScenaControler>().GoToNextScene();
                    break;

                case GlobalEnum.ChapterStatus.FreeToUnlock:
                    // Saves the zero-based chapter index under ChapterReward before the rewarded
                    // ad is shown.
                    PlayerPrefs.SetInt("ChapterReward", int.Parse(data.name) - 1);
                    PlayerPrefs.Save();
                    ZenvirixCMS.Instance.FlurryEvent("GetReward" + data.name);
                    ZenvirixCMS.Instance.ShowAd("Reward");
                    break;

                case GlobalEnum.ChapterStatus.Lock:
                    if (GlobalVariables.strMyName == "TestericLock")
                    {
                        // Unlocks the stored chapter and tells its list item to update its
                        // display.
                        GlobalVariables.storyBook.SetChaoterUnlock(data);
                        scriptReference.OnStatusChange();
                    }
                    else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MainMenu")
                    {
                        // Outside the main menu, pressing play on a locked chapter does nothing.
                        GameObject.Find("Canvas").transform.Find("PopUp").GetComponent<PopUpManager>().ShowFinishPrevious();
                    }
                    break;
                case GlobalEnum.ChapterStatus.End:
                    break;
                case GlobalEnum.ChapterStatus.Promotion:
                    if (data.name == "teenStory")
                    {
                        ZenvirixCMS.Instance.FlurryEvent("Promotion_Teen");
                    }
                    else
                    {
                        ZenvirixCMS.Instance.FlurryEvent("Promotion_Vampire");
                    }
                    Application.OpenURL(data.linkgp);
                    break;
                default:
                    break;
            }
        }
    }
}
