/// <summary>
/// A row of the older material shop (HUDShopping).
/// </summary>
public class Stock {

	public string itemName;
	public int price;
	public string unit;
	public int shopQuantity;
	public int playerQuantity;
}
