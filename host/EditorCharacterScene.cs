// The EditorCharacter scene: the avatar editor (option lists from the data, the Me actor it dresses,
// category buttons with their fading panels, the name field) and the way home.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TemplateStory;

namespace Host
{
    static partial class Scenes
    {
        /// <summary>Each category: its panel, the template its option list is cloned from (null: outfits laid out in the scene), the item type and the editor's field for the list.</summary>
        static readonly (string name, string template, EditorScrollItem.TYPE type, string field)[] EditorCategories =
        {
            ("HairType", "HairItem", EditorScrollItem.TYPE.HairType, "hairTypeContent"),
            ("HairColor", "ColorItem", EditorScrollItem.TYPE.HairColor, "hairColorContent"),
            ("Eyes", "EyeItem", EditorScrollItem.TYPE.EyesColor, "eyesContent"),
            ("Skin", "SkinItem", EditorScrollItem.TYPE.SkinColor, "skinContent"),
            ("Lips", "LipsItem", EditorScrollItem.TYPE.LipsColor, "lipsContent"),
            ("Clothes", null, EditorScrollItem.TYPE.Clothes, "clothesContent"),
        };

        static void EditorCharacter()
        {
            Build.Root("Aplikacija", typeof(Aplikacija));
            GameObject canvas = MenuCanvas(0.5f);
            GameObject menu = Build.Make(canvas, "MainMenu");
            // HelpTest.CheckTestOnBtn looks the test button up in every scene where the name is set.
            Build.Make(menu, "TestON");
            Build.Make<Button>(menu, "Home").onClick.AddPersistentListener(canvas.GetComponent<ScenaControler>(), "GoToHome");

            EditorChapterManager editor = menu.AddComponent<EditorChapterManager>();
            editor.actorMe = PlayerActor(Build.Root("Me"));
            editor.hairVivid = new Material(Shader.Find("vivid"));
            editor.hairHard = new Material(Shader.Find("hard"));
            editor.hairTypes = GlobalVariables.storyBook.dicHairType.Keys
                .Select(key => Resources.Load<Sprite>(GlobalVariables.projectName + "/Editor/Hair/hair_" + key)).ToArray();
            foreach (var (name, template, type, field) in EditorCategories)
            {
                GameObject panel = Build.Make(menu, "Panels/" + name, typeof(CanvasGroup), typeof(EditorScroll));
                panel.GetComponent<EditorScroll>().animationSpeed = 2f;
                Build.Make(panel, "Scrollbar", typeof(Scrollbar), typeof(ScrollBarDisableRotOfModel));
                GameObject content = Build.Make(panel, "Content");
                foreach (string item in template == null ? GlobalVariables.storyBook.dicClothesType.Keys.ToArray() : new[] { template })
                    EditorItem(editor, content, item, type);
                typeof(EditorChapterManager).GetField(field).SetValue(editor, content);

                GameObject button = Build.Make(menu, "Categories/" + name);
                EditorButton category = button.AddComponent<EditorButton>();
                category.selected = Build.Make(button, "Selected");
                category.panel = panel.GetComponent<EditorScroll>();
                button.AddComponent<Button>().onClick.AddPersistentListener(editor, "SelectedCategory", button);
                // The first category starts open; the others are faded out.
                bool first = editor.oldCategory == null;
                category.selected.SetActive(first);
                CanvasGroup group = panel.GetComponent<CanvasGroup>();
                group.alpha = first ? 1f : 0f;
                group.interactable = group.blocksRaycasts = first;
                editor.oldCategory ??= category;
            }

            editor.btnReset = Build.Make<Button>(menu, "Reset");
            editor.btnReset.onClick.AddPersistentListener(editor, "SetStartParameter");
            editor.btnReset.onClick.AddPersistentListener(editor.btnReset.gameObject, "SetActive", false);
            Build.Make<Button>(menu, "OK").onClick.AddPersistentListener(editor, "SetAllParamOK");
            editor.textMyAvatarName = Build.Make<Text>(menu, "Name");
            editor.textMyAvatarNameInput = Build.Make<InputField>(menu, "NameInput");
            editor.textMyAvatarNameInput.textComponent = Build.Make<Text>(menu, "NameInput/Text");
            editor.textMyAvatarNameInput.onEndEdit.AddPersistentListener(editor, "SetMyAvatarName", editor.textMyAvatarNameInput.textComponent);

            // The category titles follow the language; hair accessories have a title and no list.
            Language_EditorCharacter titles = menu.AddComponent<Language_EditorCharacter>();
            titles.hairStyle = Build.Make<Text>(menu, "Panels/HairType/Title");
            titles.hairColor = Build.Make<Text>(menu, "Panels/HairColor/Title");
            titles.eyeColor = Build.Make<Text>(menu, "Panels/Eyes/Title");
            titles.outfits = Build.Make<Text>(menu, "Panels/Clothes/Title");
            titles.hairAccessories = Build.Make<Text>(menu, "Panels/Accessories/Title");
            titles.hairAccessories.transform.parent.gameObject.SetActive(false);
            LanguageManager language = Build.Root("LanguageManager").AddComponent<LanguageManager>();
            language.arrAllMeniWithLanguage = new[] { menu };
            language.fallBackFont = new Font("FallBack");
            language.koreanFont = new Font("Korean");
            TestTools(canvas);
        }

        /// <summary>An option: two swatch images (the code colours child 0 or 1), its highlight, and a tap that selects it.</summary>
        static void EditorItem(EditorChapterManager editor, GameObject content, string name, EditorScrollItem.TYPE type)
        {
            GameObject obj = Build.Make(content, name);
            Build.Make<Image>(obj, "0");
            Build.Make<Image>(obj, "1");
            EditorScrollItem item = obj.AddComponent<EditorScrollItem>();
            item.editor = editor;
            item.scrollItemType = type;
            item.selected = Build.Make(obj, "Selected");
            item.selected.SetActive(false);
            obj.AddComponent<Button>().onClick.AddPersistentListener(item, "SelectItem");
        }

        /// <summary>The player's rigged actor: one part per hair type, outfit and accessory key of the data, tinted hair, eyes, skin and lips, and the faces the editor shows.</summary>
        static ActorControl PlayerActor(GameObject me)
        {
            me.AddComponent<Animator>();
            ActorControl actor = me.AddComponent<ActorControl>();
            StoryBook book = GlobalVariables.storyBook;
            actor.hairTypes = Outfits(me, "Hair", book.dicHairType.Count);
            actor.clothes = Outfits(me, "Clothes", book.dicClothesType.Count);
            actor.accessories = Outfits(me, "Accessories", book.dicHairAccessories.Count);
            actor.hair = actor.hairTypes.Select(part => part.outfit[0].AddComponent<Anima2D.SpriteMeshInstance>()).ToArray();
            actor.eyes = new[] { Build.Make<SpriteRenderer>(me, "Eyes") };
            actor.emotions = Build.Make(me, "Emotions").transform;
            foreach (string face in "Neutral Joy".Split(' '))
                Build.Make(me, "Emotions/" + face);
            ActorSkinControl skin = me.AddComponent<ActorSkinControl>();
            skin.skinBody = new[] { Build.Make<Anima2D.SpriteMeshInstance>(me, "Body") };
            skin.skinFace = new[] { Build.Make<SpriteRenderer>(me, "Face") };
            skin.lips = new[] { Build.Make<SpriteRenderer>(me, "Lips") };
            return actor;
        }
    }
}
