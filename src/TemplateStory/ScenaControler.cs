/*
 * Moves between the main menu, gameplay, end menu and character editor behind a black transition
 * cover, and sets up each scene's menu on load. A move sets GlobalVariables.isNextScene and starts
 * the cover animation through MenuManager. The matching AfterAnim method then loads the target
 * scene or, inside Gameplay, asks SceneCreator to build the next story scene. Awake sends a first
 * launch in any other scene to the main menu, and Start opens the cover and fills scene-specific
 * UI such as the end-menu chapter button and the remove-ads button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace TemplateStory
{
    public class ScenaControler : MonoBehaviour
    {
        MenuManager _menuManager;
        GameObject blackCover;
        public Button btnRemoveAds;
        public Text btnRemoveAdsText;
        public Button btnRestore;
        ScrollManager scrollManager;

        private void Awake()
        {
            Resources.UnloadUnusedAssets();
            // Only on the first load does starting outside MainMenu load MainMenu, returning
            // before the cover and menu are looked up.
            if (!GlobalVariables.isFirstSceneLoaded)
            {
                if (SceneManager.GetActiveScene().name != "MainMenu")
                {
                    SceneManager.LoadScene("MainMenu");
                    GlobalVariables.isFirstSceneLoaded = true;
                    return;
                }
            }
            _menuManager = gameObject.GetComponent<MenuManager>();
            blackCover = transform.Find("Panel/TransitionCover").gameObject;
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                // While the start language screen is shown, the play button is dimmed to 0.1 alpha
                // and the native ads holder is hidden.
                if (GlobalVariables.ShowStartLanguage())
                {
                    Animator startLanguage = transform.Find("StartLanguage").GetComponent<Animator>();
                    GetComponent<MenuManager>().PlayOpenAnimation(startLanguage);
                    transform.Find("MainMenu/PlayBtn").GetComponent<CanvasGroup>().alpha = 0.1f;
                    transform.Find("MainMenu/NativeAdsHolder").gameObject.SetActive(false);
                }
            }
            GlobalVariables.isFirstSceneLoaded = true;
        }

        private void Start()
        {
            if (SceneManager.GetActiveScene().name != "MainMenu")
            {
                // In EndMenu the current chapter is set to free-to-unlock and bound to the end
                // button before the cover opens. Scenes other than EndMenu, EditorCharacter and
                // MainMenu leave the cover closed here.
                if (SceneManager.GetActiveScene().name == "EndMenu")
                {
                    int indexChapter = GlobalVariables.storyBook.GetCurrentNumOfChapter();
                    Transform emptyButtonChapter = transform.Find("MainMenu/ButtonEmptyEnd");
                    GlobalVariables.storyBook.SetChapterFreeToUnlock(indexChapter);
                    emptyButtonChapter.GetComponent<ScrolItemChapter>().SetData(GlobalVariables.storyBook.listChapter[indexChapter]);
                    blackCover.GetComponent<Animator>().SetBool("IsOpen", true);
                }

                if (SceneManager.GetActiveScene().name == "EditorCharacter")
                {
                    blackCover.GetComponent<Animator>().SetBool("IsOpen", true);
                }
            }
            else
            {
                blackCover.GetComponent<Animator>().SetBool("IsOpen", true);
                SetRemoveAds();
            }
        }

        public void SetRemoveAds() {
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                // A nonzero RemoveAds preference hides the button; otherwise the store price is
                // appended to its label. The restore button is hidden in both cases.
                if (PlayerPrefs.GetInt("RemoveAds", 0)!= 0)
                {
                    btnRemoveAds.gameObject.SetActive(false);
                }
                else {
                    btnRemoveAdsText.text = LanguageManager.removeAds + InAppPurchaser.Instance.GetRemoveAdsPrice();
                }
                btnRestore.gameObject.SetActive(false);
            }
        }

        public void GoToNextScene()
        {
            // Destination codes set by these methods: 1 next story scene, 0 home, 3 character
            // editor, 2 end menu.
            GlobalVariables.isNextScene = 1;
            _menuManager.PlayStopSingleAnimaton(blackCover.GetComponent<Animator>());
        }

        public void GoToNextSceneAfterAnima()
        {
            // Stores the scene name that SceneCreator reads when CreateScene receives "null";
            // inside Gameplay the scene is rebuilt without reloading.
            PlayerPrefs.SetString("SceneToLoad", GlobalVariables.storyBook.GetCurrentScene().nameScene);
            PlayerPrefs.Save();
            if (SceneManager.GetActiveScene().name != "Gameplay")
            {
                SceneManager.LoadScene("Gameplay");

            }
            else {
                SceneCreator.instance.CreateScene(GlobalVariables.storyBook.GetCurrentScene().nameScene);
            }
        }

        public void GoToHome()
        {
            GlobalVariables.isNextScene = 0;
            _menuManager.PlayStopSingleAnimaton(blackCover.GetComponent<Animator>());
            // Progress is saved when leaving for home or the editor, but not before the end menu
            // or the next scene.
            Aplikacija.Instance.SaveProgress();
        }

        public void GoToHomeAfterAnim()
        {
            SceneManager.LoadScene("MainMenu");
        }

        public void GoToEditorCharacter()
        {
            GlobalVariables.isNextScene = 3;
            _menuManager.PlayStopSingleAnimaton(blackCover.GetComponent<Animator>());
            Aplikacija.Instance.SaveProgress();
        }

        public void GoToEditorCharacterAfterAnim()
        {
            SceneManager.LoadScene("EditorCharacter");
        }

        public void GoToEndMenu()
        {
            GlobalVariables.isNextScene = 2;
            _menuManager.PlayStopSingleAnimaton(blackCover.GetComponent<Animator>());
        }

        public void GoToEndMenuAfterAnim()
        {
            SceneManager.LoadScene("EndMenu");
        }

        public void ShowInsertName()
        {
            Debug.Log("Prikazujem screen za ubacivanje!!!");
            Animator insertName = transform.Find("InsertName").GetComponent<Animator>();
            GetComponent<MenuManager>().PlayOpenAnimation(insertName);
        }

        public void SetScrollChapters(int season)
        {
            if (scrollManager == null)
            {
                // The scroll is looked up once and cached; the error branch covers an object found
                // without a ScrollManager.
                scrollManager = transform.Find("Chapters/Holder_Chapters/ChapterScroll/Scroll").GetComponent<ScrollManager>();
                if (scrollManager == null)
                {
                    Debug.LogError("Ne mogu da pronadjem objekat Chapters/ChapterScroll/Scroll");
                    return;
                }
            }

            scrollManager.OpenScroll("Chapter", season);
        }

        public void RefreshChapterInterface(int season)
        {
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                SetScrollChapters(season);
            }
            else if (SceneManager.GetActiveScene().name == "EndMenu")
            {
                // In EndMenu the single end button is refreshed instead of a chapter list.
                Transform emptyButtonChapter = transform.Find("MainMenu/ButtonEmptyEnd");
                emptyButtonChapter.GetComponent<ScrolItemChapter>().OnStatusChange();
            }
        }
    }
}
