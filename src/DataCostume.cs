using System;

/// <summary>
/// A costume pattern from the costume data: up to 15 components of stock, colour and quantity,
/// and the level (0 to 3) it needs in each of the nine skills.
/// </summary>
[Serializable]
public class DataCostume {

	public string id;
	public string name;
	public string type;
	public string description;
	public string spine;
	public bool unlocked;

	public int[] skillLevels = new int[DataModel.skillCount];

	public string[] componentStock = new string[15];
	public string[] componentColor = new string[15];
	public int[] componentQuantity = new int[15];
	public int componentCount;

	public DataCostume(string id, string name, string type, string description, string spine, bool unlocked) {
		this.id = id;
		this.name = name;
		this.type = type;
		this.description = description;
		this.spine = spine;
		this.unlocked = unlocked;
	}

	// Costumes that need the props skill are held with a prop.
	public bool prop {
		get { return skillLevels[(int)DataModel.Skills.props] > 0; }
	}

	/// <summary>
	/// Reads one component cell, "stockid colorid quantity", with "-" for no colour. An empty cell
	/// adds nothing.
	/// </summary>
	public void AddComponent(string component) {
		if (component.Trim().Length == 0) {
			return;
		}

		string[] parts = component.Trim().Split(' ');
		componentStock[componentCount] = parts[0];
		componentColor[componentCount] = parts[1];
		componentQuantity[componentCount] = int.Parse(parts[2]);
		componentCount++;
	}

	/// <summary>
	/// The highest level any skill needs: 1 Easy, 2 Medium, 3 Hard.
	/// </summary>
	public int CalculateDifficulty() {
		int difficulty = 0;
		foreach (int level in skillLevels) {
			if (level > difficulty) {
				difficulty = level;
			}
		}
		return difficulty;
	}
}
