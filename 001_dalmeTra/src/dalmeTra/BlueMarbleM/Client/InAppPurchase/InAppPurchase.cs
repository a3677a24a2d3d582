/*
 * Shared base for every store: a MonoBehaviour holding the Initialized flag and the setup and
 * purchase listeners, leaving Initialize and BuyProduct to subclasses, with GetProductById
 * returning null unless overridden.
 */
namespace dalmeTra.BlueMarbleM.Client.InAppPurchase
{
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.Events;

	public abstract class InAppPurchase : MonoBehaviour, IBaseInAppPurchase
	{
		public bool Initialized { get; protected set; } = false;

		public UnityAction<bool, string> OnInitializedCallback;
		public UnityAction<PurchasedResult> OnPurchasedResultCallback;

		public abstract void Initialize(List<Product> products);

		public virtual Product GetProductById(string productId)
		{
			return null;
		}
		public abstract void BuyProduct(string productId);
	}
}
