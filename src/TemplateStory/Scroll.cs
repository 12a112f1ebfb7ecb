/*
 * Manages a horizontal list of items cloned from a hidden ButtonEmpty template child. AddList
 * clears the old items, attaches a named component to each clone and passes it its data, then
 * flags a language refresh that LateUpdate sends to every child. ScrollToLast picks the chapter to
 * focus for a season and shows it in ChapterPreview, and ScrollToPosition later moves the content
 * so that chapter comes into view. Scroll events only set a flag, which LateUpdate consumes once
 * per frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace TemplateStory
{
    public class Scroll : MonoBehaviour
    {
        protected GameObject buttonEmpty;
        public bool refreshLaguage;
        public bool refreshPrice;

        public Material lockedMaterial;
        public Material unlockedMaterial;

        protected bool onClear = false;
        bool inScrollFunction = false, isCalled = false;

        private string tempNameScrollTo = string.Empty;

        public void Awake()
        {
            //------------------- pretraga svih dece unutar izvornog Scrola
            buttonEmpty = transform.Find("ButtonEmpty").gameObject;
            // The template stays in the hierarchy but inactive; the loops over children here skip
            // it by its name.
            buttonEmpty.SetActive(false); //sklanjanje vidljivosti objekta
                                          //-------- listeneri za scroll----------------------------------------
            transform.parent.GetComponent<ScrollRect>().onValueChanged.AddListener(delegate { OnScrolling(); });
            //---------------------------------------------------------------------------------------------------
        }

        void LateUpdate()
        {
            // Flags set during the frame are handled here, so several requests in one frame cause
            // a single pass; SendMessage reaches the item component on each child.
            if (refreshLaguage) {
                refreshLaguage = false;
                foreach (Transform child in transform) {
                    if (child.name != "ButtonEmpty") {
                        child.SendMessage("OnLanguageChange");
                    }
                }
            }

            if (isCalled) {
                isCalled = false;
                ScrollingFromUpdate();
            }

            if (refreshPrice) {
                refreshPrice = false;
                foreach (Transform child in transform) {
                    if (child.name != "ButtonEmpty") {
                        child.SendMessage("RefreshUnlockItemData");
                    }
                }
            }
        }



        public void ClearScroll()
        {
            for (int i = 0; inScrollFunction && i < 1000; i++)
            {

            }
            // Destroy takes effect at the end of the frame, so removed children still appear in
            // this transform until then.
            foreach (Transform child in transform)
            {
                if (child.name != "ButtonEmpty")
                {
                    Debug.Log("DestroyItem");
                    Destroy(child.gameObject);
                }
            }
        }

        private void ClearFlag()
        {
            Debug.Log("ClearFlag");
            onClear = false;
            // Ends the two-second window set by AddList and replays a scroll event.
            OnScrolling();
        }

        public GameObject AddButton()
        {
            // The clone takes the template's position, rotation and local scale. The scale is set
            // again after parenting, because SetParent by default keeps the world scale.
            GameObject button = Instantiate(buttonEmpty, buttonEmpty.transform.position, buttonEmpty.transform.rotation);
            button.SetActive(true);
            button.transform.SetParent(transform);
            button.transform.localScale = buttonEmpty.transform.localScale;
            return button;
        }

        public void AddButton(string componentName, object data)
        {
            GameObject button = AddButton();
            // componentName must be namespace-qualified, such as "TemplateStory.ScrolItemChapter",
            // for Type.GetType to find the type.
            button.AddComponent(System.Type.GetType(componentName));
           
            if(componentName.CompareTo("TemplateStory.ScrolItemChapter") == 0)
            {
                // Materials are assigned before SetData, because SetData ends in OnStatusChange,
                // which applies them.
                button.GetComponent<ScrolItemChapter>().lockedMaterial = lockedMaterial;
                button.GetComponent<ScrolItemChapter>().unlockedMaterial = unlockedMaterial;
            }

            // SendMessage calls SetData on the button's components, so any item type with a
            // SetData(object) method can be listed.
            button.GetComponent(System.Type.GetType(componentName)).SendMessage("SetData", data);
        }

        public void Test(int num)
        {
            ClearScroll();

            for (int i = 0; i < num; i++)
            {
                AddButton();
            }
        }

        public void AddList(string name, List<object> listItems)
        {
            // onClear stays true for two seconds while the new items settle, and ClearFlag then
            // resets it.
            onClear = true;
            ClearScroll();
            foreach (object item in listItems)
            {
                AddButton(name, item);
            }
            Invoke("ClearFlag", 2f);

            refreshLaguage = true;
        }

        public void OnScrolling()
        {
            isCalled = true;
        }

        void ScrollingFromUpdate()
        {
            if (onClear) {
                return;
            }
        }

        public void ScrollToLast(int season)
        {
            // Reset so that a season with no matching chapter leaves the name empty, which
            // ScrollToPosition parses to -1 and skips.
            tempNameScrollTo = string.Empty;

            StoryChapter data = null;
            switch(season)
            {
                case 1:
                    foreach (StoryChapter chapter in GlobalVariables.storyBook.listChapter)
                    {

                        // Season 1 walks chapters in list order and keeps the last playable one.
                        // It stops before the first End, Lock or Promotion chapter, and stops on
                        // chapter "20" or the first FreeToUnlock chapter. With chapters 1-3
                        // unlocked and 4 free to unlock, chapter 4 is chosen.
                        if (chapter.state == GlobalEnum.ChapterStatus.End || chapter.state == GlobalEnum.ChapterStatus.Lock || chapter.state == GlobalEnum.ChapterStatus.Promotion)
                        {
                            break;
                        }

                        tempNameScrollTo = chapter.name;
                        data = chapter;


                        if (chapter.name == "20")
                        {
                            break;
                        }

                        if(chapter.state == GlobalEnum.ChapterStatus.FreeToUnlock)
                        {
                            break;
                        }
                    }
                    // If the first chapter is already End, Lock or Promotion, data stays null and
                    // null is passed to the preview.
                    ChapterPreview.instance.SetStoryChapter(data, null);
                    break;
                case 2:

                    int number = 21;

                    foreach (StoryChapter chapter in GlobalVariables.storyBook.listChapter)
                    {
                        // Season 2 skips names that are not numbers and chapters below 21. Chapter
                        // "21" is still chosen when it is blocked or free to unlock.
                        if (int.TryParse(chapter.name, out number))                        
                        {
                            if(number < 21)
                            {
                                continue;
                            }

                            if (chapter.state == GlobalEnum.ChapterStatus.End || chapter.state == GlobalEnum.ChapterStatus.Lock || chapter.state == GlobalEnum.ChapterStatus.Promotion)
                            {
                                if(chapter.name == "21") {
                                    tempNameScrollTo = chapter.name;
                                    data = chapter;
                                }
                                break;
                            }

                            tempNameScrollTo = chapter.name;
                            data = chapter;

                            if (chapter.state == GlobalEnum.ChapterStatus.FreeToUnlock)
                            {
                                if (chapter.name == "21")
                                {
                                    tempNameScrollTo = chapter.name;
                                    data = chapter;
                                }
                                break;
                            }

                        }
                    }
                    ChapterPreview.instance.SetStoryChapter(data, null);
                    break;
                default:
                    break;
            }
            StartCoroutine(ScrollToPosition(season));
        }

        
        public IEnumerator ScrollToPosition(int season)
        {
            // Waiting past the refresh delay lets destroyed items leave the hierarchy before any
            // widths are read.
            yield return new WaitForSeconds(GeneralGlobalVariables.timeForScrollRefresh + 0.01f);

            Debug.Log("ScrollToPosition : " + tempNameScrollTo);

            int index = -1;
            if (!int.TryParse(tempNameScrollTo, out index)) index = -1;

            if (season == 2) {
                // Season 2 numbers start at 21, so 20 is removed; the result only decides whether
                // the content moves, not where it moves.
                index -= 20;
            }
            
            if (index > -1) {
                float spacing = GetComponent<HorizontalLayoutGroup>().spacing;
                float startPos = GetComponent<HorizontalLayoutGroup>().padding.left;
                float posX = startPos;
                float offsetChapter = 0;

                // posX adds width plus spacing for each chapter item before the target, and
                // offsetChapter keeps half the width of the last one passed. Other non-template
                // children subtract their width plus spacing.
                foreach (Transform child in transform)
                {
                    ScrolItemChapter scrollitem = child.GetComponent<ScrolItemChapter>();

                    if (scrollitem != null) {
                        if (scrollitem.data.name != tempNameScrollTo) {
                            float sizeX = child.GetComponent<RectTransform>().rect.width;//pronalazenje pozicije x
                            posX += sizeX + spacing;
                            offsetChapter = sizeX / 2;
                        } else {
                            break;
                        }
                    } else if (child.name != "ButtonEmpty") {
                        float otherWidth = child.GetComponent<RectTransform>().rect.width;
                        if (otherWidth > 0f) {
                            posX += -(otherWidth + spacing);
                        }
                    }
                }

                // With padding 10, spacing 5 and items 200 wide, a target third in the list gives
                // posX 10 + 2 × 205 = 420 and offsetChapter 100. xposition is then 420 + 5 - 50 =
                // 375, and the content moves to x -375.
                float xposition = posX + spacing - offsetChapter / 2;

                Debug.Log("ScrollToPositionY : " + xposition);

                GetComponent<RectTransform>().anchoredPosition = new Vector2(-xposition, GetComponent<RectTransform>().anchoredPosition.y); // mora minus
            }
        }
    }
}
