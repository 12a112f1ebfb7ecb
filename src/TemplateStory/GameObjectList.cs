/*
 * Serializable wrapper holding one array of outfit objects.
 */
namespace TemplateStory
{
    using UnityEngine;


    [System.Serializable]
    public class GameObjectList
    {
        public GameObject[] outfit;

    }
}
