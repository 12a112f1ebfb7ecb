/*
 * Test and editor helpers for the story template. Static methods reset PlayerPrefs, save
 * screenshots, copy action markup to the clipboard, and walk GameObject hierarchies depth-first to
 * add, find or remove components. The instance side drives the test buttons in the MainMenu scene:
 * the static chapNum picks a chapter, and RefreshTestBtnName labels one button per scene. Choosing
 * a scene writes the story position into both GlobalVariables.storyBook and PlayerPrefs, then
 * RefreshTestStoryItemBtn shows one button per story item. Item counts come from
 * Parser.storyItemNum after Parser.ReadXMLScene and are cached per scene name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace TemplateStory
{
    public class HelpTest : MonoBehaviour
    {
        /// <summary>
        /// Static so the selected chapter survives scene reloads; -1 means none is chosen yet, and
        /// Start replaces it with the last chapter.
        /// </summary>
        private static int chapNum = -1;
        public int experience;
        private Button chapBtn;
        /// <summary>
        /// Story item counts keyed by trimmed scene name, created lazily by isShowStoryItem.
        /// </summary>
        private Dictionary<string, int> dicsShowStoryItem;

        public static void ResetPlayerPrefs()    // RETURN PlayerPrefs to defult value;
        {
            Debug.Log("ResetPlayerPrefs");
            // Wipes every key, including "RemoveAds" and "choosenLanguage", which are read
            // elsewhere; Save then writes the empty state to disk.
            PlayerPrefs.DeleteAll();

            PlayerPrefs.Save();
        }

        public static void UnlockAll()
        {
            Debug.Log("!!!Unlock All!!!");
        }

        public static void DailyRewardAllFinished()
        {
            Debug.Log("!!! DailyRewardsAll !!!");
        }


		// Screen Shot
		public static void SaveScreenShoot()
		{
			// The folder lives under Application.dataPath and is created on first use.
			string pathToProjectRoot = Application.dataPath +"/DataSave";

				if (!Directory.Exists(pathToProjectRoot))
					{
						Directory.CreateDirectory(pathToProjectRoot);
					}

			// The name is built from local time parts without zero padding, so at most one
			// distinct file is made per second.
			string path =  Application.dataPath + "/DataSave"+ "/scr_" + DateTime.Now.Year + "_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second + ".png";


			// Unity writes the capture at the end of the frame, so the file may not exist yet when
			// the log line runs.
			ScreenCapture.CaptureScreenshot(path);
			Debug.Log("--- TakeScreenShot : " +path);
		}

        public static void AddScriptToGuiElements(GameObject root)
        {
            // Iterates the direct children and recurses, so every descendant is checked but the
            // root itself is not; a second call adds another copy of the component to each match.
            foreach (Transform child in root.transform)
            {
                var childObject = child.gameObject;

                if (childObject.GetComponent<Button>() != null ||
                    childObject.GetComponent<Slider>() != null ||
                    childObject.GetComponent<ScrollRect>() != null ||
                    childObject.GetComponent<Scrollbar>() != null)
                {
                    childObject.AddComponent<ScrollBarDisableRotOfModel>();
                }

                AddScriptToGuiElements(childObject);
            }
        }


        public static GameObject CheckInfinityError(GameObject root)
        {
            foreach (Transform child in root.transform)
            {
                var childObject = child.gameObject;
                
                // Pre-order search: a node is tested before its children, and the first hit
                // anywhere ends the whole walk.
                if(childObject.GetComponent<SkinnedMeshRenderer>() != null)
                {
                    var renderer = childObject.GetComponent<SkinnedMeshRenderer>();
                    // Only the x coordinate of the bounds centre is tested for NaN.
                    if(float.IsNaN(renderer.bounds.center.x))
                    {
                        return childObject;
                    }
                        
                }

                var warningObj = CheckInfinityError(childObject);
                if(warningObj != null)
                {
                    return warningObj;
                }
            }
            // Returns null when no descendant matches.
            return null;
        }
        
        public static GameObject CheckSpringManager(GameObject root)
        {
            foreach (Transform child in root.transform)
            {
                var childObject = child.gameObject;
                
                if(childObject.GetComponent<UnityChan.SpringManager>() != null)
                {
                    var springBoneManager = childObject.GetComponent<UnityChan.SpringManager>();
                    
                    // Reports the first spring manager, in depth-first order, whose actorPosition
                    // is unassigned.
                    if(springBoneManager.actorPosition == null)
                    {
                        return childObject;
                    }
                        
                }

                var warningObj = CheckSpringManager(childObject);
                if(warningObj != null)
                {
                    return warningObj;
                }
            }
            return null;
        }

        public static void DeleteSpringManager(GameObject root)
        {
             foreach (Transform child in root.transform)
            {
                var childObject = child.gameObject;

                if(childObject.GetComponent<UnityChan.SpringBone>() != null)
                {
                    var springBone = childObject.GetComponent<UnityChan.SpringBone>();
                    // DestroyImmediate removes the component at once, which also works in edit
                    // mode; on each node the bone is removed before the manager.
                    DestroyImmediate(springBone);
                }

                if(childObject.GetComponent<UnityChan.SpringManager>() != null)
                {
                    var springManager = childObject.GetComponent<UnityChan.SpringManager>();
                    DestroyImmediate(springManager);
                }

                DeleteSpringManager(childObject);
            }
        }

        public static void ChangeStiffnessForce(Transform root)
        {
            foreach (Transform child in root)
            {
                var springBone = child.GetComponent<UnityChan.SpringBone>();
                if(springBone != null)
                {
                    // Flips the sign, so running the method twice restores the original values;
                    // for example, 0.05 becomes -0.05.
                    springBone.stiffnessForce *= -1;
                }
                
                ChangeStiffnessForce(child);
            }
        }

        public void SetNextSceneParam(GameObject btnSceneIndex)
        {
            // The button's name must be a decimal index, or int.Parse throws; a button named "3"
            // selects scene 3 of chapter chapNum.
            var sceneIndex = int.Parse(btnSceneIndex.name);

            GlobalVariables.storyBook.SetCurrentChapter(chapNum);
            GlobalVariables.storyBook.SetCurrentScene(sceneIndex);
            GlobalVariables.storyBook.SetCurrentStoryItem(0);
            GlobalVariables.storyBook.SetCurrentAnswerIndex(-1);
            GlobalVariables.storyBook.SetCurrentLine(0);

            PlayerPrefs.SetInt("currentChapter", chapNum);
            PlayerPrefs.SetInt("currentScene", sceneIndex);
            PlayerPrefs.SetInt("currentStoryItem", 0);
            PlayerPrefs.SetInt("currentAnswer", -1);
            PlayerPrefs.SetInt("currentLine", 0);
            PlayerPrefs.Save();

            RefreshTestStoryItemBtn(sceneIndex);
        }

        public void SetNextSceneIndex(int index)
        {
            // Same reset as SetNextSceneParam, but always in chapter 0 and without refreshing the
            // item buttons.
            GlobalVariables.storyBook.SetCurrentChapter(0);
            GlobalVariables.storyBook.SetCurrentScene(index);
            GlobalVariables.storyBook.SetCurrentStoryItem(0);
            GlobalVariables.storyBook.SetCurrentAnswerIndex(-1);
            GlobalVariables.storyBook.SetCurrentLine(0);

            PlayerPrefs.SetInt("currentChapter", 0);
            PlayerPrefs.SetInt("currentScene", index);
            PlayerPrefs.SetInt("currentStoryItem", 0);
            PlayerPrefs.SetInt("currentAnswer", -1);
            PlayerPrefs.SetInt("currentLine", 0);
            PlayerPrefs.Save();
        }

        public void SetNextStoryItemIndex(GameObject btnSceneIndex)
        {
            // The parsed button name is used as the story item index.
            var sceneIndex = int.Parse(btnSceneIndex.name);
            GlobalVariables.storyBook.SetCurrentStoryItem(sceneIndex);

            PlayerPrefs.SetInt("currentStoryItem", sceneIndex);

        }

        // Chapter button
        public void SetChapNum()
        {
            // Wraps forward: with 5 chapters, chapNum 4 becomes 0 and the label reads "Chapter 1".
            chapNum = (chapNum + 1) % GlobalVariables.storyBook.numberOfStoryChapter;

            chapBtn.GetComponentInChildren<Text>().text = "Chapter " + (chapNum + 1);

            RefreshTestBtnName();
        }

        public void PrevChapNum()
        {
            // C#'s % keeps the sign, so from 0 this gives -1, which the next line maps to the last
            // chapter; with 5 chapters, 0 goes to 4.
            chapNum = (chapNum - 1) % GlobalVariables.storyBook.numberOfStoryChapter;
            if (chapNum < 0)
                chapNum = GlobalVariables.storyBook.numberOfStoryChapter - 1;

            chapBtn.GetComponentInChildren<Text>().text = "Chapter " + (chapNum + 1);

            RefreshTestBtnName();
        }

        private void Start()
        {
            if (chapNum == -1)
            {
                chapNum = GlobalVariables.storyBook.numberOfStoryChapter - 1;
            }

            // chapBtn is assigned only here, so the chapter buttons depend on the MainMenu scene
            // being active.
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                chapBtn = GameObject.Find("Canvas/MainMenu/TestChapter").GetComponent<Button>();
                chapBtn.transform.GetChild(0).GetComponent<Text>().text = "Chapter " + (chapNum + 1);

                RefreshTestBtnName();
            }
        }

        private void RefreshTestBtnName()
        {
            var testCoshka_Root = GameObject.Find("Canvas/MainMenu/TestCoshka").transform;
            var chap = GlobalVariables.storyBook.listChapter[chapNum];
            // Children must be named "0", "1" and so on because Find uses the loop index; buttons
            // past the chapter's scene count are hidden.
            for (int i = 0; i < testCoshka_Root.childCount; i++)
            {
                if (i >= chap.listStoryScene.Count)
                {
                    testCoshka_Root.Find(i.ToString()).gameObject.SetActive(false);
                    continue;
                }

                // Drops the first six characters of nameScene, and the result is both the label
                // and the cache key; a name shorter than six characters throws.
                string btnName = chap.listStoryScene[i].nameScene.Substring(6);
                testCoshka_Root.Find(i.ToString()).gameObject.SetActive(true);
                testCoshka_Root.Find(i.ToString() + "/Text").GetComponent<Text>().text = btnName;
                // Parses the scene so that Parser.storyItemNum holds its item count when
                // isShowStoryItem caches it.
                Parser.ReadXMLScene(chap.listStoryScene[i]);

                var button = testCoshka_Root.Find(i.ToString()).GetComponent<Button>();
                // Persistent listener slots 1 and 2 are switched against slot 3 on each button;
                // slot 0 keeps its inspector setting.
                if (isShowStoryItem(btnName))
                {
                    button.onClick.SetPersistentListenerState(1, UnityEventCallState.Off);
                    button.onClick.SetPersistentListenerState(2, UnityEventCallState.Off);
                    button.onClick.SetPersistentListenerState(3, UnityEventCallState.RuntimeOnly);
                }
                else
                {
                    button.onClick.SetPersistentListenerState(1, UnityEventCallState.RuntimeOnly);
                    button.onClick.SetPersistentListenerState(2, UnityEventCallState.RuntimeOnly);
                    button.onClick.SetPersistentListenerState(3, UnityEventCallState.Off);
                }

            }
        }

        public static void CheckTestOnBtn()
        {
            // Both branches need Canvas/MainMenu/TestON to exist; the button is shown only when
            // the stored name contains the marker.
            if (GlobalVariables.strMyName.Contains("Testeric"))
            {
                GameObject testONButn = GameObject.Find("Canvas").transform.Find("MainMenu/TestON").gameObject;
                testONButn.SetActive(true);
            }
            else
            {
                GameObject testONButn = GameObject.Find("Canvas").transform.Find("MainMenu/TestON").gameObject;
                testONButn.SetActive(false);
            }
        }

        public bool isShowStoryItem(string sceneName)
        {
            if (dicsShowStoryItem == null)
                dicsShowStoryItem = new Dictionary<string, int>();

            // The first query for a scene records the current Parser.storyItemNum; later calls
            // reuse it even if the scene is parsed again.
            if (!dicsShowStoryItem.ContainsKey(sceneName))
            {
                dicsShowStoryItem.Add(sceneName, Parser.storyItemNum);
            }

            return dicsShowStoryItem.ContainsKey(sceneName);
        }

        private void RefreshTestStoryItemBtn(int sceneNum)
        {
            var testBtn_Root = GameObject.Find("Canvas/MainMenu/TestCoshkaItems").transform;

            var chap = GlobalVariables.storyBook.listChapter[chapNum];
            var scene = chap.listStoryScene[sceneNum];

            string sceneName = scene.nameScene.Substring(6);
            // Must run before isShowStoryItem so that a first query caches this scene's count.
            Parser.ReadXMLScene(scene);

            if (isShowStoryItem(sceneName))
            {
                // Item buttons are named "0" to "17", 18 in all; with a cached count of 5, buttons
                // 0 to 4 show and 5 to 17 hide.
                for (int i = 0; i <= 17; i++)
                {
                    if (i >= dicsShowStoryItem[sceneName])
                        testBtn_Root.Find(i.ToString()).gameObject.SetActive(false);
                    else
                        testBtn_Root.Find(i.ToString()).gameObject.SetActive(true);
                }
            }
        }

        public void TestNotification()
        {
            ZenvirixCMS.Instance.TestChangeFireBaseSubscribe();
        }

		// Copy To Clipboard

        public static void ActionToClipBoard(string action, string param)
        {
			// For action "A" and param "1", the buffer holds a leading space followed by
			// action="A_1".
			ClipboardHelper.clipBoard = " action=\""+ action + "_" + param	+ "\"";
        }

        public static void ActionToClipBoard(string action, string param, string action2, string param2)
        {
			// Two actions are joined by '#', giving action="A_1#B_2".
			ClipboardHelper.clipBoard = " action=\"" + action + "_" + param + "#"  + action2 + "_" + param2 + "\"";
        }

        public static void ActionToClipBoardEmpty(string action, string param, string action2, string param2)
        {
			// Wraps the same action text in a complete line element with actor Empty and emotion
			// Neutral.
			ClipboardHelper.clipBoard = "<line actor=\"Empty\" emotion=\"Neutral\" action=\"" + action + "_" + param + "#" + action2 + "_" + param2 + "\"></line>";
        }

        public static void ActionToClipBoardEmpty(string action, string param)
        {
			ClipboardHelper.clipBoard = "<line actor=\"Empty\" emotion=\"Neutral\" action=\"" + action + "_" + param + "\"></line>";
        }
    }
}
