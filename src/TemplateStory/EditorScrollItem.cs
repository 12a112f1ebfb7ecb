/*
 * A list entry that forwards its own selection to the EditorChapterManager handler for its type
 * and then shows its highlight. Deselecting only hides the highlight.
 */
namespace TemplateStory
{
    using UnityEngine;
    using UnityEngine.UI;


    public class EditorScrollItem : MonoBehaviour
    {
        /// <summary>
        /// Must be assigned, because every selection calls into it.
        /// </summary>
        public EditorChapterManager editor;
        public enum TYPE { HairType, HairColor, Clothes, SkinColor, LipsColor, EyesColor }
        public TYPE scrollItemType;

        /// <summary>
        /// The highlight object, turned on by SelectItem and off by Deselect.
        /// </summary>
        public GameObject selected;

        public void SelectItem()
        {
            switch (scrollItemType)
            {
                case TYPE.HairType:
                    editor.SetHairType(this);
                    break;
                case TYPE.HairColor:
                    editor.ColorPickerHair(this);
                    break;
                case TYPE.Clothes:
                    editor.SetClothesType(this);
                    break;
                case TYPE.SkinColor:
                    editor.ColorPickerSkin(this);
                    break;
                case TYPE.LipsColor:
                    editor.ColorPickerLips(this);
                    break;
                case TYPE.EyesColor:
                    editor.ColorPickerEye(this);
                    break;
            }

            // Shown after the handler runs, because the handler first deselects its stored item,
            // which can be this same one.
            selected.SetActive(true);
        }

        public void Deselect()
        {
            selected.SetActive(false);
        }

    }
}
