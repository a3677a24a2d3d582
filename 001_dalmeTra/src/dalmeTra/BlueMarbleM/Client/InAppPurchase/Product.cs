/*
 * Store-neutral product description; Convert maps Unity Purchasing's product type onto the local
 * ProductType.
 */
namespace dalmeTra.BlueMarbleM.Client.InAppPurchase
{
	public class Product
	{
		public string Id { get; set; }
		public ProductType Type { get; set; }
		public decimal Price { get; set; }
		public string Title { get; set; }
		public string Description { get; set; }
		public string PriceString { get; set; }
		public string CurrencyCode { get; set; }

		public static ProductType Convert(UnityEngine.Purchasing.ProductType type)
		{
			switch (type)
			{
				case UnityEngine.Purchasing.ProductType.NonConsumable:
					return ProductType.NonConsumable;
				case UnityEngine.Purchasing.ProductType.Subscription:
					return ProductType.Subscription;
				// Consumable, and any type not listed above, become Consumable.
				default:
					return ProductType.Consumable;
			}
		}
	}
}
