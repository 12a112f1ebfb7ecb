using System;

namespace TemplateStory
{
    public static class GlobalEnum
    {
        /// <summary>Stored as its int in PlayerPrefs "ChapterStatus_i".</summary>
        public enum ChapterStatus { Unlock, FreeToUnlock, Lock, End, Promotion }

        public enum StoryItemType { Normal, Choices, ChoicesQuest }

        /// <summary>Hair styles in the order of the editor's hair sprites.</summary>
        public enum HairType { Short, Long, Curly, Bun }

        /// <summary>The enum value named by value, e.g. ("Long", typeof(HairType)) gives HairType.Long (boxed).</summary>
        public static object GetEnumType(string value, Type type)
        {
            return Enum.Parse(type, value);
        }
    }
}
