/*
 * Drives one shop tile: each setter writes straight to a linked sprite, text mesh or swatch, and
 * the quantity, swatch and tick are each turned on and off by their own calls.
 */
using UnityEngine;

/// <summary>
/// A material or upgrade tile: icon, name, quantity, colour swatch and tick.
/// </summary>
public class StockIcon : MonoBehaviour {

	public SpriteRenderer icon;
	public TextMesh nameText;
	public TextMesh quantityText;
	public GameObject colorSwatch;
	public GameObject tick;

	void Start() {

	}

	void Update() {

	}

	public void SetName(string newName) {
		nameText.text = newName;
	}

	public void SetQuantity(int quantity) {
		// Setting a quantity also shows again the text that HideQuantity turned off.
		quantityText.gameObject.SetActive(true);
		quantityText.text = quantity.ToString();
	}

	public void HideQuantity() {
		quantityText.gameObject.SetActive(false);
	}

	public void ShowColor() {
		colorSwatch.SetActive(true);
	}

	public void HideColor() {
		colorSwatch.SetActive(false);
	}

	public void SetColor(Color newColor) {
		colorSwatch.GetComponent<Renderer>().material.color = newColor;
	}

	public void SetIcon(Sprite newIcon) {
		icon.sprite = newIcon;
	}

	public void SetIconByID(string stockID) {
		// Matches sprite names against the ID; with no match the old sprite stays, and with
		// duplicate names the last one wins.
		foreach (Sprite stockIcon in DataModel.stockIconSprites) {
			if (stockIcon.name == stockID) {
				icon.sprite = stockIcon;
			}
		}
	}

	public void TickShow() {
		tick.SetActive(true);
	}

	public void TickHide() {
		tick.SetActive(false);
	}
}
