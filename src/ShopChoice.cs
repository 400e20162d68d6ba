using UnityEngine;

public class ShopChoice : MonoBehaviour
{
	// Used for initialization
	void Start()
	{
	
	}
	
	// Called once per frame
	void Update()
	{
	
	}

	public void ClickShop(string shopID)
	{
		// Only "1" and "2" are handled; any other ID does nothing.
		switch (shopID) {
		case "1":
			DataModel.gameEngine.ToggleBar("12");
			break;
		case "2":
			DataModel.gameEngine.ToggleBar("13");
			break;
		}
	}
}
