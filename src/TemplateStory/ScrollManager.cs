/*
 * Builds the chapter list for the scroll. Awake maps thumbnail sprites by name into a static
 * dictionary that chapter items read. OpenScroll filters the story book's chapters by season,
 * hands them to Scroll, then asks it to focus the last playable chapter. OpenScrollAfter runs
 * OpenScroll after a delay, replacing any earlier pending call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace TemplateStory
{
    public class ScrollManager : MonoBehaviour
    {
        public Sprite[] spriteChapterThumb;
        /// <summary>
        /// Static, so chapter items read thumbnails without a reference to this component; each
        /// Awake replaces it, and a duplicate sprite name makes Add throw.
        /// </summary>
        public static Dictionary<string, Sprite> dicSpriteChapterThumb;

        Scroll scroll;
        int seasonForCoroutine;

        public static int currentSeason = 1;

        public void Awake()
        {
            scroll = GetComponent<Scroll>();

            dicSpriteChapterThumb = new Dictionary<string, Sprite>();
            foreach(Sprite sprite in spriteChapterThumb)
            {
                dicSpriteChapterThumb.Add(sprite.name, sprite);
            }
        }

        public void OpenScrollAfter(string name, int season)
        {
            StopCoroutine("OpenScrollAfterCorutine");
            // StartCoroutine by string takes only one argument, so the season is passed through
            // this field; stopping by the same name first keeps only the latest request.
            seasonForCoroutine = season;
            StartCoroutine("OpenScrollAfterCorutine", name);
        }

        IEnumerator OpenScrollAfterCorutine(string name)
        {
            yield return new WaitForSeconds(GeneralGlobalVariables.timeForScrollRefresh);

            OpenScroll(name, seasonForCoroutine);
        }

        public void OpenScroll(string name, int season)
        {
            // Kept in a static field and updated on every call, even when the name is unknown.
            currentSeason = season;
            bool isNativeAdAdded = false;
            List<object> dataList = new List<object>();
        

            switch (name)
            {
                case "Chapter":

                    int temp = -1;

                    foreach (StoryChapter storyChapter in GlobalVariables.storyBook.listChapter)
                    {
                        // With ads on, numbered chapters 1-20 go to season 1 and 21 upward to
                        // season 2, while chapters whose name is not a number appear in every
                        // season.
                        if (PlayerPrefs.GetInt("RemoveAds", 0) == 0) {
                            if (int.TryParse(storyChapter.name, out temp)) {
                                switch (season) {
                                    case 1:
                                        if (temp <= 20) {
                                            dataList.Add(storyChapter);
                                        }
                                        break;
                                    case 2:
                                        if (temp > 20) {
                                            dataList.Add(storyChapter);
                                        }
                                        break;
                                }
                            } else {
                                dataList.Add(storyChapter);
                            }
                        } else {
                            // With ads removed, chapters with non-numeric names are left out, and
                            // any chapter waiting on a timer is unlocked in the story book before
                            // listing.
                            if (int.TryParse(storyChapter.name, out temp)) {
                                if(storyChapter.state == GlobalEnum.ChapterStatus.FreeToUnlock) {
                                    GlobalVariables.storyBook.SetChaoterUnlock(storyChapter);
                                }

                                switch (season) {
                                    case 1:
                                        if (temp <= 20) {
                                            dataList.Add(storyChapter);
                                        }
                                        break;
                                    case 2:
                                        if (temp > 20) {
                                            dataList.Add(storyChapter);
                                        }
                                        break;
                                }
                            }
                        }

                        
                    }
                    // The fully qualified name lets Scroll find and attach ScrolItemChapter to
                    // each clone.
                    scroll.AddList("TemplateStory.ScrolItemChapter", dataList);
                    
                    break;
                default:
                    Debug.LogError("Pozvana je kategorija sa razlicitim imenom: - " + name);
                    break;
            }
            if(!isNativeAdAdded)
            {
                StartCoroutine("AddNativeAds");
            }
            
            // Runs for any name, so focusing is attempted even when no list was built.
            scroll.ScrollToLast(season);
        }

        public System.Collections.IList createList(Type myType)
        {
            // Builds a List<T> for a type known only at run time, for example List<StoryChapter>
            // from typeof(StoryChapter).
            var genericListType = typeof(List<>).MakeGenericType(myType);
            return (System.Collections.IList)Activator.CreateInstance(genericListType);
        }

        IEnumerator AddNativeAds()
        {
            yield return null;
        }
    }
}
