using UnityEngine;
using UnityEngine.UI;

 /// <summary>
 /// Base class for scroll list entries carrying data of type T. Clicks go through OnClick, not
 /// through inspector listeners.
 /// </summary>
 public abstract class ScrollItem<T> : MonoBehaviour
{
    public T data;
    protected UnityEngine.UI.Button button;
    /// <summary>
    /// A static field is shared per closed type T, not across all items.
    /// </summary>
    public static GameObject lastCenaPressed;



    /// <summary>
    /// OnClick Handler that triggers when the item is clicked. Note that the 
    /// button's OnClick inspector view should be empty and this should be utilized
    /// for on click purposes.
    /// </summary>
    public abstract void OnClick();

    /// <summary>
    /// After refreshable information is set to the item, this should be called
    /// to set the information of the UI.
    /// </summary>
    public abstract void SetData(object objData);

    /// <summary>
    /// Language settings, this is what sets the different languages 
    /// for the UI elements.
    /// </summary>
    public abstract void OnLanguageChange();

    /// <summary>
    /// Use this call to refresh the unlock status of the item, after the GUI
    /// has been created. This is separated due to some items possibly hidden until
    /// unlocked (changing their status during that position would not trigger an update).
    /// </summary>
    public abstract void RefreshUnlockItemData();
    /// <summary>
    /// Protected so only subclasses construct it.
    /// </summary>
    protected ScrollItem() { }

    /// <summary>
    /// Public Start; a subclass that declares its own Start hides this one unless it calls it.
    /// </summary>
    public void Start()
    {
        button = GetComponent<Button>();
        ButtonSetup(button);
    }

    /// <summary>
    /// Setting the up the button is separated for transition animations which 
    /// might change the whole prefab.
    /// </summary>
    /// <param name="but"></param>
    protected void ButtonSetup(Button but)
    {
        // Removes only runtime listeners; persistent inspector listeners remain and are controlled
        // through the index methods below.
        but.onClick.RemoveAllListeners();
        but.onClick.AddListener(handleButton);
    }

    // Handles the button press
    void handleButton()
    {
        Debug.Log("Button pressed!");
        OnClick();
    }

    public void setOnOnClickAction(int index)
    {
        // index refers to the persistent listeners set in the inspector; a wrong index throws.
        button.onClick.SetPersistentListenerState(index, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
    }

    public void setOffOnClickAction(int index)
    {
        button.onClick.SetPersistentListenerState(index, UnityEngine.Events.UnityEventCallState.Off);
    }

    public void ResetCenaAnimator()
    {
        Debug.Log("ResetCenaAnimator()");
    }


}
