using UnityEngine;

namespace TemplateStory
{
    /// <summary>Avatar options read by Parser.ReadEditorCharacter; each id is its key in the StoryBook dictionaries.</summary>
    public class HairType
    {
        public string idHairType;
    }

    public class MyColor
    {
        public string idCol;
        public Color col;
        /// <summary>"vivid", "hard" or empty (plain colour).</summary>
        public string shader;
    }

    public class ClothesType
    {
        public string idClothes;
    }

    public class HairAccessories
    {
        public string idAccessories;
    }
}
