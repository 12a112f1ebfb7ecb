// The EndMenu scene: after a chapter, the next chapter's button (ScenaControler marks it free to
// unlock; its countdown runs until it unlocks, then a tap plays it), the home button and the cover.
using TemplateStory;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    static partial class Scenes
    {
        static void EndMenu()
        {
            GameObject canvas = StoryStage.Canvas();
            Build.Root("Aplikacija", typeof(Aplikacija)).GetComponent<Aplikacija>().rateUrlGooglePlay = StoryStage.StoreUrl;
            GameObject item = Build.Make(canvas, "MainMenu/ButtonEmptyEnd", typeof(Button), typeof(ScrolItemChapter));
            item.GetComponent<ScrolItemChapter>().isEndChapter = true;
            Build.Make<Image>(item, "Chapter_Img");
            foreach (string label in new[] { "Chapter/Text", "Chapter/TextLock", "Slider/TextTime" })
                Build.Make<Text>(item, label);
            Build.Make<Slider>(item, "Slider");
            Build.Make(item, "Chapter/ButtonWatchVideo");
        }
    }
}
