using UnityEngine;

/// <summary>
/// A material colour from the colour data.
/// </summary>
public class DataColor {

	public string id;
	public string name;
	public Color colorData;

	public DataColor(string id, string name, Color colorData) {
		this.id = id;
		this.name = name;
		this.colorData = colorData;
	}
}
