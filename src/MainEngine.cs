/*
 * Acts as the hub of the room scene: it registers itself as DataModel.gameEngine, and each frame
 * it turns mouse input into hover, press and release messages on GUI objects, updates the wall
 * clock, and hides the notification bubble once its timer ends. Other scripts call it to open and
 * close HUD panels, slide the dialog box in and out, and queue popups. They also call it to apply
 * a scheduled activity's effects to the shared static DataModel: energy, money, costume progress
 * and quality, skills, friend reputation and likes. Coroutines wait on DataModel flags and on
 * confirmResult, checking every 0.1 seconds, so dialogs, confirmations and presents happen in
 * order. RunEndOfWeek then files the finished costume and saves.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class MainEngine : MonoBehaviour {

	public HUDControl gameHUD;
    public StoryManager StoryManager;
    public MusicEngine gameMusic;
    public SoundEngine gameSound;
    public LayerMask guiObject;
    public Camera guiCamera;
    private GameObject currentObject;
    private GameObject downObject;
    public GameObject cursorObject;
    public GameObject cursorDrag;
    public GameObject dialogSystem;
    public Dialog dialogSystemEngine;
    public GameObject cosmeticDressform;
    public GameObject cosmeticStatues;
    public GameObject cosmeticWighead;
    public SpriteRenderer cosmeticSewing;
    public Sprite[] sewingVersions;
    public GameObject cosmeticHour;
    public GameObject cosmeticMinute;
    public GameObject notifyBubble;
    public TextMesh notifyText;
    private float notifyTimer;
    public Popup popupDialog;
    public Confirmation confirmDialog;
    public SkeletonAnimation skeletonAnimation;
    /// <summary>
    /// Changed here by ToggleBar, which hides the recorded screen before showing the next one. If
    /// this value goes out of step with the HUD, the wrong screen gets hidden. ShowComputer reads
    /// it and only leaves the scene while it is 0.
    /// </summary>
    public int currentPanel = 0; //0=None,1=PlayerStat,2=Schedule,3=SupplySelect,4=Wardrobe,5=Contacts,6=Reference,7=Calendar,8=Option,9=Quit,10=Closeup,11=Progress,12=Supply,13=Upgrade

    /// <summary>
    /// -1 means no answer yet. ConfirmYes stores 1 and ConfirmNo stores 0, and DateQuestion polls
    /// until the value changes, so it must be reset to -1 before each question.
    /// </summary>
    private int confirmResult = -1;

    /// <summary>
    /// Energy change for one unit of activity length. Making, scripted drains and social-media
    /// drains subtract it. Relaxing and some events add twice this amount.
    /// </summary>
    private float staminaDrainRate = 10f;
    /// <summary>
    /// Overwritten by the work case of ProcessActivity on every shift, so it holds the wage of the
    /// last job worked rather than a fixed default.
    /// </summary>
    private float moneyPerDay = 30f;
    /// <summary>
    /// Multiplier on staminaDrainRate for work. It is overwritten together with moneyPerDay for
    /// each job type.
    /// </summary>
    private float workStaminaDrain = 2f;
    private float progressPerDay = 5f;
    private float skillGrowthRate = 0.01f;
    private float qualityPerDay = 2.3f;
    private float qualityBonusPerDay = 1f;
    private float workEthicGrowth = 1f;
    private float inspirationGrowth = 1f;
    private float socialGrowth = 1f;
    /// <summary>
    /// Extra speed per sewing machine level: level 2 gives a machine factor of 1 + 0.25 * 2 = 1.5
    /// on both progress and quality when making.
    /// </summary>
    private float sewingMachineBoost = 0.25f;

	/// <summary>
	/// Unity runs every Awake before any Start in a loaded scene, so other scripts can reach this
	/// engine through DataModel.gameEngine from their own Start.
	/// </summary>
	private void Awake() {
		DataModel.gameEngine = this;
	}
	
	private void Start() {
        Cursor.visible = true;
        // Parks the dialog box at the same off-screen height ExitDialog uses; EnterDialog slides
        // it up to -3.5.
        SimpleHelper.SetY(dialogSystem.transform, -9f);
        PlayPassiveBGM();
        StartCoroutine(PlayIntro());

        // Steam calls are skipped entirely when the Steam API did not start. The stats request
        // lets later SetAchievement and StoreStats calls work on the user's current stats.
        if (SteamManager.Initialized)	{
            bool success = Steamworks.SteamUserStats.RequestCurrentStats();

            if (!success) {
                Debug.Log("ERROR: Steam Stats Not Collected");
            }
        }
    }

    /// <summary>
    /// Polls every 0.1 seconds until the save data is loaded, because the story check, the ending
    /// flag and the costume table below all read DataModel.
    /// </summary>
    IEnumerator PlayIntro() {
        while (!DataModel.gameLoaded) {
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(0.1f);

        if (StoryManager.StoryCheck() == 1) {	//Intro Story
            StoryManager.TriggerStory(1);
        }

        if (DataModel.endingChoice > 0) {
            ShowPopup(GetDialogLine("FINISHED"));
        }

        // The unlocked check stops the reward popup from repeating on every launch. Both mini-game
        // scores must pass their thresholds together.
        if (DataModel.unlockedCostumes.ContainsKey("cloud") &&
            (bool)DataModel.unlockedCostumes["cloud"]) {
                //Do nothing
        }
        else if (DataModel.minigameRunner > 50 && DataModel.minigameMatch > 400) {
            UnlockCostume("cloud");
            ShowPopup("For your mastery of the mini-games you receive a Hurricane Statue.\n[New costume idea unlocked: Hurricane]");
        }
    }
	
	// Update is called once per frame
	private void Update() {
		UpdateClock();
        DataModel.playTime += Time.deltaTime;

        // Ctrl+S in either Control key saves a screenshot.
        if (Input.GetKeyDown(KeyCode.S) && (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))) {
            DateTime currentTime = DateTime.Now;
            int randomNumber = UnityEngine.Random.Range(1000, 9999);
            // The short date and time strings depend on the system culture and may contain
            // slashes, backslashes or colons, which are not valid in file names. The three Replace
            // calls below strip them. The random number from 1000 to 9998 keeps two shots in the
            // same minute from sharing a name.
            string currentFileName = "CosplayMaker-Screenshot-" + currentTime.ToShortDateString() + "-" + currentTime.ToShortTimeString() + "-" + randomNumber.ToString() + ".png";
            currentFileName = currentFileName.Replace("/", string.Empty);
            currentFileName = currentFileName.Replace("\\", string.Empty);
            currentFileName = currentFileName.Replace(":", string.Empty);

            Application.CaptureScreenshot(currentFileName);
            ShowNotification("Screenshot Saved");
        }

        // Only colliders on the guiObject layers within 100 units count. The object under the
        // pointer is kept in currentObject so MouseEnter and MouseLeave fire only when it changes.
        Ray currentRay = guiCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit currentRayCastHit;

        if (Physics.Raycast(currentRay,out currentRayCastHit, 100f, guiObject)) {
            // The old object gets MouseLeave before the new one gets MouseEnter.
            // DontRequireReceiver lets objects without these handlers be hit silently.
            if (currentObject != null && currentObject != currentRayCastHit.collider.gameObject) {
                currentObject.SendMessage("MouseLeave", SendMessageOptions.DontRequireReceiver);
            }

            if (currentObject != currentRayCastHit.collider.gameObject) {
                currentObject = currentRayCastHit.collider.gameObject;
                currentObject.SendMessage ("MouseEnter", SendMessageOptions.DontRequireReceiver);
            }
        }
        else {
            if (currentObject != null) {
                currentObject.SendMessage("MouseLeave", SendMessageOptions.DontRequireReceiver);
                currentObject = null;
            }
        }
				
		
		// The pressed object is remembered in downObject so the later Release reaches it even if
		// the pointer has since moved off it or onto another object.
		if (Input.GetMouseButtonDown(0)) {	//Start a hit
			if (currentObject != null){
                currentObject.SendMessage ("Trigger", SendMessageOptions.DontRequireReceiver);
			    downObject = currentObject;			
            }
		}
		
		if (Input.GetMouseButtonUp(0)) {	//Release a hit
			if (downObject != null){
				downObject.SendMessage("Release", SendMessageOptions.DontRequireReceiver);
				downObject = null;
			}
		}

        // The custom cursor follows the mouse in GUI-camera world space and is held at z -9.
        Vector3 tempMousePos = guiCamera.ScreenToWorldPoint(Input.mousePosition);
        cursorObject.transform.position = new Vector3(tempMousePos.x, tempMousePos.y, -9f);

        // ShowNotification sets the timer to 5 seconds. On the frame it drops to zero or below,
        // the bubble slides back to x -11, the same spot ShowNotification starts it from.
        if (notifyTimer > 0) {
            //Add amount to bump it out of view
            notifyTimer -= Time.deltaTime;
            if (notifyTimer <= 0) {
                iTween.MoveTo(notifyBubble, iTween.Hash("x", -11f, "time", 1f, "easetype", iTween.EaseType.easeInOutQuad));
            }
        }
	}

    public void ExitGame() {
        Application.Quit();
    }

    /// <summary>
    /// Does nothing when Steam is not running. SetAchievement only changes the local state, and
    /// StoreStats uploads it; the result is only logged.
    /// </summary>
    public void SteamUnlockAchievment(string achivementID) {
        if (SteamManager.Initialized)	{
            Steamworks.SteamUserStats.SetAchievement(achivementID);

            if (Steamworks.SteamUserStats.StoreStats()) { 
                Debug.Log("Achivement " + achivementID + " sent"); 
            }
            else { 
                Debug.Log("ERROR: Achivement " + achivementID + " not sent"); 
            }
        }
    }

    /// <summary>
    /// Re-tests one achievement condition against current DataModel values and unlocks it when met.
    /// IDs not listed here are ignored.
    /// </summary>
    public void AchivementCheck(string achivementID) {
        switch (achivementID) {
            // A friendRep entry above -1 marks a friend who has been met. Five met friends unlock
            // this achievement.
            case "makeFriends":
                int tempCount = 0;
                if (DataModel.friendRep != null) {
                    for (int i = 0; i < DataModel.friendRep.Length; i++) {
                        if (DataModel.friendRep[i] > -1) {
                            tempCount++;
                        }
                    }
                }
                if (tempCount >= 5) {
                    SteamUnlockAchievment(achivementID);
                }
                break;
            case "thousandLikes":
                if (DataModel.likes > 1000) {
                    SteamUnlockAchievment(achivementID);
                }
                break;
            case "playday":
                // playTime counts seconds, added each frame in Update.
                if (DataModel.playTime > 86400) {       //86400 seconds in a day
                    SteamUnlockAchievment(achivementID);
                }
                break;
            case "twentyIdeas":
                int currentIdeaCount = 0;
                // Counts every costume entry flagged unlocked, so this needs 20 unlocked ideas in
                // total, not 20 made costumes.
                foreach (System.Collections.DictionaryEntry entry in DataModel.itemCostumes) {
                    DataCostume currentCost = entry.Value as DataCostume;
                    if (currentCost.unlocked) {
                        currentIdeaCount++;
                    }
                }
                if (currentIdeaCount >= 20) { 
                    SteamUnlockAchievment(achivementID);
                }
                break;
            case "spend10k":
                if (DataModel.totalSpend > 10000) {
                    SteamUnlockAchievment(achivementID);
                }
                break;
        }
    }

    /// <summary>
    /// The three basic outfits use their ID directly as the Spine skin name and are also saved as
    /// normalOutfit. Any other ID is looked up in itemCostumes and uses that costume's spine skin.
    /// IDs are matched exactly, so "Basic01" must keep its capital B.
    /// </summary>
    public void SetMainOutfit(string refID) {
        DataModel.wearOutfit = refID;
        switch (refID) {
            case "Basic01":
            case "basic02":
            case "basic03":
                skeletonAnimation.skeleton.SetSkin(refID);
                // Resetting slots to the setup pose after SetSkin makes the new skin's attachments
                // show at once.
                skeletonAnimation.skeleton.SetSlotsToSetupPose();
                DataModel.normalOutfit = refID;
                break;
            default:
                DataCostume tempType = DataModel.itemCostumes[refID] as DataCostume;
                skeletonAnimation.skeleton.SetSkin(tempType.spine);
                skeletonAnimation.skeleton.SetSlotsToSetupPose();
                // Costumes with a prop need their own idle animation. Basic outfits keep whatever
                // animation is already playing.
                if (tempType.prop) {
                    skeletonAnimation.state.SetAnimation(0, "idle_withprop", true);
                }
                else {
                    skeletonAnimation.state.SetAnimation(0, "idle", true);
                }
                break;
        }
    }

    /// <summary>
    /// For the worn costume with a prop, "_withprop" is appended, so "sad" becomes "sad_withprop".
    /// Every animation name used here must exist in both forms. Animations loop on track 0.
    /// </summary>
    public void SetMainAnimation(string animationID) {
        switch (DataModel.wearOutfit) {
            case "Basic01":
            case "basic02":
            case "basic03":
                skeletonAnimation.state.SetAnimation(0, animationID, true);
                break;
            default:
                DataCostume tempType = DataModel.itemCostumes[DataModel.wearOutfit] as DataCostume;
                if(tempType.prop) {
                    skeletonAnimation.state.SetAnimation(0, animationID + "_withprop", true);
                }
                else {
                    skeletonAnimation.state.SetAnimation(0, animationID, true);
                }
                break;
        }
    }

    /// <summary>
    /// Shows or hides room decorations to match the saved upgrades. The sewing machine sprite is
    /// picked by sewingMachineLevel, so sewingVersions needs one sprite for each level from 0 up.
    /// </summary>
    public void UpdateRoom() {
        if (UpgradeUnlocked("dressform")) {
            cosmeticDressform.SetActive(true);
            cosmeticDressform.SendMessage("UpdateDressForm");
        }
        else {
            cosmeticDressform.SetActive(false);
        }

        if (UpgradeUnlocked("wighead")) {
            cosmeticWighead.SetActive(true);
        }
        else {
            cosmeticWighead.SetActive(false);
        }

        cosmeticSewing.sprite = sewingVersions[DataModel.sewingMachineLevel];

        cosmeticStatues.SendMessage("LoadStatues");
    }

	/// <summary>
	/// Reads the real system time, not the in-game date, and turns the hands about z. The angles
	/// are negative because Unity's positive z rotation turns counter-clockwise.
	/// </summary>
	public void UpdateClock() {
        System.DateTime timeNow = System.DateTime.Now;

		//Hour Divisions	(12 Hours over 360 degrees, 30 degrees each)
		float hourMod = timeNow.Hour * 30;
        cosmeticHour.transform.localEulerAngles = new Vector3(0, 0, -hourMod);

		//Minute Divisions	(60 minutes over 360 degrees, 6 degrees each)
		float minuteMod = timeNow.Minute * 6;
        cosmeticMinute.transform.localEulerAngles = new Vector3(0, 0, -minuteMod);
	}

    /// <summary>
    /// Upgrades are stored as boolean entries keyed by ID and are never cleared here.
    /// </summary>
    public void UnlockUpgrade(string unlockID) {
        DataModel.unlockedUpgrades[unlockID] = true;
    }

    /// <summary>
    /// A missing key reads as not unlocked. A stored value is cast to bool.
    /// </summary>
    public bool UpgradeUnlocked(string unlockID) {
        bool returnVal = false;

        if (DataModel.unlockedUpgrades.ContainsKey(unlockID)) {
            returnVal = (bool)DataModel.unlockedUpgrades[unlockID];
        }

        return returnVal;
    }

	/// <summary>
	/// Leaving for the computer scene is only allowed when no HUD panel is open. The game is saved
	/// before the scene is replaced.
	/// </summary>
	public void ShowComputer() {
        if (DataModel.gameEngine.currentPanel == 0) {
            DataModel.SaveGame();
            Application.LoadLevel("Computer");
        }
	}

    public void ShowHotbarLabel(float xPos, string label) {
        gameHUD.ShowHotbarLabel(xPos, label);
    }

    public void HideHotbarLabel() {
        gameHUD.HideHotbarLabel();
    }

    public void HotbarReferences() {
        gameHUD.ShowRefScreen();
    }

    /// <summary>
    /// The drag icon stays visible until HideDragIcon is called.
    /// </summary>
    public void SetDragIcon(Sprite newIcon) {
        SpriteRenderer tempSprite = cursorDrag.GetComponent<SpriteRenderer>();
        tempSprite.sprite = newIcon;

        cursorDrag.SetActive(true);
    }

    public void HideDragIcon() {
        cursorDrag.SetActive(false);
    }

	/// <summary>
	/// Passing the open panel's own number makes ToggleBar hide it and reset currentPanel to 0.
	/// </summary>
	public void HideBar() {
        if (currentPanel > 0) {
            ToggleBar(currentPanel.ToString());
        }
	}

    /// <summary>
    /// The lock set here blocks the parameterless ShowHotBar until ShowHotBar(true) clears it.
    /// </summary>
    public void HideHotBar(bool lockBar) {
        DataModel.hotbarLocked = lockBar;
        gameHUD.HideHotbar();
        DataModel.hotbarShowing = false;
    }

    public void HideHotBar() {
        gameHUD.HideHotbar();
        DataModel.hotbarShowing = false;
    }

    /// <summary>
    /// Shows the hotbar even when it is locked and unlockBar is false. Unlike the parameterless
    /// overload, it leaves DataModel.hotbarShowing untouched.
    /// </summary>
    public void ShowHotBar(bool unlockBar) {
        if (unlockBar) {
            DataModel.hotbarLocked = false;
        }
        gameHUD.ShowHotbar();
    }

    /// <summary>
    /// Respects the lock, and only records the bar as showing when it actually opens.
    /// </summary>
    public void ShowHotBar() {
        if (!DataModel.hotbarLocked) {
            gameHUD.ShowHotbar();
            DataModel.hotbarShowing = true;
        }
    }

    /// <summary>
    /// This works whether or not a panel is open: any open screen is hidden, and currentPanel ends
    /// at 0 either way.
    /// </summary>
    public void CloseCurrentPanel() {
        ToggleBar("0");
    }

    /// <summary>
    /// Takes the panel number as a string and parses it. It always hides the recorded screen first.
    /// Then a repeated number closes it, leaving no panel, and a different number records and shows
    /// the new one. For example, with panel 4 open, "4" just hides the wardrobe, while "2" hides
    /// the wardrobe and opens the schedule. A number outside 0 to 13 is recorded but shows nothing.
    /// </summary>
    public void ToggleBar(string barNumber) {
        int targetMode = int.Parse(barNumber);

        switch (currentPanel) {
            case 0:
                //Do Nothing
                break;
            case 1:
                gameHUD.HidePlayerStatScreen();
                break;
            case 2:
                gameHUD.HideScheduleScreen();
                break;
            case 3:
                gameHUD.HideShoppingSelectScreen();
                break;
            case 4:
                gameHUD.HideWardrobeScreen();
                break;
            case 5:
                gameHUD.HideContactsScreen();
                break;
            case 6:
                gameHUD.HideRefScreen();
                break;
            case 7:
                gameHUD.HideCalendarScreen();
                break;
            case 8:
                gameHUD.HideOptionsScreen();
                break;
            case 9:
                gameHUD.HideQuitScreen();
                break;
            case 10:
                gameHUD.HideCloseupScreen();
                break;
            case 11:
                gameHUD.HideProgressScreen();
                break;
            case 12:
                gameHUD.HideShoppingScreen();
                break;
            case 13:
                gameHUD.HideShoppingUpgrade();
                break;
        }

        if (currentPanel == targetMode) {
            //Same as before, Set current to None and close
            currentPanel = 0;
        }
        else {
            currentPanel = targetMode;
            switch (targetMode) {
                case 0:
                    //Doing Nothing
                    break;
                case 1:
                    gameHUD.ShowPlayerStatScreen();
                    break;
                case 2:
                    gameHUD.ShowScheduleScreen();
                    break;
                case 3:
                    gameHUD.ShowShoppingSelectScreen();
                    break;
                case 4:
                    gameHUD.ShowWardrobeScreen();
                    break;
                case 5:
                    gameHUD.ShowContactsScreen();
                    break;
                case 6:
                    gameHUD.ShowRefScreen();
                    break;
                case 7:
                    gameHUD.ShowCalendarScreen();
                    break;
                case 8:
                    gameHUD.ShowOptionsScreen();
                    break;
                case 9:
                    gameHUD.ShowQuitScreen();
                    break;
                case 10:
                    gameHUD.ShowCloseupScreen();
                    break;
                case 11:
                    gameHUD.ShowProgressScreen();
                    break;
                case 12:
                    gameHUD.ShowShoppingScreen();
                    break;
                case 13:
                    gameHUD.ShowShoppingUpgrade();
                    break;
            }
        }
    }

    /// <summary>
    /// Volume levels 0 to 10 become 0.0 to 1.0, so 7 gives 0.7. Dividing by 10f avoids integer
    /// division.
    /// </summary>
    public void SetMusicVolume(int volumeLevel) {
        float tempVol = volumeLevel / 10f;
        gameMusic.SetVolume(tempVol);
    }

    public void SetSoundVolume(int volumeLevel) {
        float tempVol = volumeLevel / 10f;
        gameSound.SetVolume(tempVol);
    }

    public void PlayActiveBGM() {
        gameMusic.PlayActive();
    }

    public void PlayPassiveBGM() {
        gameMusic.PlayPassive();
    }

    public void StopBGM() {
        gameMusic.StopMusic();
    }

    public void PlaySound(string soundID) {
        gameSound.PlaySound(soundID);
    }

    /// <summary>
    /// currentDate is rebuilt from startDate plus the day count rather than stepped, so the two
    /// values cannot drift apart.
    /// </summary>
    public void IncreaseDay() {
        DataModel.date++;
        DataModel.currentDate = DataModel.startDate.AddDays(DataModel.date);
    }

	/// <summary>
	/// Pauses game time and slides the dialog box in. The key "DATING-char-level" is marked as
	/// played so BoostSocialLink never offers this level again. Levels 3, 6 and 9 start coroutines
	/// that wait until this dialog closes before acting.
	/// </summary>
	public void EnterRelationshipDialog(int charID, int dialogLevel){
		DataModel.dialogShowing = true;
        DataModel.timeModifier = 0;
        iTween.MoveTo(dialogSystem, iTween.Hash("y", -3.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInQuad));
        dialogSystemEngine.EnterRelationshipDialog(charID, dialogLevel);

		string tempDisplayText = "DATING-" + charID.ToString() + "-" + dialogLevel.ToString();
		DataModel.dialogPlayed[tempDisplayText] = true;

		if (dialogLevel == 3) {
            StartCoroutine(GivePresent(1));
		}

        if (dialogLevel == 6) {
            StartCoroutine(GivePresent(2));
        }

		if (dialogLevel == 9) {
			StartCoroutine(DateQuestion(charID));
		}
	}

    /// <summary>
    /// Plays dialog level 11 for a friend who is dating more than one person. It resets their
    /// reputation to 0 and caps it at 9, which keeps it below the level-1 threshold of 10. The
    /// coroutine then only waits for the dialog to close.
    /// </summary>
    IEnumerator CheaterCheater(int charID) {
        int dialogLevel = 11;

        DataModel.dialogShowing = true;
        DataModel.timeModifier = 0;
        iTween.MoveTo(dialogSystem, iTween.Hash("y", -3.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInQuad));
        dialogSystemEngine.EnterRelationshipDialog(charID, dialogLevel);

        string dialogID = "DATING-" + charID.ToString() + "-" + dialogLevel.ToString();
        DataModel.dialogPlayed[dialogID] = true;

        DataModel.friendRep[charID] = 0;
        DataModel.friendRepCap[charID] = 9;

        while (DataModel.dialogShowing) {
            yield return new WaitForSeconds(0.1f);
        }
    }

	/// <summary>
	/// Runs after the level-9 dialog closes. It pauses time again, asks the question and waits for
	/// ConfirmYes or ConfirmNo. It then waits for the popups to clear before giving time back.
	/// </summary>
	IEnumerator DateQuestion(int charID) {
		while (DataModel.dialogShowing) {
			yield return new WaitForSeconds (0.1f);
		}

		confirmResult = -1;
        DataModel.timeModifier = 0;
		ShowConfirmation ("Do you want to date " + DataModel.CharName (charID), this.gameObject);

		while (confirmResult == -1) {
			yield return new WaitForSeconds (0.1f);
		}

        switch (confirmResult) {
            case 0:
                // Declining caps reputation at 89. That keeps it below the 100 threshold of the
                // level-10 dialog in BoostSocialLink.
                DataModel.friendRepCap[charID] = 89;
                // The character's replies come from relationshipGrid row charID + 1: column 61
                // when declined and column 60 when accepted.
                ShowPopup(DataModel.relationshipGrid[charID + 1, 61], dialogSystemEngine.portraitSet[charID]);
                break;
            case 1:
                DataModel.friendDating[charID] = true;
                SteamUnlockAchievment("dating");

                ShowPopup(DataModel.relationshipGrid[charID + 1, 60], dialogSystemEngine.portraitSet[charID]);
                break;
        }

		while (DataModel.popupShowing) {
			yield return new WaitForSeconds (0.1f);
		}
        DataModel.timeModifier = 1;
    }

    public bool Dating(int charID) {
        return DataModel.friendDating[charID];
    }

    /// <summary>
    /// Counts every friend currently flagged as dating. BoostSocialLink uses a count above one for
    /// the two-at-once dialog.
    /// </summary>
    public int DatingCount() {
        int returnVal = 0;

        foreach(bool current in DataModel.friendDating) {
            if (current) {
                returnVal++;
            }
        }
        return returnVal;
    }

	public void ConfirmYes() {
		confirmResult = 1;
	}

	public void ConfirmNo() {
		confirmResult = 0;
	}

	/// <summary>
	/// Waits until the dialog that triggered the present has closed. Quality 2 first tries to give
	/// an unowned costume of type "gift". If none is left, it falls back to a book.
	/// </summary>
	IEnumerator GivePresent(int quality) {
		while (DataModel.dialogShowing) {
			yield return new WaitForSeconds (0.1f);
		}

        bool skipSkillBook = false;

        if (quality == 2) { //Special cheeky event, get statue
            string presentCostume = GetRandomLockedCostume("gift");
            if (presentCostume != string.Empty) {
                UnlockCostume(presentCostume);
                DataCostume newCost = DataModel.itemCostumes[presentCostume] as DataCostume;
                ShowPopup("You receive a " + newCost.name + " statue as a present.\n[New costume idea unlocked: " + newCost.name + "]");
                skipSkillBook = true;
            }
        }
        
        if (!skipSkillBook) {
            // The skill index is drawn from 0 to skillCount - 1. The boost of 0.05 * quality gives
            // 5% for a magazine and 10% for a book, matching the popup text.
            int skillNumber = UnityEngine.Random.Range(0, DataModel.skillCount);
            BoostSkill(skillNumber, 0.05f * quality);

            switch (quality) {
                case 1:
                    ShowPopup("You receive a " + DataModel.SkillName(skillNumber) + " magazine as a present.\n[5% " + DataModel.SkillName(skillNumber) + " boost]");
                    break;
                case 2:
                    ShowPopup("You receive a " + DataModel.SkillName(skillNumber) + " book as a present.\n[10% " + DataModel.SkillName(skillNumber) + " boost]");
                    break;
            }
        }
    }

    /// <summary>
    /// Same slide-in and time pause as the relationship dialog. Here the dialog object receives the
    /// start ID by SendMessage, and that ID is marked as played.
    /// </summary>
    public void EnterDialog(string startID) {
        DataModel.dialogShowing = true;
        DataModel.timeModifier = 0;
        iTween.MoveTo(dialogSystem, iTween.Hash("y", -3.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInQuad));
        dialogSystem.SendMessage("EnterDialog", startID);

        DataModel.dialogPlayed[startID] = true;
        Debug.Log("Playing Dialog " + startID);
    }

    /// <summary>
    /// Clearing dialogShowing releases every coroutine waiting for the dialog to end. Game time
    /// resumes at speed 1.
    /// </summary>
    public void ExitDialog() {
        DataModel.dialogShowing = false;
        iTween.MoveTo(dialogSystem, iTween.Hash("y", -9f, "time", 0.5f, "easetype", iTween.EaseType.easeInQuad));
        DataModel.timeModifier = 1;
    }

	public string GetDialogLine(string textID) {
		return dialogSystemEngine.GetTextLine(textID);
	}

    /// <summary>
    /// Each call resets the 5-second timer, so a burst of notifications keeps the bubble out until
    /// 5 seconds after the last one. The text is passed through ResolveTextSize with 15. The bubble
    /// snaps to x -11, slides to -8, and Update later sends it back.
    /// </summary>
    public void ShowNotification(string notificationText) {
        notifyText.text = DataModel.ResolveTextSize(notificationText, 15);
        notifyTimer = 5;

        notifyBubble.transform.position = new Vector3(-11, -4, -1);
        iTween.MoveTo(notifyBubble, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.easeInOutQuad));
        DataModel.gameEngine.PlaySound("Notification");
    }


    public void ShowConfirmation(string confirmText, GameObject confirmTarget) {
        confirmText = DataModel.ResolveTextSize(confirmText, 60);
        confirmDialog.ShowConfirm(confirmText, confirmTarget);
    }

	/// <summary>
	/// Text and image lists are appended together, with null meaning no image, so the same index
	/// pairs each message with its picture.
	/// </summary>
	public void ShowPopup(string popupText) {
        popupText = DataModel.ResolveTextSize(popupText, 60);
        DataModel.popupQueue.Add (popupText);
		DataModel.popupQueueSprite.Add (null);
		popupDialog.ShowPopup ();
	}

	public void ShowPopup(string popupText, Sprite popupImage) {
        popupText = DataModel.ResolveTextSize(popupText, 60);
        DataModel.popupQueue.Add (popupText);
		DataModel.popupQueueSprite.Add (popupImage);
		popupDialog.ShowPopup ();
	}

    public void ShowEventDialog(EventTicket tempEvent) {
        gameHUD.ShowEventScreen(tempEvent);
    }

	/// <summary>
	/// Costumes of type "dlc" are never unlocked here. Otherwise the unlock is recorded both on the
	/// costume record and in unlockedCostumes, which PlayIntro also reads. The twenty-ideas
	/// achievement is then rechecked.
	/// </summary>
	public void UnlockCostume(string costumeID) {
		DataCostume tempCost = DataModel.itemCostumes[costumeID] as DataCostume;
        if (tempCost.type == "dlc") {
            return;
        }

		tempCost.unlocked = true;
		DataModel.itemCostumes[costumeID] = tempCost;

        DataModel.unlockedCostumes[costumeID] = true;

        AchivementCheck("twentyIdeas");
	}

    /// <summary>
    /// Returns the ID of a random costume of the given type that is still locked, or string.Empty
    /// when none is left. Callers test for that empty result.
    /// </summary>
    public string GetRandomLockedCostume(string filterType) {
        string returnVal = string.Empty;

        List<DataCostume> tempList = new List<DataCostume>();
        DataCostume tempCost;
        // The keys are copied into a list before the loop, which then reads each costume by key.
        List<string> itemKeys = new List<string>(DataModel.itemCostumes.Keys.Cast<string>());

        foreach (string currentKey in itemKeys) {
            tempCost = DataModel.itemCostumes[currentKey] as DataCostume;
            if (tempCost.type == filterType && !tempCost.unlocked) {
                tempList.Add(tempCost);
            }
        }

        int maxNumber = tempList.Count;
        if (maxNumber > 0) {
            int r = UnityEngine.Random.Range(0, maxNumber);
            DataCostume tempRandCost = tempList[r];
            returnVal = tempRandCost.id;
        }

        return returnVal;
    }

    /// <summary>
    /// Shows a random flavour line for an activity and may apply the effect scripted for that line.
    /// The label is the activity prefix plus a two-digit number from 1 to maxRandom.
    /// </summary>
    public void ProcessRandom(int activityNum, float length, int param) {
        #region Activity Type
        int maxRandom = 10;
        string labelText = string.Empty;
        string scriptName = string.Empty;
        switch (activityNum) {
            case (int)DataModel.Activity.make:
                //MakeCostume
                if (param > 0) { //Param determines crafty or not
                    // Crafty making adds three extra lines, MAKE11 to MAKE13, to the usual ten.
                    maxRandom = 13;
                }

                labelText = "MAKE";
                break;
            case (int)DataModel.Activity.work:
                //Work
                labelText = "WORK";
                break;
            case (int)DataModel.Activity.relax:
                //Relax
                labelText = "RELAX";
                break;
            case (int)DataModel.Activity.research:
                //Research
                labelText = "RESEARCH";
                break;
            case (int)DataModel.Activity.friends:
                //Social
                labelText = "FRIEND";
                scriptName = DataModel.CharName(param);
                // Only the first word of the friend's name goes into the <FRIEND> placeholder.
                string[] nameSplit = scriptName.Split(' ');
                scriptName = nameSplit[0];
                break;
            default:    //Not configured
                break;
        }
        #endregion

        #region Label Text Lookup
        // The integer Random.Range excludes its top value, hence the + 1. A roll of 4 gives
        // "MAKE04" and a roll of 12 gives "MAKE12".
        int labelRand = UnityEngine.Random.Range(1, maxRandom + 1);
        if (labelRand < 10) {
            labelText = labelText + "0" + labelRand.ToString();
        }
        else {
            labelText = labelText + labelRand.ToString();
        }
        #endregion

        #region Get Display Text
        string displayText = GetDialogLine(labelText);

        displayText = displayText.Replace("<FRIEND>", scriptName);
        ShowPopup(displayText);
        #endregion

        #region Get Script Name
        // The same label is looked up for a script. An empty result means the line is flavour
        // only.
        string scriptResult = dialogSystemEngine.GetScriptLine(labelText);
        if (scriptResult.Length > 0) {
            #region Switch Script
            // Effects scale with the activity length. For example, BOOST MONEY with length 2 gives
            // 60, and DRAIN ENERGY with length 2 removes 20 energy. An unknown script is only
            // logged.
            switch (scriptResult) {
                case "BOOST ENERGY":
                    BoostStamina(staminaDrainRate * length);
                    ShowNotification("Energy Boosted");
                    break;
                case "BOOST PROGRESS":
                    BoostProgress(10 * length);
                    ShowNotification("Progress Boosted");
                    break;
                case "BOOST QUALITY":
                    BoostQuality(10 * length);
                    ShowNotification("Quality Boosted");
                    break;
                case "BOOST INSPIRATION":
                    BoostInspiration(inspirationGrowth * length);
                    ShowNotification("Inspiration Boosted");
                    break;
                case "BOOST SKILL":
                    BoostSkill(GetRandomSkill(false), skillGrowthRate * length * 2);
                    ShowNotification("Skill Boosted");
                    break;
                case "BOOST MONEY":
                    BoostMoney((int)(30 * length));
                    ShowNotification("Money Boosted");
                    break;
                case "BOOST LIKES":
                    BoostLikes(length);
                    ShowNotification("Likes Boosted");
                    break;
                case "BOOST SOCIAL":
                    BoostSocialLink(socialGrowth * length, param, true);
                    ShowNotification("Friendship Boosted");
                    break;
                case "DRAIN ENERGY":
                    DrainStamina(staminaDrainRate * length);
                    ShowNotification("Energy Drained");
                    break;
                case "DRAIN MONEY":
                    DrainMoney((int)(10 * length));
                    ShowNotification("Money Drained");
                    break;
                case "DRAIN PROGRESS":
                    DrainProgress(5 * length);
                    ShowNotification("Progress Drained");
                    break;
                case "DRAIN QUALITY":
                    DrainQuality(5 * length);
                    ShowNotification("Quality Drained");
                    break;
                default:
                    Debug.Log("ERROR: Script Not Found [" + scriptResult + "]");
                    break;
            }
            #endregion
        }
        #endregion
    }

	/// <summary>
	/// Applies one scheduled activity's main effects to DataModel. Length scales every effect.
	/// param means the labour type for making, the job for work, and the friend index for
	/// socialising.
	/// </summary>
	public void ProcessActivity (int activityNum, float length, int param) {
        #region SwitchIndividual

        switch(activityNum) {
			case (int)DataModel.Activity.make:
				//MakeCostume
                float bonusTotal = Mathf.Max(-2, AverageBonus(DataModel.currentCostume.reference));  //Max of -2 or bonus total, assuming player can't get -3
                float laborCost = 1f;
                switch (param) {
                    case 0:     //Outsource
                        laborCost = 0.6f;
                        break;
                    case 1:     //Maker
                        laborCost = 1f;
                        break;
                    case 2:     //Crafty
                        laborCost = 1.4f;
                        break;
                }

                // For making, progress is 5 * length * StaminaModifier * labour * machine factor.
                // For example, length 1 at 60 energy, crafty (1.4) and machine level 2 (1.5) gives
                // 10.5, which BoostProgress turns into +0.105.
                float machineCost = 1 + (sewingMachineBoost * DataModel.sewingMachineLevel);

                float tempProgress = (progressPerDay * length) * StaminaModifier() * laborCost * machineCost;
                BoostProgress(tempProgress);

				// Quality uses 2.3 plus the skill bonus, times length, stamina and machine factor,
				// but not labour. A bonus of -2 leaves only 0.3 per day. Both StaminaModifier
				// calls come before DrainStamina, so the energy at the start of the session is
				// what counts.
				float tempAmount = (qualityPerDay + (qualityBonusPerDay * bonusTotal)) * length * StaminaModifier() * machineCost;
				BoostQuality(tempAmount);

				DrainStamina (staminaDrainRate * length);
                // Skill growth only goes to a skill the current costume requires.
                BoostSkill(GetRandomSkill(true), skillGrowthRate * length);
				break;
			case (int)DataModel.Activity.work:
				//JobSlot
				switch (param) {
					// Job 1 and any unknown job pay 30 with a double energy drain. For example,
					// job 3 for length 1 gives +40 money, -10 energy and +1 work ethic.
					case 1: default:
						moneyPerDay = 30;
						workStaminaDrain = 2;
						break;
				case 2:
						moneyPerDay = 20;
						workStaminaDrain = 1;
						break;
				case 3:
						moneyPerDay = 40;
						workStaminaDrain = 1;
						break;
				case 4:
						moneyPerDay = 50;
						workStaminaDrain = 2;
						break;
				}

				BoostMoney((int)(moneyPerDay * length));
				DrainStamina(staminaDrainRate * length * workStaminaDrain);
				BoostWorkEthic (workEthicGrowth * length);

                ShowNotification("Money Boosted, Energy Drained");
				break;
			case (int)DataModel.Activity.relax:
				//Relaxing
				BoostStamina ((staminaDrainRate * length) * 2);		//Boost double a normal DrainRate
				BoostInspiration (inspirationGrowth * length);

                ShowNotification("Energy & Inspiration Boosted");
				break;
			case (int)DataModel.Activity.research:
				//Studying
				BoostSkill(GetRandomSkill(false), skillGrowthRate * length * 2);
                ShowNotification("Skill Boosted");
				break;
			case (int)DataModel.Activity.socialmedia:
	            //Random Event
	            int eventRand =  UnityEngine.Random.Range (0, 10);
                int eventNumber = eventRand + 1;
                string eventLabel = "SOCIAL";
                if (eventNumber < 10) {
                    eventLabel = eventLabel + "0" + eventNumber.ToString();
                }
                else {
                    eventLabel = eventLabel + eventNumber.ToString();
                }
                ShowPopup(GetDialogLine(eventLabel));

	            switch (eventRand){
                    case 0: case 1: case 2: case 3:
                        BoostLikes(length);
                        ShowNotification("Likes Boosted");
                        break;
                    case 4: case 5:
                        ShowNotification("Friendship Boosted");
                        // A random met friend gains reputation. When no friend has been met, the
                        // -1 index makes BoostSocialLink do nothing.
                        BoostSocialLink(socialGrowth * length, GetRandomSocialLink(), true);
                        break;
                    case 6: case 7:
			            BoostStamina ((staminaDrainRate * length) * 2);

                        ShowNotification("Energy Boosted");
						break;
                    case 8:
                        DrainStamina(staminaDrainRate * length);
                        ShowNotification("Energy Drained");
						break;
                    case 9:
                        BoostSkill(GetRandomSkill(false), skillGrowthRate * length * 2);
                        ShowNotification("Skill Boosted");
						break;
				}
                break;
            case (int)DataModel.Activity.friends:
				//Social
				BoostSocialLink (socialGrowth * length, param); 
				break;
            case (int)DataModel.Activity.convention:
                //Attending Event
                string flagID = string.Empty;

                // Only Saturdays and Sundays do anything for a convention.
                switch (DataModel.currentDate.DayOfWeek) {
                    case DayOfWeek.Saturday: //Event day (saturday)
                        // The event key is year-month-day with no zero padding. Sunday rebuilds
                        // the same key from the previous day so it can find the ticket stored for
                        // Saturday.
                        flagID = DataModel.currentDate.Year.ToString() + "-" + DataModel.currentDate.Month.ToString() + "-" + DataModel.currentDate.Day.ToString();
                        BoostSocialLink(socialGrowth * length, GetRandomSocialLink(), true);

                        ShowNotification("Friendship Boosted");

                        StoryManager.EventCheck(flagID, 1, -1);
		                break;
                    case DayOfWeek.Sunday: //Day after the event (sunday) - Contest Results
                        System.DateTime yesterday = DataModel.currentDate.AddDays(-1);
                        flagID = yesterday.Year.ToString() + "-" + yesterday.Month.ToString() + "-" + yesterday.Day.ToString();
                        EventTicket currentTicket = DataModel.eventTickets[flagID] as EventTicket;

                        // -1 tells EventCheck that the player did not enter the contest; 0 means
                        // entered but did not place.
                        int placementValue = -1;
                        if (currentTicket.compEntry) {
                            placementValue = 0; //Assuming player did not place
                            //Generate random placement, compare quality
                            Costume winner = DataModel.costumeWardrobe[currentTicket.costumeID] as Costume;
                            bool winCheck = false;
                            // Each earlier entry of the same costume costs 0.1. For example,
                            // quality 0.9 after three entries scores 0.6, which clears the local
                            // and convention bars but not the expo bar, since it must be strictly
                            // above 0.6.
                            float pointEnter = winner.quality - (winner.compEntries * 0.1f);

                            switch (currentTicket.type) {
                                case 1:
                                    //Local
                                    if(pointEnter > 0.2f) {
                                        winCheck = true;
                                    }
                                    break;
                                case 2:
                                    //Conv
                                    if (pointEnter > 0.4f) {
                                        winCheck = true;
                                    }
                                    break;
                                case 3:
                                    //Expo
                                    if (pointEnter > 0.6f) {
                                        winCheck = true;
                                    }
                                    break;
                                case 4:
                                    //ICC
                                    if (pointEnter > 0.7f) {
                                        winCheck = true;
                                    }
                                    break;
                            }
                            
                            if(winCheck) {
                                //0 None, 1 Bronze, 2 Silver, 3 Gold
                                int winPlace = UnityEngine.Random.Range(0, 7);
                                switch (winPlace) {
                                    case 0:
                                        placementValue = 0;
                                        break;
                                    case 1:
                                        placementValue = 3;
                                        break;
                                    case 2: case 3:
                                        placementValue = 2;
                                        break;
                                    case 4: case 5: case 6:
                                        placementValue = 1;
                                        break;
                                }
                            }
                            // Only the best placement per contest tier is kept on the costume.
                            switch (currentTicket.type) {
                                case 1:
                                    //Local
                                    if (placementValue > winner.compPlaceLocal) {
                                        winner.compPlaceLocal = placementValue;
                                    }
                                    break;
                                case 2:
                                    //Conv
                                    if (placementValue > winner.compPlaceCon) {
                                        winner.compPlaceCon = placementValue;
                                    }
                                    break;
                                case 3:
                                    //Expo
                                    if (placementValue > winner.compPlaceExpo) {
                                        winner.compPlaceExpo = placementValue;
                                    }
                                    break;
                                case 4:
                                    //ICC
                                    if (placementValue > winner.compPlaceInt) {
                                        winner.compPlaceInt = placementValue;
                                    }
                                    break;
                            }

                            if (placementValue > 0 && winner.reference.id == "cloud" && !UpgradeUnlocked("ending")) {
                                UnlockUpgrade("ending");
                                ShowPopup("Secret ending unlocked!!!");
                            }
                            if (placementValue > 0) {
                                SteamUnlockAchievment("firstContest");

                                if (currentTicket.type == 4) {
                                    SteamUnlockAchievment("internationalContest");
                                }
                            }

                            // The entry counter rises whether or not the costume placed, which
                            // lowers its score in later contests.
                            winner.compEntries++;
                            DataModel.costumeWardrobe[currentTicket.costumeID] = winner;
                        }

                        StoryManager.EventCheck(flagID, 2, placementValue);
                        break;
                }
                break;
		}
        #endregion
    }

    /// <summary>
    /// Closes the week and returns the summary text for the caller to display. A costume counts as
    /// finished at progress 1, the value BoostProgress clamps to.
    /// </summary>
    public string RunEndOfWeek() {
        string endOfWeekMessage = "WEEK COMPLETE\n\n";
        if (DataModel.currentCostume != null && DataModel.currentCostume.progress >= 1) { //Finished Costume
            endOfWeekMessage += DataModel.currentCostume.reference.name + " completed!\n";
            endOfWeekMessage += "(" + DataModel.QualityMap(DataModel.currentCostume.quality) + " RANK)\n";

            //Consume costume components
            DataCostume targetCostume = DataModel.currentCostume.reference;
            // Stock is keyed "stock-color". A holding larger than the need is reduced. A holding
            // equal to or below the need is removed entirely.
            for (int i = 0; i < targetCostume.componentCount; i++) {
                string currentComponent = targetCostume.componentStock[i] + "-" + targetCostume.componentColor[i];
                PlayerStock playerCost = DataModel.playerStock[currentComponent] as PlayerStock;

                if (playerCost.quantity > targetCostume.componentQuantity[i]) {
                    playerCost.quantity -= targetCostume.componentQuantity[i];
                    DataModel.playerStock[currentComponent] = playerCost;
                }
                else {
                    //Consume and delete
                    DataModel.playerStock.Remove(currentComponent);
                }
            }

            //Add or Update costume
            if (DataModel.costumeWardrobe.ContainsKey(DataModel.currentCostume.reference.id)) {
                // A remake only replaces the saved quality when it is higher, and then its
                // contest-entry count restarts at 0. A remake that is no better is dropped.
                Costume oldCostume = DataModel.costumeWardrobe[DataModel.currentCostume.reference.id] as Costume;
                if (DataModel.currentCostume.quality > oldCostume.quality) {
                    oldCostume.compEntries = 0;
                    oldCostume.quality = DataModel.currentCostume.quality;
                    DataModel.costumeWardrobe[DataModel.currentCostume.reference.id] = oldCostume;

                    endOfWeekMessage += "[Better than your pervious version]\n";
                }
                else {
                    endOfWeekMessage += "[You've already made a better version]\n";
                }
            } 
            else {
                DataModel.costumeWardrobe[DataModel.currentCostume.reference.id] = DataModel.currentCostume;
                endOfWeekMessage += "[First attempt at this costume]\n";

                SteamUnlockAchievment("firstCostume");
                if (DataModel.currentCostume.quality >= 1) {
                    SteamUnlockAchievment("firstPerfect");
                }
            }

            // Clearing the current costume ends this project, so a new one must be chosen before
            // making can continue.
            DataModel.currentCostume = null;
        }

        // The character's idle pose reflects the energy left: above 40 it is normal, otherwise
        // sad.
        if (DataModel.energy > 40) {
            SetMainAnimation("idle");
        }
        else {
            SetMainAnimation("sad");
        }

        AchivementCheck("playday");

        DataModel.SaveGame();

        //Story Ending
        if (DataModel.storyState == 19) {
            SteamUnlockAchievment("storyDone");
            DataModel.storyState = 20;
            DataModel.SaveGame();
            PlayerPrefs.SetInt("CreditHack", 1);

            Application.LoadLevel("Credits");
        }

        PlaySound("Tada");
        return endOfWeekMessage;
    }

    /// <summary>
    /// Returns a random skill index whose level is above zero, taken from the current costume's
    /// requirements or from the player's own levels. When no skill qualifies, the roll is 0 and
    /// index 0 comes back.
    /// </summary>
    public int GetRandomSkill(bool currentCostumeOnly) {
        int returnVal = 0;
        int chosenListCount = 0;
        // Only the first chosenListCount entries are filled. For example, if skills 1 and 3
        // qualify, the array starts [1, 3, 0, ...] and a roll of 0 or 1 returns skill 1 or 3.
        int[] chosenSkills = new int[DataModel.skillCount];

        if (currentCostumeOnly) {
            DataCostume bonusCostume = DataModel.currentCostume.reference;

            for (int i = 0; i < DataModel.skillCount; i++) {
                if (bonusCostume.skillLevels[i] > 0) {
                    chosenSkills[chosenListCount] = i;
                    chosenListCount++;
                }
            }
        }
        else {																																							//Can't hit anything from outfit.
            for (int i = 0; i < DataModel.skillCount; i++) {
                if (DataModel.skillLevels[i] > 0) {
                    chosenSkills[chosenListCount] = i;
                    chosenListCount++;
                }
            }
        }

        int randomSpot = UnityEngine.Random.Range (0, chosenListCount);
        returnVal = chosenSkills[randomSpot];

        return returnVal;
    }

    /// <summary>
    /// Averages SkillModifier over the skills the costume requires, those with a difficulty above
    /// 0. ProcessActivity floors the result at -2.
    /// </summary>
    public float AverageBonus(DataCostume bonusCostume) {
		float tempFloat = 0;
		int chosenCount = 0;

		for (int i = 0; i < DataModel.skillCount; i++) {
			if (bonusCostume.skillLevels[i] > 0) {
				tempFloat += SkillModifier(DataModel.skillLevels[i], bonusCostume.skillLevels[i]);
				chosenCount++;
			}
		}
		return tempFloat / chosenCount;
	}

	/// <summary>
	/// Sums over every skill. Skills with difficulty 0 add nothing, because SkillModifier returns 0
	/// for them.
	/// </summary>
	public float TotalBonus(DataCostume bonusCostume) {
		float tempFloat = 0;

		for (int i = 0; i < DataModel.skillCount; i++) {
				tempFloat += SkillModifier(DataModel.skillLevels[i], bonusCostume.skillLevels[i]);
		}

		return tempFloat;
	}

    /// <summary>
    /// Below 50 energy, the output of making falls by 1% for each point missing. Energy 20 gives
    /// 0.7, and energy 0 gives the minimum of 0.5.
    /// </summary>
    public float StaminaModifier() {
        float tempModifier = 1;
        if (DataModel.energy < 50) {
			tempModifier -= ((50 - DataModel.energy) / 100);
		}

        return tempModifier;
    }

    /// <summary>
    /// Difficulty d sets a target skill of 0.25 * d, and the result is the player's gap from it in
    /// quarter steps. Skill 0.6 against difficulty 2 gives (0.6 - 0.5) / 0.25 = 0.4. Against
    /// difficulty 4, the same skill gives -1.6.
    /// </summary>
    public float SkillModifier(float playerSkill, int difficulty) {
        float returnValue = 0;
        if (difficulty != 0) {
            float difficultyRangeLow = difficulty;

            difficultyRangeLow *= 0.25f;

            float tempModifier = playerSkill - difficultyRangeLow;
            returnValue = tempModifier / 0.25f;
        }
        return returnValue;
    }

	/// <summary>
	/// Skills are capped at 1. There is no lower clamp.
	/// </summary>
	public void BoostSkill(int skillNumber, float amount) {
		DataModel.skillLevels[skillNumber] += amount;
		if (DataModel.skillLevels[skillNumber] > 1) {
			DataModel.skillLevels [skillNumber] = 1;
		}
	}

	public void BoostWorkEthic(float amount) {
		DataModel.workEthic += amount;
	}

    /// <summary>
    /// The threshold grows as a square: 1, then 4, then 9 inspiration, for unlock counts 0, 1 and
    /// 2.
    /// </summary>
    public float NextInspirationUnlock() {
        float multi = DataModel.inspirationUnlock + 1f;
        multi *= multi;

        return multi;
    }

    public void BoostInspiration(float amount) {
        DataModel.inspiration += amount;

        float requiredToUnlock = NextInspirationUnlock();
        // At most one unlock happens per call. The counter rises even when no "sofa" costume is
        // left, so the threshold keeps climbing and the no-more message appears once for each
        // threshold crossed.
        if (DataModel.inspiration > requiredToUnlock) {
            string randomCostume = GetRandomLockedCostume("sofa");
            if (randomCostume != string.Empty) {
                DataModel.inspirationUnlock++;

                UnlockCostume(randomCostume);
                DataCostume tempCost = DataModel.itemCostumes[randomCostume] as DataCostume;
                ShowPopup("New costume idea unlocked: " + tempCost.name);
                DataModel.SaveGame();
            }
            else {
                ShowPopup("No more costumes to unlock through inspiration.");
                DataModel.inspirationUnlock++;
            }
        }
    }

	/// <summary>
	/// Amounts are in percent, so 10 adds 0.1. Progress is clamped to 1. These progress and quality
	/// helpers all need a current costume.
	/// </summary>
	public void BoostProgress(float amount) {
        DataModel.currentCostume.progress += (amount / 100);
        if (DataModel.currentCostume.progress >= 1) {
            DataModel.currentCostume.progress = 1;
        }
	}

    public void DrainProgress(float amount) {
        DataModel.currentCostume.progress -= (amount / 100);
        if (DataModel.currentCostume.progress < 0) {
            DataModel.currentCostume.progress = 0;
        }
    }

	/// <summary>
	/// Quality is clamped to the 0 to 1 range, the same scale RunEndOfWeek compares against 1 for
	/// the perfect achievement.
	/// </summary>
	public void BoostQuality(float amount) {
        DataModel.currentCostume.quality += (amount / 100);
        if (DataModel.currentCostume.quality >= 1) {
            DataModel.currentCostume.quality = 1;
        }
	}

    public void DrainQuality(float amount) {
        DataModel.currentCostume.quality -= (amount / 100);
        if (DataModel.currentCostume.quality < 0) {
            DataModel.currentCostume.quality = 0;
        }
    }

    /// <summary>
    /// Energy is kept between 0 and 100 by this method and BoostStamina.
    /// </summary>
    public void DrainStamina(float quantity) {
        DataModel.energy -= quantity;
        if (DataModel.energy < 0) {
            DataModel.energy = 0;
        }
    }

	public void BoostStamina(float quantity) {
		DataModel.energy += quantity;
		if (DataModel.energy > 100) {
			DataModel.energy = 100;
		}
	}

    /// <summary>
    /// Money is floored at 0 when drained. BoostMoney adds with no cap.
    /// </summary>
    public void DrainMoney(int quantity) {
        DataModel.money -= quantity;
        if (DataModel.money < 0) {
            DataModel.money = 0;
        }
    }

	public void BoostMoney(int quantity) {
		DataModel.money += quantity;
	}

    /// <summary>
    /// The first pass counts met friends; the second maps a random position back to that friend's
    /// array index. For example, reputations [-1, 5, -1, 20] give a count of 2, and a roll of 1
    /// returns index 3. With no met friends, the roll is 0, nothing matches, and -1 is returned.
    /// </summary>
    public int GetRandomSocialLink() {
        int relateNumber = -1;
        int maxNumber = 0;

        //Count max numbers
        foreach (float tempFloat in DataModel.friendRep) {
            if(tempFloat > -1) {
                maxNumber++;
            }
        }

        int randomNumber = UnityEngine.Random.Range(0, maxNumber);

        int itemCounter = 0;
        maxNumber = 0;

        foreach (float tempFloat in DataModel.friendRep) {
            if (tempFloat > -1) {
                if (itemCounter == randomNumber) {
                    relateNumber = maxNumber;
                }
                itemCounter++;
            }
            maxNumber++;
        }

        return relateNumber;
    }

    /// <summary>
    /// Defaults to the path with reactions, so reputation can trigger dialogs.
    /// </summary>
    public void BoostSocialLink(float quantity, int param) {
        BoostSocialLink(quantity, param, false);
    }

	public void BoostSocialLink(float quantity, int param, bool skipReactions) {
        // GetRandomSocialLink gives -1 when no friend has been met; then no one gains.
        if (param < 0) {
            return;
        }
        if (skipReactions) {
            DataModel.friendRep[param] += quantity;
            // A cap of -1 means reputation has no limit.
            if (DataModel.friendRepCap[param] != -1 && DataModel.friendRep[param] > DataModel.friendRepCap[param]) {
                DataModel.friendRep[param] = DataModel.friendRepCap[param];
            }
        }
        else {
            // When StoryManager.SocialCheck returns true for this friend, reputation is left
            // unchanged.
            if (!StoryManager.SocialCheck(param)) {
                DataModel.friendRep[param] += quantity;
                if (DataModel.friendRepCap[param] != -1 && DataModel.friendRep[param] > DataModel.friendRepCap[param]) {
                    DataModel.friendRep[param] = DataModel.friendRepCap[param];
                }

                // Levels are checked from 0 upward with a threshold of level * 10. The first level
                // reached whose dialog has not played starts and ends the call, so a large gain
                // still plays only one dialog per call. For example, at reputation 35 with levels
                // 0 to 2 played, level 3 plays, and a present follows it.
                for (int i = 0; i <= 10; i++) {
                    if (DataModel.friendRep[param] >= (i * 10)) {
                        string dialogID = "DATING-" + param.ToString() + "-" + i.ToString();
                        if (!DataModel.dialogPlayed.ContainsKey(dialogID)) {
                            EnterRelationshipDialog(param, i);
                            return;
                        }
                    }
                }

                //Easter Egg dating two at once hints
                if (DataModel.friendRep[param] > (11 * 10) && Dating(param) && DatingCount() > 1) {
                    StartCoroutine(CheaterCheater(param));
                }
            }
        } 
    }

    private void BoostLikes(float quantity) {
        float currentLikes = DataModel.likes;
        // Likes grow in proportion to the current count, rounded up. For example, 100 likes with
        // quantity 1 gains 40, giving 140.
        currentLikes = currentLikes * 0.4f * quantity;
        DataModel.likes += Mathf.CeilToInt(currentLikes);

        // Because the switch tests the current tier, a single call can raise vipStatus by at most
        // one level, even if likes jump past several thresholds.
        switch (DataModel.vipStatus) {
            case 0:
                if (DataModel.likes > 500) {
                    DataModel.vipStatus++;
                    ShowPopup("You have been given Guest status at Comic Markets. You now get reduced entry price for all Comic Markets.");
                }
                break;
            case 1:
                if (DataModel.likes > 5000) {
                    DataModel.vipStatus++;
                    ShowPopup("You have been given Guest status at Conventions. You now get reduced entry price for all Conventions.");
                }
                break;
            case 2:
                if (DataModel.likes > 20000) {
                    DataModel.vipStatus++;
                    ShowPopup("You have been given VIP status at Comic Markets. You now get free entry for all Comic Markets.");
                }
                break;
            case 3:
                if (DataModel.likes > 50000) {
                    DataModel.vipStatus++;
                    ShowPopup("You have been given Guest status at Expos. You now get reduced entry price for all Expos.");
                }
                break;
            case 4:
                if (DataModel.likes > 200000) {
                    DataModel.vipStatus++;
                    ShowPopup("You have been given VIP status at Conventions. You now get free entry for all Conventions.");
                }
                break;
            case 5:
                if (DataModel.likes > 500000) {
                    DataModel.vipStatus++;
                    ShowPopup("You have been given Guest status at ICC. You now get reduced entry price for ICC.");
                }
                break;
            case 6:
                if (DataModel.likes > 2000000) {
                    DataModel.vipStatus++;
                    ShowPopup("You have been given VIP status at Expos. You now get free entry for all Expos.");
                }
                break;
            case 7:
                if (DataModel.likes > 10000000) {
                    DataModel.vipStatus++;
                    ShowPopup("You have been given VIP status at ICC. You now get free entry for ICC.");
                }
                break;
        }

        AchivementCheck("thousandLikes");
    }
}
