using System.Collections.Generic;

namespace TemplateStory
{
    public class StoryChapter
    {
        /// <summary>Chapter number as text ("1", "21"), or a promotion's id.</summary>
        public string name;
        public GlobalEnum.ChapterStatus state;
        public string linkgp;
        /// <summary>Chapter title by language code ("_eng", "_ar").</summary>
        public Dictionary<string, string> dicNameLanguages;
        public List<StoryScene> listStoryScene = new List<StoryScene>();
    }

    public class StoryScene
    {
        public string nameScene;
        /// <summary>First scene of its chapter (no interstitial ad before it).</summary>
        public bool isFirst;
        /// <summary>Filled by Parser.ReadXMLScene.</summary>
        public List<StoryItem> listStoryItem;
    }

    public class StoryItem
    {
        public GlobalEnum.StoryItemType type;
        public List<Line> listLine;
        public Line question;
        public List<Answer> listAnswer;
    }

    public class Line
    {
        public string actor;
        public string emotion;
        /// <summary>Text in the language chosen when the scene was read.</summary>
        public string textLine;
        public List<ActionStory> actions;
    }

    public class Answer
    {
        public string textAnswer;
        public List<ActionStory> actions;
        /// <summary>Lines shown after this answer is chosen.</summary>
        public List<Line> listLine;
    }

    /// <summary>A story action: the name of the method ActionManager.DoAction invokes, and its parameters as text.</summary>
    public class ActionStory
    {
        public string name;
        public List<string> parameters;
    }

    public class ActorData
    {
        public string name;
        /// <summary>Folder under Resources/TemplateStory/Texture holding the actor's emotion sprites.</summary>
        public string texture;
        public bool isAnima2D;
        public bool isTextOnMe;
        /// <summary>Shown name by language code ("_eng", "_ar").</summary>
        public Dictionary<string, string> dicNames;
    }
}
