/// <summary>
/// An item of the upgrade shop. An upgrade with a prereq is locked until that upgrade is bought.
/// </summary>
public class UpgradeStock {

	public string id;
	public string name;
	public string description;
	public int price;
	public string icon;
	public string prereq;

	public UpgradeStock(string id, string name, string description, int price, string icon, string prereq) {
		this.id = id;
		this.name = name;
		this.description = description;
		this.price = price;
		this.icon = icon;
		this.prereq = prereq;
	}
}
