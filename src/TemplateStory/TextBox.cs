/*
 * Shows one story line at a time with a letter-by-letter reveal. StoryManager.Show calls ShowLine
 * to store the line, and SetPosition then docks this box under the speaking actor. If no open
 * animation plays, SetPosition calls AnimScaleFinish, which starts the ShowText coroutine.
 * ShowText reveals one character every 0.03 s, and the ButtonEOL and ButtonNext buttons swap when
 * it ends. EndOfLine completes the line at once, and Next clears the box and asks StoryManager for
 * the next line. The coroutine is started and stopped by its name, and isShowTextProgress marks a
 * reveal that is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



namespace TemplateStory
{
    public class TextBox : MonoBehaviour
    {
        private StoryManager _storyManager;
        public  ActorManager _actorManager;


        private Text textLine;
       
        /// <summary>
        /// Arrow found on each actor in SetPosition; it may be null. It is hidden while text
        /// reveals and shown when the reveal finishes.
        /// </summary>
        Transform imgArrow;

        private Button btnEndOfLine;
        public Button btnNext;

        
        /// <summary>
        /// True only while ShowText is revealing. SetText, EndOfLine and ShowTextEnded clear it.
        /// </summary>
        private bool isShowTextProgress;


        /// <summary>
        /// The line given by ShowLine. AnimScaleFinish and EndOfLine read its text, and it is null
        /// while a question is shown.
        /// </summary>
        private Line _line;

        private MenuManager _menuManager;//KVIZ

        /// <summary>
        /// Applied to the text by SetColor() whenever a line is set.
        /// </summary>
        public Color colTextStart;
        public Color colTextName;

        private void Awake()
        {
            _menuManager = GameObject.Find("Canvas").GetComponent<MenuManager>();//KVIZ

            _storyManager = GameObject.Find("Aplikacija").GetComponent<StoryManager>();
            // Registers this box as StoryManager._textBox. StoryManager and TextBoxShadow reach it
            // only through this field.
            _storyManager._textBox = this;

            _actorManager = GameObject.Find("Aplikacija").GetComponent<ActorManager>();

            textLine = transform.Find("Text").GetComponent<Text>();
           

            // Looked up as siblings under the parent this box has at Awake, before SetPosition
            // moves it to an actor.
            btnEndOfLine = transform.parent.Find("ButtonEOL").GetComponent<Button>();
            btnNext = transform.parent.Find("ButtonNext").GetComponent<Button>();

            //arabiac stuff
            if (LanguageManager.chosenLanguage == "_ar" || LanguageManager.chosenLanguage == "_ir")// < (ar i ir)
            {
               
                // "_ar" and "_ir" text is right-aligned; every other language is left-aligned.
                textLine.alignment = TextAnchor.UpperRight;
            }
            else
            {
               
                textLine.alignment = TextAnchor.UpperLeft;
            }

        }


        // Use this for initialization
        void Start()
        {
            
            btnEndOfLine.gameObject.SetActive(false);
            btnNext.gameObject.SetActive(false);

            // Reads StoryManager.actorText, which StoryManager.Awake sets before any Start runs.
            colTextName = _storyManager.actorText.transform.Find("Name/Text").GetComponent<Text>().color;
        }

        /// <summary>
        /// Started with StartCoroutine("ShowText", text), so the string form of StopCoroutine can
        /// cancel it. The argument arrives as an object and is cast to a string.
        /// </summary>
        IEnumerator ShowText(object lineO)
        {
            Debug.Log("!!!!!!!!!IEnumerator ShowText(object lineO)");
            ShowTextStarted();
            string line = (string) lineO;
            textLine.text = string.Empty;
            
            //Po defaultu holder obidi je, al ovo je special arabiac case

            if (LanguageManager.chosenLanguage == "_ar" || LanguageManager.chosenLanguage == "_ir")// < (ar i ir)
            {
                // Splitting on Environment.NewLine matches the breaks FormatLine inserts, so each
                // wrapped row is revealed on its own.
                string[] strLineParts = line.Split(new string[] {System.Environment.NewLine}, System.StringSplitOptions.None);
                //arabiac
                string strTextOld = string.Empty;
                foreach (string strPart in strLineParts)
                {
                    
                    for (int i = 1; i <= strPart.Length; i++)
                    {
                        // Each row grows from its end: "abc" shows "c", then "bc", then "abc".
                        // Rows that are already finished are kept in strTextOld.
                        textLine.text = strTextOld + strPart.Substring(strPart.Length - i, i);
                    
                        yield return new WaitForSeconds(.03f);
                    }
                    strTextOld = textLine.text;
                    // A newline follows every row, including the last one.
                    strTextOld += System.Environment.NewLine;
                    textLine.text = strTextOld;
                    yield return new WaitForSeconds(.03f);

                }
                //ARABIAC END

            }
            else
            {
                for (int i = 1; i <= line.Length; i++)
                {
                    // Grows from the start: "Hi" shows "H", then "Hi". At 0.03 s per character, a
                    // 37-character row takes about 1.1 s.
                    textLine.text = line.Substring(0, i);
                    yield return new WaitForSeconds(0.03f);
                }

            }

            // Reached only when the reveal is not stopped. EndOfLine swaps the buttons itself;
            // SetText stops the reveal without swapping.
            ShowTextEnded();
        }

        //ZAMENE
        void ShowTextStarted()
        {
            isShowTextProgress = true;
            // While text reveals, only the end-of-line button is shown.
            btnEndOfLine.gameObject.SetActive(true);
            btnNext.gameObject.SetActive(false);
            if (imgArrow != null)imgArrow.gameObject.SetActive(false);
        }

        private void ShowTextEnded()
        {
            btnEndOfLine.gameObject.SetActive(false);
            btnNext.gameObject.SetActive(true);
            isShowTextProgress = false;

            _actorManager.CurrentActorStopTalk();
            //Proveram da li je facebook conversacija, sve ostalo da preskocim
            if (_actorManager.GetCurrentActor().name.Contains("Chat_Sms"))
            {
                if (_actorManager.GetCurrentActor().transform.Find("Phone").GetComponent<SMSManager>())
                {
                    SMSManager sMSManager = _actorManager.GetCurrentActor().transform.Find("Phone").GetComponent<SMSManager>();
                    if (sMSManager != null)
                        sMSManager.PushToOld();
                }


            }

            if (imgArrow != null) imgArrow.gameObject.SetActive(true);
        }



        public Text GetText()
        {
            return textLine;
        }

        public void SetText(string strText)
        {
            StopCoroutine("ShowText");
            // Lines starting with '#' lose their first and last characters: "#Hello#" gives
            // Substring(1, 5), which is "Hello".
            if (strText.Length > 0 && strText[0] == '#' )//$ $ * *
            {
                textLine.text = FormatLine(strText.Substring(1, strText.Length-2));
            }
            else
            {
                textLine.text = FormatLine(strText);
            }
            isShowTextProgress = false;
            
            _actorManager.CurrentActorStopTalk();
        }

        public void EndOfLine()
        {
            // Completes the current line at once. It needs _line set by ShowLine and applies the
            // same '#' trimming as SetText.
            StopCoroutine("ShowText");
            
            
            if (_line.textLine.Length > 0 && _line.textLine[0] == '#' )//$ $ * *
            {
                textLine.text = FormatLine(_line.textLine.Substring(1, _line.textLine.Length-2));
            }
            else
            {
                textLine.text = FormatLine(_line.textLine);
            }
            isShowTextProgress = false;
            
            //ZAMENE
            btnEndOfLine.gameObject.SetActive(false);
            btnNext.gameObject.SetActive(true);
            MomentHolder.instance.TextWritting(false);// mora ovde, jer ako je na desktopu i sad pritisne dugne, pa nece da radi jer ovde false
            
            if (imgArrow != null) imgArrow.gameObject.SetActive(true);
            _actorManager.CurrentActorStopTalk();

            
        }

        public void Next()
        {
            // Every branch that acts clears the holder images, the text and the sound effects,
            // then calls StoryManager.Next. Only a moment that has started, stopped and had its
            // end called is also closed first.
            if(MomentHolder.instance.startedAnimation)
            {
                if (MomentHolder.instance.stoppedAnimation)
                {
                    if (MomentHolder.instance.momentEndCalled)
                    {
                        MomentHolder.instance.CloseMoment();
                        _storyManager.actorText.transform.Find("HolderTexBox/Image").gameObject.SetActive(false);
                        _storyManager.actorText.transform.Find("HolderTexBox/Cloud").gameObject.SetActive(false);
                        _storyManager.actorText.transform.Find("HolderTexBox/ImageNarator").gameObject.SetActive(false);

                        textLine.text = string.Empty;
                        SoundManager.StopAllEffect();

                        btnNext.gameObject.SetActive(false);
                        _storyManager.Next();
                    }
                    else
                    {
                        _storyManager.actorText.transform.Find("HolderTexBox/Image").gameObject.SetActive(false);
                        _storyManager.actorText.transform.Find("HolderTexBox/Cloud").gameObject.SetActive(false);
                        _storyManager.actorText.transform.Find("HolderTexBox/ImageNarator").gameObject.SetActive(false);

                        textLine.text = string.Empty;
                        SoundManager.StopAllEffect();

                        btnNext.gameObject.SetActive(false);
                        _storyManager.Next();
                    }
                }
                else if(!MomentHolder.instance.momentEndCalled)
                {
                    _storyManager.actorText.transform.Find("HolderTexBox/Image").gameObject.SetActive(false);
                    _storyManager.actorText.transform.Find("HolderTexBox/Cloud").gameObject.SetActive(false);
                    _storyManager.actorText.transform.Find("HolderTexBox/ImageNarator").gameObject.SetActive(false);

                    textLine.text = string.Empty;
                    SoundManager.StopAllEffect();

                    btnNext.gameObject.SetActive(false);
                    _storyManager.Next();
                }
            }
                else
            {
                _storyManager.actorText.transform.Find("HolderTexBox/Image").gameObject.SetActive(false);
                _storyManager.actorText.transform.Find("HolderTexBox/Cloud").gameObject.SetActive(false);
                _storyManager.actorText.transform.Find("HolderTexBox/ImageNarator").gameObject.SetActive(false);

                textLine.text = string.Empty;
                SoundManager.StopAllEffect();

                btnNext.gameObject.SetActive(false);
                _storyManager.Next();
            }
        }

        public void ShowLine(Line tempLine)
        {
            // Only stores the line. Showing it starts in SetPosition or AnimScaleFinish.
            _line = tempLine;
        }

    
        public void AnimScaleFinish()
        {
            if (_line != null)
            {
                // A '#' line is shown in italics inside the Cloud, with its markers trimmed, and
                // the actor's talking stops.
                if (_line.textLine.Length > 0 && _line.textLine[0] == '#' )//$ $ * *
                {
                    textLine.fontStyle = FontStyle.Italic;
                    _storyManager.actorText.transform.Find("HolderTexBox/Image").gameObject.SetActive(false);
                    _storyManager.actorText.transform.Find("HolderTexBox/Cloud").gameObject.SetActive(true);
                    _storyManager.actorText.transform.Find("HolderTexBox/ImageNarator").gameObject.SetActive(false);

                    StopCoroutine("ShowText");
                    StartCoroutine("ShowText", FormatLine(_line.textLine.Substring(1, _line.textLine.Length-2)));
                
                    _actorManager.CurrentActorStopTalk();
                
                }
                else
                {
                    textLine.fontStyle = FontStyle.Bold;
                    // An exact "Narator" actor gets ImageNarator; every other actor gets Image.
                    if (_line.actor != "Narator")
                    {
                        _storyManager.actorText.transform.Find("HolderTexBox/Image").gameObject.SetActive(true);
                        _storyManager.actorText.transform.Find("HolderTexBox/ImageNarator").gameObject.SetActive(false);
                    }
                    else
                    {
                        _storyManager.actorText.transform.Find("HolderTexBox/Image").gameObject.SetActive(false);
                        _storyManager.actorText.transform.Find("HolderTexBox/ImageNarator").gameObject.SetActive(true);
                    }
                    
                    _storyManager.actorText.transform.Find("HolderTexBox/Cloud").gameObject.SetActive(false);

                    StopCoroutine("ShowText");
                    StartCoroutine("ShowText", FormatLine(_line.textLine));
                    
                }

                // Tells MomentHolder that text is being written. EndOfLine sets this back to
                // false.
                MomentHolder.instance.TextWritting(true);

            }
            

            // Runs after either branch. With a null _line, neither the text nor the colour
            // changes.
            SetColor();
            
        }

        public void SetPosition(Transform actor)
        {
            Debug.Log("!!!!!!!!! public void SetPosition(actor = "+actor.name+" )");
            // Docks the box in the actor's HolderTexBox/PositionTexBox. As the last sibling, it is
            // drawn above its siblings in the UI.
            transform.SetParent(actor.Find("HolderTexBox/PositionTexBox"));
            transform.SetAsLastSibling();
            imgArrow = actor.Find("HolderTexBox/Arrow");
            if (imgArrow != null) imgArrow.gameObject.SetActive(false);

            //KVIZ
            gameObject.GetComponent<RectTransform>().anchoredPosition =
                Vector2.zero;//pomeranje Dialoga cloud
            // False means no open animation played, so the text starts at once. True leaves the
            // start to a later AnimScaleFinish call and only sets the colour.
            bool isAnimation = _menuManager.PlayOpenSingleAnimaton(gameObject.GetComponent<Animator>());
            if (!isAnimation)
            {
                AnimScaleFinish();
            }
            else
            {
                SetColor();
            }
        }

    

      
        private string FormatLine(string strLine)
        {

            // Wrap width in characters: 37, or 42 for "_ar" and "_ir".
            int iLineCharacters = 37;
            if (LanguageManager.chosenLanguage == "_ar" || LanguageManager.chosenLanguage == "_ir")// < (ar i ir)
            {
                iLineCharacters = 42;
            }
            string strNewLineText = string.Empty;
            //streamer
            strLine = strLine.Replace("****", GlobalVariables.strMyName);

            // Lines no longer than the width are returned unwrapped.
            if (strLine.Length > iLineCharacters)
            {
                string[] arrayWordsInLine = strLine.Split(' ');
                int iCounter = 0;
                for (int i = 0; i < arrayWordsInLine.Length; i++)
                {
                    string str = arrayWordsInLine[i];
                    // iCounter is the current row's length, including trailing spaces. Four
                    // 10-letter words give 11, 22 and 33; the fourth needs 33 + 10 < 37 to fit,
                    // which fails, so it starts a new row with a count of 11.
                    if (iCounter + str.Length < iLineCharacters)
                    {

                        iCounter += str.Length+1;

                    }
                    else
                    {

                        // A first word of 37 characters or more fails the test at a count of 0, so
                        // the text starts with a newline.
                        strNewLineText += System.Environment.NewLine;
                        iCounter = str.Length+1;

                    }
                    strNewLineText += (i == arrayWordsInLine.Length - 1) ? str : str + " ";
                }
            }
            else
            {
                strNewLineText = strLine;
            }
            

            // The Arabic fix runs after wrapping, on the text that already has its line breaks.
            if (LanguageManager.chosenLanguage == "_ar" || LanguageManager.chosenLanguage == "_ir")// < (ar i ir)
            {
                GlobalVariables.SetTackaForArabian(ref strNewLineText);
                strNewLineText = ArabicSupport.ArabicFixer.Fix(strNewLineText, false, false);
            }

            return strNewLineText;
        }

        public void SetColor(Color color)
        {
            // Public override of the line colour. ShowChoiceserQuests uses it to set white text.
            textLine.color = color;
        }

         
        private void SetColor()
        {
            if (_line == null)
            {
                return;
            }

            textLine.color = colTextStart;
        }
    }
}
