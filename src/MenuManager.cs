using TemplateStory;
using UnityEngine;

/// <summary>
/// Opens and closes panels through their animators' "IsOpen" bool (on "Canvas", beside
/// ScenaControler). The clip ends are animation events.
/// </summary>
public class MenuManager : MonoBehaviour
{
    private Animator openPanel;

    /// <summary>
    /// Opens a menu panel and closes the one opened this way before, so one menu shows at a time.
    /// </summary>
    public void PlayOpenAnimation(Animator anim)
    {
        if (openPanel != anim)
        {
            PlayStopSingleAnimaton(openPanel);
        }
        PlayOpenSingleAnimaton(anim);
        openPanel = anim;
    }

    /// <summary>
    /// False when nothing plays (no animator, or already open), so the caller goes on at once
    /// instead of waiting for the clip's end event.
    /// </summary>
    public bool PlayOpenSingleAnimaton(Animator anim)
    {
        if (anim == null || anim.GetBool("IsOpen"))
        {
            return false;
        }
        anim.gameObject.SetActive(true);
        anim.SetBool("IsOpen", true);
        return true;
    }

    /// <summary>
    /// Only an open panel is closed, so only a real close plays a clip.
    /// </summary>
    public void PlayStopSingleAnimaton(Animator anim)
    {
        if (anim != null && anim.GetBool("IsOpen"))
        {
            anim.SetBool("IsOpen", false);
        }
    }

    /// <summary>
    /// Event at the end of the transition cover's close clip: goes on to where the scene change
    /// asked (GlobalVariables.isNextScene).
    /// </summary>
    public void TransitionCoverClosed()
    {
        ScenaControler scenaControler = GetComponent<ScenaControler>();
        switch (GlobalVariables.isNextScene)
        {
            case 0:
                scenaControler.GoToHomeAfterAnim();
                break;
            case 1:
                scenaControler.GoToNextSceneAfterAnima();
                break;
            case 2:
                scenaControler.GoToEndMenuAfterAnim();
                break;
            case 3:
                scenaControler.GoToEditorCharacterAfterAnim();
                break;
        }
    }
}
