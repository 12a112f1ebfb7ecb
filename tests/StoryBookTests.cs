// The rules the story book holds: reading the sample data, walking lines, items, answers, scenes and
// chapters, branching by stored choices, and chapter states kept across a new book.
using System.Linq;
using TemplateStory;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// LoadBook reads the book as the main menu does, without a session, so these tests call the
    /// book's methods directly and check its position counters.
    /// </summary>
    public class StoryBookTests
    {
        [Fact]
        public void ReadsTheBookAndEachSceneInTheChosenLanguage()
        {
            using var run = new GameRun();
            StoryBook book = run.LoadBook("_ar");
            Assert.Equal(new[] { "1", "2", "3", "21", "teenStory" }, book.listChapter.Select(c => c.name));
            // These are the states of the first three sample chapters; the fifth chapter carries
            // the link that the chapter list opens.
            Assert.Equal(new[] { GlobalEnum.ChapterStatus.Unlock, GlobalEnum.ChapterStatus.Lock, GlobalEnum.ChapterStatus.End },
                book.listChapter.Take(3).Select(c => c.state));
            Assert.Equal("https://example.com/another-story", book.listChapter[4].linkgp);
            Assert.Equal("آنا", book.dicActorsData["Ana"].dicNames["_ar"]);
            Assert.True(book.dicActorsData["Me"].isAnima2D);
            Assert.Equal(9, book.dicClothesType.Count);

            // A scene must be read before its lines can be asked for; a new book stands at chapter
            // 0, scene 0.
            book.ReadCurrentScene();
            Line first = book.GetCurrentLine();
            Assert.Equal("Narator", first.actor);
            Assert.Equal("إنه اليوم الأول في المدرسة الجديدة.", first.textLine);
            Assert.Equal(new[] { "ShowChapterName", "SoundAction" }, first.actions.Select(a => a.name));
            Assert.Equal("DoorNock", first.actions[1].parameters.Single());
        }

        [Fact]
        public void WalksLinesThenAnAnswersOwnLinesAndNeverOffersTheChoiceAgain()
        {
            using var run = new GameRun();
            StoryBook book = run.LoadBook();
            book.ReadCurrentScene();
            // The first item holds five lines. Past the last one, GetNextLine keeps returning null
            // and does not move on to the next item.
            for (int i = 0; i < 4; i++) Assert.NotNull(book.GetNextLine());
            Assert.Null(book.GetNextLine());
            Assert.Null(book.GetNextLine());
            Assert.Equal(GlobalEnum.StoryItemType.Normal, book.GetCurrentType());

            // GetNextStoryItem is what moves on. A choices item plays its own lines first, then
            // GetCurrentQuestion and GetListAnswer give the question and its answers.
            Assert.NotNull(book.GetNextStoryItem());
            Assert.Equal(GlobalEnum.StoryItemType.Choices, book.GetCurrentType());
            Assert.Equal("The bell is about to ring.", book.GetCurrentLine().textLine);
            Assert.Null(book.GetNextLine());
            Assert.Equal("Do you want me to show you around?", book.GetCurrentQuestion().textLine);
            Assert.Equal(new[] { "Yes, please!", "I'll find my way." }, book.GetListAnswer().Select(a => a.textAnswer));

            // SetAnswer switches the current lines to those of the chosen answer. The answer index
            // stays set until the next item resets it to -1.
            book.SetAnswer(1);
            Assert.Equal(1, book.GetCurrentAnswerIndex());
            Assert.Equal("Oh... okay then.", book.GetCurrentLine().textLine);
            Assert.Null(book.GetNextLine());
            Assert.Equal(GlobalEnum.StoryItemType.Normal, book.GetCurrentType());

            Assert.NotNull(book.GetNextStoryItem());
            Assert.Equal(-1, book.GetCurrentAnswerIndex());
            Assert.Equal("Later that day...", book.GetCurrentLine().textLine);
            Assert.Null(book.GetNextStoryItem());
        }

        [Fact]
        public void ScenesFollowTheStoredChoiceAndTheChapterEndsAfterItsLastScene()
        {
            using var run = new GameRun();
            StoryBook book = run.LoadBook();
            Assert.Equal("scene_2", book.GetNextScene().nameScene);
            book.ReadCurrentScene();
            // The empty loop advances through the items until it reaches one that is not Normal,
            // or until the scene runs out.
            while (book.GetNextStoryItem() != null && book.GetCurrentType() == GlobalEnum.StoryItemType.Normal) { }
            Assert.Equal(GlobalEnum.StoryItemType.ChoicesQuest, book.GetCurrentType());
            // Answering returns the answer's actions: here a single SetNextScene with the
            // parameter 3b, which the test hands to GlobalVariables.SetNextScene.
            ActionStory branch = book.SetAnswer(1).Single();
            Assert.Equal(("SetNextScene", "3b"), (branch.name, branch.parameters.Single()));
            GlobalVariables.SetNextScene(branch.parameters[0]);

            Assert.Equal("scene_3b", book.GetNextScene().nameScene);
            // Entering a scene resets the item and the line to 0 and the answer to -1.
            Assert.Equal((0, -1, 0), (book.GetCurrentNumOfStoryItem(), book.GetCurrentAnswerIndex(), book.GetCurrentNumOfLine()));
            Assert.Equal("scene_4", book.GetNextScene().nameScene);
            Assert.Null(book.GetNextScene());
        }

        [Fact]
        public void TheNextChapterStartsAtItsFirstSceneAndIsSaved()
        {
            using var run = new GameRun();
            StoryBook book = run.LoadBook();
            book.SetCurrentScene(4);
            book.SetCurrentLine(2);
            Assert.Equal("2", book.GetNextChapter().name);
            Assert.Equal((1, 0, 0), (book.GetCurrentNumOfChapter(), book.GetCurrentNumOfScene(), book.GetCurrentNumOfLine()));
            Assert.Equal(1, PlayerPrefs.GetInt("currentChapter"));

            book.SetCurrentChapter(3);
            // From chapter index 3 there is no next chapter: the call returns null and the index
            // stays at 3.
            Assert.Null(book.GetNextChapter());
            Assert.Equal(3, book.GetCurrentNumOfChapter());
        }

        [Fact]
        public void ChapterStatesAndPositionOutliveTheBook()
        {
            using var run = new GameRun();
            StoryBook book = run.LoadBook();
            // Index 2 is the chapter that starts as End. After these calls and a reload it still
            // reads End, while index 1 keeps FreeToUnlock.
            book.SetChapterFreeToUnlock(1);
            book.SetChapterFreeToUnlock(2);
            book.SetChaoterUnlockAtIndex(2);
            book.SetCurrentScene(1);
            book.SetCurrentLine(1);
            // SaveCurrentProgress stores the scene and the line, which the next LoadBook reads
            // back as (1, 1).
            GlobalVariables.SaveCurrentProgress();

            book = run.LoadBook();
            Assert.Equal(GlobalEnum.ChapterStatus.FreeToUnlock, book.listChapter[1].state);
            Assert.Equal(GlobalEnum.ChapterStatus.End, book.listChapter[2].state);
            Assert.Equal((1, 1), (book.GetCurrentNumOfScene(), book.GetCurrentNumOfLine()));
            // Unlocking by chapter object is stored without any SaveCurrentProgress call, so the
            // next load already sees Unlock.
            book.SetChaoterUnlock(book.listChapter[1]);

            book = run.LoadBook();
            Assert.Equal(GlobalEnum.ChapterStatus.Unlock, book.listChapter[1].state);
            Assert.Equal(1, GlobalVariables.GetLastUnlockSceneIndex());
        }
    }
}
