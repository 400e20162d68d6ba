using System;

/// <summary>
/// One costume being made or finished: its pattern, progress and quality (0 to 1), and the
/// contest record that the wardrobe shows.
/// </summary>
[Serializable]
public class Costume {

	public DataCostume reference;
	public float progress;
	public float quality;
	public int compEntries;
	public int compPlaceLocal;
	public int compPlaceCon;
	public int compPlaceExpo;
	public int compPlaceInt;
}
