// The start and loading, and the no-internet panel with its exit.
using TemplateStory;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test owns a GameRun. Bar reads the value of a named Slider on the loading screen, and
    /// the float checks compare to three decimal places.
    /// </summary>
    public class StartTests
    {
        static float Bar(string name) => GameObject.Find("Canvas/Loading/" + name).GetComponent<Slider>().value;

        [Fact]
        public void BarsFillThenTheStartAdOpensAndEscapeClosesItIntoTheMainMenu()
        {
            using var run = new GameRun();
            run.Start();
            Assert.False(GameObject.Find("Canvas/LogoHolder/Logo"));
            // When online with no saved language there is no logo, and the in-app bar is already
            // full when Start returns.
            Assert.Equal(1f, Bar("BarInApp"), 3);
            string shown = run.Do("wait 4");
            Assert.Contains("Canvas/StartAd/Question: I bet you look even better without the dress...", shown);
            Assert.Contains("Canvas/StartAd/Download: Download now", shown);
            Assert.Equal(1f, Bar("BarInApp"), 3);
            Assert.Equal(1f, Bar("BarStartAd"), 3);
            // While the start ad is open, the scene bar holds at 0.9 and the Loading scene stays
            // active; Escape then closes the ad into the menu.
            Assert.Equal(0.9f, Bar("BarScene"), 3);
            Assert.Equal("Loading", SceneManager.GetActiveScene().name);

            run.Do("key Escape");
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void ASavedLanguageShowsTheLogoAndLabelsTheAdWhoseButtonClosesIt()
        {
            using var run = new GameRun();
            // setUp runs before the first frame, so the language counts as saved by an earlier
            // launch.
            run.Start(() => PlayerPrefs.SetString("choosenLanguage", "_ar"));
            Assert.True(GameObject.Find("Canvas/LogoHolder/Logo"));
            string shown = run.Do("wait 4");
            Assert.Contains("Canvas/StartAd/Download: " + ArabicSupport.ArabicFixer.Fix("نزّل الآن", false, false), shown);
            run.Do("click Canvas/StartAd/Close");
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            // Going offline in the menu brings up the no-internet panel after the wait, with its
            // exit label in the saved language.
            shown = run.Do("offline", "wait 6");
            Assert.Contains("Canvas/NoInternetPanel(Clone)/Exit/Text: " + ArabicSupport.ArabicFixer.Fix("الخروج من التطبيق", false, false), shown);
        }

        [Fact]
        public void OfflineTheNoInternetPanelHoldsLoadingUntilOnline()
        {
            using var run = new GameRun();
            // Offline from the start, the panel already appears in the text Start prints, and the
            // in-app bar stays at 0 while the panel is shown.
            string shown = run.Start(() => EngineHost.Online = false);
            Assert.Contains("Canvas/NoInternetPanel(Clone)/NoInternet: No Internet connection!", shown);
            run.Do("wait 3");
            Assert.Equal(0f, Bar("BarInApp"));

            run.Do("online", "wait 4");
            Assert.False(GameObject.Find("Canvas/NoInternetPanel(Clone)"));
            Assert.True(GameObject.Find("Canvas/StartAd"));
        }

        [Fact]
        public void WithAdsRemovedNoStartAdShowsAndTheMenuComesAtOnce()
        {
            using var run = new GameRun();
            run.Start();
            // The purchase completes before the first wait, so no start ad text is printed and the
            // menu loads directly.
            UnityEngine.Purchasing.StoreStandIn.CompletePurchase(InAppPurchaser.Instance.removeAdsProductId);
            string shown = run.Do("wait 4");
            Assert.DoesNotContain("StartAd", shown);
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void InTheMenuTheNoInternetPanelFollowsTheConnectionAndItsExitQuits()
        {
            using var run = new GameRun();
            run.Start();
            run.Do("wait 4", "key Escape");
            Assert.Contains("Canvas/NoInternetPanel(Clone)/Exit/Text: Exit the app", run.Do("offline", "wait 6"));
            // Coming back online removes the panel. Going offline again and clicking Exit quits
            // both the engine host and the session.
            run.Do("online", "wait 5");
            Assert.False(GameObject.Find("Canvas/NoInternetPanel(Clone)"));

            run.Do("offline", "wait 5", "click Canvas/NoInternetPanel(Clone)/Exit");
            Assert.True(EngineHost.QuitCalled);
            Assert.True(run.Session.Quit);
        }
    }
}
