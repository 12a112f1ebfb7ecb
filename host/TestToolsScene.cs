// The test tools a tester named Testeric uses: the FPS readout in each scene that has them and, in
// MainMenu, the chapter, scene and story-item jump buttons HelpTest looks up, opened by TestON.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TemplateStory;

namespace Host
{
    static partial class Scenes
    {
        /// <summary>Scene buttons and story-item buttons HelpTest fills (it expects 18 item buttons).</summary>
        const int TestScenes = 20, TestItems = 18;

        static partial void TestTools(GameObject canvas)
        {
            Build.Make(canvas, "FPS", typeof(Text), typeof(HUDFPS));
            if (SceneManager.GetActiveScene().name != "MainMenu") return;

            GameObject menu = Build.Make(canvas, "MainMenu");
            ScenaControler controler = canvas.GetComponent<ScenaControler>();
            // HelpTest sits on the chapter button, so it starts once TestON has opened the tools.
            GameObject chapter = Build.Make(menu, "TestChapter", typeof(HelpTest));
            HelpTest help = chapter.GetComponent<HelpTest>();
            Build.Make<Text>(chapter, "Text");
            chapter.AddComponent<Button>().onClick.AddPersistentListener(help, "SetChapNum");

            GameObject items = Build.Make(menu, "TestCoshkaItems");
            for (int i = 0; i < TestItems; i++)
            {
                Button item = TestButton(items, i, "Item " + i);
                item.onClick.AddPersistentListener(help, "SetNextStoryItemIndex", item.gameObject);
                item.onClick.AddPersistentListener(controler, "GoToNextScene");
                item.gameObject.SetActive(false);
            }
            // A scene button sets the position; then either it goes straight into the scene (1, 2)
            // or shows the scene's story-item buttons (3), as HelpTest switches them.
            GameObject scenes = Build.Make(menu, "TestCoshka");
            for (int i = 0; i < TestScenes; i++)
            {
                Button scene = TestButton(scenes, i, "");
                scene.onClick.AddPersistentListener(help, "SetNextSceneParam", scene.gameObject);
                scene.onClick.AddPersistentListener(controler, "GoToNextScene");
                scene.onClick.AddPersistentListener(items, "SetActive", false);
                scene.onClick.AddPersistentListener(items, "SetActive", true);
            }

            // The static tools, reached in the editor through its menu, get buttons here.
            TesterMenu tester = Build.Make<TesterMenu>(menu, "TestMenu");
            Build.Make<Button>(tester.gameObject, "TestScreenShot").onClick.AddPersistentListener(help, "SaveScreenShoot");
            Build.Make<Button>(tester.gameObject, "TestReset").onClick.AddPersistentListener(help, "ResetPlayerPrefs");
            Build.Make<Button>(tester.gameObject, "TestCopyAction").onClick.AddPersistentListener(tester, "CopyAction", "SoundAction_DoorNock#ClockSet_10");
            Build.Make<Button>(tester.gameObject, "TestCopyLine").onClick.AddPersistentListener(tester, "CopyLine", "ShowItem_Key");

            Button testOn = Build.Make<Button>(menu, "TestON");
            foreach (GameObject tool in new[] { chapter, scenes, items, tester.gameObject })
            {
                testOn.onClick.AddPersistentListener(tool, "SetActive", true);
                tool.SetActive(false);
            }
        }

        static Button TestButton(GameObject parent, int index, string label)
        {
            Build.Make<Text>(parent, index + "/Text").text = label;
            return Build.Make<Button>(parent, index.ToString());
        }
    }

    /// <summary>Plays the editor menu items that copy action strings to the clipboard through HelpTest ("Action_param" or two joined by "#").</summary>
    class TesterMenu : MonoBehaviour
    {
        public void CopyAction(string actions) => Copy(actions, HelpTest.ActionToClipBoard, HelpTest.ActionToClipBoard);

        public void CopyLine(string actions) => Copy(actions, HelpTest.ActionToClipBoardEmpty, HelpTest.ActionToClipBoardEmpty);

        static void Copy(string actions, System.Action<string, string> one, System.Action<string, string, string, string> two)
        {
            string[][] parts = actions.Split('#').Select(a => a.Split('_', 2)).ToArray();
            if (parts.Length == 1) one(parts[0][0], parts[0][1]);
            else two(parts[0][0], parts[0][1], parts[1][0], parts[1][1]);
        }
    }
}
