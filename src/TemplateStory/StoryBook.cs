using System.Collections.Generic;

namespace TemplateStory
{
    /// <summary>
    /// The story read from XML and the reader's position in it: chapter, scene, story item,
    /// chosen answer (-1 for none) and line.
    /// </summary>
    public class StoryBook
    {
        public int numberOfStoryChapter;
        public List<StoryChapter> listChapter = new List<StoryChapter>();
        public Dictionary<string, ActorData> dicActorsData = new Dictionary<string, ActorData>();

        public Dictionary<string, HairType> dicHairType = new Dictionary<string, HairType>();
        public Dictionary<string, MyColor> dicColorHair = new Dictionary<string, MyColor>();
        public Dictionary<string, MyColor> dicColorEye = new Dictionary<string, MyColor>();
        public Dictionary<string, MyColor> dicColorSkin = new Dictionary<string, MyColor>();
        public Dictionary<string, MyColor> dicColorLips = new Dictionary<string, MyColor>();
        public Dictionary<string, ClothesType> dicClothesType = new Dictionary<string, ClothesType>();
        public Dictionary<string, HairAccessories> dicHairAccessories = new Dictionary<string, HairAccessories>();

        private int chapter, scene, storyItem, line;
        private int answer = -1;

        public void SetCurrentChapter(int index) { chapter = index; }
        public void SetCurrentScene(int index) { scene = index; }
        public void SetCurrentStoryItem(int index) { storyItem = index; }
        public void SetCurrentAnswerIndex(int index) { answer = index; }
        public void SetCurrentLine(int index) { line = index; }

        public int GetCurrentNumOfChapter() { return chapter; }
        public int GetCurrentNumOfScene() { return scene; }
        public int GetCurrentNumOfStoryItem() { return storyItem; }
        public int GetCurrentAnswerIndex() { return answer; }
        public int GetCurrentNumOfLine() { return line; }

        public StoryChapter GetCurrentChapter()
        {
            return listChapter[chapter];
        }

        /// <summary>Null when the chapter has no scene at the current index.</summary>
        public StoryScene GetCurrentScene()
        {
            List<StoryScene> scenes = GetCurrentChapter().listStoryScene;
            return scene < scenes.Count ? scenes[scene] : null;
        }

        /// <summary>(Re)reads the current scene's items, in the language chosen now.</summary>
        public void ReadCurrentScene()
        {
            Parser.ReadXMLScene(GetCurrentScene());
        }

        private StoryItem GetCurrentStoryItem()
        {
            List<StoryItem> items = GetCurrentScene().listStoryItem;
            return storyItem < items.Count ? items[storyItem] : null;
        }

        /// <summary>The chosen answer's lines while an answer is chosen, else the item's own lines.</summary>
        private List<Line> GetCurrentLines()
        {
            StoryItem item = GetCurrentStoryItem();
            if (item == null)
            {
                return null;
            }
            return answer == -1 ? item.listLine : item.listAnswer[answer].listLine;
        }

        /// <summary>Null once the current lines have run out.</summary>
        public Line GetCurrentLine()
        {
            List<Line> lines = GetCurrentLines();
            return lines != null && line < lines.Count ? lines[line] : null;
        }

        /// <summary>Steps to the next line; stops one past the last, so a saved position there reopens the choice or moves on.</summary>
        public Line GetNextLine()
        {
            List<Line> lines = GetCurrentLines();
            if (lines != null && line < lines.Count)
            {
                line++;
            }
            return GetCurrentLine();
        }

        /// <summary>An answered choice counts as a plain item, so it is not offered again.</summary>
        public GlobalEnum.StoryItemType GetCurrentType()
        {
            StoryItem item = GetCurrentStoryItem();
            return item == null || answer != -1 ? GlobalEnum.StoryItemType.Normal : item.type;
        }

        public Line GetCurrentQuestion()
        {
            return GetCurrentStoryItem().question;
        }

        public List<Answer> GetListAnswer()
        {
            return GetCurrentStoryItem().listAnswer;
        }

        /// <summary>Chooses an answer: its lines come next; returns its actions for the caller to run.</summary>
        public List<ActionStory> SetAnswer(int index)
        {
            answer = index;
            line = 0;
            return GetCurrentStoryItem().listAnswer[index].actions;
        }

        /// <summary>Moves to the next item of the scene; null at the end of the scene.</summary>
        public StoryItem GetNextStoryItem()
        {
            if (GetCurrentStoryItem() != null)
            {
                storyItem++;
            }
            line = 0;
            answer = -1;
            return GetCurrentStoryItem();
        }

        /// <summary>Moves to the scene GlobalVariables.GetNextScene picks (stored branch or the following one); null past the chapter's end.</summary>
        public StoryScene GetNextScene()
        {
            int next = GlobalVariables.GetNextScene();
            if (next >= GetCurrentChapter().listStoryScene.Count)
            {
                return null;
            }
            SetStart(next);
            return GetCurrentScene();
        }

        /// <summary>Moves to the next story chapter at its start scene and saves the position; null when none follows (end or a promotion).</summary>
        public StoryChapter GetNextChapter()
        {
            if (chapter + 1 >= listChapter.Count || listChapter[chapter + 1].state == GlobalEnum.ChapterStatus.Promotion)
            {
                return null;
            }
            chapter++;
            SetStart(GlobalVariables.GetStartScene());
            GlobalVariables.SaveCurrentProgress();
            return GetCurrentChapter();
        }

        private void SetStart(int sceneIndex)
        {
            scene = sceneIndex;
            storyItem = 0;
            answer = -1;
            line = 0;
        }

        public void SetChaoterUnlock(StoryChapter storyChapter)
        {
            SetChaoterUnlockAtIndex(listChapter.IndexOf(storyChapter));
        }

        /// <summary>Unlocks a locked or waiting chapter (not one still to come or a promotion) and stores the state.</summary>
        public void SetChaoterUnlockAtIndex(int index)
        {
            GlobalEnum.ChapterStatus state = listChapter[index].state;
            if (state == GlobalEnum.ChapterStatus.Lock || state == GlobalEnum.ChapterStatus.FreeToUnlock)
            {
                SetChapterStatus(index, GlobalEnum.ChapterStatus.Unlock);
            }
        }

        /// <summary>A locked chapter starts waiting for its unlock timer; other states stay.</summary>
        public void SetChapterFreeToUnlock(int index)
        {
            if (listChapter[index].state == GlobalEnum.ChapterStatus.Lock)
            {
                SetChapterStatus(index, GlobalEnum.ChapterStatus.FreeToUnlock);
            }
        }

        private void SetChapterStatus(int index, GlobalEnum.ChapterStatus status)
        {
            listChapter[index].state = status;
            GlobalVariables.SetChapterStatus(index, status);
        }

        public HairType GetHairType(string key) { return dicHairType[key]; }
        public MyColor GetHairColor(string key) { return dicColorHair[key]; }
        public MyColor GetEyeColor(string key) { return dicColorEye[key]; }
        public MyColor GetSkinColor(string key) { return dicColorSkin[key]; }
        public MyColor GetLipsColor(string key) { return dicColorLips[key]; }
        public ClothesType GetClothesType(string key) { return dicClothesType[key]; }
        public HairAccessories GetHairAccessories(string key) { return dicHairAccessories[key]; }
    }
}
