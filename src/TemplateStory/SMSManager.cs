/*
 * Builds a chat view. Each AddMessage clears the shadow on earlier messages, adds a sender or
 * receiver prefab under messageApp and scrolls to the newest; DeleteConversation destroys every
 * tracked message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TemplateStory {
    public class SMSManager : MonoBehaviour
    {
        public Transform messageApp;
        public GameObject otherMessage;
        public GameObject meMessage;
        public ScrollRect messageAppView;

        private List<GameObject> messages;

        void Start()
        {
            messages = new List<GameObject>();
        }

        public void PushToOld()
        {
            // send all current messages to the old
            foreach (GameObject g in messages)
            {
                g.GetComponent<Message>().RemoveTextBoxShadow();
            }
        }

        public void AddMessage(bool me)
        {
            // Runs before the new message is created, so only the newest message keeps its text
            // box shadow.
            PushToOld();

            GameObject new_message;
            if (me)
            {
                new_message = Instantiate(meMessage, messageApp, false);
            }
            else
            {
                new_message = Instantiate(otherMessage, messageApp, false);
            }
            messages.Add(new_message);
            StartCoroutine(WaitForScroll());
        }

        IEnumerator WaitForScroll()
        {
            // Waiting one frame lets the layout grow to fit the new message; a normalized position
            // of 0 then shows the bottom of the list.
            yield return null;
            messageAppView.verticalNormalizedPosition = 0;
        }

        public void DeleteConversation()
        {
            foreach (GameObject g in messages)
            {
                Destroy(g);
            }
            messages.Clear();
        }
    }
}
