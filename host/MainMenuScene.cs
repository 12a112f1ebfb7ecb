// The MainMenu scene: language picker, name prompt, chapter lists by season with the preview, options
// with the FAQ, pop-ups, remove-ads purchase, privacy policy and the like-us panel.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using TemplateStory;

namespace Host
{
    static partial class Scenes
    {
        /// <summary>
        /// Builds the main menu. Order matters: Wire on scena sets btnRemoveAdsText before the
        /// purchase panel reads it, and PlayBtn exists before the pop-up looks it up.
        /// </summary>
        static void MainMenu()
        {
            GameObject canvas = MenuCanvas(0.5f);
            // The menu's music plays while sound is on (SoundManager enables this source).
            canvas.GetComponent<AudioSource>().clip = new AudioClip { name = "MainTheme" };
            MenuManager menu = canvas.GetComponent<MenuManager>();
            ScenaControler scena = canvas.GetComponent<ScenaControler>();
            // The three fonts are created by name. The regular one is applied to every menu text
            // at the end.
            LanguageManager language = Build.Root("LanguageManager", typeof(LanguageManager)).GetComponent<LanguageManager>();
            language.regularFont = new Font("Regular");
            language.fallBackFont = new Font("FallBack");
            language.koreanFont = new Font("Korean");
            Build.Root("Aplikacija", typeof(Aplikacija));

            // Panel returns each menu's Animator, inactive. FAQ sits inside Options, so Options
            // must be made first; the FAQ call then finds it.
            Animator startLanguage = Panel(canvas, "StartLanguage");
            Animator insertName = Panel(canvas, "InsertName");
            Animator chapters = Panel(canvas, "Chapters");
            Animator options = Panel(canvas, "Options");
            Animator faq = Panel(canvas, "Options/FAQ");
            // Active from the start, closed: its Awake subscribes to failed purchases.
            Animator popUp = Build.Make<Animator>(canvas, "PopUp");
            popUp.gameObject.AddComponent<StartsClosed>();

            GameObject main = Build.Make(canvas, "MainMenu", typeof(Language_MainMenu));
            // Paths are resolved below the owner's object, so RemoveAds/Text here is under
            // MainMenu.
            Wire(main.GetComponent<Language_MainMenu>(), "removeAds=RemoveAds/Text restore=Restore/Text");
            // ScenaControler sits on the canvas, so these paths go through MainMenu and land on
            // the same RemoveAds objects the menu uses.
            Wire(scena, "btnRemoveAds=MainMenu/RemoveAds btnRemoveAdsText=MainMenu/RemoveAds/Text btnRestore=MainMenu/Restore");
            Build.Make(main, "PlayBtn", typeof(CanvasGroup));
            // A tap plays the click sound, opens the chapter panel, then scrolls to season 1.
            // Listeners run in the order they were added.
            Tap(main, "PlayBtn", menu, "PlayOpenAnimation", chapters).onClick.AddPersistentListener(scena, "SetScrollChapters", 1);
            Build.Make(main, "NativeAdsHolder");
            Build.Make(main, "TestON");
            Tap(main, "OptionsButton", menu, "PlayOpenAnimation", options);
            InternetPanels buy = Build.Make<InternetPanels>(main, "RemoveAds");
            // The purchase panel shares the same Text that Wire gave scena a line earlier.
            buy.removeAds = scena.btnRemoveAdsText;
            Tap(main, "RemoveAds", buy, "BuyInApp");
            LikeUsOpener likeUs = Build.Make<LikeUsOpener>(main, "LikeUs");
            likeUs.likeUsAnimator = Build.Make<Animator>(main, "LikeUs/Panel");
            Tap(main, "LikeUs", likeUs, "OpenCloseLikeUs");

            // First run: the picker, then the name prompt, which leads to the editor.
            Wire(startLanguage.gameObject.AddComponent<Language_StartLanguage>(), "chooseLanguage=Text");
            StartNameAfterLanguage afterLanguage = startLanguage.gameObject.AddComponent<StartNameAfterLanguage>();
            afterLanguage.menuManager = menu;
            afterLanguage.insertName = insertName;
            afterLanguage.startLanguage = startLanguage;
            // Each language button is named after its code, such as _eng. A tap plays the click,
            // passes the code to SetChangeLanguageSceneMenu, then calls LanguageChosen.
            foreach (string code in new[] { "_eng", "_ar" })
                Tap(startLanguage.gameObject, code, language, "SetChangeLanguageSceneMenu", code).onClick.AddPersistentListener(afterLanguage, "LanguageChosen");
            Wire(insertName.gameObject.AddComponent<Language_InsertName>(), "insertName=Text");

            // The chapter list: cells cloned from ButtonEmpty, each drawn by ScrolItemChapter.
            Language_SeasonMenu seasons = Build.Make<Language_SeasonMenu>(chapters.gameObject, "SeasonMenu");
            Wire(seasons, "season1=Season1/Text season2=Season2/Text");
            Tap(seasons.gameObject, "Season1", scena, "SetScrollChapters", 1);
            Tap(seasons.gameObject, "Season2", scena, "SetScrollChapters", 2);
            Tap(chapters.gameObject, "Close", menu, "PlayStopSingleAnimaton", chapters);
            Build.Make(chapters.gameObject, "Holder_Chapters/ChapterScroll", typeof(ScrollRect));
            GameObject list = Build.Make(chapters.gameObject, "Holder_Chapters/ChapterScroll/Scroll", typeof(RectTransform), typeof(HorizontalLayoutGroup), typeof(NameChapterCells));
            // Scroll, ScrollManager and NameChapterCells share the list object that holds the
            // cloned cells.
            Scroll scroll = list.AddComponent<Scroll>();
            scroll.lockedMaterial = new Material(Shader.Find("UI/Locked"));
            scroll.unlockedMaterial = new Material(Shader.Find("UI/Default"));
            // LoadAll returns every sprite in that Resources folder. The same array feeds the list
            // and the preview.
            Sprite[] thumbs = Resources.LoadAll<Sprite>(GlobalVariables.projectName + "/Chapters");
            list.AddComponent<ScrollManager>().spriteChapterThumb = thumbs;
            GameObject cell = Build.Make(list, "ButtonEmpty", typeof(RectTransform), typeof(Button));
            // Parts whose path ends in Img get an Image; the rest get a Text. So Chapter_Img is an
            // Image, while Chapter/ButtonWatchVideo gets a Text.
            foreach (string part in new[] { "Chapter_Img", "Chapter/Text", "Chapter/TextLock", "Chapter/ButtonWatchVideo", "Slider/TextTime" })
                Build.Make(cell, part, typeof(RectTransform), part.EndsWith("Img") ? typeof(Image) : typeof(Text));
            Build.Make(cell, "Slider", typeof(Slider));

            ChapterPreview preview = Build.Make<ChapterPreview>(chapters.gameObject, "ChapterPreview");
            Wire(preview, "playButton=Play bigChapterImage=Image chapterName=Name chapterNumber=Number chooseChapter=ChooseChapter");
            // bigChapterImage was set by Wire on the line above, so the sepia material goes on
            // that component.
            preview.bigChapterImage.material = new Material(Shader.Find("UI/Sepia"));
            preview.spriteChapterThumb = thumbs;
            // The big picture plays too, so a locked chapter's tap reaches the "complete previous" pop-up.
            Tap(preview.gameObject, "Play", preview, "playChapter");
            Tap(preview.gameObject, "Image", preview, "playChapter");

            Language_Options labels = options.gameObject.AddComponent<Language_Options>();
            Wire(labels, "languages=Languages/Text rate=Rate/Text setName=SetName/Text sound=Sound/Text settings=Settings report=Report/Text "
                + "changeLanguage=FAQ/ChangeLanguage autoUpdate=FAQ/AutoUpdate clearCache=FAQ/ClearCache manualUpdate=FAQ/ManualUpdate updateFix=FAQ/UpdateFix newChapter=FAQ/NewChapter");
            // Sound plays the click, toggles sound, then refreshes the option labels.
            Tap(options.gameObject, "Sound", SoundManager.instance, "SoundSwitch").onClick.AddPersistentListener(labels, "OnLanguageChange");
            // Languages first calls OpenNameAfterLanguage with false, then opens the language
            // picker.
            Tap(options.gameObject, "Languages", afterLanguage, "OpenNameAfterLanguage", false).onClick.AddPersistentListener(menu, "PlayOpenAnimation", startLanguage);
            Tap(options.gameObject, "SetName", scena, "ShowInsertName");
            Tap(options.gameObject, "Report", menu, "PlayOpenSingleAnimaton", faq).onClick.AddPersistentListener(labels, "FAQOpened");
            Tap(options.gameObject, "FAQ/Close", menu, "PlayStopSingleAnimaton", faq);
            Tap(options.gameObject, "Close", menu, "PlayStopSingleAnimaton", options);

            PopUpManager popUps = popUp.gameObject.AddComponent<PopUpManager>();
            popUp.gameObject.AddComponent<Language_PopUpAlert>();
            Wire(popUps, "textMessage=Text btnUpdate=Update btnUpdateClose=UpdateClose btnPrevious=Previous btnClosePrevious=ClosePrevious");
            // Find uses the PlayBtn made under MainMenu earlier in this method.
            popUps.btnPlay = main.transform.Find("PlayBtn").GetComponent<Button>();
            foreach (string close in new[] { "Update", "UpdateClose", "ClosePrevious" })
                Tap(popUp.gameObject, close, menu, "PlayStopSingleAnimaton", popUp);
            Tap(popUp.gameObject, "Previous", popUps, "ConfirmFinishPrevios");
            // Each case shows its own buttons.
            popUps.DisableAll();
            // OK plays the click, shows the promo, then moves to the avatar editor.
            Tap(insertName.gameObject, "OK", popUps, "ShowPromoAfterName").onClick.AddPersistentListener(scena, "GoToEditorCharacter");

            // Hidden by its CanvasGroup, not deactivated, so its loading coroutine runs.
            PrivacyPolicyLoader privacy = Build.Make<PrivacyPolicyLoader>(canvas, "PrivacyPolicy");
            // The dot makes privacyPanel the privacy object itself rather than a child.
            Wire(privacy, "privacyPanel=. privacyPolicyTitleText=Title contentHolder=Content privacyPolicyText=Content/Body privacyPolicyLink=Content/Link privacyPolicyEmail=Content/Email");
            Tap(privacy.gameObject, "Content/Link", privacy, "GoToSitePrivacyPolicy");
            Tap(privacy.gameObject, "Content/Email", privacy, "GoToEmail");
            Tap(privacy.gameObject, "Close", privacy, "DisablePanel");
            Tap(options.gameObject, "Privacy", privacy, "EnablePanel");

            // Six roots whose texts the language manager updates.
            language.arrAllMeniWithLanguage = new[] { startLanguage.gameObject, insertName.gameObject, main, options.gameObject, seasons.gameObject, popUp.gameObject };
            // Passing true includes inactive objects, so the closed panels' texts get the regular
            // font too.
            foreach (Text text in canvas.transform.GetComponentsInChildren<Text>(true))
                text.font = language.regularFont;
            TestTools(canvas);
        }

        /// <summary>A menu panel, closed (inactive) until MenuManager opens it.</summary>
        static Animator Panel(GameObject canvas, string path)
        {
            Animator panel = Build.Make<Animator>(canvas, path);
            panel.gameObject.SetActive(false);
            return panel;
        }

        /// <summary>A button below root: its click sound first, then the inspector listener.</summary>
        static Button Tap(GameObject root, string path, Object target, string method, object argument = null)
        {
            // Build.Make<Button> reuses a Button already on the object. Callers chain more
            // listeners on the returned button, and those run after these two.
            Button button = Build.Make<Button>(root, path);
            button.onClick.AddPersistentListener(SoundManager.instance, "PlayClickInterface");
            button.onClick.AddPersistentListener(target, method, argument);
            return button;
        }

        /// <summary>Sets the owner's public fields ("field=path" below its object, "." for itself) to the object or its component of the field's type.</summary>
        static void Wire(Component owner, string fields)
        {
            // Each pair is split at '=' into a field name and a path. The name must be a public
            // field of owner's type; otherwise GetField returns null and the next lines throw.
            foreach (string pair in fields.Split(' '))
            {
                string[] parts = pair.Split('=');
                FieldInfo field = owner.GetType().GetField(parts[0]);
                GameObject obj = parts[1] == "." ? owner.gameObject : Build.Make(owner.gameObject, parts[1]);
                bool isObject = field.FieldType == typeof(GameObject);
                // ?? binds tighter than ?:. So a GameObject field gets the object, and any other
                // field gets the component of its type, added when missing.
                field.SetValue(owner, isObject ? obj : obj.GetComponent(field.FieldType) ?? obj.AddComponent(field.FieldType));
            }
        }
    }

    /// <summary>Names each chapter cell after its chapter ("Chapter_2"): Unity leaves every clone "ButtonEmpty(Clone)", which a tap by path could not tell apart.</summary>
    class NameChapterCells : MonoBehaviour
    {
        void LateUpdate()
        {
            // Runs every frame, so cells cloned during a frame are renamed by its end.
            // GetComponentsInChildren without true skips inactive cells.
            foreach (ScrolItemChapter cell in GetComponentsInChildren<ScrolItemChapter>())
                cell.name = "Chapter_" + cell.data.name;
        }
    }
}
