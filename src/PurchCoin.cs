/// <summary>
/// The four coin packs of the shop.
/// </summary>
public enum PurchCoin
{
	One,
	Two,
	Three,
	Four,
}
