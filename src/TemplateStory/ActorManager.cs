/*
 * Keeps track of which story actor is on screen and drives the actor-related UI around it.
 * InitializeActorManager has to run before anything else: it caches scene objects found by fixed
 * paths, fills dicActors by mapping each story-book actor key to a scene object, hides every actor
 * and applies the player's avatar look. For each dialogue line SetActor calls ShowActor, which
 * opens the requested actor and stops all others, moves the actor camera when the framed character
 * changes and refreshes the speaker name label on the "Text" actor. SetActor then sets emotion and
 * talking. Other public methods fire one-off effects such as phone and chat animations, a clock
 * sweep, kiss and flower overlays and avatar clothing. State between calls lives in currentActor,
 * lastShowActor, the pending actor/animMode pair and the shared GlobalVariables.actorToShow and
 * strAnimActor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TemplateStory;
using ArabicSupport;
using UnityEngine.EventSystems;



namespace TemplateStory
{
    public class ActorManager : MonoBehaviour
    {

        public List<Sprite[]> tex_Actor;
        /// <summary>
        /// Key last passed to ShowActor; after CloseAll it is "none", so GetCurrentActor then
        /// returns null unless "none" is a key.
        /// </summary>
        string currentActor = "none";
        /// <summary>
        /// Name label text from the previous line; when the next line's label differs, the label is
        /// hidden and shown again after 0.3 s.
        /// </summary>
        string lastActorName = string.Empty;
        Dictionary<string, GameObject> dicActors;
        MenuManager _menuManager;
        Animator anim_background;
        StoryManager _storyManager;
        GameObject actorCamera;
        /// <summary>
        /// False until the first label text is recorded, so the first speaker's name appears
        /// without the delay.
        /// </summary>
        bool firstSetName = false;



        //ANIMACIJA  za CLOCK
        int animaH, animaMin;
        /// <summary>
        /// Pending overlay request: the actor key and mode stored by KissAnimation or
        /// FlowerAnimation, where "none" means nothing is pending.
        /// </summary>
        string actor = "none";
        string animMode = "none";
        /// <summary>
        /// Actor saved by ShowCurrentActor(false) and shown again by ShowCurrentActor(true).
        /// </summary>
        string lastShowActor = "none";

        public void InitializeActorManager()
        {
            // Each lookup uses GameObject.Find, which sees only active objects; a missing object
            // makes the chained GetComponent throw.
            _menuManager = GameObject.Find("Canvas").GetComponent<MenuManager>();
            anim_background = GameObject.Find("CanvasBack/Panel/Background").GetComponent<Animator>();
            _storyManager = GameObject.Find("Aplikacija").GetComponent<StoryManager>();

            actorCamera = GameObject.Find("Actor Camera");

            // The string "null" marks that the camera frames no character; ShowActor compares
            // against it to pick camera moves.
            GlobalVariables.actorToShow = "null";
            //Container za actorsove
            dicActors = new Dictionary<string, GameObject>();
            // Each key is searched in three places in turn: a direct child "Actor_<key>" of the
            // Talk panel, the same name under Talk/ActorHolder, then the first child of
            // Actors/<key>. For key "Me" that is Actor_Me, then ActorHolder/Actor_Me, then the
            // first child of Actors/Me.
            foreach (string key in GlobalVariables.storyBook.dicActorsData.Keys)
            {
                Transform actorHolder = GameObject.Find("Canvas/Panel/Talk").transform;
                Transform actorChild = actorHolder.Find("Actor_" + key);
                if (actorChild == null)
                {
                    actorHolder = GameObject.Find("Canvas/Panel/Talk/ActorHolder").transform;
                    actorChild = actorHolder.Find("Actor_" + key);
                }
                if (actorChild == null)
                {
                    actorHolder = GameObject.Find("Actors").transform;
                    actorChild = actorHolder.Find(key);
                    // Transform.Find checks direct children only; the Actors/<key> holder must
                    // have at least one child, or GetChild(0) throws.
                    actorChild = actorChild ? actorChild.GetChild(0) : null;
                }

                if (actorChild)
                {
                    dicActors.Add(key, actorChild.gameObject);
                }
                else
                {
                    // Keys without a scene object are left out of dicActors, so later
                    // dicActors[key] lookups for them throw KeyNotFoundException.
                    Debug.LogWarning("Nema ga odgovarajuci actor : _" + key + "_");
                }
            }
            // CloseAll needs a "Text" entry in dicActors, since ShowActor reads its Name child
            // after hiding everything.
            CloseAll();
            SetStartActorText();
            SetStartActorMe();
        }
        //Ova funkcija je konstanta i postavlja da je vidljiv actor text
        public void SetStartActorText()
        {
            Transform actorHolder = GameObject.Find("Actors").transform;
            // Every direct child of Actors is parked at local (0, 50, 0).
            foreach (Transform actorChild in actorHolder)
            {
                actorChild.localPosition = new Vector3(0, 50, 0);
            }

            GameObject actorText = GameObject.Find("Canvas/Panel/Talk/Actor_Text");
            Transform actorTextTransform = actorText != null ? actorText.transform : null;
            // Actor_Text is optional here; when found, the text box is moved onto it and its
            // CanvasGroup is made visible and clickable.
            if (actorTextTransform != null)
            {
                _storyManager._textBox.SetPosition(actorTextTransform);
                actorTextTransform.GetComponent<CanvasGroup>().alpha = 1;
                actorTextTransform.GetComponent<CanvasGroup>().blocksRaycasts = true;
                actorTextTransform.GetComponent<CanvasGroup>().interactable = true;
            }
        }
        // postavlja kosa i boju kose
        public void SetStartActorMe()
        {
            Scene current_scene = SceneManager.GetActiveScene();
            // The avatar is not dressed in the EditorCharacter scene.
            if (current_scene.name != "EditorCharacter")
            {
                if (GameObject.Find("Actors/Me/Me") != null)
                {
                    // Me gets every saved avatar setting; Mom further down only gets the saved
                    // skin color.
                    ActorControl meSkinControlScript = GameObject.Find("Actors/Me/Me").GetComponent<ActorControl>();
                    meSkinControlScript.SetHair(GlobalVariables.GetAvatartHairType());
                    meSkinControlScript.SetHairColor(GlobalVariables.GetAvatartHairColor());
                    meSkinControlScript.SetEyeColor(GlobalVariables.GetAvatartEyeColor().col);
                    meSkinControlScript.SetSkinColor(GlobalVariables.GetAvatartSkinColor().col);
                    meSkinControlScript.SetLipsColor(GlobalVariables.GetAvatartLipsColor().col);
                    
                    string bgAvatarClothes = GlobalVariables.GetAvatartClothesTypeKey();
                    // An unset currentChapter counts as chapter 1.
                    int chapter = PlayerPrefs.GetInt("currentChapter", defaultValue: 1);
                    // Before chapter 10, saved clothes keys "6", "7" and "8" fall back to "0".
                    // With chapter 3 and key "7", Me wears "0"; with chapter 12, Me wears "7".
                    // Only the local copy changes, not the stored value.
                    if (chapter < 10)
                    {
                        if (bgAvatarClothes == "8" || bgAvatarClothes == "6" || bgAvatarClothes == "7")
                        {
                            bgAvatarClothes = "0";
                        }
                    }
                    meSkinControlScript.SetClothes(bgAvatarClothes);
                    meSkinControlScript.SetAccessories(GlobalVariables.GetAvatartHairAccessories());
                }
                if (GameObject.Find("Actors/Mom/Mom") != null)
                {
                    ActorControl momSkinControlScript = GameObject.Find("Actors/Mom/Mom").GetComponent<ActorControl>();
                    momSkinControlScript.SetSkinColor(GlobalVariables.GetAvatartSkinColor().col);
                }                
            }
        }

        //Ova funkcija zatvara sve actors
        //Postavlja na default poziciju
        public void CloseAll()
        {
            // A name matching no key opens nothing, so every actor goes through the stop branch of
            // ShowActor.
            ShowActor("none");
        }
        //Ova funkcija prima ime actora i sve ostale zatvara a aktvira samo prosledjeni
        public void ShowActor(string name)
        {
            Debug.Log("actorCamera move");
            // At most one key can match name. That actor is opened, and every other one has its
            // open animation and extra animations stopped.
            foreach (string key in dicActors.Keys)
            {
                if (name == key)
                {
                    // Actors with an ActorControl are framed by the actor camera; others, such as
                    // panels, are shown through their own open animation.
                    if (dicActors[key].GetComponent<ActorControl>() != null)
                    {

                        _storyManager.actorText.GetComponent<CanvasGroup>().alpha = 1;
                        // The camera only moves when the framed actor changes. Showing the same
                        // one again just finishes the text box scale animation and sets its scale
                        // to 1.
                        if (GlobalVariables.actorToShow != key)
                        {
                            string moveCameraDir = "Left";
                            // Direction rule: from no framed actor, "Me" gives Right and others
                            // give Left; from "Me" it is Left; from another actor, "Me" gives
                            // Right and anyone else gives RightOld. For example, X then Me fires
                            // MoveCameraRight, and X then Y fires MoveCameraRightOld.
                            if (GlobalVariables.actorToShow != "null")
                            {
                                if (GlobalVariables.actorToShow == "Me")
                                {
                                    moveCameraDir = "Left";
                                }
                                else
                                {
                                    if (name == "Me")
                                    {
                                        moveCameraDir = "Right";
                                    }
                                    else
                                    {
                                        moveCameraDir = "RightOld";
                                    }
                                }

                            }
                            else
                            {
                                if (key == "Me")
                                {
                                    moveCameraDir = "Right";
                                }
                                else
                                {
                                    moveCameraDir = "Left";
                                }

                            }

                            GlobalVariables.actorToShow = key;
                            actorCamera.GetComponent<Animator>().SetTrigger("MoveCamera" + moveCameraDir);

                        }
                        else
                        {
                            _storyManager._textBox.AnimScaleFinish();
                            _storyManager._textBox.GetComponent<RectTransform>().localScale = Vector3.one;
                        }

                    }
                    else
                    {
                        // The shared actor text is visible only when the story data has this key
                        // with isTextOnMe false; otherwise its alpha drops to 0.
                        if (GlobalVariables.storyBook.dicActorsData.ContainsKey(key) && !GlobalVariables.storyBook.dicActorsData[key].isTextOnMe)
                        {
                            _storyManager.actorText.GetComponent<CanvasGroup>().alpha = 1;
                        }
                        else
                        {
                            _storyManager.actorText.GetComponent<CanvasGroup>().alpha = 0;
                        }

                        // Leaving a framed character moves the camera back, Left if it was "Me"
                        // and Right otherwise, and clears the framed actor to "null".
                        if (GlobalVariables.actorToShow != "null")
                        {
                            string moveCameraDir = "Left";
                            if (GlobalVariables.actorToShow == "Me")
                            {
                                moveCameraDir = "Left";
                            }
                            else
                            {
                                moveCameraDir = "Right";
                            }
                            GlobalVariables.actorToShow = "null";
                            actorCamera.GetComponent<Animator>().SetTrigger("MoveCamera" + moveCameraDir);
                        }
                        // When the open animation call returns false, the text box scale animation
                        // is finished directly.
                        bool isMove = _menuManager.PlayOpenSingleAnimaton(dicActors[key].GetComponent<Animator>());
                        if (!isMove)
                        {
                            _storyManager._textBox.AnimScaleFinish();
                            _storyManager._textBox.GetComponent<RectTransform>().localScale = Vector3.one;
                        }
                    }
                }
                else
                {
                    _menuManager.PlayStopSingleAnimaton(dicActors[key].GetComponent<Animator>());
                    AnimationActorStop(dicActors[key].transform);
                }

            }
            currentActor = name;
            // The speaker label is the Name child of the "Text" actor; both must exist or this
            // throws.
            GameObject objName = dicActors["Text"].transform.Find("Name").gameObject;
            // A known actor whose data has isTextOnMe false gets no name label. Clearing
            // lastActorName makes the next shown name count as a change.
            if (GlobalVariables.storyBook.dicActorsData.ContainsKey(currentActor) && !GlobalVariables.storyBook.dicActorsData[currentActor].isTextOnMe)
            {
                objName.SetActive(false);
                lastActorName = string.Empty;
            }
            else
            {
                // Me shows the player's own name, always passed through ArabicFixer. Other actors
                // show their localized name, or the key itself when none exists, fixed only for
                // "_ar" and "_ir".
                if (name == "Me")
                {
                    objName.GetComponentInChildren<Text>().text = ArabicFixer.Fix(GlobalVariables.strMyName, false, false);

                }
                else
                {
                    if (GlobalVariables.storyBook.dicActorsData.ContainsKey(currentActor)
                    && GlobalVariables.storyBook.dicActorsData[currentActor].dicNames.ContainsKey(LanguageManager.chosenLanguage))
                    {
                        name = GlobalVariables.storyBook.dicActorsData[currentActor].dicNames[LanguageManager.chosenLanguage];
                    }

                    if (LanguageManager.chosenLanguage == "_ar" || LanguageManager.chosenLanguage == "_ir")
                    {
                        name = ArabicFixer.Fix(name, false, false);
                    }

                    objName.GetComponentInChildren<Text>().text = name;
                }

                // The first recorded name is shown at once rather than blinking.
                if (!firstSetName)
                {
                    lastActorName = objName.GetComponentInChildren<Text>().text;
                    firstSetName = true;
                }

                // A new speaker name hides the label and enables it again after 0.3 s through
                // EnableName; the same name shows it at once. Me then Me keeps the label steady,
                // while Me then another actor makes it blink.
                if (lastActorName != objName.GetComponentInChildren<Text>().text)
                {
                    lastActorName = objName.GetComponentInChildren<Text>().text;
                    objName.SetActive(false);
                    StartCoroutine(EnableName(objName));
                }
                else
                {
                    objName.SetActive(true);
                }
            }
            // After CloseAll the label reads "none", because an unknown key is shown as itself, so
            // it is blanked here.
            if (objName.GetComponentInChildren<Text>().text == "none")
            {
                objName.GetComponentInChildren<Text>().text = string.Empty;
            }

        }
        IEnumerator EnableName(GameObject actorName)
        {
            // WaitForSeconds uses scaled time, so the delay stretches or halts with
            // Time.timeScale.
            yield return new WaitForSeconds(0.3f);
            actorName.SetActive(true);
        }
        IEnumerator Test()
        {
            yield return new WaitForSeconds(0.01f);
            _menuManager.PlayOpenSingleAnimaton(_storyManager._textBox.GetComponent<Animator>());
        }
        //Ova funkcija konvertuje text u sprite
        public void SetActor(Line _line)
        {
            try
            {
                // Unknown keys are only logged; nothing is shown.
                if (dicActors.ContainsKey(_line.actor))
                {
                    ShowActor(_line.actor);
                    // The background is set after the actor is shown.
                    BackgroundSet(_line.actor);
                    // Keys containing "Narator" get no emotion or talking update.
                    if (!_line.actor.Contains("Narator"))
                    {
                        // Rigged actors switch emotion through ActorControl and start talking
                        // unless the line text begins with '#'. For example, "#sigh" changes the
                        // emotion but skips Talk(true).
                        if (GlobalVariables.storyBook.dicActorsData[_line.actor].isAnima2D)
                        {
                            ActorControl actorControlScript = dicActors[_line.actor].GetComponent<ActorControl>();
                            actorControlScript.ChangeEmotion(_line.emotion.ToString());
                            if (!(_line.textLine.Length > 0 && _line.textLine[0] == '#'))
                            {
                                actorControlScript.Talk(true);
                            }

                        }
                        else
                        {
                            // Sprite actors show the emotion sprite on their "emotion" child
                            // Image, hiding that Image when no sprite is returned.
                            Sprite emotionSprite = GlobalVariables.GetSpriteEmotion(_line.emotion.ToString(),
                        GlobalVariables.storyBook.dicActorsData[_line.actor]);
                            if (emotionSprite)
                            {
                                dicActors[_line.actor].transform.Find("emotion").GetComponent<Image>().enabled = true;
                                dicActors[_line.actor].transform.Find("emotion").GetComponent<Image>().sprite = emotionSprite;
                            }
                            else
                            {
                                dicActors[_line.actor].transform.Find("emotion").GetComponent<Image>().enabled = false;
                            }
                        }

                    }

                }
                else
                {
                    Debug.LogError("Ne postoji actor : -" + _line.actor + "-");
                }

            }
            catch
            {
                // Any exception, such as a missing component, child or story data entry, is logged
                // and swallowed; steps already done stay in effect.
                Debug.LogError("GLUMAC GRESAN: " + _line.actor);
            }





        }
        public void CurrentActorStopTalk()
        {
            try
            {
                // When currentActor is "none" or absent from the story data, the lookup throws and
                // is only logged.
                if (GlobalVariables.storyBook.dicActorsData[currentActor].isAnima2D)
                {
                    ActorControl actorControlScript = dicActors[currentActor].GetComponent<ActorControl>();
                    actorControlScript.Talk(false);
                }

            }
            catch
            {
                Debug.LogError("GLUMAC Talk: " + currentActor);
            }
        }

        public GameObject GetActor(string name)
        {
            // Unknown names return null rather than throwing.
            if (dicActors.ContainsKey(name))
            {
                return dicActors[name];
            }
            return null;
        }
        public GameObject GetCurrentActor()
        {
            return GetActor(currentActor);
        }
        public GameObject GetActorForTextBox()
        {
            // The "Text" actor is the Actor_Text panel (actors are keyed by story key).
            GameObject actorHolder = GetActor("Text");
            // Without a "Text" key GetActor returns null and these lines throw; otherwise the
            // panel is made visible and clickable.
            actorHolder.GetComponent<CanvasGroup>().alpha = 1;
            actorHolder.GetComponent<CanvasGroup>().blocksRaycasts = true;
            actorHolder.GetComponent<CanvasGroup>().interactable = true;
            return actorHolder;
        }
        //Funkcija koja postavlja pozadinu u zavisnosti od sagovornika
        public void BackgroundSet(string name)
        {
            // The choice comes from the CanvasBack tag; name is only used in the error log.
            switch (GameObject.Find("CanvasBack").tag)
            {
                case "Center":
                    // Each trigger fires only when the animator is not already in the matching
                    // state, so repeated lines do not restart the move. For example, tag "Left"
                    // fires goLeftCenter unless the state is CenterToLeft.
                    if (!anim_background.GetCurrentAnimatorStateInfo(0).IsName("Center"))
                    {
                        anim_background.SetTrigger("goCenter");
                    }
                    break;

                case "Left":
                    if (!anim_background.GetCurrentAnimatorStateInfo(0).IsName("CenterToLeft"))
                    {
                        anim_background.SetTrigger("goLeftCenter");
                    }
                    break;

                case "Right":
                    if (!anim_background.GetCurrentAnimatorStateInfo(0).IsName("CenterToRight"))
                    {
                        anim_background.SetTrigger("goRightCenter");
                    }
                    break;

                default:
                    Debug.LogError("BackgroundSet - invalid TAG : " + name);
                    break;

            }
        }
        public void MoveActor(string actorName, float pomeraj)
        {
            // Shifts only local x: x 10 with pomeraj -3 becomes 7. An unknown actorName throws
            // from the dictionary index.
            Transform child = dicActors[actorName].transform;
            if (transform != null)
            {
                child.localPosition = new Vector3(child.localPosition.x + pomeraj, child.localPosition.y, child.localPosition.z);
            }
            else
            {
                Debug.LogError("MoveActor( " + actorName + ", " + pomeraj.ToString() + ")");
            }

        }

        public void ResetLocalPosition(string actorName)
        {
            Transform child = dicActors[actorName].transform;
            if (transform != null)
            {
                // The actor needs an ActorControl; the reset itself is done there.
                child.GetComponent<ActorControl>().ResetLocalPosition();
            }
            else
            {
                Debug.LogError("ResetLocalPosition( " + actorName + ")");
            }

        }


        public void ChangeClothes(string typeClothe, string actorName)
        {
            // Only "Me" is handled. The choice is also saved through SetAvatartClothesType, so the
            // next SetStartActorMe applies it, subject to the chapter rule.
            if (actorName == "Me")
            {
                ActorControl meSkinControlScript = GameObject.Find("Actors/Me/Me").GetComponent<ActorControl>();
                meSkinControlScript.SetClothes(typeClothe);

                GlobalVariables.SetAvatartClothesType(typeClothe);
            }

        }
        public void ChangeHairStyle(string typeHair, string actorName)
        {
            Debug.Log("Menjam hairstyle, promeniti sprite : " + typeHair);
            int spriteIndex = (int)GlobalEnum.GetEnumType(typeHair, typeof(GlobalEnum.HairType)) + 1;
            ActorControl meSkinControlScript = dicActors[actorName].GetComponent<ActorControl>();

        }





        //Otvaranje animacija koje salje autor
        // koristi se za telefone otvraanje i pozivanje
        public void AnimationActor(Transform currActor)
        {
            // strAnimActor is a one-shot command: it is matched against the actor's object name
            // and then reset to "none", so it runs once. For example, "SMSnotif" on an object
            // whose name contains "SMS" fires the Phone child's notification trigger.
            if (GlobalVariables.strAnimActor != "none")
            {
                Debug.Log("+++++++++++Pustamo animaciju : " + GlobalVariables.strAnimActor);
                if (GlobalVariables.strAnimActor == "SMSnotif" && currActor.name.Contains("SMS"))
                {
                    currActor.Find("Phone").GetComponent<Animator>().SetTrigger("notification");
                }
                else if (GlobalVariables.strAnimActor == "SMSopen" && currActor.name.Contains("SMS"))
                {
                    currActor.Find("Phone").GetComponent<Animator>().SetTrigger("open");
                }
                else if (GlobalVariables.strAnimActor == "SMSMe" && currActor.name.Contains("Chat"))
                {
                    currActor.Find("Phone").GetComponent<SMSManager>().AddMessage(true);
                }
                else if (GlobalVariables.strAnimActor == "SMSOther" && currActor.name.Contains("Chat"))
                {
                    currActor.Find("Phone").GetComponent<SMSManager>().AddMessage(false);
                }
                else if (GlobalVariables.strAnimActor == "InCall" && currActor.name.Contains("Phone"))
                {
                    currActor.Find("Phone").GetComponent<PhoneManager>().InCall(true);
                }
                else if (GlobalVariables.strAnimActor == "Call" && currActor.name.Contains("Phone"))
                {
                    currActor.Find("Phone").GetComponent<PhoneManager>().InCall(false);
                }
                else if (GlobalVariables.strAnimActor == "Phone" && currActor.name.Contains("Phone"))
                {
                    _menuManager.PlayOpenSingleAnimaton(currActor.Find("Phone").GetComponent<Animator>());
                }
                else if (GlobalVariables.strAnimActor == "LaylaMaramaOn")
                {
                    // The scarf commands ignore currActor and need a "Layla" key with that sprite
                    // path.
                    dicActors["Layla"].transform.Find("AnimaHolder/Layla/Sprites/LaylaScarf").GetComponent<SkinnedMeshRenderer>().enabled=true;
                }
                else if (GlobalVariables.strAnimActor == "LaylaMaramaOff")
                {
                    dicActors["Layla"].transform.Find("AnimaHolder/Layla/Sprites/LaylaScarf").GetComponent<SkinnedMeshRenderer>().enabled = false;
                }
                
                else if (GlobalVariables.strAnimActor == "Money" && currActor.name == "Actor_Ana")
                {
                    currActor.Find("Money").GetComponent<ParticleSystem>().Stop();
                    // Stopping before Play restarts the money burst even while it is still
                    // playing.
                    currActor.Find("Money").GetComponent<ParticleSystem>().Play();
                }
                else
                {
                    Debug.LogError("Neodgovarajuci format funkcije : " + GlobalVariables.strAnimActor + " - za Glumca: " + currActor.name);
                }
                // The reset also happens when no branch matched.
                GlobalVariables.strAnimActor = "none";
            }
            else
            {
                Debug.Log("Neman dodatnih animacija.");
            }
        }
        public void AnimationActorCurrActor()
        {
            // With no current actor GetCurrentActor returns null and this throws.
            AnimationActor(GetCurrentActor().transform);
        }

        //Gasimo sve dodatne animacije na trenutnom actoru
        void AnimationActorStop(Transform currActor)
        {
            // Only these named actors have extra animations to stop; any other object is left as
            // is.
            if (currActor.name == "Actor_Narator_Clock")
            {
                _menuManager.PlayStopSingleAnimaton(currActor.Find("HolderTexBox/Image/Shadow/Clock").GetComponent<Animator>());
            }
            else if (currActor.name.Contains("Phone"))
            {
                _menuManager.PlayStopSingleAnimaton(currActor.Find("Phone").GetComponent<Animator>());
            }
            else if (currActor.name == "Actor_Me")
            {
                _menuManager.PlayStopSingleAnimaton(currActor.Find("HolderTexBox/Cloud").GetComponent<Animator>());
            }
            else if (currActor.name == "Actor_Narator_SchoolBell")
            {
                _menuManager.PlayStopSingleAnimaton(currActor.Find("HolderTexBox/Image/Shadow").GetComponent<Animator>());
            }
        }

        //CLOCK Animacija


        public void ClockSet(int h, int min)
        {
            GameObject currActor = GetCurrentActor();
            Transform clock = currActor != null ? currActor.transform.Find("HolderTexBox/Image/Shadow/Clock") : null;
            if (clock == null)
            {
                // When no actor is shown or the current one has no clock, the running sweep stops.
                StopCoroutine("AnimaClock");
                return;
            }
            // The hour hand ("mala") turns 30 degrees per hour plus half a degree per minute, and
            // the minute hand ("velika") turns 6 degrees per minute. Both use 360 minus the angle,
            // so they run clockwise; at 3:30 that is 255 and 180 degrees about z.
            RectTransform hand = clock.Find("mala").GetComponent<RectTransform>();
            hand.localRotation = new Quaternion(0f, 0f, 0f, 0f);
            hand.Rotate(new Vector3(0f, 0f, 360f - 30f * (h + min / 60f)));

            hand = clock.Find("velika").GetComponent<RectTransform>();
            hand.localRotation = new Quaternion(0f, 0f, 0f, 0f);
            hand.Rotate(new Vector3(0f, 0f, 360f - (6f * min)));
        }
        public void AnimationClock(bool onOff)
        {
            // The counters restart at 0:00 and any running sweep stops before a new one may start.
            // The coroutine is started by name so the string StopCoroutine can stop it.
            animaH = 0;
            animaMin = 0;
            StopCoroutine("AnimaClock");
            if (onOff)
            {
                StartCoroutine("AnimaClock");
            }
        }
        IEnumerator AnimaClock()
        {
            ClockSet(animaH, animaMin);
            yield return null;
            // After showing 0:00 for one frame, the sweep advances one minute per step until
            // animaH reaches 40, which is 2400 steps. Each WaitForSeconds resumes on a later
            // frame, so a step takes at least one frame.
            while (animaH < 40)
            {
                animaMin++;
                if (animaMin == 60)
                {
                    animaH++;
                    animaMin = 0;
                }
                ClockSet(animaH, animaMin);
                yield return new WaitForSeconds(0.005f);
            }

        }

        //Da sklonmo sa ekrana da se ne bri bi se dodeli da je ChoiceAnswerHolder = this.gameObject.transform.parent.GetChild(0);
        public void FinishAnimationClock()
        {
            GameObject blackCoverChoiceser = GameObject.Find("Talk").transform.Find("BlackCoverChoiceser").gameObject;
            // The cover is moved off screen to anchored y 2000 instead of being deactivated, so it
            // keeps its active state and sibling index; "Talk" must be active to be found.
            blackCoverChoiceser.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 2000f);
        }


        //KisAnimation
        //pokrece se kad autor zada da se pusti animacija
        public void KissAnimation(string actor, string animMode)
        {
            // Move runs immediately and clears the request; any other mode stays pending until
            // CheckFinishChoiceser runs it.
            this.actor = actor;
            this.animMode = animMode;
            if (animMode == "Move")
            {
                KissAnimation();
                this.actor = "none";
                this.animMode = "none";
            }
        }

        //da se ne bi premestio pre nego sto FirstView zavrsi svoju aimaciju i sklonio se sa ekrana
        public void CheckFinishChoiceser()
        {
            if (actor != "none")
            {
                KissAnimation();
                actor = "none";
                animMode = "none";
            }
        }
        //A funkcija pokrece animaciju ljubljenja
        public void KissAnimation()
        {
            // Kiss, Slap and Push set the overlay animator's integer "mode" to 1, 2 and 3. Every
            // case brings the Me_<actor> overlay to the front of Talk, and an unknown mode does
            // nothing.
            switch (animMode)
            {
                case "Move":
                    // A "Me_<actor>" object must exist under Talk; it may be inactive.
                    GameObject.Find("Canvas/Panel/Talk").transform.Find("Me_" + actor).gameObject.SetActive(true);
                    // Once activated, the overlay becomes visible to GameObject.Find, which skips
                    // inactive objects.
                    GameObject.Find("Canvas/Panel/Talk/Me_" + actor).transform.SetAsLastSibling();
                    break;
                case "Kiss":
                    GameObject.Find("Canvas/Panel/Talk/Me_" + actor).GetComponent<Animator>().SetInteger("mode", 1);
                    GameObject.Find("Canvas/Panel/Talk/Me_" + actor).transform.SetAsLastSibling();

                    break;
                case "Push":
                    GameObject.Find("Canvas/Panel/Talk/Me_" + actor).GetComponent<Animator>().SetInteger("mode", 3);
                    GameObject.Find("Canvas/Panel/Talk/Me_" + actor).transform.SetAsLastSibling();
                    break;
                case "Slap":
                    GameObject.Find("Canvas/Panel/Talk/Me_" + actor).GetComponent<Animator>().SetInteger("mode", 2);
                    GameObject.Find("Canvas/Panel/Talk/Me_" + actor).transform.SetAsLastSibling();
                    break;
            }
        }

        public void ShowCurrentActor(bool isShow)
        {

            if (isShow)
            {
                // Showing restores the actor hidden by the last ShowCurrentActor(false) and moves
                // the text box back onto the Text actor with empty text.
                ShowActor(lastShowActor);

                _storyManager._textBox.SetPosition(GetActorForTextBox().transform);

                _storyManager._textBox.SetText(string.Empty);
                // Me_Steven, or else Me_Michael, is sent behind the other Talk children. With
                // neither present, Flower_Pedro must exist under Talk, since it is switched off.
                if (GameObject.Find("Canvas/Panel/Talk/Me_Steven") != null)
                {
                    GameObject.Find("Canvas/Panel/Talk/Me_Steven").transform.SetAsFirstSibling();
                }
                else if (GameObject.Find("Canvas/Panel/Talk/Me_Michael") != null)
                {
                    GameObject.Find("Canvas/Panel/Talk/Me_Michael").transform.SetAsFirstSibling();
                }
                else
                {
                    GameObject.Find("Canvas/Panel/Talk").transform.Find("Flower_Pedro").gameObject.SetActive(false);
                }
            }
            else
            {

                // Hiding remembers the current actor, docks the text box at the Text actor's
                // HolderTexBox/PositionTexBox at anchored zero, clears it and closes every actor.
                lastShowActor = currentActor;
                _storyManager._textBox.transform.SetParent(GetActorForTextBox().transform.Find("HolderTexBox/PositionTexBox"));
                _storyManager._textBox.transform.SetAsLastSibling();
                _storyManager._textBox.gameObject.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

                _storyManager._textBox.SetText(string.Empty);
                CloseAll();
            }
        }



        //Animacija za cveece
        //pokrece se kad autor zada da se pusti animacija
        public void FlowerAnimation(string actor, string animMode)
        {
            // The pair is not cleared here, so a later CheckFinishChoiceser still passes it to
            // KissAnimation.
            this.actor = actor;
            this.animMode = animMode;
            FlowerAnimation();
        }

        //A funkcija pokrece animaciju cveca
        public void FlowerAnimation()
        {
            // Transform.Find on Talk reaches the Flower_<actor> child even when it is inactive;
            // once active it is brought to the front.
            GameObject.Find("Canvas/Panel/Talk").transform.Find("Flower_" + actor).gameObject.SetActive(true);
            GameObject.Find("Canvas/Panel/Talk/Flower_" + actor).transform.SetAsLastSibling();
        }

        public void SetBowMe(string active)
        {
            // The string is handed to ActorControl as is; Actors/Me/Me must exist.
            ActorControl meWeaponControl = GameObject.Find("Actors/Me/Me").GetComponent<ActorControl>();
            meWeaponControl.SetMeBowWepon(active);
        }

        public void SetHelmetHiro(string active)
        {
            // Same pass-through for Hiro; Actors/Hiro/Hiro must exist.
            ActorControl hiroControl = GameObject.Find("Actors/Hiro/Hiro").GetComponent<ActorControl>();
            hiroControl.SetHiroHelmet(active);
        }

    }
}
