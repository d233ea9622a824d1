/*
 * Runs the location challenges and the step-by-step tutorial for one scene. Start loads saved
 * progress, fills the per-area objective lists, and then chooses between tutorial mode (area 10,
 * challenge areas hidden, game paused) and free play. StartLocationChallenge spawns the saved
 * challenge prefab for an area. Other scripts then report objectives through UpdateChallenge or
 * UpdateTutorial, which advance the indices in UserPrefs and save them. State is shared through
 * the static Variables fields (current area, selected challenge, mode flags), so
 * DestroyQuestPrefabs and UpdateChallenge depend on the values that StartLocationChallenge set.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ChallengeManager : SingletonForScripts<ChallengeManager> {

	public GameObject challengeAreas;						//Main parent for all challenges

	public GameObject[] tutorialAreas;                      //Parent objects for tutorials

	/// <summary>
	/// Indexed by area: 0–9 are locations, 10 is the tutorial and 11 stays empty. Each list holds
	/// the objective IDs 0..n-1, and its Count caps that area's challenge index.
	/// </summary>
	private List<int>[] challengeList;						//List representing total challenges

	/// <summary>
	/// Index within the current area's list. It is set by StartLocationChallenge or from the
	/// tutorial step, and UpdateChallenge reads it as the challenge now running.
	/// </summary>
	private int selectedChallenge;							//selectedChallenge Index to spawn

	//Challenge prefabs
	public GameObject[] quest1Area;
	public GameObject[] quest2Area;
	public GameObject[] quest3Area;
	public GameObject[] quest4Area;
	public GameObject[] quest5Area;
	public GameObject[] quest6Area;
	public GameObject[] quest7Area;
	public GameObject[] quest8Area;
	public GameObject[] quest9Area;
	public GameObject[] quest10Area;


	/// <summary>
	/// Rows follow quest1Area to quest10Area, so a row index equals Variables.currentChallengeArea
	/// 0–9; there is no tutorial row.
	/// </summary>
	private GameObject[][] questSetup;                         //Prefabs stored in 2D array

    /// <summary>
    /// Hint arrow on the first child of the object tagged AlignedArrow; Start fails with a null
    /// reference if that object or component is missing.
    /// </summary>
    private ArrowDirectionController challangeArrow;

	void Awake(){
		
		// Runs before Start, so the tutorial step index restarts at 0 on each scene load.
		Variables.selectedTutorialID = 0;
	}

	void Start () {

		// Saved indices and flags must be loaded before isTutorialFinished is read below.
		UserPrefs.Load ();

		challengeList = new List<int>[12];


        challangeArrow = GameObject.FindGameObjectWithTag("AlignedArrow").transform.GetChild(0).GetComponent<ArrowDirectionController>();

        // Builds 12 lists; LoadChallenge has no case 11, so that last list stays empty.
        for (int i = 0; i < 12; i++)
        {
            challengeList[i] = new List<int>(); 
            LoadChallenge(i);
		}

		questSetup = new GameObject[10][] { quest1Area, quest2Area, quest3Area, quest4Area, quest5Area, quest6Area, quest7Area, quest8Area,
			quest9Area, quest10Area };

		// Free play: the radar and challenge areas come back, and every tutorial area is switched
		// off.
		if (UserPrefs.isTutorialFinished) {
			HideTutorial ();
			ShowChallenges ();
			for (int i = 0; i < tutorialAreas.Length; i++) {
				tutorialAreas [i].SetActive (false);
			}
		} 
		else {

			// HideChallenges sets isChallengeOn to true, so it is set back to false at the end of
			// this branch, and UpdateChallenge, which requires that flag, ignores reports while
			// the tutorial runs.
			HideChallenges ();
			ShowTutorial ();

			// ShowTutorial has scheduled ShowTutorialPanel two seconds out, so the panel stays
			// hidden only until that delay ends.
			GameObject.FindWithTag ("Hud").GetComponent<EventHandler> ().HideTutorialPanel ();
			GameObject.FindWithTag ("Manager").GetComponent<PauseResume> ().pauseGame ();
			SingeltonBase<GAManager>.Instance.LogDesignEvent ("Tutorial:Start");
			Variables.isChallengeOn = false;
		}

			
	}
	

	//Challenge specific to Locations
	public void StartLocationChallenge(int areaID){
		
		GameObject.FindWithTag ("Hud").GetComponent<EventHandler> ().ToggleTimePanel (1f);
		// For areaID 0–9, reads the matching saved currentChallengeN, flags that area as running
		// and spawns questNArea at that index. The index must stay below both the area's list
		// Count and the prefab array length. For any other areaID nothing is spawned and
		// selectedChallenge keeps its earlier value.
		if(areaID.Equals(0)){                                               //Alpine studios
			selectedChallenge = UserPrefs.currentChallenge1;

			Variables.currentChallengeArea = 0;
			Variables.isChallenge1On = true;

			Instantiate (quest1Area[selectedChallenge]);
		}

		else if(areaID.Equals(1)){											//Square 1 mall
			selectedChallenge = UserPrefs.currentChallenge2;

			Variables.currentChallengeArea = 1;
			Variables.isChallenge2On = true;

			Instantiate (quest2Area[selectedChallenge]);
		}

		else if(areaID.Equals(2)){											//West-port casino
			selectedChallenge = UserPrefs.currentChallenge3;

			Variables.currentChallengeArea = 2;
			Variables.isChallenge3On = true;

			Instantiate (quest3Area[selectedChallenge]);
		}

		else if(areaID.Equals(3)){											//Jailbreak
			selectedChallenge = UserPrefs.currentChallenge4;

			Variables.currentChallengeArea = 3;
			Variables.isChallenge4On = true;

			Instantiate (quest4Area[selectedChallenge]);
		}

		else if(areaID.Equals(4)){											//Car ski park
			selectedChallenge = UserPrefs.currentChallenge5;

			Variables.currentChallengeArea = 4;
			Variables.isChallenge5On = true;

			Instantiate (quest5Area[selectedChallenge]);
		}

		else if(areaID.Equals(5)){											//Soda's factory
			selectedChallenge = UserPrefs.currentChallenge6;

			Variables.currentChallengeArea = 5;
			Variables.isChallenge6On = true;

			Instantiate (quest6Area[selectedChallenge]);
		}

		else if(areaID.Equals(6)){											//Airport experience
			selectedChallenge = UserPrefs.currentChallenge7;

			Variables.currentChallengeArea = 6;
			Variables.isChallenge7On = true;

			Instantiate (quest7Area[selectedChallenge]);
		}

		else if(areaID.Equals(7)){											//Ocean pier
			selectedChallenge = UserPrefs.currentChallenge8;

			Variables.currentChallengeArea = 7;
			Variables.isChallenge8On = true;

			Instantiate (quest8Area[selectedChallenge]);
		}

		else if(areaID.Equals(8)){											//Downtown city
			selectedChallenge = UserPrefs.currentChallenge9;

			Variables.currentChallengeArea = 8;
			Variables.isChallenge9On = true;

			Instantiate (quest9Area[selectedChallenge]);
		}

		else if(areaID.Equals(9)){											//Volcano monorail
			selectedChallenge = UserPrefs.currentChallenge10;

			Variables.currentChallengeArea = 9;
			Variables.isChallenge10On = true;

			Instantiate (quest10Area[selectedChallenge]);
		}

		// Area and index are appended with no separator: area 2 with challenge 3 logs
		// GamePlay::LevelStart23.
		SingeltonBase<GAManager>.Instance.LogDesignEvent ("GamePlay::LevelStart" + Variables.currentChallengeArea + selectedChallenge);

		// Stored globally so that DestroyQuestPrefabs can rebuild the spawned prefab's name later.
		Variables.selectedChallengeID = selectedChallenge;

		GameObject.FindWithTag ("Hud").GetComponent<EventHandler> ().setChallengeTimer ();
        GameObject.FindWithTag("Hud").GetComponent<EventHandler>().ShowPlayerEnergyBar();

		SingletonForScripts<CameraPositionController> .Instance.SetCameraPosition();
        challangeArrow.EnableHintArrow();
	}


    /// <summary>
    /// Fills one area's list with objective IDs equal to their positions: 3 for area 0, 2 for area
    /// 1, 5 for area 2, 2 each for areas 3–9 and 6 for area 10, the tutorial steps. Because each
    /// entry equals its index, a reported objective matches only when its ID equals the current
    /// index.
    /// </summary>
    private void LoadChallenge(int challengeNumber)
    {
        switch (challengeNumber)
        {
            case 0:
                {
                    challengeList[challengeNumber].Add(0);
                    challengeList[challengeNumber].Add(1);
                    challengeList[challengeNumber].Add(2);
                    break;
                }
            case 1:
                {
                    challengeList[challengeNumber].Add(0);
                    challengeList[challengeNumber].Add(1);
                    break;
                }
            case 2:
                {
                    challengeList[challengeNumber].Add(0);
                    challengeList[challengeNumber].Add(1);
                    challengeList[challengeNumber].Add(2);
                    challengeList[challengeNumber].Add(3);
                    challengeList[challengeNumber].Add(4);
                    break;
                }
            case 3:
                {
                    challengeList[challengeNumber].Add(0);
                    challengeList[challengeNumber].Add(1);
                    break;
                }
            case 4:
                {
                    challengeList[challengeNumber].Add(0);
                    challengeList[challengeNumber].Add(1);
                    break;
                }
            case 5:
                {
                    challengeList[challengeNumber].Add(0);
                    challengeList[challengeNumber].Add(1);
                    break;
                }
            case 6:
                {
                    challengeList[challengeNumber].Add(0);
                    challengeList[challengeNumber].Add(1);
                    break;
                }
            case 7:
                {
                    challengeList[challengeNumber].Add(0);
                    challengeList[challengeNumber].Add(1);
                    break;
                }
            case 8:
                {
                    challengeList[challengeNumber].Add(0);
                    challengeList[challengeNumber].Add(1);
                    break;
                }
            case 9:
                {
                    challengeList[challengeNumber].Add(0);
                    challengeList[challengeNumber].Add(1);
                    break;
                }
            case 10:
                {
                    challengeList[challengeNumber].Add(0);
                    challengeList[challengeNumber].Add(1);
                    challengeList[challengeNumber].Add(2);
                    challengeList[challengeNumber].Add(3);
                    challengeList[challengeNumber].Add(4);
                    challengeList[challengeNumber].Add(5);
                    break;
                }
        }
    }

	public void DestroyQuestPrefabs(){
		
		// Only valid for areas 0-9, as questSetup has ten rows. The object is looked up by its
		// clone's name, so this must run while currentChallengeArea and selectedChallengeID
		// still describe the spawned challenge.
		string prefabName = questSetup [Variables.currentChallengeArea][Variables.selectedChallengeID].name;
		// Unity names an instantiated copy after its prefab plus (Clone), and GameObject.Find
		// returns only an active object, the first match found.
		Destroy (GameObject.Find (prefabName + "(Clone)"));

	}

	public void HideChallenges(){
		// Marks a location challenge as possibly running while the selection areas and radar are
		// hidden.
		Variables.isChallengeOn = true;
		challengeAreas.SetActive (false);
		GameObject.FindWithTag ("Hud").GetComponent<EventHandler> ().ToggleRadar (false);
	}

	public void ShowChallenges(){
		// Clears the global flag and every per-area flag, including isChallenge11On, before the
		// areas and radar return.
		Variables.isChallengeOn = false;

		Variables.isChallenge1On = false;
		Variables.isChallenge2On = false;
		Variables.isChallenge3On = false;
		Variables.isChallenge4On = false;
		Variables.isChallenge5On = false;
		Variables.isChallenge6On = false;
		Variables.isChallenge7On = false;
		Variables.isChallenge8On = false;
		Variables.isChallenge9On = false;
		Variables.isChallenge10On = false;
		Variables.isChallenge11On = false;

		 
		challengeAreas.SetActive (true);
		GameObject.FindWithTag ("Hud").GetComponent<EventHandler> ().ToggleRadar (true);
	}



	public void ShowTutorial(){
		
		// Area 10 is the tutorial's slot in challengeList, so its six entries bound the step
		// index.
		Variables.currentChallengeArea = 10;
		Variables.isTutorialOn = true;

		Variables.isJoystickMoved = false;

		selectedChallenge = Variables.selectedTutorialID   ;
		Variables.selectedChallengeID = selectedChallenge;
		// Seconds passed to Invoke, both for the thief camera switch and for showing the tutorial
		// panel.
		int delayForTutorial = 2;

		if (selectedChallenge.Equals (0)) { //Show thief camera
			SingletonForScripts<CameraPositionController>.Instance.Invoke ("SetTutorialCamera", delayForTutorial);
			SingeltonBase<GAManager> .Instance.LogDesignEvent("Tutorial:ThiefCameraSwitch");
		} 
			

		// Steps already done are switched off. The current step is shown only while it is within
		// the step count, so step 6 of 6 shows nothing.
		for (int i = 0; i < selectedChallenge; i++) {
			tutorialAreas [i].SetActive (false);
		}

		if (selectedChallenge < challengeList[Variables.currentChallengeArea] .Count) {
			tutorialAreas [selectedChallenge].SetActive (true);
		}
		GameObject.FindWithTag ("Hud").GetComponent<EventHandler> ().Invoke ("ShowTutorialPanel",delayForTutorial);
		GameObject.FindWithTag ("Hud").GetComponent<EventHandler> ().SetNewTutorialDescription (selectedChallenge);

		challengeAreas.SetActive (false);
	}

	public void HideTutorial(){

        SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:Completed");

		Variables.isTutorialOn = false;
		GameObject.FindWithTag ("Hud").GetComponent<EventHandler> ().HideTutorialPanel ();
		GameObject.FindWithTag ("Hud").GetComponent<EventHandler>().ToggleRadar (true);
		challengeAreas.SetActive (true);
	}




	//Update tutorial after completing current objective
	public void UpdateTutorial(int tutorialID){

		// Advances only when the tutorial is running, the area is 10 and tutorialID equals the
		// current step's entry. The finished step's area is hidden and the step index goes up. If
		// a step remains, its area and description appear.
		if (Variables.isTutorialOn) {
			selectedChallenge = Variables.selectedTutorialID;

			if (challengeList [Variables.currentChallengeArea] [selectedChallenge].Equals (tutorialID) 
				&& Variables.currentChallengeArea.Equals (10)) {

				if (selectedChallenge < challengeList [Variables.currentChallengeArea].Count) {
					tutorialAreas [selectedChallenge].SetActive (false);
					selectedChallenge = selectedChallenge + 1;
					Variables.selectedTutorialID = selectedChallenge;

					if (selectedChallenge < challengeList[Variables.currentChallengeArea] .Count) {

						tutorialAreas [selectedChallenge].SetActive (true);
						GameObject.FindWithTag ("Hud").GetComponent<EventHandler> ().SetNewTutorialDescription(selectedChallenge); 
					}
				}

				// With six steps, completing step 5 sets selectedTutorialID to 6, which reaches
				// the Count. The tutorial is then closed, marked finished and saved, and the
				// player is repositioned.
				if (Variables.selectedTutorialID >= challengeList [Variables.currentChallengeArea] .Count) {
					HideTutorial ();

					UserPrefs.isTutorialFinished = true;

					GameObject.FindWithTag ("Hud").GetComponent<EventHandler> ().Invoke ("ShowRadarTutorial", 0.75f);
					UserPrefs.Save ();
					// Resets the flag that HideChallenges set when the tutorial began.
					Variables.isChallengeOn = false;
				

					GameObject.FindWithTag ("Player").GetComponent<PlayerPosition> ().SetPlayerPosition ();
				}
			}

		}
	}



	//Update Challenge after completing current objective
	public void UpdateChallenge(int objectiveID){

		// Acts only while a challenge is on and objectiveID equals the entry for
		// selectedChallenge. Each area's saved index goes up by one per completion. Once it
		// reaches the list Count, the area's randomize flag is set, and from then on every
		// completion picks a random index, which may repeat the one just played.
		if (Variables.isChallengeOn && challengeList[Variables.currentChallengeArea] [selectedChallenge] == objectiveID ) {

			if (Variables.currentChallengeArea == 0) {

				if (!UserPrefs.randomizeLocationChallenge [Variables.currentChallengeArea]) {
					UserPrefs.currentChallenge1++;

					if (UserPrefs.currentChallenge1 >= challengeList [Variables.currentChallengeArea].Count) {
						UserPrefs.randomizeLocationChallenge [Variables.currentChallengeArea] = true;
						RandomizeChallenge (0);
					}
				} else {
					RandomizeChallenge (0);
				}
			} else if (Variables.currentChallengeArea == 1) {
				if (!UserPrefs.randomizeLocationChallenge [Variables.currentChallengeArea]) {
					UserPrefs.currentChallenge2++;

					// Area 1 has two entries. Completing index 0 moves currentChallenge2 to 1;
					// completing index 1 makes it 2, which equals Count, so randomizing starts.
					if (UserPrefs.currentChallenge2 >= challengeList [Variables.currentChallengeArea].Count) {
						UserPrefs.randomizeLocationChallenge [Variables.currentChallengeArea] = true;
						RandomizeChallenge (1);
					}
				} else {
					RandomizeChallenge (1);
				}
			} else if (Variables.currentChallengeArea == 2) {
				if (!UserPrefs.randomizeLocationChallenge [Variables.currentChallengeArea]) {
					UserPrefs.currentChallenge3++;

					if (UserPrefs.currentChallenge3 >= challengeList [Variables.currentChallengeArea].Count) {
						UserPrefs.randomizeLocationChallenge [Variables.currentChallengeArea] = true;
						RandomizeChallenge (2);
					}
				} else {
					RandomizeChallenge (2);
				}
			} else if (Variables.currentChallengeArea == 3) {
				if (!UserPrefs.randomizeLocationChallenge [Variables.currentChallengeArea]) {
					UserPrefs.currentChallenge4++;

					if (UserPrefs.currentChallenge4 >= challengeList [Variables.currentChallengeArea].Count) {
						UserPrefs.randomizeLocationChallenge [Variables.currentChallengeArea] = true;
						RandomizeChallenge (3);
					}
				} else {
					RandomizeChallenge (3);
				}
			} else if (Variables.currentChallengeArea == 4) {
				if (!UserPrefs.randomizeLocationChallenge [Variables.currentChallengeArea]) {
					UserPrefs.currentChallenge5++;

					if (UserPrefs.currentChallenge5 >= challengeList [Variables.currentChallengeArea].Count) {
						UserPrefs.randomizeLocationChallenge [Variables.currentChallengeArea] = true;
						RandomizeChallenge (4);
					}
				} else {
					RandomizeChallenge (4);
				}
			} else if (Variables.currentChallengeArea == 5) {
				if (!UserPrefs.randomizeLocationChallenge [Variables.currentChallengeArea]) {
					UserPrefs.currentChallenge6++;

					if (UserPrefs.currentChallenge6 >= challengeList [Variables.currentChallengeArea].Count) {
						UserPrefs.randomizeLocationChallenge [Variables.currentChallengeArea] = true;
						RandomizeChallenge (5);
					}
				} else {
					RandomizeChallenge (5);
				}
			} else if (Variables.currentChallengeArea == 6) {
				if (!UserPrefs.randomizeLocationChallenge [Variables.currentChallengeArea]) {
					UserPrefs.currentChallenge7++;

					if (UserPrefs.currentChallenge7 >= challengeList [Variables.currentChallengeArea].Count) {
						UserPrefs.randomizeLocationChallenge [Variables.currentChallengeArea] = true;
						RandomizeChallenge (6);
					}
				} else {
					RandomizeChallenge (6);
				}
			} else if (Variables.currentChallengeArea == 7) {
				if (!UserPrefs.randomizeLocationChallenge [Variables.currentChallengeArea]) {
					UserPrefs.currentChallenge8++;

					if (UserPrefs.currentChallenge8 >= challengeList [Variables.currentChallengeArea].Count) {
						UserPrefs.randomizeLocationChallenge [Variables.currentChallengeArea] = true;
						RandomizeChallenge (7);
					}
				} else {
					RandomizeChallenge (7);
				}
			} else if (Variables.currentChallengeArea == 8) {
				if (!UserPrefs.randomizeLocationChallenge [Variables.currentChallengeArea]) {
					UserPrefs.currentChallenge9++;

					if (UserPrefs.currentChallenge9 >= challengeList [Variables.currentChallengeArea].Count) {
						UserPrefs.randomizeLocationChallenge [Variables.currentChallengeArea] = true;
						RandomizeChallenge (8);
					}
				} else {
					RandomizeChallenge (8);
				}
			} else if (Variables.currentChallengeArea == 9) {
				if (!UserPrefs.randomizeLocationChallenge [Variables.currentChallengeArea]) {
					UserPrefs.currentChallenge10++;

					if (UserPrefs.currentChallenge10 >= challengeList [Variables.currentChallengeArea].Count) {
						UserPrefs.randomizeLocationChallenge [Variables.currentChallengeArea] = true;
						RandomizeChallenge (9);
					}
				} else {
					RandomizeChallenge (9);
				}
			} else if (Variables.currentChallengeArea == 10) {
				if (!UserPrefs.randomizeLocationChallenge [Variables.currentChallengeArea]) {
					UserPrefs.currentChallenge11++;

					if (UserPrefs.currentChallenge11 >= challengeList [Variables.currentChallengeArea].Count) {
						UserPrefs.randomizeLocationChallenge [Variables.currentChallengeArea] = true;
						RandomizeChallenge (10);
					}
				} else {
					RandomizeChallenge (10);
				}
			}

			// selectedChallenge still holds the finished challenge, so the log names it rather
			// than the next index chosen above.
			SingeltonBase<GAManager>.Instance.LogDesignEvent ("GamePlay::LevelComplete" + Variables.currentChallengeArea + selectedChallenge);
			SingeltonBase <SoundManager> .Instance.playOtherSound(1);
			GameObject.FindWithTag ("Hud").GetComponent<EventHandler> ().StopTimerOnSuccess ();
            GameObject.FindWithTag("Hud").GetComponent<EventHandler>().HidePlayerEnergyBar();

			// Saves the new index and the randomize flag, so the next StartLocationChallenge for
			// this area spawns that challenge.
			UserPrefs.Save ();
            challangeArrow.HideArrow();
        }

	}

	/// <summary>
	/// Chooses the area by Variables.currentChallengeArea. Unity's integer Random.Range excludes
	/// its upper bound, so the result lies in 0..Count-1; a two-entry area gets 0 or 1.
	/// </summary>
	private void RandomizeChallenge(int challengeLocation){

		if (Variables.currentChallengeArea == 0) {
			UserPrefs.currentChallenge1 = Random.Range (0, challengeList[0] .Count);

		} else if (Variables.currentChallengeArea == 1) {
			UserPrefs.currentChallenge2 = Random.Range (0, challengeList[1] .Count);

		} else if (Variables.currentChallengeArea == 2) {
			UserPrefs.currentChallenge3 = Random.Range (0, challengeList[2] .Count);

		} else if (Variables.currentChallengeArea == 3) {
			UserPrefs.currentChallenge4 = Random.Range (0, challengeList[3] .Count);

		} else if (Variables.currentChallengeArea == 4) {
			UserPrefs.currentChallenge5 = Random.Range (0, challengeList[4] .Count);

		} else if (Variables.currentChallengeArea == 5) {
			UserPrefs.currentChallenge6 = Random.Range (0, challengeList[5] .Count);

		} else if (Variables.currentChallengeArea == 6) {
			UserPrefs.currentChallenge7 = Random.Range (0, challengeList[6] .Count);

		} else if (Variables.currentChallengeArea == 7) {
			UserPrefs.currentChallenge8 = Random.Range (0, challengeList[7] .Count);

		} else if (Variables.currentChallengeArea == 8) {
			UserPrefs.currentChallenge9 = Random.Range (0, challengeList[8] .Count);

		} else if (Variables.currentChallengeArea == 9) {
			UserPrefs.currentChallenge10 = Random.Range (0, challengeList[9] .Count);

		}else if (Variables.currentChallengeArea == 10) {
			UserPrefs.currentChallenge11 = Random.Range (0, challengeList[10] .Count);

		} 
	}

}
