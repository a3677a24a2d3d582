/*
 * Store-neutral product kinds that Product.Convert maps Unity's kinds onto.
 */
namespace dalmeTra.BlueMarbleM.Client.InAppPurchase
{
	public enum ProductType
	{
		Consumable,
		NonConsumable,
		Subscription,
	}
}
