/*
 * Builds a progress screen from the player's saved data. ShowScreen turns on the progress camera,
 * moves the canvas back to its origin and copies figures from DataModel into private indicator
 * fields. CheckTrigger then says whether the milestone named by a trigger ID string has been
 * reached. It reads only those cached fields, so its answers reflect DataModel as it stood at the
 * last ShowScreen call. Pan shifts the canvas while it is shown, and IconsVisible reports whether
 * ShowScreen or HideScreen ran last.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class HUDProgress : MonoBehaviour {

    public GameObject progressCanvas;
    public GameObject progressCamera;

    /// <summary>
    /// Set by ShowScreen and cleared by HideScreen; IconsVisible returns it.
    /// </summary>
    bool canvasVisible;
    /// <summary>
    /// The indicator fields below are written only by GenerateIndicators, and each one feeds one
    /// group of cases in CheckTrigger.
    /// </summary>
    int indicatorCompLevel;
    float indicatorTime;
    int indicatorFriendCount;
    /// <summary>
    /// Highest friendRep value among counted friends; the progressFriend4 and progressFriend5 cases
    /// compare it with 70 and 90.
    /// </summary>
    float indicatorMaxFriendLevel;
    /// <summary>
    /// Becomes true once the wardrobe holds any costume, whatever its quality.
    /// </summary>
    bool indicatorCostumeComplete;
    /// <summary>
    /// Becomes true once any wardrobe costume has a quality of at least 0.7.
    /// </summary>
    bool indicatorHighQualityCostume;
    int indicatorPerfectCostumes;
    int indicatorLikes;
    int indicatorStatueCount;
    int indicatorTotalSpend;

	// Use this for initialization
	void Start () {
        // The camera starts off, so the progress screen stays unseen until ShowScreen turns it on.
        progressCamera.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ShowScreen() {
        canvasVisible = true;
        progressCamera.SetActive(true);
        // Clears any offset added by Pan, so each opening starts with the canvas at its origin.
        progressCanvas.transform.localPosition = new Vector3(0, 0, 0);

        // generate the indicator information from player's progress
        GenerateIndicators();
    }

    public void HideScreen() {
        canvasVisible = false;
        progressCamera.SetActive(false);
    }

    /// <summary>
    /// Each call moves the canvas by the given amount, and the moves add up until ShowScreen resets
    /// the position.
    /// </summary>
    public void Pan(Vector3 panAmount) {
        progressCanvas.transform.Translate(panAmount);
    }

    /// <summary>
    /// Copies the player's figures from DataModel into the indicator fields. The friend,
    /// perfect-costume and statue counts restart at zero on each call, so opening the screen again
    /// does not double them.
    /// </summary>
    private void GenerateIndicators() {
        // current level
        indicatorCompLevel = DataModel.eventLevel;

        // time played
        indicatorTime = DataModel.playTime;

        // friends
        indicatorFriendCount = 0;
        // A null friendRep leaves the friend count at zero.
        if (DataModel.friendRep != null) {
            for (int i = 0; i < DataModel.friendRep.Length; i++) {
                // Entries of -1 or less are not counted as friends. For example, {-1, 20, 75}
                // gives a count of 2 and a highest level of at least 75.
                if (DataModel.friendRep[i] > -1) {
                    indicatorFriendCount++;
                    indicatorMaxFriendLevel = Mathf.Max(indicatorMaxFriendLevel, DataModel.friendRep[i]);
                }
            }
        }

        // costumes made
        List<string> tempKeys = DataModel.costumeWardrobe.Keys.Cast<string>().ToList();
        indicatorPerfectCostumes = 0;
        foreach(string s in tempKeys) {
            indicatorCostumeComplete = true;
            Costume tempC = DataModel.costumeWardrobe[s] as Costume;
            // Both thresholds are inclusive: quality 0.7 counts as high and 1.0 as perfect, and a
            // costume at 1.0 counts as both.
            if (tempC.quality >= 0.7f) {
                indicatorHighQualityCostume = true;
            }
            if(tempC.quality >= 1.0f) {
                indicatorPerfectCostumes++;
            }
        }

        // likes
        indicatorLikes = DataModel.likes;

        // statues
        indicatorStatueCount = 0;
        // Counts the unlocked entries of itemCostumes, the same table that HUDReferences lists as
        // references.
        foreach (DictionaryEntry de in DataModel.itemCostumes) {
            DataCostume tempE = de.Value as DataCostume;
            if (tempE.unlocked == true) {
                indicatorStatueCount++;
            }
        }

        // money spent
        indicatorTotalSpend = DataModel.totalSpend;
    }
    //PROGRESS INDICATORS---------------------------------------------

    public bool CheckTrigger(string triggerID) {
        // Any trigger ID that matches no case leaves this false.
        bool activeStatus = false;

        switch (triggerID) {
            // This trigger is active whatever the player's progress.
            case ("progressStart"): {
                activeStatus = true;
                break;
            }

            // completion
            case ("progressComp1"): {
                // Each progressCompN case is met when the level is at least N. For example, level
                // 3 meets Comp1 to Comp3 but not Comp4.
                if (indicatorCompLevel > 0) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressComp2"): {
                if (indicatorCompLevel > 1) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressComp3"): {
                if (indicatorCompLevel > 2) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressComp4"): {
                if (indicatorCompLevel > 3) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressComp5"): {
                if (indicatorCompLevel > 4) {
                    activeStatus = true;
                }
                break;
            }

            // play time
            case ("progressTime1"): {
                // The time thresholds double at each step, from 2*60*60 = 7200 up to 64*60*60 =
                // 230400 in playTime units. The test is strictly greater, so exactly 7200 does not
                // meet progressTime1.
                if (indicatorTime > (2 * 60 * 60)) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressTime2"): {
                if (indicatorTime > (4 * 60 * 60)) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressTime3"): {
                if (indicatorTime > (8 * 60 * 60)) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressTime4"): {
                if (indicatorTime > (16 * 60 * 60)) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressTime5"): {
                if (indicatorTime > (32 * 60 * 60)) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressTime6"): {
                if (indicatorTime > (64 * 60 * 60)) {
                    activeStatus = true;
                }
                break;
            }

            // socialite ('likes')
            case ("progressSocial1"): {
                // The likes thresholds are inclusive, so exactly 10 likes meets progressSocial1.
                if (indicatorLikes >= 10) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressSocial2"): {
                if (indicatorLikes >= 50) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressSocial3"): {
                if (indicatorLikes >= 100) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressSocial4"): {
                if (indicatorLikes >= 1000) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressSocial5"): {
                if (indicatorLikes >= 10000) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressSocial6"): {
                if (indicatorLikes >= 100000) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressSocial7"): {
                if (indicatorLikes >= 500000) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressSocial8"): {
                if (indicatorLikes >= 1000000) {
                    activeStatus = true;
                }
                break;
            }

            // crafty ('skill')
            case ("progressCraft1"): {
                // Met as soon as the wardrobe has any entry, even one of low quality.
                if (indicatorCostumeComplete) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressCraft2"): {
                if (indicatorHighQualityCostume) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressCraft3"): {
                // Craft3 needs one costume at quality 1.0 or more, and Craft4 needs ten of them.
                if (indicatorPerfectCostumes >= 1) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressCraft4"): {
                if (indicatorPerfectCostumes >= 10) {
                    activeStatus = true;
                }
                break;
            }

            // popular ('friends')
            case ("progressFriend1"): {
                // The friend thresholds count entries above -1, and are met at 1, 5 and 10.
                if (indicatorFriendCount >= 1) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressFriend2"): {
                if (indicatorFriendCount >= 5) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressFriend3"): {
                if (indicatorFriendCount >= 10) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressFriend4"): {
                // These two cases use the highest friend reputation rather than the number of
                // friends.
                if (indicatorMaxFriendLevel >= 70.0f) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressFriend5"): {
                if (indicatorMaxFriendLevel >= 90.0f) {
                    activeStatus = true;
                }
                break;
            }

            // rich ('money')
            case ("progressMoney1"): {
                // Compared with totalSpend as it was copied at the last ShowScreen.
                if (indicatorTotalSpend >= 100) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressMoney2"): {
                if (indicatorTotalSpend >= 1000) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressMoney3"): {
                if (indicatorTotalSpend >= 10000) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressMoney4"): {
                if (indicatorTotalSpend >= 100000) {
                    activeStatus = true;
                }
                break;
            }

            // collector ('statues')
            case ("progressStatue1"): {
                // The statue thresholds are 2, 4, 8, 16 and then 20 unlocked entries.
                if (indicatorStatueCount >= 2) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressStatue2"): {
                if (indicatorStatueCount >= 4) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressStatue3"): {
                if (indicatorStatueCount >= 8) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressStatue4"): {
                if (indicatorStatueCount >= 16) {
                    activeStatus = true;
                }
                break;
            }
            case ("progressStatue5"): {
                if (indicatorStatueCount >= 20) {
                    activeStatus = true;
                }
                break;
            }
        }
        return activeStatus;
    }

    /// <summary>
    /// Reflects which of ShowScreen and HideScreen ran last; it does not check the camera object.
    /// </summary>
    public bool IconsVisible() {
        return canvasVisible;
    }
}
