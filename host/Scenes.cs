// The scenes in build order, each made by a builder that creates only the objects and inspector
// wiring the scripts look up or a player taps, with blank placeholder art, and the clip events the game's
// flow waits for.
using System;
using UnityEngine;
using UnityEngine.UI;
using TemplateStory;

namespace Host
{
    static partial class Scenes
    {
        public static void Register()
        {
            EngineHost.RegisterScene("Loading", Loading);
            EngineHost.RegisterScene("MainMenu", MainMenu);
            EngineHost.RegisterScene("Gameplay", Gameplay);
            EngineHost.RegisterScene("EndMenu", EndMenu);
            EngineHost.RegisterScene("EditorCharacter", EditorCharacter);
        }

        /// <summary>The test tools a tester named Testeric uses, in the scene whose Canvas is given.</summary>
        static partial void TestTools(GameObject canvas);

        /// <summary>The Canvas of a menu or story scene: its music source, MenuManager and ScenaControler, and the transition cover whose close clip ends in TransitionCoverClosed.</summary>
        internal static GameObject MenuCanvas(float coverClip)
        {
            GameObject canvas = Build.Root("Canvas", typeof(AudioSource), typeof(MenuManager), typeof(ScenaControler));
            EngineHost.OnAnimatorParameter(Build.Make<Animator>(canvas, "Panel/TransitionCover"), "IsOpen=False", coverClip, canvas, "TransitionCoverClosed");
            return canvas;
        }

        /// <summary>The sound effect children SoundManager looks up by name.</summary>
        const string Effects = "Clock Phone Bell Money Calling DoorNock DoorBell DoorOpen PhoneSMS WriteOnPaper Kiss Samar PhotoCamera PhoneEndCall DoorBoom BoxOpen GlassBroken ThunderLight Wind CrowdTalk CrowdLaughing whistle Vrisak GlassesNockingCheers AiWarning DoorLock Sword SwordHit SwordMiss CrunchingTwigs CastSpell FireArrow FireBall ReadyArrow Teleportation Bear PhoneVibration ShatterDeskGlass SlowClap Aplauz Motorcycle DoorSlam Steps DoorClose DoorCreaking Click_Interface Click_Choiceser Click_Next";

        static void Loading()
        {
            // The objects that live on through every scene.
            GameObject sound = Build.Root("SoundManager", typeof(SoundManager));
            foreach (string effect in Effects.Split(' '))
                Build.Make(sound, effect, typeof(AudioSource));
            // InternetManager has no DontDestroyOnLoad of its own: it lives on the purchaser's object.
            InternetManager internet = Build.Root("InAppPurchaser", typeof(InAppPurchaser)).AddComponent<InternetManager>();
            Build.Root("ZenvirixCMS", typeof(ZenvirixCMS), typeof(NotificationLogic));
            internet.noInternetPanel = NoInternetPanel(internet.gameObject);

            GameObject canvas = Build.Root("Canvas", typeof(AudioSource));
            Build.Root("LanguageManager", typeof(LanguageManager));
            LogoStart logo = Build.Make<LogoStart>(canvas, "LogoHolder");
            logo.logo = Build.Make(canvas, "LogoHolder/Logo");
            logo.logo.SetActive(false);

            StartLoading loading = Build.Make<StartLoading>(canvas, "Loading");
            loading.loadingBarInApp = Build.Make<Slider>(canvas, "Loading/BarInApp");
            loading.loadingBarStartAd = Build.Make<Slider>(canvas, "Loading/BarStartAd");
            loading.loadingBarScene = Build.Make<Slider>(canvas, "Loading/BarScene");
            loading.inAppTime = 0.5f;
            loading.inAppTimeShort = 0.3f;
            loading.startAdTime = 0.5f;
            loading.startAdTimeShort = 0.3f;

            StartAd ad = Build.Make<StartAd>(canvas, "StartAd");
            ad.adQuestion = Build.Make<Text>(canvas, "StartAd/Question");
            ad.adAnswer1 = Build.Make<Text>(canvas, "StartAd/Answer1");
            ad.adAnswer2 = Build.Make<Text>(canvas, "StartAd/Answer2");
            ad.adDownload = Build.Make<Text>(canvas, "StartAd/Download");
            Build.Make<Button>(canvas, "StartAd/Download").onClick.AddPersistentListener(ad, "ClickedOnAd");
            Build.Make<Button>(canvas, "StartAd/Close").onClick.AddPersistentListener(ad, "CloseStartAd");
            // The ad's opening clip ends with the event that lets it be closed.
            ClipOnEnable.Add(ad.gameObject, 1f, "EnableClose");
            ad.gameObject.SetActive(false);
            loading.startAdObject = ad.gameObject;
        }

        /// <summary>The prefab InternetManager puts into each scene's Canvas, kept inactive under its owner.</summary>
        static GameObject NoInternetPanel(GameObject owner)
        {
            GameObject panel = Build.Make(owner, "NoInternetPanel");
            InternetPanels labels = panel.AddComponent<InternetPanels>();
            labels.noInternet = Build.Make<Text>(panel, "NoInternet");
            labels.exitApp = Build.Make<Text>(panel, "Exit/Text");
            Build.Make<Button>(panel, "Exit").onClick.AddPersistentListener(labels, "ExitApp");
            panel.SetActive(false);
            return panel;
        }
    }
}
