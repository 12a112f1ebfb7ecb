/*
 * Builds the gameplay scene for one story step from per-chapter data in allScenes. CreateScene
 * starts a coroutine that reads the current step and finds the scene's index in the current
 * chapter's list. It then rebuilds music, canvas actors, prolog, background, moments and world
 * actors under their holder transforms, initializes the actor manager, opens the transition cover
 * and starts the story. The Create methods share the scene and currentChapter fields set by that
 * coroutine, so they must run after it assigns them. Actors and canvas actors are diffed against
 * what is already present, while moments and prologs are rebuilt every time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TemplateStory;
using System.Linq;

public class SceneCreator : MonoBehaviour
{
    public static SceneCreator instance;

    public SceneContainer[] allScenes;
    public MomentHolder momentHolderScript;
    public BackgroundMusicSwitcher musicSwitcher;
    public ActorManager actorManager;
    public StoryManager storyManager;

    public Animator transitionCover;

    public Transform actorHolder;
    public Transform momentHolder;
    public RectTransform canvasActorHolder;
    public RectTransform prologHolder;
    public RectTransform backgroundHolder;

    public GameObject emptyGameObject;

    private GameObject vpReference;

    /// <summary>
    /// Maps each scene name to its index in the current chapter's scene list; it is rebuilt on
    /// every load.
    /// </summary>
    private Dictionary<string, int> sceneIndexes;

    private SceneContainer.Scene scene;

    private int currentChapter;
    /// <summary>
    /// Starts at -1 so the first CreateBackground call always instantiates a panel.
    /// </summary>
    private int oldBackground = -1;

    private void Awake()
    {
        if (instance != null) { Destroy(this); return; }
        instance = this;
    }

    public void CreateScene(string sceneName)
    {
        StartCoroutine(CreatingScene(sceneName));
    }

    IEnumerator CreatingScene(string sceneName)
    {
        // The ad is skipped while no scene is current and when the current scene is marked as
        // first.
        if (GlobalVariables.storyBook.GetCurrentScene() != null)
        {
            if (!GlobalVariables.storyBook.GetCurrentScene().isFirst)
            {
                ZenvirixCMS.Instance.ShowAd("Click");
            }
        }
        yield return new WaitForSeconds(1f);
        GlobalVariables.storyBook.ReadCurrentScene();
        currentChapter = GlobalVariables.storyBook.GetCurrentNumOfChapter();
        // If the chapter index is outside allScenes, nothing is built and the transition cover is
        // not opened.
        if (allScenes.Length > currentChapter)
        {
            if (sceneIndexes == null)
            {
                sceneIndexes = new Dictionary<string, int>();
            }
            // Each chapter has its own scene list, whose names may repeat another chapter's.
            sceneIndexes.Clear();
            for (int i = 0; i < allScenes[currentChapter].scenes.Count; i++)
            {
                // When one chapter repeats a name, the first index wins: two entries named A at 2
                // and 5 resolve to 2.
                if (!sceneIndexes.ContainsKey(allScenes[currentChapter].scenes[i].name))
                {
                    sceneIndexes.Add(allScenes[currentChapter].scenes[i].name, i);
                }
            }

            // The literal string "null" makes the name come from the SceneToLoad preference, which
            // ScenaControler.GoToNextSceneAfterAnima writes before loading Gameplay.
            if (sceneName.CompareTo("null") == 0)
            {
                sceneName = PlayerPrefs.GetString("SceneToLoad");
            }

            int index = -1;
            if (!sceneIndexes.TryGetValue(sceneName, out index))
            {
                index = -1;
            }

            yield return new WaitForSeconds(0.1f);
            // An unknown name leaves index at -1, so nothing is rebuilt and the story is not
            // started.
            if (index >= 0)
            {
                scene = allScenes[currentChapter].scenes[index];
                // Scene names containing "130" keep whatever music is already playing.
                if (!sceneName.Contains("130"))
                {
                    CreateMusic();
                }
                CreateCanvasActors();
                CreateProlog();
                CreateBackground();
                CreateMoments();
                CreateActors();

                // The pause lets the frame end, so objects queued by Destroy in the Create calls
                // are gone before the actor manager is initialized.
                yield return new WaitForSeconds(0.1f);
                actorManager.InitializeActorManager();

                yield return new WaitForSeconds(0.1f);
                transitionCover.SetBool("IsOpen", true);

                yield return new WaitForSeconds(0.1f);
                storyManager.StartStory();
            }
        }
        yield return null;
    }

    public void ToggleTransition()
    {
    }

    /// <summary>
    /// Each child of actorHolder is a wrapper whose first child is the actor, matched by name to
    /// the prefab from GetActor. Wrappers that match no prefab are destroyed, and each missing
    /// prefab is instantiated in a new wrapper at its position.
    /// </summary>
    public void CreateActors()
    {
        GameObject actor;
        List<GameObject> remover = new List<GameObject>();
        bool found;

        for (int i = 0; i < actorHolder.childCount; i++)
        {
            found = false;

            for (int j = 0; j < scene.actors.Count; j++)
            {
                if (actorHolder.GetChild(i).GetChild(0).name.CompareTo(scene.actors[j].GetActor().name) == 0)
                {
                    found = true;
                }
            }
            if (!found)
            {
                remover.Add(actorHolder.GetChild(i).gameObject);
            }
        }

        for (int i = 0; i < remover.Count; i++)
        {
            Destroy(remover[i]);
        }

        remover.Clear();

        // Destroy takes effect at the end of the frame, so removed wrappers still count here, but
        // they matched no actor name and cannot hide a missing actor.
        for (int i = 0; i < scene.actors.Count; i++)
        {
            found = false;
            for (int j = 0; j < actorHolder.childCount; j++)
            {

                if (actorHolder.GetChild(j).GetChild(0).name.CompareTo(scene.actors[i].GetActor().name) == 0)
                {
                    found = true;
                }
            }

            if (!found)
            {
                actor = Instantiate(emptyGameObject, actorHolder, false);
                actor.name = scene.actors[i].name;
                actor.transform.localPosition = Vector3.zero;
                actor = Instantiate(scene.actors[i].GetActor(), actor.transform, false);
                // Dropping the "(Clone)" suffix makes the instance's name equal the prefab name,
                // which the next scene's comparison needs to keep it.
                actor.name = actor.name.Replace("(Clone)", string.Empty);
                actor.transform.localPosition = scene.actors[i].GetPosition();
            }
        }
    }

    /// <summary>
    /// Moments are always cleared. When the scene has moments, momentHolderScript.moment is
    /// replaced with a new array sized to the selection and filled in selection order; when it has
    /// none, the old array is left as it was.
    /// </summary>
    public void CreateMoments()
    {
        foreach (Transform moment in momentHolder)
        {
            Destroy(moment.gameObject);
        }

        if (scene.hasMoments)
        {
            momentHolderScript.moment = new GameObject[scene.selectedMoments.Count];
            for (int i = 0; i < scene.selectedMoments.Count; i++)
            {
                momentHolderScript.moment[i] = Instantiate(allScenes[currentChapter].moments.objects[scene.selectedMoments[i].selectedMoment], momentHolder, false);
                // Keeps the prefab's x and z but forces local y to 0.
                momentHolderScript.moment[i].transform.localPosition = new Vector3(momentHolderScript.moment[i].transform.localPosition.x, 0, momentHolderScript.moment[i].transform.localPosition.z);
            }
        }
    }

    /// <summary>
    /// The background is replaced only when the selected index changes, so two consecutive scenes
    /// both using background 3 keep the existing panel.
    /// </summary>
    public void CreateBackground()
    {
        if (oldBackground != scene.selectedBackground)
        {
            oldBackground = scene.selectedBackground;
            Transform backgr = backgroundHolder.Find("Panel");
            if (backgr != null)
            {
                Destroy(backgr.gameObject);
            }

            GameObject panel = Instantiate(allScenes[currentChapter].backgrounds.objects[scene.selectedBackground], backgroundHolder);
            panel.name = "Panel";
            // Being the first sibling draws it behind the other UI children of backgroundHolder.
            panel.transform.SetAsFirstSibling();
        }
    }

    public void CreateProlog()
    {
        // Removes at most one prolog, the first child, before optionally adding the scene's own.
        if (prologHolder.childCount > 0)
        {
            Destroy(prologHolder.GetChild(0).gameObject);
        }

        if (scene.hasProlog)
        {
            GameObject panel = Instantiate(allScenes[currentChapter].prologs.objects[scene.selectedProlog], prologHolder, false);
            panel.name = "BackgroundProlog";
        }

    }

    /// <summary>
    /// Uses the same keep, destroy and add steps as CreateActors, but here the children are the UI
    /// prefabs themselves, matched by name against the canvasActors entries chosen by index.
    /// </summary>
    public void CreateCanvasActors()
    {
        List<GameObject> remover = new List<GameObject>();
        bool found;

        for (int i = 0; i < canvasActorHolder.childCount; i++)
        {
            found = false;

            for (int j = 0; j < scene.selectedCanvasActors.Count; j++)
            {
                if (canvasActorHolder.GetChild(i).name.CompareTo(allScenes[currentChapter].canvasActors.objects[scene.selectedCanvasActors[j]].name) == 0)
                {
                    found = true;
                }
            }
            if (!found)
            {
                remover.Add(canvasActorHolder.GetChild(i).gameObject);
            }
        }

        for (int i = 0; i < remover.Count; i++)
        {
            Destroy(remover[i]);
        }

        remover.Clear();

        for (int i = 0; i < scene.selectedCanvasActors.Count; i++)
        {
            found = false;
            for (int j = 0; j < canvasActorHolder.childCount; j++)
            {

                if (canvasActorHolder.GetChild(j).name.CompareTo(allScenes[currentChapter].canvasActors.objects[scene.selectedCanvasActors[i]].name) == 0)
                {
                    found = true;
                }
            }

            if (!found)
            {
                GameObject canvasActor = Instantiate(allScenes[currentChapter].canvasActors.objects[scene.selectedCanvasActors[i]], canvasActorHolder, false);
                canvasActor.name = canvasActor.name.Replace("(Clone)", string.Empty);
            }
        }
    }

    public void CreateMusic()
    {
        musicSwitcher.PlayAudio(allScenes[currentChapter].audios.audio[scene.selectedAudio]);
    }
}
