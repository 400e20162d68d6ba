using System;

/// <summary>
/// Material the player owns, keyed "stockid-colorid".
/// </summary>
[Serializable]
public class PlayerStock {

	public string id;
	public string stockid;
	public string colorid;
	public int quantity;

	public PlayerStock(string id, string stockid, string colorid) {
		this.id = id;
		this.stockid = stockid;
		this.colorid = colorid;
	}
}
