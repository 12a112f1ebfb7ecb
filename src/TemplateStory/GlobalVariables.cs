/*
 * Keeps the story's shared runtime state in static fields and stores progress, chapter flags,
 * player name, clothes, weapon and avatar choices in PlayerPrefs. SetStoryBook has to run before
 * anything else, because every other method that touches storyBook dereferences it. It builds the
 * book, has Parser fill it, and then either restores the saved position or resets it. GetNextScene
 * and GetStartScene turn branch choices, stored under "NextScene_<sceneName>" keys by
 * SetNextScene, into scene indices within the current chapter. The sprite and texture helpers load
 * assets from Resources, using projectName as the root folder.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using ArabicSupport;

namespace TemplateStory
{
	public static class GlobalVariables
	{

		#region VARIABLES
		/// <summary>
		/// Root folder for every Resources path built below: projectName + "/Texture/…" for
		/// emotions, projectName + "/" + path for named sprites, and projectName + "/Textures/…"
		/// for textures.
		/// </summary>
		public static string projectName = "TemplateStory";
		/// <summary>
		/// This field is separate from the PlayerPrefs key "isAppStarted" used by
		/// ShowStartLanguage, which neither reads nor writes it.
		/// </summary>
		public static bool isAppStarted = false;
		/// <summary>
		/// Holds the text "null" rather than a null reference, which matches the "null" sentinel
		/// the sprite lookups below use for "no name".
		/// </summary>
		public static string actorToShow = "null";
		public static int isNextScene=0;
		public static int isChoserAnima=0;
		/// <summary>
		/// SetStoryBook sets this to "none" each time it runs.
		/// </summary>
		public static string strAnimActor;
		/// <summary>
		/// In-memory copy of the PlayerPrefs key "myname". SetMyName writes both the field and the
		/// key, so the two stay equal when changes go through it.
		/// </summary>
		public static string strMyName;
		/// <summary>
		/// In-memory copy of "myclothes", kept in step by SetMyClothes.
		/// </summary>
		public static string strMyClothes;
		/// <summary>
		/// In-memory copy of "WeponBowOnMe". SetStoryBook sets it to "On" or "Off", but
		/// SetWeponBowOnMe accepts any non-empty text.
		/// </summary>
		public static string strWeponBowOnMe;
		public static bool isFirstSceneLoaded = false;


		/// <summary>
		/// Stays null until SetStoryBook runs. It is replaced, not merged, whenever SetStoryBook is
		/// called again.
		/// </summary>
		public static StoryBook storyBook;
		public static bool isUnlockAll = false;
		#endregion
	

		public static int semafor = 0;
        public static int semaforLimit = 1;

        /// <summary>
        /// Startup sequence in a fixed order. It loads the book, runs a one-time unlock pass,
        /// restores or resets the reading position, then loads or defaults the name, clothes and
        /// weapon. Each default is written back to PlayerPrefs, so the next launch takes the "key
        /// exists" branches.
        /// </summary>
        public static void SetStoryBook()
		{
			// The book is created before the Parser calls, and numberOfStoryChapter is read only
			// after they have run.
			storyBook = new StoryBook();
			Parser.ReadXMLBook(); 		
			Parser.ReadEditorCharacter();

			// Index of the last chapter, used as a one-time marker. For example, 30 chapters give
			// index 29 and the key "chapter_29_old".
			int index = storyBook.numberOfStoryChapter - 1;
			// check if the key for the last chapter index does not exist
			if (!PlayerPrefs.HasKey ("chapter_" + index.ToString () + "_old")) {
				// The marker is saved before the loop, so the unlock pass runs only once per
				// device for a given chapter count.
				PlayerPrefs.SetInt ("chapter_" + index.ToString () + "_old", 1);
				PlayerPrefs.Save ();
				// from the last chapter down, unlock each chapter that has the key "Finished"
				for (int i = index; i >= 1; i--) {
					if (PlayerPrefs.HasKey ("Finished_" + i)) {
						storyBook.SetChaoterUnlockAtIndex (i);
					}
				}
			}

			// Only "currentScene" is checked. If any of the other four keys were missing,
			// PlayerPrefs.GetInt would return its default of 0 for it.
			if (PlayerPrefs.HasKey ("currentScene")) {

				storyBook.SetCurrentChapter (PlayerPrefs.GetInt ("currentChapter"));
				storyBook.SetCurrentScene (PlayerPrefs.GetInt ("currentScene"));
				storyBook.SetCurrentStoryItem (PlayerPrefs.GetInt ("currentStoryItem"));
				storyBook.SetCurrentAnswerIndex (PlayerPrefs.GetInt ("currentAnswer"));
				storyBook.SetCurrentLine (PlayerPrefs.GetInt ("currentLine"));
			} else {
				// ResetStory also writes all five position keys, so the next launch takes the
				// restore branch.
				ResetStory ();
			}

			if (PlayerPrefs.HasKey ("myname")) {
				strMyName = PlayerPrefs.GetString ("myname");
				// Called in both branches: here directly, and in the else branch through
				// SetMyName.
				HelpTest.CheckTestOnBtn ();
			}else{
				SetMyName ("Player");
			}

			if (PlayerPrefs.HasKey ("myclothes")) {
				strMyClothes = PlayerPrefs.GetString ("myclothes");
			}else{
				SetMyClothes ("SchoolUniform");
			}

			// Precedence: an explicit saved value wins. Otherwise a finished chapter 4
			// ("Finished_4" present) sets the weapon "On", and anything else sets it "Off". Both
			// setter calls persist the result.
			if (PlayerPrefs.HasKey ("WeponBowOnMe")) {
				strWeponBowOnMe = PlayerPrefs.GetString ("WeponBowOnMe");
			} else if (PlayerPrefs.HasKey ("Finished_4")) {
				SetWeponBowOnMe("On");
			}
			else{
					SetWeponBowOnMe("Off");
			}
				


			strAnimActor = "none";
				
		}

		/// <summary>
		/// Walks listChapter from the front and returns a chapter index, not a scene index. It
		/// stops before the first End or Lock chapter and stops on the first FreeToUnlock chapter.
		/// Example: if chapters 0–2 have other states and chapter 3 is FreeToUnlock, it returns 3;
		/// if chapter 3 were Lock, it returns 2. An empty list, or a chapter 0 that is End or Lock,
		/// also gives 0.
		/// </summary>
		public static int GetLastUnlockSceneIndex(){
			int index = 0;
			for (int i = 0; i < storyBook.listChapter.Count; i++) {
				StoryChapter chap = storyBook.listChapter[i];
				if (chap.state == GlobalEnum.ChapterStatus.End || chap.state == GlobalEnum.ChapterStatus.Lock) {
					break;
				}
				// Set before the FreeToUnlock test, so the FreeToUnlock chapter itself is the one
				// returned.
				index = i;
				if (chap.state == GlobalEnum.ChapterStatus.FreeToUnlock) {
					break;
				}
			}
			return index;
		}

		/// <summary>
		/// Reset the story.
		/// </summary>
		public static void ResetStory()
		{
			// Chapter, scene, item and line go to 0, while the answer index goes to -1.
			storyBook.SetCurrentChapter (0);
			storyBook.SetCurrentScene (0);
			storyBook.SetCurrentStoryItem (0);
			storyBook.SetCurrentAnswerIndex (-1);		
			storyBook.SetCurrentLine (0);

			// Mirrors the reset into the same five keys that SaveCurrentProgress writes and
			// SetStoryBook reads back.
			PlayerPrefs.SetInt ("currentChapter",0);
			PlayerPrefs.SetInt ("currentScene",0);
			PlayerPrefs.SetInt ("currentStoryItem",0);
			PlayerPrefs.SetInt ("currentAnswer",-1);
			PlayerPrefs.SetInt ("currentLine",0);
			PlayerPrefs.Save ();
		}


		/// <summary>
		/// Persists the book's current position under the five keys SetStoryBook restores from. The
		/// log line prints four of them and leaves out the answer index.
		/// </summary>
		public static void SaveCurrentProgress()
		{
			PlayerPrefs.SetInt ("currentChapter", storyBook.GetCurrentNumOfChapter ());
			PlayerPrefs.SetInt ("currentScene", storyBook.GetCurrentNumOfScene());
			PlayerPrefs.SetInt ("currentStoryItem", storyBook.GetCurrentNumOfStoryItem());
			PlayerPrefs.SetInt ("currentAnswer",storyBook.GetCurrentAnswerIndex());
			PlayerPrefs.SetInt ("currentLine",storyBook.GetCurrentNumOfLine());
			PlayerPrefs.Save ();
			Debug.Log ("- "+storyBook.GetCurrentNumOfChapter ()+"- "+storyBook.GetCurrentNumOfScene ()+ " - "+storyBook.GetCurrentNumOfStoryItem ()+" - "+storyBook.GetCurrentNumOfLine ());
		}
		/// <summary>
		/// Reset the story bi chapter.
		/// </summary>
		/// <param name="index">Index.</param>
		public static void SetChapterStory(int index)
		{
			// Selecting the chapter that is already current does nothing, so its saved position is
			// kept. Otherwise ResetStory zeroes and saves everything, including chapter 0, and
			// then the new chapter index is set and saved on top of it.
			if (storyBook.GetCurrentNumOfChapter () != index) {
				ResetStory ();
				storyBook.SetCurrentChapter (index);
				SaveCurrentProgress ();
			}
		}

		public static void SetChapterStatus(int  index, GlobalEnum.ChapterStatus status)
		{
			// The status is stored as the enum's integer value, one key per chapter index.
			PlayerPrefs.SetInt ("ChapterStatus_"+index.ToString(),(int)status);
			PlayerPrefs.Save ();
		}

		public static int GetChapterStatus(int index)
		{

			// Returns -1 when the chapter's status was never stored. The result is a raw int, so
			// callers compare it with a cast enum value.
			if (PlayerPrefs.HasKey ("ChapterStatus_" + index.ToString ())) {
				return PlayerPrefs.GetInt ("ChapterStatus_" + index.ToString ());
			} else {
				return -1;
			}

		}

		public static void SetFinished(string chapNumber){
			// Only the presence of the "Finished_" key is checked in this class (in SetStoryBook);
			// the stored text "End" is not read here.
			PlayerPrefs.SetString("Finished_" + chapNumber, "End");
			PlayerPrefs.Save();	
		}



		public static void SetNextScene(string toScene){
			// The key is named after the scene being left, so the value records the choice made in
			// that scene. The value is either a scene-name suffix such as "35b", which
			// GetNextScene turns into "scene_35b", or "Check".
			PlayerPrefs.SetString("NextScene_"+storyBook.GetCurrentScene().nameScene, toScene);
			PlayerPrefs.Save ();
		}


		/// <summary>
		/// With no stored choice for the current scene, the result is simply the current scene
		/// index + 1. With a stored choice, the result is the index of the scene named "scene_" +
		/// choice, or, when the stored value is "Check", a fixed index picked from choices made in
		/// earlier scenes.
		/// </summary>
		public static int GetNextScene(){
			int result = storyBook.GetCurrentNumOfScene ();
			string keyScene = storyBook.GetCurrentScene ().nameScene;
			if (PlayerPrefs.HasKey("NextScene_"+keyScene)){

				string ch=PlayerPrefs.GetString ("NextScene_"+keyScene);

				// Each block below first matches the current scene name, then reassigns keyScene
				// to an earlier branching scene. After that, later blocks' name tests cannot
				// match, so at most one block runs. If the earlier key is missing or its value
				// matches none of the listed options, control drops to the name search below. In
				// that case ch is either still "Check" or holds the earlier scene's value.
				if (ch == "Check") {
					// TEST/CHECK: "Scene_037" -> "Scene_034"; "edit":"CHECK" 
					if (keyScene=="scene_37") {
						keyScene = "scene_34";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "35b") {
								return 5;
							} else {
								return 4;
							}
						}
					}
					// TEST/CHECK: "Scene_044" -> "Scene_034"; "edit":"CHECK" 
					if (keyScene=="scene_44") {
						keyScene = "scene_34";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "35b") {
								return 6;
							} else {
								return 5;
							}
						}
					}

					// TEST/CHECK: "Scene_052" -> "Scene_034" "edit":"CHECK" 
					if (keyScene=="scene_52") {
						keyScene = "scene_34";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "35b") {
								return 3;
							} else {
								return 2;
							}
						}
					}

					// TEST/CHECK: "Scene_063" -> "Scene_060" "edit":"CHECK" 
					if (keyScene=="scene_63") {
						keyScene = "scene_60";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "61b") {
								return 3;
							} else {
								return 2;
							}
						}
					}

					// TEST/CHECK: "Scene_071" -> "Scene_060" "edit":"CHECK" 
					if (keyScene=="scene_71") {
						keyScene = "scene_60";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "61b") {
								return 5;
							} else {
								return 4;
							}
						}
					}

					// TEST/CHECK: "Scene_079" -> "Scene_060" "edit":"CHECK" 
					if (keyScene=="scene_79") {
						keyScene = "scene_60";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "61b") {
								return 8;
							} else {
								return 7;
							}
						}
					}

					// TEST/CHECK: "Scene_083" -> "Scene_060" "edit":"CHECK" 
					if (keyScene=="scene_83") {
						keyScene = "scene_60";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "61b") {
								return 7;
							} else {
								return 6;
							}
						}
					}

					// TEST/CHECK: "Scene_086" -> "Scene_060" "edit":"CHECK" 
					if (keyScene=="scene_86") {
						keyScene = "scene_60";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "61b") {
								return 11;
							} else {
								return 10;
							}
						}
					}

					// TEST/CHECK: "Scene_092" -> "Scene_104"  "edit":"CHECK" 
					if (keyScene=="scene_104") {
						keyScene = "scene_92";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "93a") {
								return 4;
							} else if (ch == "93b") {
								return 5;
							}else if (ch == "93c") {
								return 6;
							}
						}
					}

					// TEST/CHECK: "Scene_092" -> "Scene_110"  "edit":"CHECK" 
					if (keyScene=="scene_110") {
						keyScene = "scene_92";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "93a") {
								return 3;
							} else if (ch == "93b") {
								return 4;
							}else if (ch == "93c") {
								return 5;
							}
						}
					}
					// TEST/CHECK: "Scene_092" -> "Scene_116"  "edit":"CHECK" 
					if (keyScene=="scene_116") {
						keyScene = "scene_92";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "93a") {
								return 3;
							} else if (ch == "93b") {
								return 4;
							}else if (ch == "93c") {
								return 5;
							}
						}
					}


					// TEST/CHECK: "Scene_092" -> "Scene_119"  "edit":"CHECK" 
					if (keyScene=="scene_119") {
						keyScene = "scene_92";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "93a") {
								return 8;
							} else if (ch == "93b") {
								return 9;
							}else if (ch == "93c") {
								return 10;
							}
						}
					}



					// TEST/CHECK: "Scene_092" -> "Scene_124"  "edit":"CHECK" 
					if (keyScene=="scene_124") {
						keyScene = "scene_92";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "93a") {
								return 8;
							} else if (ch == "93b") {
								return 9;
							}else if (ch == "93c") {
								return 10;
							}
						}
					}

					// TEST/CHECK: "Scene_126" -> "Scene_129"  "edit":"CHECK" 
					if (keyScene=="scene_129") {
						keyScene = "scene_126";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "127a") {
								return 11;
							} else if (ch == "127b") {
								return 12;
							}else if (ch == "127c") {
								return 13;
							}
						}
					}
					// TEST/CHECK: "Scene_126" -> "Scene_131"  "edit":"CHECK" 
					if (keyScene=="scene_131") {
						keyScene = "scene_126";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "127a") {
								return 15;
							} else if (ch == "127b") {
								return 16;
							}else if (ch == "127c") {
								return 17;
							}
						}
					}
					// TEST/CHECK: "Scene_126" -> "Scene_145"  "edit":"CHECK" 
					if (keyScene=="scene_145") {
						keyScene = "scene_126";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "127a") {
								return 10;
							} else if (ch == "127b") {
								return 11;
							}else if (ch == "127c") {
								return 12;
							}
						}
					}


					// TEST/CHECK: "Scene_126" -> "Scene_153"  "edit":"CHECK" 
					if (keyScene=="scene_153") {
						keyScene = "scene_126";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "127a") {
								return 15;
							} else if (ch == "127b") {
								return 16;
							}else if (ch == "127c") {
								return 17;
							}
						}
					}


					// TEST/CHECK: "Scene_126" -> "Scene_157"  "edit":"CHECK" 
					if (keyScene=="scene_157") {
						keyScene = "scene_126";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "127a") {
								return 3;
							} else if (ch == "127b") {
								return 4;
							}else if (ch == "127c") {
								return 5;
							}
						}
					}

					// TEST/CHECK: "Scene_126" -> "Scene_164"  "edit":"CHECK" 
					if (keyScene=="scene_164") {
						keyScene = "scene_126";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "127a") {
								return 8;
							} else if (ch == "127b" || ch == "127c") {
								return 9;
							} 
						}
					}
					// TEST/CHECK: "Scene_126" -> "Scene_170"  "edit":"CHECK" 
					if (keyScene=="scene_170") {
						keyScene = "scene_126";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "127a") {
								return 5;
							} else if (ch == "127b") {
								return 6;
							}else if (ch == "127c") {
								return 7;
							}
						}
					}

					// TEST/CHECK: "Scene_126" -> "Scene_179"  "edit":"CHECK" 
					if (keyScene=="scene_179") {
						keyScene = "scene_126";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "127a") {
								keyScene = "scene_175a";
								if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
									ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
									if (ch == "176a") {
										return 5;
									}  else {
										return 8;
									}
								}
							} else if (ch == "127b") {
								keyScene = "scene_175b";
								if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
									ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
									if (ch == "176b") {
										return 6;
									}  else {
										return 8;
									}
								}
							}else if (ch == "127c") {
								keyScene = "scene_175c";
								if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
									ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
									if (ch == "176c") {
										return 7;
									}  else {
										return 8;
									}
								}
							}
						}
					}



					// TEST/CHECK: "Scene_126" -> "Scene_183"  "edit":"CHECK" 
					if (keyScene=="scene_183") {
						keyScene = "scene_126";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "127a") {
								keyScene = "scene_175a";
								if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
									ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
									if (ch == "176a") {
										return 1;
									}  else {
										return 2;
									}
								}
							} else if (ch == "127b") {
								keyScene = "scene_175b";
								if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
									ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
									if (ch == "176b") {
										return 1;
									}  else {
										return 2;
									}
								}
							}else if (ch == "127c") {
								keyScene = "scene_175c";
								if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
									ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
									if (ch == "176c") {
										return 1;
									}  else  {
										return 2;
									}
								}
							}
						}
					}


					// TEST/CHECK: "Scene_126" -> "Scene_184"  "edit":"CHECK" 
					if (keyScene=="scene_184") {
						keyScene = "scene_126";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "127a") {
								return 3;
							} else if (ch == "127b") {
								return 4;
							}else if (ch == "127c") {
								return 5;
							}
						}
					}


					// TEST/CHECK: "Scene_126" -> "Scene_187"  "edit":"CHECK" 
					if (keyScene=="scene_187") {
						keyScene = "scene_126";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "127a") {
								keyScene = "scene_175a";
								if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
									ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
									if (ch == "176a") {
										return 12;
									}  else {
										return 15;
									}
								}
							} else if (ch == "127b") {
								keyScene = "scene_175b";
								if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
									ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
									if (ch == "176b") {
										return 13;
									}  else {
										return 15;
									}
								}
							}else if (ch == "127c") {
								keyScene = "scene_175c";
								if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
									ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
									if (ch == "176c") {
										return 14;
									}  else {
										return 15;
									}
								}
							}
						}
					}


					// TEST/CHECK: "Scene_126" -> "Scene_192"  "edit":"CHECK" 
					if (keyScene=="scene_192") {
						keyScene = "scene_126";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "127a") {
								keyScene = "scene_175a";
								if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
									ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
									if (ch == "176a") {
										return 10;
									}  else {
										return 13;
									}
								}
							} else if (ch == "127b") {
								keyScene = "scene_175b";
								if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
									ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
									if (ch == "176b") {
										return 11;
									}  else {
										return 13;
									}
								}
							}else if (ch == "127c") {
								keyScene = "scene_175c";
								if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
									ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
									if (ch == "176c") {
										return 12;
									}  else {
										return 13;
									}
								}
							}
						}
					}

					// TEST/CHECK: "Scene_126" -> "Scene_202"  "edit":"CHECK" 
					if (keyScene=="scene_202") {
						keyScene = "scene_126";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "127a") {
								keyScene = "scene_175a";
								if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
									ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
									if (ch == "176a") {
										return 1;
									}  else {
										return 4;
									}
								}
							} else if (ch == "127b") {
								keyScene = "scene_175b";
								if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
									ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
									if (ch == "176b") {
										return 2;
									}  else {
										return 4;
									}
								}
							}else if (ch == "127c") {
								keyScene = "scene_175c";
								if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
									ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
									if (ch == "176c") {
										return 3;
									}  else {
										return 4;
									}
								}
							}
						}
					}

					// TEST/CHECK: "Scene_126" -> "Scene_211"  "edit":"CHECK" 
					if (keyScene=="scene_211") {
						keyScene = "scene_126";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "127a") {
								keyScene = "scene_175a";
								if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
									ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
									if (ch == "176a") {
										return 10;
									}  else {
										return 13;
									}
								}
							} else if (ch == "127b") {
								keyScene = "scene_175b";
								if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
									ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
									if (ch == "176b") {
										return 11;
									}  else {
										return 13;
									}
								}
							}else if (ch == "127c") {
								keyScene = "scene_175c";
								if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
									ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
									if (ch == "176c") {
										return 12;
									}  else {
										return 13;
									}
								}
							}
						}
					}

					// TEST/CHECK: "Scene_126" -> "Scene_216"  "edit":"CHECK" 
					if (keyScene=="scene_216") {
						keyScene = "scene_126";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "127a") {
								keyScene = "scene_175a";
								if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
									ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
									if (ch == "176a") {
										return 5;
									}  else {
										return 8;
									}
								}
							} else if (ch == "127b") {
								keyScene = "scene_175b";
								if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
									ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
									if (ch == "176b") {
										return 6;
									}  else {
										return 8;
									}
								}
							}else if (ch == "127c") {
								keyScene = "scene_175c";
								if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
									ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
									if (ch == "176c") {
										return 7;
									}  else {
										return 8;
									}
								}
							}
						}
					}
				}

				// Linear search of the current chapter's scenes for the one named "scene_" + ch.
				// Example: with ch "35b", a chapter whose third scene is "scene_35b" returns 2.
				int index = 0;
				foreach (StoryScene scene in storyBook.GetCurrentChapter().listStoryScene) {
					if (scene.nameScene == "scene_" + ch)
						return  index;
					index++;
				}

				// If no scene matches, the result is the list count, one past the last valid
				// index. For example, 12 scenes give 12.
				return storyBook.GetCurrentChapter ().listStoryScene.Count;
			}else{
				// No stored choice means the story advances sequentially to the next index.
				result += 1;
			}


			return result;
		}
		/// <summary>
		/// SPECIJALNI SLUCAJ START SCENA!!
		/// </summary>
		/// <returns>The start scene.</returns>
		public static int GetStartScene(){

			// Picks the first scene index for the current chapter from choices recorded in earlier
			// chapters, falling back to 0. Chapter names are compared as strings. Example: chapter
			// "16" with scene_92 holding "93c" starts at index 2.
			if (storyBook.GetCurrentChapter().name == "5") {
				string keyScene = "scene_27";
				if (PlayerPrefs.HasKey("NextScene_"+keyScene)){
					string ch=PlayerPrefs.GetString ("NextScene_"+keyScene);
					if (ch == "28b") {
						return 1;
					}
				}
			}

			// "6", "8" , "10"
			if (storyBook.GetCurrentChapter().name == "6" || storyBook.GetCurrentChapter().name == "8" || storyBook.GetCurrentChapter().name == "10") {
				string keyScene = "scene_34";
				if (PlayerPrefs.HasKey("NextScene_"+keyScene)){
					string ch=PlayerPrefs.GetString ("NextScene_"+keyScene);
					if (ch == "35b") {
						return 1;
					}
				}
			}
			// "13", "14" , "15"
			if (storyBook.GetCurrentChapter().name == "13" || storyBook.GetCurrentChapter().name == "14" || storyBook.GetCurrentChapter().name == "15") {
				string keyScene = "scene_60";
				if (PlayerPrefs.HasKey("NextScene_"+keyScene)){
					string ch=PlayerPrefs.GetString ("NextScene_"+keyScene);
					if (ch == "61b") {
						return 1;
					}
				}
			}


			// "93a" and any other value of scene_92 fall through, which in the end gives 0.
			if (storyBook.GetCurrentChapter().name == "16" || storyBook.GetCurrentChapter().name == "20" ) {
				string keyScene = "scene_92";
				if (PlayerPrefs.HasKey("NextScene_"+keyScene)){
					string ch=PlayerPrefs.GetString ("NextScene_"+keyScene);
					if (ch == "93b") {
						return 1;
					} else if (ch == "93c") {
						return 2;
					}
				}
			}

			if (storyBook.GetCurrentChapter().name == "19" ) {
				string keyScene = "scene_114";
				if (PlayerPrefs.HasKey("NextScene_"+keyScene)){
					string ch=PlayerPrefs.GetString ("NextScene_"+keyScene);
					if (ch == "115f") {
						return 1;
					}
				}
			}

			// Chapter "22" uses the same mapping as the group below: 127a, 127b and 127c give 0, 1
			// and 2.
			if (storyBook.GetCurrentChapter().name == "22") {
				string keyScene = "scene_126";
				if (PlayerPrefs.HasKey("NextScene_"+keyScene)){
					string ch=PlayerPrefs.GetString ("NextScene_"+keyScene);
					if (ch == "127a") {
						return 0;
					}else if (ch == "127b") {
						return 1;
					} else if (ch == "127c") {
						return 2;
					}
				}
			}

			if (storyBook.GetCurrentChapter().name == "23" ||storyBook.GetCurrentChapter().name == "24" ||storyBook.GetCurrentChapter().name == "26" ||storyBook.GetCurrentChapter().name == "27"||storyBook.GetCurrentChapter().name == "28" ) {
				string keyScene = "scene_126";
				if (PlayerPrefs.HasKey("NextScene_"+keyScene)){
					string ch=PlayerPrefs.GetString ("NextScene_"+keyScene);
					if (ch == "127a") {
						return 0;
					}else if (ch == "127b") {
						return 1;
					} else if (ch == "127c") {
						return 2;
					}
				}
			}

			// Two-level choice as in GetNextScene: the scene_126 choice selects which scene_175
			// key to read. A matching "176" value gives 0, 1 or 2, and anything else gives 3. If
			// the scene_175 key is absent, nothing is returned here and the method ends with 0.
			if (storyBook.GetCurrentChapter().name == "29" ||storyBook.GetCurrentChapter().name == "31" ||storyBook.GetCurrentChapter().name == "32"||storyBook.GetCurrentChapter().name == "34"||storyBook.GetCurrentChapter().name == "35" ) {
				string keyScene = "scene_126";
				if (PlayerPrefs.HasKey("NextScene_"+keyScene)){
					string ch=PlayerPrefs.GetString ("NextScene_"+keyScene);
					if (ch == "127a") {
						keyScene = "scene_175a";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "176a") {
								return 0;
							} else  {
								return 3;
							}
						}
					}else if (ch == "127b") {
						keyScene = "scene_175b";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "176b") {
								return 1;
							}  else {
								return 3;
							}
						}
					} else if (ch == "127c") {
						keyScene = "scene_175c";
						if (PlayerPrefs.HasKey ("NextScene_" + keyScene)) {
							ch = PlayerPrefs.GetString ("NextScene_" + keyScene);
							if (ch == "176c") {
								return 2;
							} else {
								return 3;
							}
						}
					}
				}
			}

			// Reached for chapters with no special case, or when the needed key is absent or holds
			// an unlisted value.
			return 0;
		}

		/// <summary>
		/// Each avatar feature follows the same three-method pattern: Set stores an id string under
		/// a fixed key, Get…Key returns the stored id (creating a default on first read), and Get…
		/// passes that id to the matching storyBook lookup.
		/// </summary>
		public static void SetAvatartHairType(string idHairType){
			SetAvatartParameter (idHairType,"AvatartHairType");
		}

		public static string GetAvatartHairTypeKey(){
			return GetAvatarParameter ("AvatartHairType");
		}

		public static HairType GetAvatartHairType(){
			return storyBook.GetHairType (GetAvatartHairTypeKey ());
		}

		public static void SetAvatartHairColor(string idHairColor){
			SetAvatartParameter (idHairColor,"AvatartHairColor");
		}

		public static string GetAvatartHairColorKey(){
			return GetAvatarParameter ("AvatartHairColor");
		}

		public static MyColor GetAvatartHairColor(){
			return storyBook.GetHairColor (GetAvatartHairColorKey ());
		}

		public static void SetAvatartEyeColor(string idEyeColor){
			SetAvatartParameter (idEyeColor,"AvatartEyeColor");
		}

		public static string GetAvatartEyeColorKey(){
			return GetAvatarParameter ("AvatartEyeColor");
		}

		public static MyColor GetAvatartEyeColor(){
			return storyBook.GetEyeColor (GetAvatartEyeColorKey ());
		}

		public static void SetAvatartSkinColor(string idSkinColor){
			SetAvatartParameter (idSkinColor,"AvatartSkinColor");
		}

		public static string GetAvatartSkinColorKey(){
			return GetAvatarParameter ("AvatartSkinColor");
		}

		public static MyColor GetAvatartSkinColor(){
			return storyBook.GetSkinColor (GetAvatartSkinColorKey ());
		}

		public static void SetAvatartLipsColor(string idLipsColor){
			SetAvatartParameter (idLipsColor,"AvatartLipsColor");
		}

		public static string GetAvatartLipsColorKey(){
			return GetAvatarParameter ("AvatartLipsColor");
		}

		public static MyColor GetAvatartLipsColor(){
			return storyBook.GetLipsColor (GetAvatartLipsColorKey ());
		}

		public static void SetAvatartClothesType(string idClothesType){
			SetAvatartParameter (idClothesType,"AvatartClothesType");
		}

		public static string GetAvatartClothesTypeKey(){
			return GetAvatarParameter ("AvatartClothesType");
		}
    
		public static ClothesType GetAvatartClothesType(){
			return storyBook.GetClothesType (GetAvatartClothesTypeKey ());
		}

		public static void SetAvatartHairAccessories(string idAccessories){
			SetAvatartParameter (idAccessories,"AvatartHairAccessories");
		}

		public static string GetAvatartHairAccessoriesKey(){
			return GetAvatarParameter ("AvatartHairAccessories");
		}

		public static HairAccessories GetAvatartHairAccessories(){
			return storyBook.GetHairAccessories (GetAvatartHairAccessoriesKey ());
		}

		/// <summary>
		/// The parameter order is (value, key): idKey is stored as the value under the name given
		/// in param.
		/// </summary>
		private static void SetAvatartParameter(string idKey, string param){
			PlayerPrefs.SetString (param, idKey);
			PlayerPrefs.Save ();
		}

		/// <summary>
		/// On first read of a missing key, this writes and returns a default: "1" for
		/// AvatartClothesType and "0" for every other feature. Later reads then find the saved
		/// default.
		/// </summary>
		private static string GetAvatarParameter(string param){
			if (PlayerPrefs.HasKey (param)) {
				return PlayerPrefs.GetString (param);
			} else {
				if (param == "AvatartClothesType") {
					SetAvatartParameter ("1", param);
					return "1";
				} else {
					SetAvatartParameter ("0", param);
					return "0";
				}

			}
		}

		/// <summary>
		/// Gets the sprite emotion.
		/// </summary>
		/// <returns>The sprite emotion.</returns>
		/// <param name="nameEmo">Name emo.</param>
		/// <param name="actor">Actor.</param>
		public static Sprite GetSpriteEmotion(string nameEmo, ActorData actor)
		{

			// The emotion sprite's name is the actor name with "_Phone" removed, plus "_" +
			// nameEmo. Example: actor "Hero_Phone" with emotion "Smile" looks for "Hero_Smile". It
			// returns null when nameEmo is the text "null" or no sprite matches.
			if (nameEmo != "null") {
				// All sprites in the actor's texture are loaded on each call, from the "Texture"
				// folder (singular), not "Textures" as in GetTexture2D.
				Sprite []sprites=Resources.LoadAll<Sprite> (projectName + "/Texture/" + actor.texture);
				foreach (Sprite s in sprites) {
					// Replace removes every occurrence of "_Phone", not only a trailing one.
					if (s.name == actor.name.Replace ("_Phone", string.Empty) + "_" + nameEmo) {
						return s;
					}
				}
			}
			// The two narrator actors are left out of the log, so a missing sprite for them
			// returns null silently.
			if (actor.name != "Narator" && actor.name != "Narator_Clock") {
				Debug.Log ("ERROR: Ne postoji Emo sa imenom: " + actor.name + "_" + nameEmo+" u tex "+actor.texture);
			}
			return null;
		}

		/// <summary>
		/// Loads every sprite under projectName/pathTexture and returns the first one with the
		/// exact name. A "null" name or no match logs an error and returns null.
		/// </summary>
		public static Sprite GetSpriteByName(string name, string pathTexture)
		{
			if (name != "null") {
				Sprite[] sprites=Resources.LoadAll<Sprite> (projectName + "/" + pathTexture);
				foreach (Sprite s in sprites) {
					if (s.name == name) {
						return s;
					}
				}
			}
			Debug.LogError ("Ne postoji Sprite sa imenom: "+name+" , u tex : "+pathTexture);
			return null;
		}

		/// <summary>
		/// Same lookup as GetSpriteByName, but over an array the caller has already loaded, so
		/// nothing is read from Resources here.
		/// </summary>
		public static Sprite GetSpriteFromSpriteArray(Sprite []sprites , string name)
		{
			if (name != "null") {
				foreach (Sprite s in sprites) {
					if (s.name == name) {
						return s;
					}
				}
			}
			Debug.LogError ("Ne postoji Sprite sa imenom: "+name+" , u zadatoj sliti");
			return null;
		}



		/// <summary>
		/// Returns true only the first time it is called on a device, because it creates the
		/// "isAppStarted" key before returning. Every later call returns false.
		/// </summary>
		public static bool ShowStartLanguage(){
			if (PlayerPrefs.HasKey ("isAppStarted")) {
				return false;
			}else{
				PlayerPrefs.SetInt ("isAppStarted", 1);
				PlayerPrefs.Save ();
				return true;
			}

		}

		/// <summary>
		/// Sets my name from input name.
		/// </summary>
		/// <param name="name">Name.</param>
		public static void SetMyName(string name){
			// An empty name is rejected with a log, leaving both the field and PlayerPrefs
			// unchanged. A valid name also re-runs HelpTest.CheckTestOnBtn.
			if (name != string.Empty) {
				strMyName = name;
				PlayerPrefs.SetString ("myname", name);
				PlayerPrefs.Save ();
				HelpTest.CheckTestOnBtn ();
			} else {
				Debug.LogError ("Invalid Format - prazan string");
			}
		}

		public static void SetMyClothes(string clothes){
			// Same empty-string rule as SetMyName; the default written by SetStoryBook is
			// "SchoolUniform".
			if (clothes != string.Empty) {
				strMyClothes = clothes;
				PlayerPrefs.SetString ("myclothes", clothes);
				PlayerPrefs.Save ();
			} else {
				Debug.LogError ("Invalid Format - prazan string");
			}
		}

		public static void SetWeponBowOnMe(string active){
			// Any non-empty text is stored as it is given; only SetStoryBook's own calls restrict
			// it to "On" or "Off".
			if (active != string.Empty) {
				strWeponBowOnMe = active;
				PlayerPrefs.SetString ("WeponBowOnMe", strWeponBowOnMe);
				PlayerPrefs.Save ();
			} else {
				Debug.LogError ("Invalid Format - prazan string");
			}
		}

		/// <summary>
		/// Rotates up to three leading '.' or '!' characters to the end of the caller's string, and
		/// each one is appended as '.'. Example: "!.Hi" becomes ".Hi." and then "Hi..". The length
		/// never changes, so indexing [0] inside the loop stays valid, and the cap of 3 stops an
		/// all-punctuation string such as "...." from looping forever.
		/// </summary>
		public static void SetTackaForArabian(ref string resultStr)
		{
			if (resultStr.Length > 0) {
				int cnt=0;
				while ((resultStr [0] == '.' || resultStr [0] == '!') && cnt < 3) {
					resultStr = resultStr.Remove (0, 1);
					resultStr = resultStr + ".";
					cnt++;
				}
			}
		}


		public static Texture2D GetTexture2D(string texName)
		{
			// Loads from the "Textures" folder. A missing asset gives null, while an asset of
			// another type makes the explicit cast throw InvalidCastException.
			return (Texture2D)Resources.Load(projectName + "/Textures/" + texName);

		}
	}
}
