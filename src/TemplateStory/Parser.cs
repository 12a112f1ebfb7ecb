/*
 * Fills the shared GlobalVariables.storyBook from XML text assets in three separately called
 * passes: ReadXMLBook reads actors and chapters with their scene names, ReadEditorCharacter reads
 * the avatar option dictionaries, and ReadXMLScene reads one scene's items when asked. Every file
 * goes through Load, and texts come from attributes whose names start with an underscore. A
 * chapter's state merges the file's value with the status GlobalVariables stored for that
 * chapter's index, so the chapter order in StoryBook.xml must stay in line with the saved indexes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

namespace TemplateStory
{
    /// <summary>
    /// Reads the story XML under Resources/TemplateStory/XML into GlobalVariables.storyBook:
    /// StoryBook.xml (actors, chapters, scene names), EditorCharacter.xml (avatar options) and
    /// Scenes/&lt;scene name&gt;.xml (items, lines, questions, answers). Texts are attributes named
    /// by language code ("_eng", "_ar"); actions are "Name_param_param#Name2_param".
    /// </summary>
    public static class Parser
    {
        /// <summary>Number of story items in the scene read last.</summary>
        public static int storyItemNum;

        private static XElement Load(string file)
        {
            // Resources.Load gives null for a missing asset, so a wrong name fails here with an
            // exception; Resources paths take no file extension.
            return XElement.Parse(Resources.Load<TextAsset>(GlobalVariables.projectName + "/XML/" + file).text);
        }

        public static void ReadXMLBook()
        {
            StoryBook book = GlobalVariables.storyBook;
            XElement root = Load("StoryBook");
            foreach (XElement e in root.Element("actors").Elements("actor"))
            {
                ActorData actor = new ActorData
                {
                    name = (string)e.Attribute("name"),
                    texture = (string)e.Attribute("texture"),
                    isAnima2D = (bool?)e.Attribute("anima2D") ?? false,
                    isTextOnMe = (bool?)e.Attribute("textOnMe") ?? false,
                    dicNames = Languages(e)
                };
                // The indexer adds or overwrites, so a repeated actor name keeps the last entry; a
                // missing anima2D or textOnMe attribute reads as false.
                book.dicActorsData[actor.name] = actor;
            }
            // A chapter with no state attribute, or one naming no ChapterStatus member, makes
            // Enum.Parse throw.
            foreach (XElement e in root.Elements("chapter"))
            {
                // A stored state (progress) wins, except over chapters the data marks as still to come or promotions.
                GlobalEnum.ChapterStatus state = Enum.Parse<GlobalEnum.ChapterStatus>((string)e.Attribute("state"));
                // The count before this chapter is added is its index, so the third chapter
                // element asks for status 2; -1 means nothing stored. Example: file Lock with
                // saved Unlock gives Unlock, while file End stays End whatever was saved.
                int saved = GlobalVariables.GetChapterStatus(book.listChapter.Count);
                if (saved != -1 && state != GlobalEnum.ChapterStatus.End && state != GlobalEnum.ChapterStatus.Promotion)
                {
                    state = (GlobalEnum.ChapterStatus)saved;
                }
                StoryChapter chapter = new StoryChapter
                {
                    name = (string)e.Attribute("name"),
                    state = state,
                    linkgp = (string)e.Attribute("link"),
                    dicNameLanguages = Languages(e)
                };
                foreach (XElement s in e.Elements("scene"))
                {
                    // Only the first scene element of each chapter gets isFirst; listStoryItem
                    // stays null until ReadXMLScene fills it.
                    chapter.listStoryScene.Add(new StoryScene { nameScene = (string)s.Attribute("name"), isFirst = chapter.listStoryScene.Count == 0 });
                }
                book.listChapter.Add(chapter);
            }
            book.numberOfStoryChapter = book.listChapter.Count;
        }

        public static void ReadEditorCharacter()
        {
            StoryBook book = GlobalVariables.storyBook;
            XElement root = Load("EditorCharacter");
            foreach (XElement e in root.Elements("hair"))
            {
                // Id(e) is null when the id attribute is missing, which makes the dictionary
                // indexer throw; a repeated id keeps the last option.
                book.dicHairType[Id(e)] = new HairType { idHairType = Id(e) };
            }
            ReadColors(root.Elements("hairColor"), book.dicColorHair);
            ReadColors(root.Elements("eyeColor"), book.dicColorEye);
            ReadColors(root.Elements("skinColor"), book.dicColorSkin);
            ReadColors(root.Elements("lipsColor"), book.dicColorLips);
            foreach (XElement e in root.Elements("clothes"))
            {
                book.dicClothesType[Id(e)] = new ClothesType { idClothes = Id(e) };
            }
            foreach (XElement e in root.Elements("accessories"))
            {
                book.dicHairAccessories[Id(e)] = new HairAccessories { idAccessories = Id(e) };
            }
        }

        /// <summary>Reads the scene's items in the language chosen now.</summary>
        public static void ReadXMLScene(StoryScene scene)
        {
            XElement root = Load("Scenes/" + scene.nameScene);
            // Replaces the items read before, so reading again after a language change rebuilds
            // every text.
            scene.listStoryItem = root.Elements("item").Select(ReadItem).ToList();
            storyItemNum = scene.listStoryItem.Count;
        }

        private static StoryItem ReadItem(XElement e)
        {
            XElement question = e.Element("question");
            // A missing type attribute means Normal and a missing question gives null; each answer
            // carries its own text, actions and follow-up lines.
            return new StoryItem
            {
                type = e.Attribute("type") == null ? GlobalEnum.StoryItemType.Normal : Enum.Parse<GlobalEnum.StoryItemType>((string)e.Attribute("type")),
                listLine = ReadLines(e),
                question = question == null ? null : ReadLine(question),
                listAnswer = e.Elements("answer").Select(a => new Answer { textAnswer = Text(a), actions = ReadActions(a), listLine = ReadLines(a) }).ToList()
            };
        }

        private static List<Line> ReadLines(XElement e)
        {
            return e.Elements("line").Select(ReadLine).ToList();
        }

        private static Line ReadLine(XElement e)
        {
            // A missing emotion becomes the text "null", not a null reference.
            return new Line
            {
                actor = (string)e.Attribute("actor"),
                emotion = (string)e.Attribute("emotion") ?? "null",
                textLine = Text(e),
                actions = ReadActions(e)
            };
        }

        /// <summary>"SoundAction_DoorNock#ClockSet_10_30" gives SoundAction(DoorNock) and ClockSet(10, 30).</summary>
        private static List<ActionStory> ReadActions(XElement e)
        {
            string text = (string)e.Attribute("action") ?? string.Empty;
            // Empty pieces between '#' are dropped, but '_' keeps them, so "ClockSet__30" gives
            // parameters "" and "30"; no action attribute gives an empty list.
            return text.Split('#', StringSplitOptions.RemoveEmptyEntries)
                .Select(a => a.Split('_'))
                .Select(p => new ActionStory { name = p[0], parameters = p.Skip(1).ToList() })
                .ToList();
        }

        /// <summary>The text for LanguageManager.chosenLanguage, else the first language given, else empty.</summary>
        private static string Text(XElement e)
        {
            // The fallback takes the first underscore attribute in document order, so a line
            // missing the chosen language shows in whichever language the element lists first.
            XAttribute text = e.Attributes().FirstOrDefault(a => a.Name.LocalName == LanguageManager.chosenLanguage)
                ?? e.Attributes().FirstOrDefault(a => a.Name.LocalName.StartsWith("_"));
            return text == null ? string.Empty : text.Value;
        }

        private static Dictionary<string, string> Languages(XElement e)
        {
            return e.Attributes().Where(a => a.Name.LocalName.StartsWith("_")).ToDictionary(a => a.Name.LocalName, a => a.Value);
        }

        private static string Id(XElement e)
        {
            return (string)e.Attribute("id");
        }

        /// <summary>Colours are "#RRGGBB".</summary>
        private static void ReadColors(IEnumerable<XElement> elements, Dictionary<string, MyColor> dic)
        {
            foreach (XElement e in elements)
            {
                // Substring(1) drops the '#': "#FF8000" gives 0xFF8000, then red 255/255 = 1,
                // green 128/255 ≈ 0.5 and blue 0; alpha is always 1.
                int rgb = Convert.ToInt32(((string)e.Attribute("col")).Substring(1), 16);
                Color col = new Color((rgb >> 16 & 255) / 255f, (rgb >> 8 & 255) / 255f, (rgb & 255) / 255f, 1f);
                dic[Id(e)] = new MyColor { idCol = Id(e), col = col, shader = (string)e.Attribute("shader") ?? string.Empty };
            }
        }
    }
}
