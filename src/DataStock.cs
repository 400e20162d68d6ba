/// <summary>
/// A material from the stock data. Its colours are "all", "none" or a comma list of colour ids.
/// </summary>
public class DataStock {

	public string id;
	public string name;
	public int price;
	public string unit;
	public string[] categories;

	public bool allColors;
	public bool noColors;
	public string[] validColors = new string[0];

	public DataStock(string id, string name, int price, string unit, string colours, string[] categories) {
		this.id = id;
		this.name = name;
		this.price = price;
		this.unit = unit;
		this.categories = categories;

		switch (colours) {
			case "all":
				allColors = true;
				break;
			case "none":
				noColors = true;
				break;
			default:
				validColors = colours.Split(',');
				break;
		}
	}
}
