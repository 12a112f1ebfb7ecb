/*
 * Plays the story held in GlobalVariables.storyBook. Start builds the current scene. StartStory
 * and Next fetch a line, and Show passes it to the text box, the actor manager and the action
 * manager. When Show gets a null line, it either opens one of the two answer panels or moves on to
 * the next story item; when items run out, EndOfScene, WaitForPlayerPrefs, EndOfChapter and
 * EndOfStory choose the next scene or the end menu. The answer panels borrow the text box:
 * LateUpdate records where it sits and docks it in the open panel, and the ChoseAnswer methods put
 * it back and resume. TextBox.Awake assigns _textBox, and most of the remaining public methods
 * switch scene objects, found by path, on or off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TemplateStory
{
    public class StoryManager : MonoBehaviour
    {
        /// <summary>
        /// Plays the Animator-driven open and close animations of the answer panels and answer
        /// buttons.
        /// </summary>
        private MenuManager _menuManager;
        public ActorManager _actorManager;
        public ActionManager _actionManager;
        public TextBox _textBox;

        /// <summary>
        /// Dialogue holder that is hidden (alpha 0) while an answer panel is open and shown again
        /// (alpha 1) by ChoseAnswer and ChoseAnswerQuest.
        /// </summary>
        public GameObject actorText;
        /// <summary>
        /// Moved to Vector2.zero when a panel opens and to (0, 3000) when an answer is taken or
        /// confirmed.
        /// </summary>
        public GameObject _blackCoverChoiceser;
        /// <summary>
        /// Must be assigned in the Inspector, because Awake dereferences it to find its text
        /// holder.
        /// </summary>
        public GameObject choiceser;
        public GameObject choiceserTextHolder;
        public GameObject choiceserQuest;
        /// <summary>
        /// ShowChoiceser indexes slots 0 to 3 and ChoseAnswer matches buttons with IndexOf, so the
        /// list needs at least four entries and the list order is the answer order.
        /// </summary>
        public List<GameObject> listBtnAnswers;
        /// <summary>
        /// Same contract as listBtnAnswers, but used by the quest panel.
        /// </summary>
        public List<GameObject> listBtnAnswersQuest;

        private void Awake()
        {
            // GameObject.Find skips inactive objects, so "Canvas", "Aplikacija" and "Talk" must be
            // active at Awake; their children are reached with Transform.Find, which also returns
            // inactive children.
            _menuManager = GameObject.Find("Canvas").GetComponent<MenuManager>();
            _actorManager = GameObject.Find("Aplikacija").GetComponent<ActorManager>();
            _actionManager = GameObject.Find("Aplikacija").GetComponent<ActionManager>();
            _blackCoverChoiceser = GameObject.Find("Talk").transform.Find("BlackCoverChoiceser").gameObject;
            actorText = GameObject.Find("Talk").transform.Find("Actor_Text").gameObject;
            // Starts as the plain panel's holder. ShowChoiceser and ShowChoiceserQuests reassign
            // it on every open, so LateUpdate docks the text box in whichever panel is open.
            choiceserTextHolder = choiceser.transform.Find("TextHolder/PositionTexBox").gameObject;


        }

        // Use this for initialization
        void Start()
        {
            // Builds the objects for the book's current scene, by name, through the SceneCreator
            // singleton.
            SceneCreator.instance.CreateScene(GlobalVariables.storyBook.GetCurrentScene().nameScene);
        }

        
        public void ResetStory()
        {
            // Clears global story progress before showing the line the book now reports as
            // current.
            GlobalVariables.ResetStory();
            StartStory();
        }


        public void StartStory()
        {
            // Re-shows the current line without advancing. ChoseAnswer calls this so the line the
            // book moved to after SetAnswer is displayed.
            Line line = GlobalVariables.storyBook.GetCurrentLine();
            Show(line);
        }

        public void Next()
        {
            // Advances the book by one line. A null result makes Show handle the end of the
            // current story item.
            Line line = GlobalVariables.storyBook.GetNextLine();
            Show(line);
        }


        /// <summary>
        /// Parent and world position of the text box, captured by LateUpdate when a choice
        /// animation starts. ChoseAnswer and ChoseAnswerQuest restore the parent from here.
        /// </summary>
        private Transform oldChoiceserParent;
        private Vector3 oldChoiceserTextHolder = Vector3.zero;
        /// <summary>
        /// Makes the capture happen once per animation cycle. It is cleared when the closing text
        /// box gets back down to its recorded height.
        /// </summary>
        private bool isSetOldValue = false;

        public void Show(Line _line)
        {
            if (_line != null)
            {
                // Stores the line in the text box; the text itself starts when the text box is
                // positioned on the actor.
                _textBox.ShowLine(_line);
                _actorManager.SetActor(_line);

                // Actions run in list order, after the actor has been set.
                foreach (ActionStory action in _line.actions)
                {
                    _actionManager.DoAction(action);
                }

                // An exact text match: a line reading "THE END !!!" hides the next button, so the
                // player cannot advance past it.
                if (_line.textLine == "THE END !!!")
                    _textBox.btnNext.gameObject.SetActive(false);
                
                    
            }
            else
            {
                //Provera da li je naisao na choices ako je provera je li posto poslednja
                if (GlobalVariables.storyBook.GetCurrentType() == GlobalEnum.StoryItemType.Choices)
                {
                    // A null line on a Choices item opens the plain answer panel instead of
                    // advancing.
                    ShowChoiceser();
                }
                else if (GlobalVariables.storyBook.GetCurrentType() == GlobalEnum.StoryItemType.ChoicesQuest)
                {
                    ShowChoiceserQuests();
                }
                else
                {
                    // Any other item type advances to the next story item.
                    StoryItem storyItem = GlobalVariables.storyBook.GetNextStoryItem();
                    //Provera da li sledeci je item
                    if (storyItem != null)
                    {
                        // Recursive call. If the new item's current line is also null, Show checks
                        // that item's type again, so empty items are skipped until a line, a
                        // choice or the end of the scene.
                        Show(GlobalVariables.storyBook.GetCurrentLine());
                    }
                    else//Kraj scene ili kraj poglavlja
                    {
                        EndOfScene();
                    }
                }

            }
        }

        public void EndOfScene()
        {
            _actorManager.CloseAll();

            // Invoke finds the method by its name string. Renaming WaitForPlayerPrefs without
            // changing this string would stop the scene from ever advancing.
            Invoke("WaitForPlayerPrefs", 0.2f);//ovako je da mogne sve player prefs da se upisu

        }

        public void WaitForPlayerPrefs()
        {
            // A further scene loads through ScenaControler on "Canvas". If there is none, control
            // falls through to the chapter end.
            StoryScene storyScene = GlobalVariables.storyBook.GetNextScene();

            if (storyScene != null)
            {
                GameObject.Find("Canvas").GetComponent<ScenaControler>().GoToNextScene();
            }
            else
            {
                EndOfChapter();
            }
        }

        public void EndOfChapter()
        {
            // When another chapter exists, the player goes to the end menu rather than straight
            // into it. Only when no chapter is left does EndOfStory run.
            StoryChapter storyChapter = GlobalVariables.storyBook.GetNextChapter();
            if (storyChapter != null)
            {
                GameObject.Find("Canvas").GetComponent<ScenaControler>().GoToEndMenu();
            }
            else
            {
                EndOfStory();
            }
        }


        public void EndOfStory()
        {
            // Outside "MainMenu" the story ends at the end menu. From "MainMenu", progress is
            // reset and the next scene is loaded, which starts the story over.
            if (SceneManager.GetActiveScene().name != "MainMenu")
            {
                GameObject.Find("Canvas").GetComponent<ScenaControler>().GoToEndMenu();
            }
            else
            {
                GlobalVariables.ResetStory();
                GameObject.Find("Canvas").GetComponent<ScenaControler>().GoToNextScene();
            }
    
        }

   

        /// <summary>
        /// Driven by GlobalVariables.isChoserAnima: 0 does nothing, 1 tracks the panel opening, and
        /// any other positive value tracks it closing.
        /// </summary>
        private void LateUpdate()
        {
            if (GlobalVariables.isChoserAnima > 0)
            {
                if (!isSetOldValue)
                {
                    // Recorded once per cycle, before any reparenting, so the captured parent is
                    // the actor holder the text box came from.
                    oldChoiceserTextHolder = _textBox.transform.position;
                    
                    oldChoiceserParent = _textBox.transform.parent;

                    isSetOldValue = true;
                }

                if (GlobalVariables.isChoserAnima == 1)
                {
                    // Once the text box has dropped to or below the holder's world height, it is
                    // parented to the holder. SetParent keeps the world position, and then the
                    // local y is set to 10 while x and z are kept.
                    if ( _textBox.transform.position.y <= choiceserTextHolder.transform.position.y )
                    {
                        _textBox.transform.SetParent(choiceserTextHolder.transform);
                        _textBox.transform.localPosition = new Vector3(_textBox.transform.localPosition.x,
                            10, _textBox.transform.localPosition.z);
                    }
                    
                }
                else
                {
                    
                    // While the panel closes, reaching or passing the recorded height re-arms the
                    // capture for the next choice.
                    if (_textBox.transform.position.y <= oldChoiceserTextHolder.y)
                    {
                        isSetOldValue = false;
                    }
                    
                }
                
                
            }
        }

        public void ShowChoiceser()
        {
            // Looked up again on every open so LateUpdate docks the text box in this panel and not
            // the quest panel.
            choiceserTextHolder = choiceser.transform.Find("TextHolder/PositionTexBox").gameObject;

            _menuManager.PlayOpenSingleAnimaton(choiceser.GetComponent<Animator>());
            _textBox.btnNext.gameObject.SetActive(false);
            // Clearing the stored line makes TextBox.SetColor() skip its colour reset. The
            // question is written directly by SetText, with no letter-by-letter reveal.
            _textBox.ShowLine(null);
            _textBox.SetText(GlobalVariables.storyBook.GetCurrentQuestion().textLine);
            _actorManager.SetActor(GlobalVariables.storyBook.GetCurrentQuestion());
            _actorManager.CurrentActorStopTalk();
            
            _blackCoverChoiceser.GetComponent<RectTransform>().anchoredPosition =
                Vector2.zero;
            actorText.GetComponent<CanvasGroup>().alpha = 0f;

         

            List<Answer> answers = GlobalVariables.storyBook.GetListAnswer();
            // Exactly four slots. For example, with 2 answers, buttons 0 and 1 get text; buttons 2
            // and 3 are hidden and labelled "Answer2" and "Answer3". Answers past the fourth are
            // never shown.
            for (int i = 0; i < 4; i++)
            {
                if (i < answers.Count)
                {

                    string strAnswer = answers[i].textAnswer;
                    if (LanguageManager.chosenLanguage == "_ar" || LanguageManager.chosenLanguage == "_ir")// < (ar i ir)
                    {
                        GlobalVariables.SetTackaForArabian(ref strAnswer);
                        // For "_ar" and "_ir", the text goes through SetTackaForArabian and then
                        // ArabicFixer.Fix.
                        strAnswer = ArabicSupport.ArabicFixer.Fix(strAnswer, false, false);
                    }

                    // The "****" placeholder is replaced after the Arabic fix, so the player's
                    // name is inserted without passing through the fixer.
                    strAnswer = strAnswer.Replace("****", GlobalVariables.strMyName);


                    listBtnAnswers[i].gameObject.SetActive(true);
                    // Only shown buttons get the "Normal" trigger; hidden buttons get no trigger.
                    listBtnAnswers[i].GetComponent<Animator>().SetTrigger("Normal");

                    listBtnAnswers[i].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text
                        = strAnswer;
                }
                else
                {
                    listBtnAnswers[i].gameObject.SetActive(false);

                    listBtnAnswers[i].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "Answer"+i;
                }

            }

        }


        public void ShowChoiceserQuests()
        {
            // Same flow as ShowChoiceser, but on the quest panel and quest buttons. It forces
            // white text and sets no "Normal" trigger.
            choiceserTextHolder = choiceserQuest.transform.Find("TextHolder/PositionTexBox").gameObject;

            _menuManager.PlayOpenSingleAnimaton(choiceserQuest.GetComponent<Animator>());
            _textBox.btnNext.gameObject.SetActive(false);
            _textBox.ShowLine(null);
            _textBox.SetText(GlobalVariables.storyBook.GetCurrentQuestion().textLine);
            _actorManager.SetActor(GlobalVariables.storyBook.GetCurrentQuestion());
            _actorManager.CurrentActorStopTalk();
            _textBox.SetColor(Color.white);

            _blackCoverChoiceser.GetComponent<RectTransform>().anchoredPosition =
                Vector2.zero;//pomeranje Dialoga cloud
            actorText.GetComponent<CanvasGroup>().alpha = 0f;//pomeranje text dialoga

            List<Answer> answers = GlobalVariables.storyBook.GetListAnswer();
            for (int i = 0; i < 4; i++)
            {
                if (i < answers.Count)
                {
                    
                    string strAnswer = answers[i].textAnswer;
                    if (LanguageManager.chosenLanguage == "_ar" || LanguageManager.chosenLanguage == "_ir")// < (ar i ir)
                    {
                        GlobalVariables.SetTackaForArabian(ref strAnswer);
                        strAnswer = ArabicSupport.ArabicFixer.Fix(strAnswer, false, false);
                    }

                    strAnswer = strAnswer.Replace("****", GlobalVariables.strMyName);

                    listBtnAnswersQuest[i].gameObject.SetActive(true);

                    listBtnAnswersQuest[i].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text
                        = strAnswer;
                }
                else
                {
                    listBtnAnswersQuest[i].gameObject.SetActive(false);

                    listBtnAnswersQuest[i].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "Answer" + i;
                }

            }

        }

        IEnumerator AnswerAnimation() // play this after Sub Scene and Multiple scene only once.
        {
            // Waits one frame, then pauses 0.5 s before each active button's open animation.
            // Inactive buttons are skipped with no pause, so three active buttons take about 1.5
            // s.
            yield return null;
            for (int i = 0; i < listBtnAnswers.Count; i++)
            {
                if (listBtnAnswers[i].gameObject.activeSelf)
                {
                    yield return new WaitForSeconds(.5f);
                    _menuManager.PlayOpenSingleAnimaton(listBtnAnswers[i].GetComponent<Animator>());
                }
            }
        }
        public void AnswerAnimation(int i) // play this after each answer with next button
        {
            // i must be a valid index into listBtnAnswers.
            if (listBtnAnswers[i].gameObject.activeSelf)
            {
                _menuManager.PlayOpenSingleAnimaton(listBtnAnswers[i].GetComponent<Animator>());
            }
        }


        public void ChoseAnswerQuest(GameObject goBtn)
        {
            List<ActionStory> actionStoryList = null;
            
            // IndexOf returns -1 for a button not in the quest list. In that case no answer is
            // recorded and no actions run, but the panel still closes and the story still resumes.
            int answerId = listBtnAnswersQuest.IndexOf(goBtn);
            if (answerId >= 0)// safe guard
            {
                actionStoryList = GlobalVariables.storyBook.SetAnswer(answerId);
            }

            // Restores the parent that LateUpdate captured, then centres the text box and clears
            // its text.
            _textBox.transform.SetParent(oldChoiceserParent);
            _textBox.gameObject.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            _textBox.SetText(string.Empty);

            _blackCoverChoiceser.GetComponent<RectTransform>().anchoredPosition =
                new Vector2(0f, 3000f);
            actorText.GetComponent<CanvasGroup>().alpha = 1f;

            _menuManager.PlayStopSingleAnimaton(choiceserQuest.GetComponent<Animator>());
            _textBox.btnNext.gameObject.SetActive(true);
            
            // The line the book points at after SetAnswer is shown first. The answer's own actions
            // run after that line's actions.
            StartStory();


            if (actionStoryList != null)
            {
                foreach (ActionStory action in actionStoryList)
                {
                    _actionManager.DoAction(action);
                }
            }
        }


        public void ChoseAnswer(GameObject goBtn)
        {
            List<ActionStory> actionStoryList =null;

            // Only listBtnAnswers is searched, even when the clicked button sits under the quest
            // panel.
            int answerId = listBtnAnswers.IndexOf(goBtn);
            if (answerId >= 0)// safe guard
            {
                actionStoryList = GlobalVariables.storyBook.SetAnswer(answerId);
            }

            _textBox.transform.SetParent(oldChoiceserParent);
            _textBox.gameObject.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            _textBox.SetText(string.Empty);

            _blackCoverChoiceser.GetComponent<RectTransform>().anchoredPosition =
                new Vector2(0f, 3000f); //pomeranje Dialoga cloud
            actorText.GetComponent<CanvasGroup>().alpha = 1f; //pomeranje text dialoga

            // Closes the panel under the clicked button, chosen by the parent's name. Any parent
            // other than "ChoiceserQuest" closes the plain panel.
            if (goBtn.transform.parent.name == "ChoiceserQuest")
            {
                _menuManager.PlayStopSingleAnimaton(choiceserQuest.GetComponent<Animator>());
            }
            else
            {
                _menuManager.PlayStopSingleAnimaton(choiceser.GetComponent<Animator>());
            }

           
            _textBox.btnNext.gameObject.SetActive(true);

            StartStory();

            if (actionStoryList != null)
            {
                foreach (ActionStory action in actionStoryList)
                {
                    _actionManager.DoAction(action);
                }
            }
        }

        /// <summary>
        /// Finish all animation
        /// </summary>
        public void ConfirmChoseAnswer()
        {
            // Unlike ChoseAnswer, this records no answer, leaves actorText hidden, and does not
            // restore the text box's parent. After showing the current line, it resets the local
            // position of the actor "Me".
            _blackCoverChoiceser.GetComponent<RectTransform>().anchoredPosition =
                new Vector2(0f, 3000f); //pomeranje Dialoga cloud 
            actorText.GetComponent<CanvasGroup>().alpha = 0f; //pomeranje text dialoga
            _textBox.btnNext.gameObject.SetActive(true);

            

            StartStory();

            _actorManager.ResetLocalPosition("Me");
            

        }

        public void ShowChapterName()
        {
            // "Talk" is found by its full path, so it must be active. Transform.Find also reaches
            // inactive children, which is what lets the prolog be switched on here.
            GameObject prolog = GameObject.Find("Canvas/Panel/Talk").transform.Find("PrologHolder/BackgroundProlog").gameObject;
            prolog.SetActive(true);


            GameObject chapterName = GameObject.Find("Canvas/Panel/Talk").transform.Find("ChapterName").gameObject;
            chapterName.SetActive(true);

            // The Arabic fix depends on LanguageManager.chosenLanguage, but the dictionary key is
            // GeneralGlobalVariables.strMyLanguage. A key missing from dicNameLanguages throws
            // KeyNotFoundException.
            if (LanguageManager.chosenLanguage == "_ar" || LanguageManager.chosenLanguage == "_ir")// < (ar i ir)
            {
                chapterName.transform.Find("Holder/Text").GetComponent<UnityEngine.UI.Text>().text
                        = ArabicSupport.ArabicFixer.Fix(GlobalVariables.storyBook.GetCurrentChapter().dicNameLanguages[GeneralGlobalVariables.strMyLanguage], false, false);
            }
            else
            {
                chapterName.transform.Find("Holder/Text").GetComponent<UnityEngine.UI.Text>().text
                    = GlobalVariables.storyBook.GetCurrentChapter().dicNameLanguages[GeneralGlobalVariables.strMyLanguage];
            }

    
        }

        public void BallAnimation(string trigger)
        {
            Animator animator = GameObject.Find("Canvas/Panel/Talk/BasketballMoving/Ball").GetComponent<Animator>();

            // Only "Fly" fires the Fly trigger; any other string fires "Catch".
            if (trigger == "Fly")
            {
                animator.SetTrigger("Fly");
            }
            else
            {
                animator.SetTrigger("Catch");
            }
        }

        public void BallSetActive(string active)
        {
            GameObject ball = GameObject.Find("Canvas/Panel/Talk").transform.Find("BasketballMoving").gameObject;
            // Only the exact string "On" activates; any other value deactivates.
            ball.SetActive(active == "On");


        }
        
        public void PaperAnimation()
        {
            // This helper and the ones below only switch their object on; nothing in this class
            // switches them off.
            GameObject paper = GameObject.Find("Canvas/Panel/Talk").transform.Find("PaperFlaying").gameObject;
            paper.SetActive(true);
        }
        
        public void PhotoAnimation()
        {
            GameObject photo = GameObject.Find("Canvas/Panel/Talk").transform.Find("FoundPhoto").gameObject;
            photo.SetActive(true);
        }
        
        public void FoundItem()
        {
            GameObject item = GameObject.Find("Canvas/Panel/Talk").transform.Find("FoundItem").gameObject;
            item.SetActive(true);
        }
        
        public void FoundItem2()
        {
            GameObject item = GameObject.Find("Canvas/Panel/Talk").transform.Find("FoundItem2").gameObject;
            item.SetActive(true);
        }
        
        public void UnconsciousAnimation()
        {
            GameObject unconscious = GameObject.Find("Canvas/Panel/Talk").transform.Find("Unconscious").gameObject;
            unconscious.SetActive(true);
        }

        public void MomentAnimation()
        {
            // GameObject.Find only finds active objects, so an inactive "Moment" gives a null
            // reference.
            GameObject moment = GameObject.Find("Moment");
            moment.SetActive(true);
        }

        public void MomentAnimationStay(string active)
        {
            // Passes the raw string to the MomentHolder singleton.
            MomentHolder.instance.Toggle(active);
        }
        
        public void MomentAnimationShare()
        {
            GameObject momentShare = GameObject.Find("Canvas/Panel/Talk").transform.Find("MomentShare").gameObject;
            momentShare.SetActive(true);
        }

        public void ParticleOn(string onOff)
        {
            GameObject particle = GameObject.Find("Canvas/Panel/Talk/Particle");
            // EmissionModule setters write through to the particle system, so setting em.enabled
            // takes effect without reassigning the module. "On" enables emission and plays; any
            // other value disables it and stops.
            ParticleSystem.EmissionModule em = particle.GetComponentInChildren<ParticleSystem>().emission;
            if (onOff == "On")
            {
                particle.SetActive(true);
                em.enabled = true;
                particle.GetComponentInChildren<ParticleSystem>().Play();
            }
            else
            {
                em.enabled = false;
                particle.GetComponentInChildren<ParticleSystem>().Stop();
            }
                
        }
        
        public void MiniGame(string animalName)
        {
            // The static is set before SetActive(true), so it is already in place when activation
            // runs the mini game's Awake and OnEnable.
            MiniGameInScene.animalName = animalName;
            GameObject miniGame = GameObject.Find("Canvas/Panel/Talk").transform.Find("MiniGame").gameObject;
            miniGame.SetActive(true);
        }

        
        public void Sentinel(string active)
        {
            // Both sentinels under CanvasBack's background Image1 switch together: "On" shows
            // both, and anything else hides both.
            GameObject sentinel = GameObject.Find("CanvasBack/Panel/Background/Image1").transform.Find("Sentinel1").gameObject;
            sentinel.SetActive(active == "On");
            sentinel = GameObject.Find("CanvasBack/Panel/Background/Image1").transform.Find("Sentinel2").gameObject;
            sentinel.SetActive(active == "On");
        }
        
        public void ShowItem(string active)
        {
            // Shown only for "On"; any other value hides it.
            GameObject showItem = GameObject.Find("Canvas/Panel/Talk").transform.Find("ShowItem").gameObject;
            showItem.SetActive(active == "On");
        }

    }
}
