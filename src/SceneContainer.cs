using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One chapter's scene set for SceneCreator: pools of prefabs and clips, and per story scene the
/// entries picked from them by index.
/// </summary>
[System.Serializable]
public class SceneContainer
{
    [System.Serializable]
    public class ObjectPool
    {
        public GameObject[] objects;
    }

    [System.Serializable]
    public class AudioPool
    {
        public AudioClip[] audio;
    }

    [System.Serializable]
    public class SceneActor
    {
        /// <summary>
        /// The holder's name under the actor holder, for example "Me".
        /// </summary>
        public string name;
        public GameObject actor;
        public Vector3 position;

        public GameObject GetActor()
        {
            return actor;
        }

        public Vector3 GetPosition()
        {
            return position;
        }
    }

    [System.Serializable]
    public class SelectedMoment
    {
        public int selectedMoment;
    }

    /// <summary>
    /// A story scene; name matches the story data's scene name, such as "scene_1".
    /// </summary>
    [System.Serializable]
    public class Scene
    {
        public string name;
        public List<SceneActor> actors = new List<SceneActor>();
        public bool hasMoments;
        public List<SelectedMoment> selectedMoments = new List<SelectedMoment>();
        public int selectedBackground;
        public bool hasProlog;
        public int selectedProlog;
        public List<int> selectedCanvasActors = new List<int>();
        public int selectedAudio;
    }

    public List<Scene> scenes = new List<Scene>();
    public ObjectPool moments, backgrounds, prologs, canvasActors;
    public AudioPool audios;
}
