/*
 * Plays one week of the close-up view as a timed state machine driven by Update. It waits idle
 * until a day is set, then shows the weekday name during a short pre-day pause. While a day runs
 * it fires random events and task activities, changes animations and turns the clock hand, and
 * after the seventh day it fills in the week's results. ShowScreen starts a week at day 1,
 * ShowScreenDumb shows a single animation and leaves the week idle, and HideScreen returns
 * everything to idle. Stats copied into DataModel when the week leaves idle are subtracted from
 * the end values to fill the weekly indicator texts.
 */
using UnityEngine;
using Spine;

public class HUDCloseUp : MonoBehaviour {
	
	public MainEngine gameEngine;
	
	public GameObject closeupCamera;
	public GameObject closeupWindow;
	public GameObject clockHand;
	public GameObject clockObject;
	public GameObject[] taskAnimations;
	public GameObject[] taskParticles;
	public TextMesh dateText;
	public TextMesh resultText;
	public GameObject weeklyIndicators;
	public TextMesh[] weeklyIndicatorsText;
	
	public SkeletonAnimation[] skellyWags;
	public SpriteRenderer sewingMachine;
	public Sprite[] sewingSet;
	
	/// <summary>
	/// Day of the week being played, 1 for Monday to 7 for Sunday. A value of 0 keeps the state
	/// machine idle, and 8 is reached only as the week ends.
	/// </summary>
	private int currentDay;
	private float timerDay;
	private float timerPreday;
	/// <summary>
	/// Seconds per day and per pre-day pause at a time modifier of 1, since both timers advance by
	/// deltaTime times DataModel.timeModifier. A modifier of 2 halves them to 5 and 1.5 seconds.
	/// </summary>
	private float timePerDay = 10f;
	private float timeBeforeDay = 3f;
	/// <summary>
	/// 0 is idle, 1 is the pre-day pause, 2 is a running day and 3 is a finished week. Update has
	/// no case for 3, so that state holds until HideScreen sets 0.
	/// </summary>
	private int currentState;
	/// <summary>
	/// Index of the task animation or particle object now shown, or -1 for none. UpdateAnimation
	/// switches objects only when the index it wants differs from this one.
	/// </summary>
	private int currentAnimation;
	private int currentParticle = -1;
	
	private bool dayActivityTriggered = false;
	private bool nightActivityTriggered = false;
	
	/// <summary>
	/// Day number on which each random event fires, or -1 for none. GenerateRandomEvents sets
	/// these, and each is cleared once it fires so it runs only once.
	/// </summary>
	private int dayRandom = -1;
	private int nightRandom = -1;
	private int weekendRandom = -1;
	
	void Start () {
		resultText.text = string.Empty;
		weeklyIndicators.SetActive(false);
		closeupWindow.SetActive(false);
	}
	
	void Update () {
		switch(currentState) {
		case 0:
			// ShowScreen sets day 1, which starts the week here. ShowScreenDumb sets day 0, so its
			// single animation is shown with no timers running.
			if(currentDay > 0) {
				DataModel.weekStartMoney = DataModel.money;
				DataModel.weekStartLikes = DataModel.likes;
				DataModel.weekStartEnergy = DataModel.energy;
				DataModel.weekStartInspiration = DataModel.inspiration;
				if(DataModel.currentCostume != null) {
					DataModel.weekStartProgress = DataModel.currentCostume.progress;
				} else {
					// -1 marks that no costume was in progress when the week began.
					DataModel.weekStartProgress = -1f;
				}
				
				currentState = 1;
				timerDay = 0f;
				timerPreday = 0f;
				UpdateDateText();
			}
			break;
		case 1:
			timerPreday = timerPreday + Time.deltaTime * DataModel.timeModifier;
			if(timerPreday > timeBeforeDay) {
				dayActivityTriggered = false;
				nightActivityTriggered = false;
				currentState = 2;
				HideDateText();
			}
			break;
		case 2:
			timerDay = timerDay + Time.deltaTime * DataModel.timeModifier;
			UpdateRandomEvents();
			UpdateTriggers();
			UpdateAnimation();
			UpdateClock();
			
			if(timerDay > timePerDay) {
				currentDay++;
				gameEngine.IncreaseDay();
				
				timerDay = 0f;
				timerPreday = 0f;
				
				// Days 1 to 7 each get a pause and a day. After Sunday currentDay is 8 and the
				// week is wrapped up.
				if(currentDay < 8) {
					currentState = 1;
					UpdateDateText();
					HideAnimation();
				} else {
					currentState = 3;
					
					// RunEndOfWeek runs before the differences below are taken, so any changes it
					// makes to money, likes, energy or inspiration are counted in them.
					resultText.text = gameEngine.RunEndOfWeek();
					HideAnimation();
					gameEngine.PlayPassiveBGM();
					gameEngine.ShowHotBar(true);
					weeklyIndicators.SetActive(true);
					
					int changeMoney = DataModel.money - DataModel.weekStartMoney;
					// Energy and inspiration are floats and FloorToInt rounds down, so a drop of
					// 12.5 shows as -13 and a gain of 12.5 as 12.
					int changeEnergy = Mathf.FloorToInt(DataModel.energy - DataModel.weekStartEnergy);
					int changeLike = DataModel.likes - DataModel.weekStartLikes;
					int changeInspiration = Mathf.FloorToInt(DataModel.inspiration - DataModel.weekStartInspiration);
					
					// Text slots: 0 money, 1 energy, 2 likes, 3 costume progress, 4 inspiration.
					weeklyIndicatorsText[0].text = "$" + changeMoney.ToString();
					weeklyIndicatorsText[1].text = changeEnergy.ToString() + "%";
					weeklyIndicatorsText[2].text = changeLike.ToString();
					weeklyIndicatorsText[4].text = changeInspiration.ToString();   
					
					if(DataModel.currentCostume != null) {
						// Progress is stored as a fraction. Going from 0.25 to 0.40 shows 15%. A costume
						// begun during the week (start progress -1) counts from 0.
						int changeProgress = Mathf.FloorToInt((DataModel.currentCostume.progress - Mathf.Max(DataModel.weekStartProgress, 0f)) * 100f);
						weeklyIndicatorsText[3].text = changeProgress.ToString() + "%";
					} else {
						weeklyIndicatorsText[3].text = "--";
					}
					
				}
				
			}		
			break;
		}
	}
	
	public void ShowScreen() {
		resultText.text = string.Empty;
		weeklyIndicators.SetActive(false);
		currentDay = 1;
		currentParticle = -1;
		clockObject.SetActive(true);
		gameEngine.HideHotBar(true);
		HideDateText();
		gameEngine.PlayActiveBGM();
		SetCostumes(DataModel.normalOutfit);
		GenerateRandomEvents();
		
	}
	
	public void ShowScreenDumb(int animNumber) {
		currentDay = 0;
		resultText.text = string.Empty;
		HideDateText();
		clockObject.SetActive(false);
		HideAnimation();
		closeupCamera.SetActive(true);
		closeupWindow.SetActive(true);
		currentAnimation = animNumber;
		currentParticle = -1;
		taskAnimations[animNumber].SetActive(true);
		
	}
	
	public void HideScreen() {
		currentDay = 0;
		currentState = 0;
		HideAnimation();
	}
	
	/// <summary>
	/// Fires each scheduled activity once per day when the day's fraction passes its point. On
	/// weekdays the day task runs past 30% and the night task past 80%, and on weekends the weekend
	/// task runs past 50%. The length argument is the share of the day the task covers: 0.6 plus
	/// 0.4 on weekdays, 1 on weekends. Both flags are cleared when the pre-day pause ends.
	/// </summary>
	private void UpdateTriggers() {
	
		float _percentage = (timerDay / timePerDay);
		
		if(currentDay < 6) { // weekdays
			if(!dayActivityTriggered) { if(_percentage > 0.3f) {dayActivityTriggered = true; ProcessActivity(DataModel.dayTask, 0.6f, DataModel.dayTaskParam);}}
			if(!nightActivityTriggered) { if(_percentage > 0.8f) {nightActivityTriggered = true; ProcessActivity(DataModel.nightTask, 0.4f, DataModel.nightTaskParam);}}
		} else { // weekend
			if(!dayActivityTriggered) { if(_percentage > 0.5f) {dayActivityTriggered = true; ProcessActivity(DataModel.weekendTask, 1f, DataModel.weekendTaskParam);}}
		}
	}
	
	
	/// <summary>
	/// Picks at most one random-event day for each slot before the week runs. Range(1,11) yields 1
	/// to 10 and values of 6 and up become -1, so Monday to Friday each get a tenth and no event
	/// half the time. The weekend value is 6 to 9 with 8 and 9 becoming -1, giving Saturday and
	/// Sunday a quarter each. A slot whose task is social media, or a convention for the weekend,
	/// is not rolled.
	/// </summary>
	public void GenerateRandomEvents() {
		if(DataModel.dayTask != (int)DataModel.Activity.socialmedia) {
			dayRandom = Random.Range(1,11);
			if(dayRandom >= 6) {dayRandom = -1;}
		}
		
		if(DataModel.nightTask != (int)DataModel.Activity.socialmedia) {
			nightRandom = Random.Range(1, 11);
			if(nightRandom >= 6) {nightRandom = -1;}
		}
		
		if(DataModel.weekendTask != (int)DataModel.Activity.convention && DataModel.weekendTask != (int)DataModel.Activity.socialmedia) {
			weekendRandom = Random.Range(6, 10);
			if(weekendRandom >= 8) {weekendRandom = -1;}
		}
		
	}
	
	/// <summary>
	/// Fires a pending random event once its day comes and the day passes its point: 20% for the
	/// day slot, 70% for night and 40% for the weekend. Day and night values are 1 to 5 and the
	/// weekend value is 6 or 7, so each can only match on its own kind of day.
	/// </summary>
	private void UpdateRandomEvents() {
		float _percentage = (timerDay / timePerDay);
	
		if(_percentage > 0.2f) {
			if(currentDay == dayRandom) {
				gameEngine.ProcessRandom(DataModel.dayTask, 0.6f, DataModel.dayTaskParam);
				dayRandom = -1;
			}
		}
		
		if(_percentage > 0.7f) {
			if(currentDay == nightRandom) {
				gameEngine.ProcessRandom(DataModel.nightTask, 0.4f, DataModel.nightTaskParam);
				nightRandom = -1;
			}
			
		}
		
		if(_percentage > 0.4f) {
			if(currentDay == weekendRandom) {
				gameEngine.ProcessRandom(DataModel.weekendTask, 1f, DataModel.weekendTaskParam);
				weekendRandom = -1;
			}
			
		}
		
	}
	
	/// <summary>
	/// The hand turns one full circle per day about the local y axis, starting from 180 degrees.
	/// Halfway through the day it stands at 360.
	/// </summary>
	private void UpdateClock() {
		float _percentageSet = (timerDay / timePerDay);
		float _angle = 180f + (360f * _percentageSet);
		clockHand.transform.localEulerAngles = new Vector3(0f, _angle, 0f);
	}
	
	/// <summary>
	/// Each frame works out which task is on screen and its animation and particle indexes, then
	/// swaps objects only when these change. On weekdays the day task covers the first 60% of the
	/// day and the night task the rest, matching the 0.6 and 0.4 lengths given to the activities.
	/// </summary>
	private void UpdateAnimation() {
		int _animationSet = -1;
		int _particleSet = -1;
		int _targetActivity = -1;
		int _localParam = -1;
		
		if(currentDay < 6) {
			if((timerDay / timePerDay) < 0.6f) {
				_targetActivity = DataModel.dayTask;
				_localParam = DataModel.dayTaskParam;
			} else {
				_targetActivity = DataModel.nightTask;
				_localParam = DataModel.nightTaskParam;
			}
		} else {
			_targetActivity = DataModel.weekendTask;
			_localParam = DataModel.weekendTaskParam;
		}
		
		switch(_targetActivity) {
			case (int)DataModel.Activity.make:
				SetCostumes(DataModel.normalOutfit);
				// The sprite is indexed by DataModel.sewingMachineLevel, so sewingSet needs an
				// entry for each level.
				sewingMachine.sprite = sewingSet[DataModel.sewingMachineLevel];
				_animationSet = 12;
				break;
			case (int)DataModel.Activity.work:
				SetCostumes(DataModel.normalOutfit);
				// The work parameter picks the animation, and -1, 0 and 1 share one.
				switch(_localParam) {
					case -1:
					case 0:
					case 1:
						_animationSet = 4;
						break;
					case 2:
						_animationSet = 6;
						break;
					case 3:
						_animationSet = 0;
						break;
					case 4:
						_animationSet = 5;
						break;
				}
				break;
			case (int)DataModel.Activity.relax:
				SetCostumes(DataModel.normalOutfit);
				_animationSet = 10;
				break;
			case (int)DataModel.Activity.research:
				SetCostumes(DataModel.normalOutfit);
				_animationSet = 7;
				_particleSet = 0;
				break;
			case (int)DataModel.Activity.socialmedia:
				SetCostumes(DataModel.normalOutfit);
				_animationSet = 7;
				_particleSet = 1;
				break;
			case (int)DataModel.Activity.friends:
				SetCostumes(DataModel.normalOutfit);
				_animationSet = 7;
				_particleSet = 2;
				break;
			// The convention case does not call SetCostumes, so the skin set last stays on unless
			// an event ticket below swaps it.
			case (int)DataModel.Activity.convention:
				switch(_localParam) {
					case 0:
						_animationSet = 11;
						break;
					case 1:
						_animationSet = 1;
						break;
					case 2:
						_animationSet = 2;
						break;
					case 3:
						_animationSet = 3;
						break;
					case 4:
						_animationSet = 9;
						break;
				}
				
				// check for event costume override
				if(currentDay == 6) {
					// Tickets are keyed by year, month and day joined with dashes and no zero
					// padding, so month 3 day 7 ends in -3-7.
					string _ticketLookup = DataModel.currentDate.Year + "-" + DataModel.currentDate.Month + "-" + DataModel.currentDate.Day;
					EventTicket _localTicket = DataModel.eventTickets[_ticketLookup] as EventTicket;
					if(_localTicket != null) {
						if(_localTicket.costumeID != string.Empty) {
							DataCostume _costumeSwitch = DataModel.itemCostumes[_localTicket.costumeID] as DataCostume;
							if(_costumeSwitch != null) {
								SetEventCostume(_costumeSwitch.spine, "idle", _costumeSwitch.prop);
							}
						}
					}
				}
				if(currentDay == 7) {
					// Sunday looks up the ticket under the day before, so Saturday's event costume
					// stays on. A competition entry on that ticket switches to animation 9.
					System.DateTime _datePrior = DataModel.currentDate.AddDays(-1);
					string _ticketLookup = _datePrior.Year + "-" + _datePrior.Month + "-" + _datePrior.Day;
					EventTicket _localTicket = DataModel.eventTickets[_ticketLookup] as EventTicket;
					if(_localTicket != null) {
						if(_localTicket.costumeID != string.Empty) {
							DataCostume _costumeSwitch = DataModel.itemCostumes[_localTicket.costumeID] as DataCostume;
							if(_costumeSwitch != null) {
								SetEventCostume(_costumeSwitch.spine, "idle", _costumeSwitch.prop);
							}
						}
						// Post Comp
						if(_localTicket.compEntry) {
							_animationSet = 9;
						}
					}
				}
				
				break;
		}
		
		// Every particle object is turned off before the wanted one is turned on, so at most one
		// shows.
		if(currentParticle != _particleSet) {
			foreach(GameObject _particles in taskParticles) {
				_particles.SetActive(false);
			}
			if(_particleSet > -1) {
				taskParticles[_particleSet].SetActive(true);
			}
			currentParticle = _particleSet;
		}
		
		// The camera and window are turned on here as well, since HideAnimation turns them off
		// between days.
		if(currentAnimation != _animationSet) {
			if(currentAnimation > -1) {
				taskAnimations[currentAnimation].SetActive(false);
			}
			closeupCamera.SetActive(true);
			closeupWindow.SetActive(true);
			taskAnimations[_animationSet].SetActive(true);
			currentAnimation = _animationSet;
		}
		
	}
	
	private void HideAnimation() {
		if(currentAnimation > -1) {
			taskAnimations[currentAnimation].SetActive(false);
		}
		foreach(GameObject _particles in taskParticles) {
			_particles.SetActive(false);
		}
		closeupCamera.SetActive(false);
		closeupWindow.SetActive(false);
		// Resetting to -1 makes the next UpdateAnimation turn the camera, window and particles
		// back on.
		currentAnimation = -1;
		currentParticle = -1;
	}
	
	private void HideAllAnimations() {
	}
	
	/// <summary>
	/// Only days 1 to 7 have names; any other value leaves the text as it is.
	/// </summary>
	private void UpdateDateText() {
		switch(currentDay) {
			case 1:
				dateText.text = "Monday";
				break;
			case 2:
				dateText.text = "Tuesday";
				break;
			case 3:
				dateText.text = "Wednesday";
				break;
			case 4:
				dateText.text = "Thursday";
				break;
			case 5:
				dateText.text = "Friday";
				break;
			case 6:
				dateText.text = "Saturday";
				break;
			case 7:
				dateText.text = "Sunday";
				break;
		}
	}
	
	private void HideDateText() {
		dateText.text = string.Empty;
	}

	private void ProcessActivity(int activityNum, float length, int param) {
		gameEngine.ProcessActivity(activityNum, length, param);
	}
	
	/// <summary>
	/// Only skeletons whose object is active get the skin. SetSlotsToSetupPose after SetSkin puts
	/// the new skin's attachments in place.
	/// </summary>
	private void SetCostumes(string spineID) {
		foreach(SkeletonAnimation _skeleton in skellyWags) {
			if(_skeleton.gameObject.active) {
				_skeleton.skeleton.SetSkin(spineID);
				_skeleton.skeleton.SetSlotsToSetupPose();
			}
		}
	}
	
	/// <summary>
	/// Only the first four skeletons take the event costume. With prop set, the animation name gets
	/// a _withprop suffix, so idle becomes idle_withprop.
	/// </summary>
	private void SetEventCostume(string spineID, string animID, bool prop) {
		for(int i = 0; i < skellyWags.Length; i++) {
			switch(i) {
				case 0:
				case 1:
				case 2:
				case 3:
					if(skellyWags[i].gameObject.active) {
						skellyWags[i].skeleton.SetSkin(spineID);
						skellyWags[i].skeleton.SetSlotsToSetupPose();
						// This runs every frame, so an animation already playing is left to run on.
						if(prop && skellyWags[i].AnimationName != animID + "_withprop") {
							skellyWags[i].state.SetAnimation(0, animID + "_withprop", true);
						} else if(!prop && skellyWags[i].AnimationName != animID) {
							skellyWags[i].state.SetAnimation(0, animID, true);
						}
					}
				break;
			}
		}
	}
	
}
