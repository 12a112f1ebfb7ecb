// The main menu: language, chapters, sound, remove ads, privacy
// policy, pop-ups, and the options, FAQ, season and like-us panels.
using System.Linq;
using TemplateStory;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static ArabicSupport.ArabicFixer;

namespace Tests
{
    /// <summary>
    /// Each test builds its own GameRun through Menu and then reads the live scene through static
    /// Unity lookups, so every helper here sees only the run started last. The assembly-wide
    /// setting in GameRun.cs turns off test parallelization, so two runs never share that static
    /// state.
    /// </summary>
    public class MainMenuTests
    {
        /// <summary>
        /// Path prefix of the chapter list's cells. The trailing slash lets a cell name be
        /// appended, and TrimEnd('/') turns the prefix back into the path of the Scroll object
        /// itself.
        /// </summary>
        const string Cells = "Canvas/Chapters/Holder_Chapters/ChapterScroll/Scroll/";

        static GameObject Find(string path) => GameObject.Find(path);
        static Text Label(string path) => Find(path).GetComponent<Text>();
        /// <summary>
        /// Goes through the Canvas transform rather than GameObject.Find because Transform.Find
        /// also reaches inactive children, so a closed panel can still be asked for its Animator's
        /// IsOpen flag.
        /// </summary>
        static bool IsOpen(string path) => GameObject.Find("Canvas").transform.Find(path).GetComponent<Animator>().GetBool("IsOpen");
        /// <summary>
        /// Names of the Button components at and below the path, in hierarchy order.
        /// GetComponentsInChildren without includeInactive skips inactive objects, so only the
        /// buttons currently shown are listed.
        /// </summary>
        static string[] Buttons(string path) =>
            Find(path).transform.GetComponentsInChildren<Button>().Select(b => b.name).ToArray();

        /// <summary>
        /// Lets setUp write saved data before the first frame, then waits through loading and
        /// presses Escape, which closes the start ad into the main menu. The caller owns the
        /// returned run and disposes it.
        /// </summary>
        static GameRun Menu(System.Action setUp = null)
        {
            var run = new GameRun();
            run.Start(setUp);
            run.Do("wait 4", "key Escape");
            return run;
        }

        [Fact]
        public void TheFirstRunPickerRelabelsAndRefontsEveryMenuSavesTheChoiceAndTheNextLaunchRestoresIt()
        {
            using GameRun run = Menu();
            // A fresh data folder holds no saved language, so the first launch opens the language
            // picker over the menu.
            Assert.True(IsOpen("StartLanguage"));
            string shown = run.Do("click Canvas/StartLanguage/_ar");
            Assert.Equal(Fix("اختر لغة القصة:", false, false), Label("Canvas/StartLanguage/Text").text);
            Assert.Contains("Canvas/InsertName/Text: " + Fix("أدخل الاسم:", false, false), shown);
            Assert.Contains("Canvas/MainMenu/RemoveAds/Text: " + Fix("إزالة الإعلانات", false, false) + "\n$1.99", shown);
            // Arabic labels are set in the font named FallBack; switching back to English at the
            // end of this test restores Regular.
            Assert.Equal("FallBack", Label("Canvas/MainMenu/RemoveAds/Text").font.name);
            Assert.Equal("_ar", PlayerPrefs.GetString("choosenLanguage"));

            // A second Start resets the game's static state but keeps the data folder, so the
            // saved language is read back and the picker stays closed.
            run.Start();
            shown = run.Do("wait 4", "key Escape");
            Assert.False(IsOpen("StartLanguage"));
            Assert.Contains("Canvas/MainMenu/RemoveAds/Text: " + Fix("إزالة الإعلانات", false, false), shown);
            Assert.Equal("FallBack", Label("Canvas/MainMenu/RemoveAds/Text").font.name);

            run.Do("click Canvas/MainMenu/OptionsButton", "click Canvas/Options/Languages", "click Canvas/StartLanguage/_eng");
            Assert.Equal("Remove Ads\n$1.99", Label("Canvas/MainMenu/RemoveAds/Text").text);
            Assert.Equal("Regular", Label("Canvas/MainMenu/RemoveAds/Text").font.name);
        }

        [Fact]
        public void ChapterListsDrawEachStatePreviewTheFurthestReachableAndPlayLockOrPromote()
        {
            using GameRun run = Menu();
            run.Do("click Canvas/MainMenu/PlayBtn");
            Scroll scroll = Find(Cells.TrimEnd('/')).GetComponent<Scroll>();
            // The first season lists four cells: the first three chapters and one named teenStory,
            // which is labelled with its story's title. Chapter 21 appears only under the second
            // season.
            Assert.Equal(new[] { "Chapter 1", "Chapter 2", "Chapter 3", "Another Story" },
                new[] { "1", "2", "3", "teenStory" }.Select(c => Label(Cells + "Chapter_" + c + "/Chapter/Text").text));
            // Materials are compared by reference against the two that the Scroll component holds:
            // chapter 1 starts unlocked and chapter 2 locked.
            Assert.Same(scroll.unlockedMaterial, Find(Cells + "Chapter_1/Chapter_Img").GetComponent<Image>().material);
            Assert.Same(scroll.lockedMaterial, Find(Cells + "Chapter_2/Chapter_Img").GetComponent<Image>().material);
            // The third chapter is in state End in the sample book, so its cell cannot be clicked.
            Assert.False(Find(Cells + "Chapter_3").GetComponent<Button>().interactable);
            Assert.Equal("A New Beginning", Label("Canvas/Chapters/ChapterPreview/Name").text);

            run.Do("click " + Cells + "Chapter_2");
            Assert.Equal("Chapter 2", Label("Canvas/Chapters/ChapterPreview/Number").text);
            Assert.False(Find("Canvas/Chapters/ChapterPreview/Play"));
            Assert.Contains("Canvas/PopUp/Text: Complete all previous chapters!", run.Do("click Canvas/Chapters/ChapterPreview/Image"));

            run.Do("click Canvas/PopUp/ClosePrevious", "click Canvas/MainMenu/PlayBtn", "click " + Cells + "Chapter_teenStory");
            // The teenStory cell opens its chapter link instead of a preview;
            // EngineHost.OpenedUrls records each opened address in click order.
            Assert.Equal(new[] { "https://example.com/another-story" }, EngineHost.OpenedUrls);

            // Season2 replaces the list, so chapter 1's cell no longer exists and the preview
            // moves to chapter 21.
            run.Do("click Canvas/Chapters/SeasonMenu/Season2");
            Assert.False(Find(Cells + "Chapter_1"));
            Assert.Equal("Chapter 21", Label("Canvas/Chapters/ChapterPreview/Number").text);

            // ChapterStatus_1 is the stored state of the second chapter (list index 1). It is
            // written before the first frame of the new run, so the preview opens on that chapter.
            run.Start(() => PlayerPrefs.SetInt("ChapterStatus_1", (int)GlobalEnum.ChapterStatus.Unlock));
            run.Do("wait 4", "key Escape", "click Canvas/MainMenu/PlayBtn");
            Assert.Equal("Secrets", Label("Canvas/Chapters/ChapterPreview/Name").text);
            run.Do("click Canvas/Chapters/ChapterPreview/Play");
            Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
            Assert.Equal(1, GlobalVariables.storyBook.GetCurrentNumOfChapter());
        }

        [Fact]
        public void TheSoundToggleSwitchesMusicAndEffectsSavesAndLabelsIt()
        {
            using GameRun run = Menu();
            AudioSource music = Find("Canvas").GetComponent<AudioSource>();
            Assert.True(music.isPlaying);
            run.Do("click Canvas/MainMenu/OptionsButton");
            run.Do("click Canvas/Options/Sound");
            Assert.Equal("Sound OFF", Label("Canvas/Options/Sound/Text").text);
            Assert.False(music.isPlaying);
            // The toggle stores SoundOn as 0 when sound is off, and the next launch reads that
            // value back.
            Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));

            run.Start();
            run.Do("wait 4", "key Escape", "click Canvas/MainMenu/OptionsButton");
            AudioSource click = Find("SoundManager/Click_Interface").GetComponent<AudioSource>();
            Assert.False(click.isPlaying);
            Assert.False(Find("Canvas").GetComponent<AudioSource>().isPlaying);
            Assert.Equal("Sound OFF", Label("Canvas/Options/Sound/Text").text);

            run.Do("click Canvas/Options/Sound", "click Canvas/Options/Close");
            Assert.Equal("Sound ON", Label("Canvas/Options/Sound/Text").text);
            Assert.True(click.isPlaying);
            Assert.True(Find("Canvas").GetComponent<AudioSource>().isPlaying);
        }

        [Fact]
        public void RemoveAdsShowsThePriceFailsUnpaidAndOncePaidHidesAndUnlocksWaitingChapters()
        {
            using GameRun run = Menu(() => PlayerPrefs.SetInt("ChapterStatus_1", (int)GlobalEnum.ChapterStatus.FreeToUnlock));
            Assert.Equal("Remove Ads\n$1.99", Label("Canvas/MainMenu/RemoveAds/Text").text);
            Assert.Contains("Canvas/PopUp/Text: Purchase failed. Please try again later.", run.Do("click Canvas/MainMenu/RemoveAds"));
            Assert.Equal(new[] { "UpdateClose" }, Buttons("Canvas/PopUp"));
            Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));

            run.Do("click Canvas/MainMenu/PlayBtn");
            Assert.True(Find(Cells + "Chapter_2/Slider/TextTime"));
            Assert.True(Find(Cells + "Chapter_2/Chapter/ButtonWatchVideo"));

            UnityEngine.Purchasing.StoreStandIn.CompletePurchase(InAppPurchaser.Instance.removeAdsProductId);
            run.Do("click Canvas/Chapters/SeasonMenu/Season1");
            Assert.False(Find("Canvas/MainMenu/RemoveAds"));
            Assert.Equal(GlobalEnum.ChapterStatus.Unlock, GlobalVariables.storyBook.listChapter[1].state);
            Assert.False(Find(Cells + "Chapter_2/Slider"));
            Assert.True(Find("Canvas/Chapters/ChapterPreview/Play"));
        }

        [Fact]
        public void ThePrivacyPanelShowsTheResourceAndOpensItsLinkAndMail()
        {
            using GameRun run = Menu();
            CanvasGroup panel = Find("Canvas/PrivacyPolicy").GetComponent<CanvasGroup>();
            // The panel is hidden by a CanvasGroup alpha of 0 rather than deactivated, so
            // GameObject.Find reaches it before it opens.
            Assert.Equal(0f, panel.alpha);
            run.Do("click Canvas/MainMenu/OptionsButton", "click Canvas/Options/Privacy");
            Assert.Equal(1f, panel.alpha);
            Assert.Equal("Privacy Policy", Label("Canvas/PrivacyPolicy/Title").text);
            Assert.StartsWith("<b>Story Template Team</b>\nThis game stores", Label("Canvas/PrivacyPolicy/Content/Body").text);
            Assert.Equal("privacy@example.com", Label("Canvas/PrivacyPolicy/Content/Email").text);

            run.Do("click Canvas/PrivacyPolicy/Content/Link", "click Canvas/PrivacyPolicy/Content/Email", "click Canvas/PrivacyPolicy/Close");
            // The e-mail label opens as a mailto address. Both openings are recorded in click
            // order, and Close sets alpha back to 0.
            Assert.Equal(new[] { "https://example.com/privacy", "mailto:privacy@example.com" }, EngineHost.OpenedUrls);
            Assert.Equal(0f, panel.alpha);
        }

        [Fact]
        public void PopUpsShowTheirTextAndButtonsAndTheNamePromptSetsThePromoFlag()
        {
            using GameRun run = Menu();
            // Nothing in the game asks for the update pop-up: it comes as a message from outside.
            Find("Canvas/PopUp").SendMessage("ShowUpdate");
            Assert.Contains("Canvas/PopUp/Text: New chapter available", run.Do("wait 1"));
            // Each kind of pop-up shows its own buttons: Update and UpdateClose here, and Previous
            // and ClosePrevious for a locked chapter.
            Assert.Equal(new[] { "Update", "UpdateClose" }, Buttons("Canvas/PopUp"));
            run.Do("click Canvas/PopUp/Update");
            Assert.False(IsOpen("PopUp"));

            run.Do("click Canvas/MainMenu/PlayBtn", "click " + Cells + "Chapter_2", "click Canvas/Chapters/ChapterPreview/Image");
            Assert.Equal("Complete all previous chapters!", Label("Canvas/PopUp/Text").text);
            Assert.Equal(new[] { "Previous", "ClosePrevious" }, Buttons("Canvas/PopUp"));
            run.Do("click Canvas/PopUp/Previous");
            Assert.False(IsOpen("PopUp"));
            Assert.Equal("Chapter 1", Label("Canvas/Chapters/ChapterPreview/Number").text);

            // The shownPromo key is absent on fresh data and is set to 1 once the name prompt is
            // confirmed, which also loads EditorCharacter.
            Assert.False(PlayerPrefs.HasKey("shownPromo"));
            run.Do("click Canvas/MainMenu/OptionsButton", "click Canvas/Options/SetName", "click Canvas/InsertName/OK");
            Assert.Equal(1, PlayerPrefs.GetInt("shownPromo"));
            Assert.Equal("EditorCharacter", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void OptionsFaqAndSeasonLabelsFollowTheLanguageAndLikeUsToggles()
        {
            using GameRun run = Menu();
            // One Do call picks Arabic, then opens the chapter list, Options and the Report panel,
            // so all of their labels can be read.
            run.Do("click Canvas/StartLanguage/_ar", "click Canvas/MainMenu/PlayBtn", "click Canvas/MainMenu/OptionsButton", "click Canvas/Options/Report");
            Assert.Equal(Fix("الموسم 1", false, false), Label("Canvas/Chapters/SeasonMenu/Season1/Text").text);
            Assert.Equal(Fix("الفصل", false, false) + " 1", Label(Cells + "Chapter_1/Chapter/Text").text);
            Assert.Equal(Fix("اللغات", false, false), Label("Canvas/Options/Languages/Text").text);
            Assert.Equal(Fix("كيفية تغيير اللغة", false, false), Label("Canvas/Options/FAQ/ChangeLanguage").text);

            // Reselecting English from Options leaves neither the picker nor the name prompt open.
            run.Do("click Canvas/Options/Languages", "click Canvas/StartLanguage/_eng");
            Assert.False(IsOpen("StartLanguage"));
            Assert.False(IsOpen("InsertName"));
            // Reached through the Canvas transform, which also finds inactive objects, because
            // Options and Chapters may no longer be active at this point.
            Assert.Equal("Languages", GameObject.Find("Canvas").transform.Find("Options/Languages/Text").GetComponent<Text>().text);
            Assert.Equal("SEASON 1", GameObject.Find("Canvas").transform.Find("Chapters/SeasonMenu/Season1/Text").GetComponent<Text>().text);

            // This Animator's flag is isOpen in lower case, unlike the IsOpen the helper reads;
            // Animator parameter names are case-sensitive.
            Animator likeUs = Find("Canvas/MainMenu/LikeUs/Panel").GetComponent<Animator>();
            run.Do("click Canvas/MainMenu/LikeUs");
            Assert.True(likeUs.GetBool("isOpen"));
            run.Do("click Canvas/MainMenu/LikeUs");
            Assert.False(likeUs.GetBool("isOpen"));
        }
    }
}
