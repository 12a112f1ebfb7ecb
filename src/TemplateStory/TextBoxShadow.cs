/*
 * Copies the story text box's current text and alignment into this Text each LateUpdate, after
 * that frame's coroutine reveal step has run.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TemplateStory{
public class TextBoxShadow : MonoBehaviour
{
    private Text myText ;

    private StoryManager _storyManager;
    // Use this for initialization
    void Start()
    {
        myText = GetComponent<Text>();
        _storyManager = GameObject.Find("Aplikacija").GetComponent<StoryManager>();
    }

    void LateUpdate()
    {
        
        myText.text = _storyManager._textBox.GetText().text;
        myText.alignment = _storyManager._textBox.GetText().alignment;
    }
}
}
