/*
 * Drives an avatar customisation screen. On Awake it clones a hidden template in each option list
 * (hair type, hair colour, eyes, skin, lips) to build one selectable item per entry, and it hides
 * some clothes items before chapter 10. Each item's SelectItem calls back into the matching
 * handler here. The handler moves the highlight, previews the change on actorMe and stores the
 * item name as the pending key. Start then rereads the saved keys, reapplies them to the actor and
 * resyncs every highlight. Pending keys reach GlobalVariables only when SetAllParamOK runs.
 */
namespace TemplateStory
{
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;


    public class EditorChapterManager : MonoBehaviour
    {

        /// <summary>
        /// Containers for the option lists. Each list except clothesContent holds a template child
        /// that is found by name ("HairItem", "ColorItem", "EyeItem", "SkinItem", "LipsItem"),
        /// cloned once per entry and then hidden. clothesContent's items are used as they already
        /// are.
        /// </summary>
        public GameObject hairTypeContent, hairColorContent, eyesContent, skinContent, lipsContent, clothesContent, snapHairAccessories;
        /// <summary>
        /// Source materials for hair colour swatches whose shader is "vivid" or "hard". Each swatch
        /// gets its own instance, so tinting a swatch leaves these assets unchanged.
        /// </summary>
        public Material hairVivid, hairHard;
        public ActorControl actorMe;
        /// <summary>
        /// Hidden in Start and shown again by every selection handler, so after setup it becomes
        /// visible only once the player changes something.
        /// </summary>
        public Button btnReset;
        public Text textMyAvatarName;
        public InputField textMyAvatarNameInput;

        /// <summary>
        /// The category button currently in selected mode. SelectedCategory switches it off before
        /// taking the new one.
        /// </summary>
        public EditorButton oldCategory;
        /// <summary>
        /// Pending keys, one per feature. They hold "0" until Awake and Start load the saved keys,
        /// change on each selection, and are written to GlobalVariables only by SetAllParamOK.
        /// </summary>
        private string chooseHairType = "0";
        private string chooseHairColor = "0";
        private string chooseEyeColor = "0";
        private string chooseClothesType = "0";
        private string chooseSkinColor = "0";
        private string chooseLipsColor = "0";


        /// <summary>
        /// One hair type item is built per sprite and named by its array index, so that index
        /// serves as the hair type key.
        /// </summary>
        public Sprite[] hairTypes;
        /// <summary>
        /// The highlighted item of each list. Each handler deselects it before storing the new
        /// choice, which keeps one highlight per list.
        /// </summary>
        private EditorScrollItem oldhairType;
        public int pageHairType;

        private EditorScrollItem oldHairColorItem;
        private EditorScrollItem oldEyeColorItem;
        private EditorScrollItem oldSkinColorItem;
        private EditorScrollItem oldLipsColorItem;
        private EditorScrollItem oldClothesType;

        /// <summary>
        /// Any Load call may select an item, and selecting runs a handler that previews on actorMe
        /// and shows btnReset. Both must therefore be assigned before Awake.
        /// </summary>
        private void Awake()
        {
            LoadHairType();
            LoadHairColor();
            LoadEyeColor();
            DisableClothes();
            LoadClothesType();
            LoadSkinColor();
            LoadLipsColor();
        }

        private void Start()
        {
            // SetStartParameter reselects items, which shows btnReset again through the handlers.
            // Hiding it afterwards keeps it off until the player makes a change.
            SetStartParameter();
            actorMe.ChangeEmotion("Neutral");
            btnReset.gameObject.SetActive(false);
            SetBtnMyAvatarName();
        }

        private void SetBtnMyAvatarName()
        {
            textMyAvatarName.text = GlobalVariables.strMyName;
            textMyAvatarNameInput.text = GlobalVariables.strMyName;
        }

        public void SetMyAvatarName(Text txtName)
        {
            // The name is saved first, and then the label and the input field are refreshed from
            // GlobalVariables.strMyName, so both show the stored value.
            GlobalVariables.SetMyName(txtName.text);
            SetBtnMyAvatarName();
        }

        public void SetStartParameter()
        {
            // Loads the saved keys into the pending fields, so confirming without any change
            // writes the same values back.
            chooseHairType = GlobalVariables.GetAvatartHairTypeKey();
            chooseHairColor = GlobalVariables.GetAvatartHairColorKey();
            chooseEyeColor = GlobalVariables.GetAvatartEyeColorKey();
            chooseSkinColor = GlobalVariables.GetAvatartSkinColorKey();
            chooseLipsColor = GlobalVariables.GetAvatartLipsColorKey();
            chooseClothesType = GlobalVariables.GetAvatartClothesTypeKey();
            // The chapter comes from PlayerPrefs "currentChapter" and defaults to 1 when unset.
            // Before chapter 10, clothes keys "6", "7" and "8" fall back to "0", the same rule
            // LoadClothesType uses.
            int chapter = PlayerPrefs.GetInt("currentChapter", 1);
            if (chapter < 10)
            {
                if (chooseClothesType == "8" || chooseClothesType == "6" || chooseClothesType == "7")
                {
                    chooseClothesType = "0";
                }
                else
                {
                    chooseClothesType = GlobalVariables.GetAvatartClothesTypeKey();
                }
            }
            else
            {
                chooseClothesType = GlobalVariables.GetAvatartClothesTypeKey();
            }

            // Hair, eyes, skin and lips use the saved values directly, while clothes use the
            // possibly replaced key.
            actorMe.SetHair(GlobalVariables.GetAvatartHairType());
            actorMe.SetHairColor(GlobalVariables.GetAvatartHairColor());
            actorMe.SetEyeColor(GlobalVariables.GetAvatartEyeColor().col);
            actorMe.SetSkinColor(GlobalVariables.GetAvatartSkinColor().col);
            actorMe.SetLipsColor(GlobalVariables.GetAvatartLipsColor().col);
            actorMe.SetClothes(chooseClothesType);

            // The counter walks the children in order. It starts at -1, so the first child (the
            // hidden template when it sits first) counts as -1 and the clones after it count 0, 1,
            // 2. Example with children HairItem, "0", "1", "2" and saved id "1": HairItem and "0"
            // are deselected, "1" is selected and "2" is deselected. A child whose name contains
            // "Item" is never selected.
            int index = -1;
            foreach (Transform item in hairTypeContent.transform)
            {
                if (index.ToString() == GlobalVariables.GetAvatartHairType().idHairType)
                {
                    if (!item.name.Contains("Item"))
                    {
                        // SelectItem routes through SetHairType, which clears the previous
                        // highlight and applies the hair to actorMe again.
                        item.gameObject.GetComponent<EditorScrollItem>().SelectItem();
                        index++;
                    }


                }
                else
                {
                    item.gameObject.GetComponent<EditorScrollItem>().Deselect();
                    index++;
                }
            }
            index = -1;
            // Uses the same position scheme as the hair type list, compared against the saved hair
            // colour's idCol.
            foreach (Transform item in hairColorContent.transform)
            {
                if (index.ToString() == GlobalVariables.GetAvatartHairColor().idCol)
                {
                    if (!item.name.Contains("Item"))
                    {
                        item.gameObject.GetComponent<EditorScrollItem>().SelectItem();
                        index++;
                    }
                }
                else
                {
                    item.gameObject.GetComponent<EditorScrollItem>().Deselect();
                    index++;
                }
            }
            index = 0;
            // Clothes are matched by item name, not by position. Items whose name contains "Item"
            // are left untouched in both branches.
            foreach (Transform item in clothesContent.transform)
            {
                if (item.name == chooseClothesType)
                {
                    if (!item.name.Contains("Item"))
                    {
                        item.gameObject.GetComponent<EditorScrollItem>().SelectItem();
                        index++;
                    }

                }
                else
                {
                    if (!item.name.Contains("Item"))
                    {
                        item.gameObject.GetComponent<EditorScrollItem>().Deselect();
                        index++;
                    }

                }
            }
            index = -1;
            // Skin, lips and eyes below repeat the hair colour scheme, each compared with its own
            // saved idCol.
            foreach (Transform item in skinContent.transform)
            {
                if (index.ToString() == GlobalVariables.GetAvatartSkinColor().idCol)
                {
                    if (!item.name.Contains("Item"))
                    {
                        item.gameObject.GetComponent<EditorScrollItem>().SelectItem();
                        index++;
                    }
                }
                else
                {
                    item.gameObject.GetComponent<EditorScrollItem>().Deselect();
                    index++;
                }
            }
            index = -1;
            foreach (Transform item in lipsContent.transform)
            {
                if (index.ToString() == GlobalVariables.GetAvatartLipsColor().idCol)
                {
                    if (!item.name.Contains("Item"))
                    {
                        item.gameObject.GetComponent<EditorScrollItem>().SelectItem();
                        index++;
                    }
                }
                else
                {
                    item.gameObject.GetComponent<EditorScrollItem>().Deselect();
                    index++;
                }
            }
            index = -1;
            foreach (Transform item in eyesContent.transform)
            {
                if (index.ToString() == GlobalVariables.GetAvatartEyeColor().idCol)
                {
                    if (!item.name.Contains("Item"))
                    {
                        item.gameObject.GetComponent<EditorScrollItem>().SelectItem();
                        index++;
                    }
                }
                else
                {
                    item.gameObject.GetComponent<EditorScrollItem>().Deselect();
                    index++;
                }
            }

        }

        /// <summary>
        /// Keeps at most one EditorButton in selected mode. For example, pressing B after A calls
        /// ChangeMode(false) on A and then ChangeMode(true) on B.
        /// </summary>
        public void SelectedCategory(GameObject button)
        {
            if (oldCategory != null)
            {
                oldCategory.ChangeMode(false);
            }
            oldCategory = button.GetComponent<EditorButton>();
            oldCategory.ChangeMode(true);
        }

        //HAIR!
        public void SetHairType(EditorScrollItem item)
        {
            // Called from EditorScrollItem.SelectItem. The item name, which is its index in
            // hairTypes, serves both to look up the hair and as the pending key.
            if (oldhairType != null)
            {
                oldhairType.Deselect();
            }
            oldhairType = item;
            actorMe.SetHair(GlobalVariables.storyBook.GetHairType(item.name));
            chooseHairType = item.name;
            btnReset.gameObject.SetActive(true);
        }

        private void LoadHairType()
        {
            // The template must be a direct child named "HairItem". Otherwise Find returns null
            // and this line throws.
            GameObject template = hairTypeContent.transform.Find("HairItem").gameObject;

            for (int i = 0; i < hairTypes.Length; i++)
            {
                // Clones are parented to the container and added after its existing children,
                // which the position counting in SetStartParameter relies on.
                GameObject item = Instantiate(template, template.transform.position, template.transform.rotation, hairTypeContent.transform);
                item.name = i.ToString();
                item.transform.GetChild(0).GetComponent<Image>().sprite = hairTypes[i];
                // Selecting during the build runs SetHairType, so the saved hair is previewed and
                // oldhairType is set before Start.
                if (item.name == GlobalVariables.GetAvatartHairTypeKey())
                {
                    item.GetComponent<EditorScrollItem>().SelectItem();
                }
                item.SetActive(true);
            }

            // The template stays behind as a hidden child, ahead of the clones built from it.
            template.SetActive(false);
        }

        public void ColorPickerHair(EditorScrollItem item)
        {
            if (oldHairColorItem != null)
            {
                oldHairColorItem.Deselect();
            }
            // The lookup uses the item name, which LoadHairColor set to the colour's idCol.
            actorMe.SetHairColor(GlobalVariables.storyBook.GetHairColor(item.name));
            chooseHairColor = item.name;
            oldHairColorItem = item;
            btnReset.gameObject.SetActive(true);
        }

        private void LoadHairColor()
        {
            GameObject template = hairColorContent.transform.Find("ColorItem").gameObject;

            // The keys are copied only for their count. Items are fetched by i.ToString(), so this
            // loop expects the dicColorHair keys to run from "0" up to count minus one.
            string[] keyHair = new string[GlobalVariables.storyBook.dicColorHair.Keys.Count];
            GlobalVariables.storyBook.dicColorHair.Keys.CopyTo(keyHair, 0);
            for (int i = 0; i < keyHair.Length; i++)
            {
                GameObject item = Instantiate(template, template.transform.position, template.transform.rotation, hairColorContent.transform);
                item.transform.GetChild(0).GetComponent<Image>().color = GlobalVariables.storyBook.GetHairColor(i.ToString()).col;
                // Both the item and its swatch child are named by idCol, which ColorPickerHair
                // later passes back to GetHairColor.
                item.name = GlobalVariables.storyBook.GetHairColor(i.ToString()).idCol;
                item.transform.GetChild(0).name = GlobalVariables.storyBook.GetHairColor(i.ToString()).idCol;


                // For "vivid" or "hard" the swatch gets its own instance of that material tinted
                // with the colour. Any other value keeps the Image's current material and sets
                // only its colour.
                switch (GlobalVariables.storyBook.GetHairColor(i.ToString()).shader)
                {
                    case "vivid":
                        item.transform.GetChild(0).GetComponent<Image>().material = Instantiate(hairVivid);
                        item.transform.GetChild(0).GetComponent<Image>().material.color = GlobalVariables.storyBook.GetHairColor(i.ToString()).col;
                        break;
                    case "hard":
                        item.transform.GetChild(0).GetComponent<Image>().material = Instantiate(hairHard);
                        item.transform.GetChild(0).GetComponent<Image>().material.color = GlobalVariables.storyBook.GetHairColor(i.ToString()).col;
                        break;
                    default:
                        break;
                }

                item.SetActive(true);
                // oldHairColorItem is set before SelectItem, so ColorPickerHair first deselects
                // this same item. SelectItem then turns its highlight back on, leaving it
                // selected.
                if (GlobalVariables.GetAvatartHairColor().idCol == GlobalVariables.storyBook.GetHairColor(i.ToString()).idCol)
                {
                    oldHairColorItem = item.GetComponent<EditorScrollItem>();
                    oldHairColorItem.SelectItem();
                }

            }

            template.SetActive(false);
        }

        private void LoadEyeColor()
        {
            GameObject template = eyesContent.transform.Find("EyeItem").gameObject;
            string[] keyEyes = new string[GlobalVariables.storyBook.dicColorEye.Keys.Count];
            GlobalVariables.storyBook.dicColorEye.Keys.CopyTo(keyEyes, 0);
            for (int i = 0; i < keyEyes.Length; i++)
            {
                GameObject item = Instantiate(template, template.transform.position, template.transform.rotation, eyesContent.transform);
                // Eye items tint child 1 rather than child 0, so the EyeItem template needs at
                // least two children. Lips items follow the same layout.
                item.transform.GetChild(1).GetComponent<Image>().color = GlobalVariables.storyBook.GetEyeColor(i.ToString()).col;
                item.name = GlobalVariables.storyBook.GetEyeColor(i.ToString()).idCol;
                item.transform.GetChild(1).name = GlobalVariables.storyBook.GetEyeColor(i.ToString()).idCol;

                item.SetActive(true);
                if (GlobalVariables.GetAvatartEyeColor().idCol == GlobalVariables.storyBook.GetEyeColor(i.ToString()).idCol)
                {
                    oldEyeColorItem = item.GetComponent<EditorScrollItem>();
                    oldEyeColorItem.SelectItem();
                }
            }

            template.SetActive(false);

        }

        public void ColorPickerEye(EditorScrollItem item)
        {
            if (oldEyeColorItem != null)
            {
                oldEyeColorItem.Deselect();
            }
            // The item name is the colour id given at build time. Only its colour is passed to the
            // actor, while the pending key keeps the name.
            actorMe.SetEyeColor(GlobalVariables.storyBook.GetEyeColor(item.name).col);
            chooseEyeColor = item.name;
            oldEyeColorItem = item;
            btnReset.gameObject.SetActive(true);
        }

        private void LoadSkinColor()
        {
            GameObject template = skinContent.transform.Find("SkinItem").gameObject;

            string[] keySkin = new string[GlobalVariables.storyBook.dicColorSkin.Keys.Count];
            GlobalVariables.storyBook.dicColorSkin.Keys.CopyTo(keySkin, 0);
            for (int i = 0; i < keySkin.Length; i++)
            {
                GameObject item = Instantiate(template, template.transform.position, template.transform.rotation, skinContent.transform);
                item.transform.GetChild(0).GetComponent<Image>().color = GlobalVariables.storyBook.GetSkinColor(i.ToString()).col;
                item.name = GlobalVariables.storyBook.GetSkinColor(i.ToString()).idCol;
                item.transform.GetChild(0).name = GlobalVariables.storyBook.GetSkinColor(i.ToString()).idCol;

                item.SetActive(true);
                if (GlobalVariables.GetAvatartSkinColor().idCol == GlobalVariables.storyBook.GetSkinColor(i.ToString()).idCol)
                {
                    oldSkinColorItem = item.GetComponent<EditorScrollItem>();
                    oldSkinColorItem.SelectItem();
                }

            }

            template.SetActive(false);
        }

        public void ColorPickerSkin(EditorScrollItem item)
        {
            if (oldSkinColorItem != null)
            {
                oldSkinColorItem.Deselect();
            }
            // Same pattern as the eye handler: the colour goes to the actor and the name becomes
            // the pending skin key.
            actorMe.SetSkinColor(GlobalVariables.storyBook.GetSkinColor(item.name).col);
            chooseSkinColor = item.name;
            oldSkinColorItem = item;
            btnReset.gameObject.SetActive(true);
        }

        private void LoadLipsColor()
        {
            GameObject template = lipsContent.transform.Find("LipsItem").gameObject;

            string[] keyLips = new string[GlobalVariables.storyBook.dicColorLips.Keys.Count];
            GlobalVariables.storyBook.dicColorLips.Keys.CopyTo(keyLips, 0);
            for (int i = 0; i < keyLips.Length; i++)
            {
                GameObject item = Instantiate(template, template.transform.position, template.transform.rotation, lipsContent.transform);
                // Child 1 is tinted, as in the eye list.
                item.transform.GetChild(1).GetComponent<Image>().color = GlobalVariables.storyBook.GetLipsColor(i.ToString()).col;
                item.name = GlobalVariables.storyBook.GetLipsColor(i.ToString()).idCol;
                item.transform.GetChild(1).name = GlobalVariables.storyBook.GetLipsColor(i.ToString()).idCol;

                item.SetActive(true);
                if (GlobalVariables.GetAvatartLipsColor().idCol == GlobalVariables.storyBook.GetLipsColor(i.ToString()).idCol)
                {
                    oldLipsColorItem = item.GetComponent<EditorScrollItem>();
                    oldLipsColorItem.SelectItem();
                }

            }

            template.SetActive(false);
        }

        public void ColorPickerLips(EditorScrollItem item)
        {
            if (oldLipsColorItem != null)
            {
                oldLipsColorItem.Deselect();
            }
            // Same pattern as the skin handler, for lips.
            actorMe.SetLipsColor(GlobalVariables.storyBook.GetLipsColor(item.name).col);
            chooseLipsColor = item.name;
            oldLipsColorItem = item;
            btnReset.gameObject.SetActive(true);
        }

        public void SetClothesType(EditorScrollItem item)
        {
            if (oldClothesType != null)
            {
                oldClothesType.Deselect();
            }
            oldClothesType = item;
            // The actor receives the looked-up idClothes, while the pending key stays the item
            // name.
            actorMe.SetClothes(GlobalVariables.storyBook.GetClothesType(item.name).idClothes);
            chooseClothesType = item.name;
            btnReset.gameObject.SetActive(true);
        }

        private void DisableClothes()
        {
            // Before chapter 10 the children at positions 6, 7 and 8 of clothesContent are hidden,
            // so the list needs at least nine children.
            int chapter = PlayerPrefs.GetInt("currentChapter", 1);
            if (chapter < 10)
            {
                clothesContent.transform.GetChild(6).gameObject.SetActive(false);
                clothesContent.transform.GetChild(7).gameObject.SetActive(false);
                clothesContent.transform.GetChild(8).gameObject.SetActive(false);
            }
        }

        private void LoadClothesType()
        {
            chooseClothesType = GlobalVariables.GetAvatartClothesTypeKey();
            int chapter = PlayerPrefs.GetInt("currentChapter", 1);
            if (chapter < 10)
            {
                // For example, a saved "7" in chapter 3 becomes "0", while in chapter 12 it stays
                // "7".
                if (chooseClothesType == "8" || chooseClothesType == "6" || chooseClothesType == "7")
                {
                    chooseClothesType = "0";
                }
                else
                {
                    chooseClothesType = GlobalVariables.GetAvatartClothesTypeKey();
                }
            }
            else
            {
                chooseClothesType = GlobalVariables.GetAvatartClothesTypeKey();
            }

            // The first item whose name equals the key is selected. If none matches, nothing is
            // highlighted and chooseClothesType keeps the resolved key.
            foreach (Transform item in clothesContent.transform)
            {
                if (item.name == chooseClothesType)
                {
                    item.GetComponent<EditorScrollItem>().SelectItem();
                    break;
                }
            }
        }



        public void SetAllParamOK()
        {
            // Commits all six pending keys at once. Until this runs, selections only change the
            // preview on actorMe.
            GlobalVariables.SetAvatartHairType(chooseHairType);
            GlobalVariables.SetAvatartHairColor(chooseHairColor);
            GlobalVariables.SetAvatartEyeColor(chooseEyeColor);
            GlobalVariables.SetAvatartClothesType(chooseClothesType);
            GlobalVariables.SetAvatartSkinColor(chooseSkinColor);
            GlobalVariables.SetAvatartLipsColor(chooseLipsColor);
            actorMe.ChangeEmotion("Joy");



        }

    }

}
