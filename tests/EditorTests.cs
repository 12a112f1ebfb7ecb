// The player name, the avatar editor, Testeric's test tools and the small components.
using System.IO;
using System.Linq;
using TemplateStory;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class EditorTests
    {
        /// <summary>
        /// These are path prefixes for the editor's main menu and its pick panels. Both start with
        /// Canvas/, and Active depends on that.
        /// </summary>
        const string Menu = "Canvas/MainMenu/", Panels = Menu + "Panels/";

        static GameObject Find(string path) => GameObject.Find(path);
        /// <summary>
        /// GameObject.Find skips inactive objects, so this starts at the active Canvas and walks
        /// the rest of the path with Transform.Find, which also lets it read activeSelf of hidden
        /// children. Substring(7) drops the Canvas/ prefix, turning Canvas/MainMenu/TestON into
        /// MainMenu/TestON.
        /// </summary>
        static bool Active(string path) => GameObject.Find("Canvas").transform.Find(path.Substring(7)).gameObject.activeSelf;
        /// <summary>
        /// This is the editor's avatar preview. In the story scene the avatar is found under
        /// Actors/Me/Me instead.
        /// </summary>
        static Transform Me => Find("Me").transform;
        static Color Data(System.Collections.Generic.Dictionary<string, MyColor> colors, string key) => colors[key].col;

        /// <summary>A first run, through the language picker and the name prompt, into the editor.</summary>
        static GameRun Editor(System.Action setUp = null)
        {
            var run = new GameRun();
            run.Start(setUp);
            run.Do("wait 4", "key Escape", "click Canvas/StartLanguage/_eng", "click Canvas/InsertName/OK", "wait 1");
            // Every editor test stops here if the script did not end in the EditorCharacter scene.
            Assert.Equal("EditorCharacter", SceneManager.GetActiveScene().name);
            return run;
        }

        [Fact]
        public void TheTypedNameIsSavedAndShownAnEmptyOneIsRefusedAndTestericGetsTheTestButtonAndFps()
        {
            using GameRun run = Editor();
            Assert.Equal("Player", Find(Menu + "Name").GetComponent<Text>().text);
            // The result of Do holds entries of the form path: text, so this shows that the Name
            // label already follows the typed text.
            Assert.Contains(Menu + "Name: Anna", run.Do("type Canvas/MainMenu/NameInput Anna"));
            // An empty entry is refused: the label and the field both go back to Anna.
            run.Do("type Canvas/MainMenu/NameInput");
            Assert.Equal("Anna", Find(Menu + "Name").GetComponent<Text>().text);
            Assert.Equal("Anna", Find(Menu + "NameInput").GetComponent<InputField>().text);
            run.Do("click Canvas/MainMenu/Home", "wait 1");
            // Find gives null for missing or inactive objects, and Object's bool conversion turns
            // null into false, so no active Canvas/FPS exists here.
            Assert.False(Active(Menu + "TestON"));
            Assert.False(Find("Canvas/FPS"));

            // This restarts the game within the same run. Reaching the prompt through Options and
            // still seeing Anna shows the name was kept.
            run.Start();
            run.Do("wait 4", "key Escape", "click Canvas/MainMenu/OptionsButton", "click Canvas/Options/SetName", "click Canvas/InsertName/OK", "wait 1");
            Assert.Equal("Anna", Find(Menu + "Name").GetComponent<Text>().text);
            // The name Testeric makes TestON active and adds the green FPS label.
            run.Do("type Canvas/MainMenu/NameInput Testeric", "click Canvas/MainMenu/Home", "wait 1");
            Assert.True(Find(Menu + "TestON"));
            Text fps = Find("Canvas/FPS").GetComponent<Text>();
            Assert.Equal("30.00 FPS\nMainMenu", fps.text);
            Assert.Equal(Color.green, fps.color);
        }

        [Fact]
        public void TheEditorListsTheDataWithTheSavedLookPreviewsPicksResetsSavesOnOkAndTheStoryShowsIt()
        {
            using GameRun run = Editor(() => { PlayerPrefs.SetString("AvatartHairColor", "2"); PlayerPrefs.SetString("AvatartClothesType", "7"); });
            StoryBook book = GlobalVariables.storyBook;
            // This returns the names of a panel's active Content children, in their order.
            string[] Listed(string panel) => Find(Panels + panel + "/Content").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();
            Assert.Equal(book.dicColorHair.Keys, Listed("HairColor"));
            Assert.Equal(book.dicColorLips.Keys, Listed("Lips"));
            Assert.Equal(new[] { "0", "1", "2", "3", "4", "5" }, Listed("Clothes"));
            // The saved hair colour 2 is marked and applied to the hair sprite, while colour 0 is
            // not marked.
            Assert.True(Active(Panels + "HairColor/Content/2/Selected"));
            Assert.False(Active(Panels + "HairColor/Content/0/Selected"));
            Assert.Equal(Data(book.dicColorHair, "2"), Me.Find("Hair/0").GetComponent<Anima2D.SpriteMeshInstance>().color);
            // The saved outfit 7 is locked before chapter 10: outfit 0 is shown and selected.
            Assert.True(Active(Panels + "Clothes/Content/0/Selected"));
            Assert.True(Me.Find("Clothes/0").gameObject.activeSelf);
            Assert.False(Find(Menu + "Reset"));

            // Each pick changes the preview at once, before OK is clicked. Skin is picked only
            // after its category has been opened.
            run.Do("click Canvas/MainMenu/Panels/HairType/Content/3", "click Canvas/MainMenu/Categories/Skin", "click Canvas/MainMenu/Panels/Skin/Content/2");
            Assert.True(Me.Find("Hair/3").gameObject.activeSelf);
            Assert.False(Me.Find("Hair/0").gameObject.activeSelf);
            Assert.Equal(Data(book.dicColorSkin, "2"), Me.Find("Face").GetComponent<SpriteRenderer>().color);
            // Reset puts hair type and skin back to 0, clears the marker and hides itself. It also
            // writes AvatartSkinColor 0 right away, with no OK.
            run.Do("click Canvas/MainMenu/Reset");
            Assert.True(Me.Find("Hair/0").gameObject.activeSelf);
            Assert.Equal(Data(book.dicColorSkin, "0"), Me.Find("Face").GetComponent<SpriteRenderer>().color);
            Assert.False(Active(Panels + "Skin/Content/2/Selected"));
            Assert.False(Find(Menu + "Reset"));
            Assert.Equal("0", PlayerPrefs.GetString("AvatartSkinColor"));

            foreach (string pick in new[] { "Eyes/Content/1", "Lips/Content/2", "Clothes/Content/4" })
                run.Do("click Canvas/MainMenu/Categories/" + pick.Split('/')[0], "click " + Panels + pick);
            run.Do("click Canvas/MainMenu/OK");
            // After OK the six keys read 0, 2, 1, 0, 2, 4. Hair type and skin are 0 from the
            // reset, hair colour 2 comes from setUp, and eye 1, lips 2 and outfit 4 come from the
            // picks. The categories Eyes and Lips are saved under EyeColor and LipsColor.
            Assert.Equal(new[] { "0", "2", "1", "0", "2", "4" }, new[] { "HairType", "HairColor", "EyeColor", "SkinColor", "LipsColor", "ClothesType" }
                .Select(part => PlayerPrefs.GetString("Avatart" + part)));
            Assert.True(Me.Find("Emotions/Joy").gameObject.activeSelf);

            run.Do("click Canvas/MainMenu/Home", "wait 1", "click Canvas/MainMenu/PlayBtn",
                "click Canvas/Chapters/Holder_Chapters/ChapterScroll/Scroll/Chapter_1", "click Canvas/Chapters/ChapterPreview/Play", "wait 2");
            // The story's avatar carries the same saved eye, hair and lip colours and the same
            // outfit.
            Transform me = Find("Actors/Me/Me").transform;
            Assert.Equal(Data(book.dicColorEye, "1"), me.Find("Face/Eyes").GetComponent<SpriteRenderer>().color);
            Assert.Equal(Data(book.dicColorHair, "2"), me.Find("Hair/0").GetComponent<Anima2D.SpriteMeshInstance>().color);
            Assert.Equal(Data(book.dicColorLips, "2"), me.Find("Face/Lips").GetComponent<SpriteRenderer>().color);
            Assert.True(me.Find("Clothes/4").gameObject.activeSelf);
        }

        [Fact]
        public void FromChapterTenTheLastOutfitsAreOfferedAndTheSavedOneKept()
        {
            using GameRun run = Editor(() => { PlayerPrefs.SetString("AvatartClothesType", "7"); PlayerPrefs.SetInt("currentChapter", 10); PlayerPrefs.SetInt("currentScene", 0); });
            // With currentChapter set to 10, outfit 8 is listed, and the saved outfit 7 stays
            // selected and worn.
            Assert.True(Active(Panels + "Clothes/Content/8"));
            Assert.True(Active(Panels + "Clothes/Content/7/Selected"));
            Assert.True(Me.Find("Clothes/7").gameObject.activeSelf);
        }

        [Fact]
        public void TestericsToolsJumpByChapterSceneAndItemCopyActionsShootTheScreenAndReset()
        {
            using var run = new GameRun();
            // Because myname is preset, the script reaches TestON right after the language choice,
            // with no name prompt step.
            run.Start(() => PlayerPrefs.SetString("myname", "Testeric"));
            run.Do("wait 4", "key Escape", "click Canvas/StartLanguage/_eng", "click Canvas/MainMenu/TestON");
            Assert.Equal("Chapter 5", Find(Menu + "TestChapter/Text").GetComponent<Text>().text);
            Assert.False(Find(Menu + "TestCoshka/0"));

            // Clicking the chapter button moves it from Chapter 5 to Chapter 1 and builds scene
            // buttons 0 to 4, with button 2 labelled 3a.
            string shown = run.Do("click Canvas/MainMenu/TestChapter");
            Assert.Contains(Menu + "TestChapter/Text: Chapter 1", shown);
            Assert.Contains(Menu + "TestCoshka/2/Text: 3a", shown);
            Assert.True(Find(Menu + "TestCoshka/4"));
            Assert.False(Find(Menu + "TestCoshka/5"));
            // Scene button 1 saves currentScene as 1 and brings up item buttons 0 to 2.
            run.Do("click Canvas/MainMenu/TestCoshka/1");
            Assert.Equal(1, PlayerPrefs.GetInt("currentScene"));
            Assert.True(Find(Menu + "TestCoshkaItems/2"));
            Assert.False(Find(Menu + "TestCoshkaItems/3"));

            // Both copy tools put the exact strings checked below on the system clipboard.
            run.Do("click Canvas/MainMenu/TestMenu/TestCopyAction");
            Assert.Equal(" action=\"SoundAction_DoorNock#ClockSet_10\"", GUIUtility.systemCopyBuffer);
            run.Do("click Canvas/MainMenu/TestMenu/TestCopyLine");
            Assert.Equal("<line actor=\"Empty\" emotion=\"Neutral\" action=\"ShowItem_Key\"></line>", GUIUtility.systemCopyBuffer);
            run.Do("click Canvas/MainMenu/TestMenu/TestScreenShot");
            Assert.Single(Directory.GetFiles(Path.Combine(run.DataPath, "DataSave"), "scr_*.png"));

            // Item 2 opens Gameplay at chapter 0, scene 1, item 2. Chapter 0 matches the button
            // labelled Chapter 1, while the scene and item keep the clicked indices.
            Assert.Contains("Canvas/FPS: 30.00 FPS\nscene_2", run.Do("click Canvas/MainMenu/TestCoshkaItems/2", "wait 2"));
            Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
            Assert.Equal((0, 1, 2), (GlobalVariables.storyBook.GetCurrentNumOfChapter(), GlobalVariables.storyBook.GetCurrentNumOfScene(), GlobalVariables.storyBook.GetCurrentNumOfStoryItem()));

            // The single False over the OR fails if any one of the three keys survives TestReset.
            run.Do("click Canvas/Home", "wait 1", "click Canvas/MainMenu/TestON", "click Canvas/MainMenu/TestMenu/TestReset");
            Assert.False(PlayerPrefs.HasKey("myname") || PlayerPrefs.HasKey("currentScene") || PlayerPrefs.HasKey("choosenLanguage"));
        }

        [Fact]
        public void EditorPanelsFadeTheScrollBarHoldsTheTouchFlagAndTheStoryHasItsSmallComponents()
        {
            // Progress saved at the chat line of chapter 2, unlocked.
            using var run = new GameRun();
            run.Start(() =>
            {
                foreach (var (key, value) in new[] { ("ChapterStatus_1", 0), ("currentChapter", 1), ("currentScene", 1), ("currentStoryItem", 0), ("currentAnswer", -1), ("currentLine", 2) })
                    PlayerPrefs.SetInt(key, value);
            });
            run.Do("wait 4", "key Escape", "click Canvas/StartLanguage/_ar", "click Canvas/InsertName/OK", "wait 1");
            CanvasGroup hair = Find(Panels + "HairType").GetComponent<CanvasGroup>(), clothes = Find(Panels + "Clothes").GetComponent<CanvasGroup>();
            // The button is invoked directly and the host is run for a quarter second to catch the
            // fade midway: Clothes is near half alpha and no panel takes input yet.
            Find(Menu + "Categories/Clothes").GetComponent<Button>().onClick.Invoke();
            EngineHost.Run(0.25f);
            Assert.InRange(clothes.alpha, 0.4f, 0.6f);
            Assert.False(clothes.interactable || hair.interactable || hair.blocksRaycasts);
            // A second later the fade is over: Clothes is fully shown and interactive, and
            // HairType is at alpha 0.
            run.Do("wait 1");
            Assert.Equal((1f, 0f), (clothes.alpha, hair.alpha));
            Assert.True(clothes.interactable && clothes.blocksRaycasts);
            Assert.True(Active(Menu + "Categories/Clothes/Selected"));
            Assert.False(Active(Menu + "Categories/HairType/Selected"));

            // Pressing the bar sets disableGUI. A pointer up while dragging keeps it set, and only
            // OnEndDrag clears it.
            var bar = Find(Panels + "Clothes/Scrollbar").GetComponent<ScrollBarDisableRotOfModel>();
            bar.OnPointerDown(new PointerEventData(null));
            Assert.True(GeneralGlobalVariables.disableGUI);
            bar.OnBeginDrag(null);
            bar.OnPointerUp(new PointerEventData(null) { dragging = true });
            Assert.True(GeneralGlobalVariables.disableGUI);
            bar.OnEndDrag(null);
            Assert.False(GeneralGlobalVariables.disableGUI);

            run.Do("click Canvas/MainMenu/Home", "wait 1", "click Canvas/MainMenu/PlayBtn",
                "click Canvas/Chapters/Holder_Chapters/ChapterScroll/Scroll/Chapter_2", "click Canvas/Chapters/ChapterPreview/Play", "wait 3");
            // In chapter 2 the actor camera renders depth, Me comes before Hiro under Actors, and
            // Me's local y is -1.6.
            Assert.Equal(DepthTextureMode.Depth, Find("Actor Camera").GetComponent<Camera>().depthTextureMode);
            Assert.Equal(new[] { "Me/Me", "Hiro/Hiro" }, Find("Actors").transform.Cast<Transform>().Select(t => t.name + "/" + t.GetChild(0).name));
            Assert.Equal(new Vector3(0f, -1.6f, 0f), Find("Actors/Me/Me").transform.localPosition);
            const string Talk = "Canvas/Panel/Talk/";
            // Arabic text is compared with the output of ArabicFixer.Fix, with both flags false.
            Assert.Equal(ArabicSupport.ArabicFixer.Fix("آنا", false, false), Find(Talk + "ActorHolder/Actor_Ana_Phone/Phone/Name").GetComponent<Text>().text);
            Text box = Find(Talk + "Actor_Text/HolderTexBox/PositionTexBox/TextBox/Text").GetComponent<Text>();
            // The MessageOther clone must match the text box's text and alignment.
            Text shadow = Find(Talk + "ActorHolder/Actor_Chat_Sms/Phone/Messages/MessageOther(Clone)").GetComponent<Text>();
            Assert.StartsWith(ArabicSupport.ArabicFixer.Fix("أين أنت؟", false, false), shadow.text);
            Assert.Equal((box.text, box.alignment), (shadow.text, shadow.alignment));
        }
    }
}
