/*
 * Fulfils the purchase contract with empty bodies: Initialized stays false, no listener is ever
 * called, and every product lookup returns null.
 */
namespace dalmeTra.BlueMarbleM.Client.InAppPurchase
{
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.Purchasing;

	public sealed class InAppPurchaseMJ : InAppPurchase
	{
		public InAppPurchaseMJ()
		{

		}

		public override void Initialize(List<Product> products)
		{
		}

		public override void BuyProduct(string productId)
		{
		}

		public override Product GetProductById(string productId)
		{
			return null;
		}
	}
}
