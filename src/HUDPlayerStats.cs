/*
 * Fills the player stats panel with the player's name, current objective, wardrobe size, and
 * counts of perfect costumes and awards. It also shows one row per skill and a last row for
 * inspiration. The rows are cloned from templates on the first ShowScreen, and later shows only
 * rewrite their texts through UpdateSkills.
 */
using UnityEngine;
using Spine;
using System.Collections.Generic;
using System.Linq;

public class HUDPlayerStats : MonoBehaviour {
	
	public GameObject statName;
	public GameObject statContent;
	public TextMesh playerName;
	public TextMesh objectText;
	public TextMesh costumeCount;
	public TextMesh perfectCount;
	public TextMesh awardCount;
	
	private GameObject[] statContentSet;
	
	private bool initialised = false;

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void ShowScreen() {
		
		// The first show builds the rows with their current values, so UpdateSkills is only needed
		// on later shows.
		if(!initialised) {
			Init();
		} else {
			UpdateSkills();
		}
		
		playerName.text = DataModel.badgeName;
		objectText.text = StoryManager.Objective(DataModel.storyState);
		int _costumeCount = DataModel.costumeWardrobe.Count;
		costumeCount.text = _costumeCount.ToString();
		
		List<string> _wardrobe = DataModel.costumeWardrobe.Keys.Cast<string>().ToList();
		Costume _item;
		int _perfectNum = 0;
		int _awardNum = 0;
		// Each wardrobe entry is read as a Costume. A perfect costume has quality of 1 or more,
		// and each competition tier with a place above 0 adds one award, so one costume can add up
		// to four.
		foreach(string _reference in _wardrobe) {
			_item = DataModel.costumeWardrobe[_reference] as Costume;
			if(_item.quality >= 1f) {
				_perfectNum++;
			}
			if(_item.compPlaceLocal > 0) {
				_awardNum++;
			}
			if(_item.compPlaceCon > 0) {
				_awardNum++;
			}
			if(_item.compPlaceExpo > 0) {
				_awardNum++;
			}
			if(_item.compPlaceInt > 0) {
				_awardNum++;
			}
		}
		
		perfectCount.text = _perfectNum.ToString();
		awardCount.text = _awardNum.ToString();
		
	}
	
	public void  HideScreen() {
	
	}
	
	private void Init() {
		// One extra row after the skills, at index skillCount, holds inspiration. Rows sit 0.4
		// apart.
		statContentSet = new GameObject[DataModel.skillCount + 1];
		for(int i = 0; i < DataModel.skillCount + 1; i++) {
			GameObject _newName = Instantiate(statName) as GameObject;
			_newName.transform.parent = transform;
			_newName.transform.localPosition = statName.transform.localPosition - (new Vector3(0f, 0.4f, 0f) * i);
			TextMesh _nameText = _newName.GetComponent<TextMesh>();
			if(i == DataModel.skillCount) {
				_nameText.text = "Inspiration";
			} else {
				_nameText.text = DataModel.SkillName(i);
			}
			
			GameObject _newContent = Instantiate(statContent) as GameObject;
			_newContent.transform.parent = transform;
			_newContent.transform.localPosition = statContent.transform.localPosition - (new Vector3(0f, 0.4f, 0f) * i);
			TextMesh _contentText = _newContent.GetComponent<TextMesh>();
			if(i == DataModel.skillCount) {
				int _round = Mathf.FloorToInt(DataModel.inspiration);
				_contentText.text = _round.ToString() + " of " + DataModel.gameEngine.NextInspirationUnlock().ToString() + " pts";
			} else {
				// Skill levels are fractions and the cast truncates, so 0.456 shows 45%.
				int _lvl = (int)(DataModel.skillLevels[i] * 100f);
				_contentText.text = _lvl.ToString() + "%";
			}
			
			statContentSet[i] = _newContent;
		}
		statName.SetActive(false);
		statContent.SetActive(false);
		
		initialised = true;
	}
	
	public void UpdateSkills() {
		TextMesh _contentObject;
		int _level = 0;
		// Does nothing until Init has built the rows.
		if(initialised) {
			for(int i = 0; i < DataModel.skillCount; i++) {
				_level = (int)(DataModel.skillLevels[i] * 100f);
				_contentObject = statContentSet[i].GetComponent<TextMesh>();
				_contentObject.text = _level.ToString() + "%";
			}
			_contentObject = statContentSet[DataModel.skillCount].GetComponent<TextMesh>();
			int _round = Mathf.FloorToInt(DataModel.inspiration);
			_contentObject.text = _round.ToString() + " of " + DataModel.gameEngine.NextInspirationUnlock().ToString() + " pts";
		}
	}
}
