// The story played from the main menu's play button, its end menu with the
// unlock timer, save and resume, the moment's share and the story's extras.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TemplateStory;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test starts its own run, optionally with saved progress from At, and drives the story
    /// with the menu's clicks. Line reads the text box, and Talk prefixes the dialogue panel's
    /// paths.
    /// </summary>
    public class StoryTests
    {
        const string Talk = "Canvas/Panel/Talk/";

        /// <summary>From the start through the main menu's play button to the first line typed.</summary>
        static string Play(GameRun run, string language = "_eng") => run.Do("wait 4", "key Escape", "click Canvas/StartLanguage/" + language,
            "click Canvas/MainMenu/PlayBtn", "click Canvas/Chapters/ChapterPreview/Play", "wait 4");

        /// <summary>
        /// Clicks Next once per line and waits 3 after each click, so the line is fully typed. A
        /// click without the wait leaves a partly typed line, as the first test shows.
        /// </summary>
        static string Next(GameRun run, int lines = 1) => string.Concat(Enumerable.Range(0, lines).Select(_ => run.Do("click " + Talk + "ButtonNext", "wait 3")));

        /// <summary>
        /// Text of the text box that FindObjectOfType returns; that call finds only active objects.
        /// </summary>
        static string Line => UnityEngine.Object.FindObjectOfType<TextBox>().GetText().text;

        static GameObject Find(string path) => GameObject.Find(path);

        /// <summary>Saved progress at a scene of a chapter (chapter 2 unlocked), so play starts there.</summary>
        static Action At(int chapter, int scene) => () =>
        {
            // Chapter and scene are zero-based indexes. At(0, 4) starts three lines before the
            // first chapter's end menu in the countdown test.
            PlayerPrefs.SetInt("currentChapter", chapter);
            PlayerPrefs.SetInt("currentScene", scene);
            PlayerPrefs.SetInt("currentAnswer", -1);
            // With chapter 0, the second chapter's status is left as the book starts it, so the
            // countdown test can watch it change.
            if (chapter > 0) PlayerPrefs.SetInt("ChapterStatus_1", 0);
        };

        [Fact]
        public void TheFirstChapterTypesItsLinesOffersItsChoicesFollowsTheStoredOneAndEndsInTheEndMenu()
        {
            using var run = new GameRun();
            run.Start();
            string shown = Play(run);
            Assert.Contains("ChapterName/Holder/Text: A New Beginning", shown);
            Assert.Equal("It is the first day at the new \nschool.", Line);
            Assert.False(Find(Talk + "Actor_Text/Name"));

            const string hi = "Hi! You must be Player, the new \nstudent!";
            run.Do("click " + Talk + "ButtonNext");
            // Right after Next the line is only partly typed, so it is a prefix of the full text;
            // ButtonEOL completes it at once.
            Assert.StartsWith(Line, hi);
            Assert.NotEqual(hi, Line);
            run.Do("click " + Talk + "ButtonEOL");
            Assert.Equal(hi, Line);
            Assert.True(Find(Talk + "ButtonNext"));
            Assert.False(Find(Talk + "Actor_Text/Name"));
            Assert.Equal("Ana_Happy", Find(Talk + "ActorHolder/Actor_Ana/emotion").GetComponent<Image>().sprite.name);

            Next(run);
            Assert.Equal("I'm Hiro. Welcome!", Line);
            Assert.Equal("Hiro", Find(Talk + "Actor_Text/Name").GetComponent<Text>().text);

            Next(run);
            Assert.Equal("She seems friendly...", Line);
            Assert.True(Find(Talk + "Actor_Text/HolderTexBox/Cloud"));
            Assert.Equal("Player", Find(Talk + "Actor_Text/Name").GetComponent<Text>().text);
            Assert.True(Find("Actors/Me/Me/Face/Emotions/Neutral"));
            Assert.False(Find("Actors/Me/Me/Face/Emotions/Joy"));

            // Three more lines reach the choice, and only two answer buttons are made for the two
            // answers.
            shown = Next(run, 3);
            Assert.Contains("Answer0/Text: Yes, please!", shown);
            Assert.Contains("Answer1/Text: I'll find my way.", shown);
            Assert.Equal("Do you want me to show you around?", Line);
            Assert.False(Find(Talk + "Choiceser/Answer2"));
            run.Do("click " + Talk + "Choiceser/Answer1", "wait 2");
            Assert.Equal("Oh... okay then.", Line);
            Assert.Equal("Ana_Sad", Find(Talk + "ActorHolder/Actor_Ana/emotion").GetComponent<Image>().sprite.name);

            Next(run, 4);
            Assert.Equal("Which door should we open, Player?", Line);
            // The quest choice uses its own ChoiceserQuest panel and plays the sparks particle
            // while it is open.
            Assert.True(Find(Talk + "Particle/Sparks").GetComponent<ParticleSystem>().isPlaying);
            run.Do("click " + Talk + "ChoiceserQuest/Answer1", "wait 2");
            Assert.Equal("The attic it is.", Line);
            Next(run, 2);
            Assert.Equal("The attic is dark and dusty.", Line);

            // Six more lines run out the chapter: the end text is printed and the EndMenu scene
            // loads.
            shown = Next(run, 6);
            Assert.Contains("To be continued...", shown);
            Assert.Equal("EndMenu", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void InArabicTheLinesAndTheChapterNameComeShaped()
        {
            using var run = new GameRun();
            run.Start();
            string shown = Play(run, "_ar");
            // Arabic lines are shaped with ArabicFixer and end with a line break; speaker names
            // are shaped too.
            Assert.Equal(ArabicSupport.ArabicFixer.Fix("إنه اليوم الأول في المدرسة الجديدة.", false, false) + "\n", Line);
            Assert.Contains("ChapterName/Holder/Text: " + ArabicSupport.ArabicFixer.Fix("بداية جديدة", false, false), shown);
            Next(run, 2);
            Assert.Equal(ArabicSupport.ArabicFixer.Fix("هيرو", false, false), Find(Talk + "Actor_Text/Name").GetComponent<Text>().text);
        }

        [Fact]
        public void HomeSavesTheLineAndTheNextRunResumesThere()
        {
            using var run = new GameRun();
            run.Start();
            Play(run);
            Next(run, 2);
            // Home saves the position and returns to the menu. The next run's Play resumes at the
            // same line, the third of the chapter.
            run.Do("click Canvas/Home", "wait 2");
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

            run.Start();
            Play(run);
            Assert.Equal("I'm Hiro. Welcome!", Line);
        }

        [Fact]
        public void AfterTheChapterTheNextOneCountsDownWithANotificationUnlocksAndPlays()
        {
            using var run = new GameRun();
            // Starting three lines before the first chapter's end, the last Next lands in the end
            // menu.
            run.Start(At(0, 4));
            Play(run);
            // The device's language changes between storing the chapter's start and reading it back.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("fa-IR");
            string shown = Next(run, 3);
            CultureInfo.CurrentCulture = culture;
            Assert.Equal("EndMenu", SceneManager.GetActiveScene().name);
            Assert.Contains("ButtonEmptyEnd/Chapter/TextLock: Chapter 2", shown);
            // The end menu counts down 10 s to the next chapter and asks the Android bridge for a
            // notification with that delay. AndroidCalls logs each bridge call as text.
            Assert.Contains("ButtonEmptyEnd/Slider/TextTime: 10 s", shown);
            Assert.Contains(EngineHost.AndroidCalls, c => c.EndsWith("currentActivity.sendNotification(Chapter unlocked., 10, 1112332)"));
            run.Do("wait 2");
            // After the wait, the second chapter is stored as FreeToUnlock.
            Assert.Equal((int)GlobalEnum.ChapterStatus.FreeToUnlock, PlayerPrefs.GetInt("ChapterStatus_1"));

            // Rewrites the stored time 20 seconds back, more than the 10 s countdown, with
            // DateTime.ToString in the restored culture. The next refresh therefore ends the wait
            // and stores Unlock.
            PlayerPrefs.SetString("Notify_Time_Chapter_2", DateTime.Now.AddSeconds(-20).ToString());
            run.Do("wait 2");
            Assert.False(Find("Canvas/MainMenu/ButtonEmptyEnd/Slider"));
            Assert.Equal((int)GlobalEnum.ChapterStatus.Unlock, PlayerPrefs.GetInt("ChapterStatus_1"));
            run.Do("click Canvas/MainMenu/ButtonEmptyEnd", "wait 5");
            Assert.Equal("A new day begins.", Line);
        }

        [Fact]
        public void TheMomentSharesItsImageTurnedAQuarterThroughTheAndroidBridge()
        {
            using var run = new GameRun();
            run.Start(At(1, 1));
            Play(run);
            Next(run);
            // Share writes ShareScreenShoot.png into the data folder and passes its path and the
            // store link to the Android ShareToAll call.
            run.Do("click " + Talk + "MomentShare/Share");
            byte[] png = File.ReadAllBytes(Path.Combine(run.DataPath, "ShareScreenShoot.png"));
            // In a PNG, the IHDR width and height are big-endian 32-bit values at bytes 16–19 and
            // 20–23. Bytes 19 and 23 are therefore their lowest bytes, here 2 and 4.
            Assert.Equal((2, 4), (png[19], png[23]));
            Assert.Contains(EngineHost.AndroidCalls, c => c.Contains("currentActivity.ShareToAll(") && c.EndsWith("ShareScreenShoot.png, https://example.com/store/story)"));
        }

        [Fact]
        public void TheExtrasSceneRunsEachExtraByItsAction()
        {
            using var run = new GameRun();
            run.Start(At(1, 1));
            Play(run);
            // The scene opens with a moment whose animation has stopped two seconds in; the next
            // line removes it.
            Assert.True(Find(Talk + "Moments/Moment(Clone)"));
            run.Do("wait 2");
            Assert.True(MomentHolder.instance.stoppedAnimation);
            Next(run);
            Assert.False(Find(Talk + "Moments/Moment(Clone)"));
            Assert.False(MomentHolder.instance.startedAnimation);

            // Two lines add chat bubbles, one for the other side and one for the player; the other
            // side's bubble has no TextBoxShadow.
            string shown = Next(run, 2);
            Assert.Contains("Messages/MessageOther(Clone): Where are you?", shown);
            Assert.Contains("Messages/MessageMe(Clone): On my way!", shown);
            Assert.Null(Find(Talk + "ActorHolder/Actor_Chat_Sms/Phone/Messages/MessageOther(Clone)").GetComponent<TextBoxShadow>());
            Assert.Contains("Actor_Ana_Phone/Phone/Text: Hello? Can you hear me?", Next(run));
            Assert.True(Find(Talk + "ActorHolder/Actor_Ana_Phone/Phone/InCall"));
            Assert.False(Find(Talk + "ActorHolder/Actor_Ana_Phone/Phone/Call"));

            Next(run);
            run.Do("click " + Talk + "MiniGame/Fire", "wait 2");
            Assert.False(Find(Talk + "MiniGame"));
            Assert.Equal("Hours pass...", Line);
            // The options' sound toggle while the clock ticks.
            AudioSource clock = Find("SoundManager/Clock").GetComponent<AudioSource>();
            Assert.True(clock.isPlaying);
            // SoundSwitch is called twice, so the sound setting ends as it began for the rest of
            // the test.
            SoundManager.SoundSwitch();
            Assert.False(clock.isPlaying);
            SoundManager.SoundSwitch();
            Transform hand = Find(Talk + "Actor_Narator_Clock/HolderTexBox/Image/Shadow/Clock/velika").transform;
            Quaternion before = hand.localRotation;
            run.Do("wait 1");
            Assert.NotEqual(before, hand.localRotation);

            Next(run);
            Transform talk = Find(Talk.TrimEnd('/')).transform;
            // In Unity UI the last sibling is drawn on top, so the last child of the Talk panel is
            // the actor in front.
            Assert.Equal("Flower_Pedro", talk.GetChild(talk.childCount - 1).name);
            Next(run);
            run.Do("click " + Talk + "Choiceser/Answer0", "wait 2");
            // After the first answer, a different actor object is brought to the front.
            Assert.Equal("Me_Steven", talk.GetChild(talk.childCount - 1).name);
            Assert.True(Find(Talk + "Concert/John") && Find(Talk + "Concert/Tyler"));
            Assert.True(Find(Talk + "BasketballMoving/Ball").GetComponent<Animator>().GetBool("Fly"));

            Next(run);
            Assert.True(Find(Talk + "PaperFlaying") && Find(Talk + "Unconscious"));
            Assert.False(Find(Talk + "BasketballMoving") || Find(Talk + "ShowItem"));
            run.Do("click " + Talk + "ButtonEOL");
            Next(run);
            // The speakers hidden on the line before are shown again, Steven behind them.
            Assert.Equal("Me_Steven", talk.GetChild(0).name);
            Assert.True(Find(Talk + "ShowItem"));
            Assert.True(Find(Talk + "Particle/Sparks").GetComponent<ParticleSystem>().isEmitting);
            // Sentinel objects in the background image show which background is up: the first is
            // gone here, and the second appears after the next line.
            Assert.False(Find("CanvasBack/Panel/Background/Image1/Sentinel1"));
            Next(run);
            // This line dresses the avatars: the player wears clothes 3 instead of 1, and the
            // clothes choice is saved as the string 3.
            Assert.True(Find("Actors/Me/Me/Bow") && Find("Actors/Hiro/Hiro/Helmet") && Find("Actors/Me/Me/Clothes/3"));
            Assert.True(Find(Talk + "BasketballMoving/Ball") && Find("CanvasBack/Panel/Background/Image1/Sentinel2"));
            Assert.False(Find("Actors/Me/Me/Clothes/1"));
            Assert.Equal("3", PlayerPrefs.GetString("AvatartClothesType"));
        }
    }
}
