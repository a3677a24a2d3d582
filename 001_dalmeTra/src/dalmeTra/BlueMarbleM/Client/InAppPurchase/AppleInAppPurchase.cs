/*
 * Wraps Unity IAP for the Apple store behind the shared InAppPurchase contract. Initialize
 * registers the caller's product list and starts Unity IAP, which later calls back OnInitialized
 * or OnInitializeFailed. GetProductById and BuyProduct only use the store once OnInitialized has
 * stored the controller. Purchase outcomes arrive through ProcessPurchase or OnPurchaseFailed, and
 * both hand a PurchasedResult to OnPurchasedResultCallback, while setup outcomes go to
 * OnInitializedCallback.
 */
namespace dalmeTra.BlueMarbleM.Client.InAppPurchase
{
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.Events;
	using UnityEngine.Purchasing;

	public sealed class AppleInAppPurchase : InAppPurchase, IStoreListener
	{
		/// <summary>
		/// Set only in OnInitialized and null until then, which is why the lookup and purchase
		/// paths check Initialized first.
		/// </summary>
		private IStoreController controller;
		private IExtensionProvider extensions;
		private IAppleExtensions appleExtensions;

		public AppleInAppPurchase()
		{
		}

		public override void Initialize(List<Product> products)
		{
			// A call after a successful setup returns at once, but Initialized stays false while
			// Unity IAP is still starting, so it only guards against repeats after OnInitialized.
			if (Initialized)
			{
				return;
			}

			ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

			// 상품 추가
			for (int index = 0; index < products.Count; index++)
			{
				AddProduct(builder, products[index]);
			}

			UnityPurchasing.Initialize(this, builder);
			Debug.Log("AppleInAppPurchase.Initialize() : UnityPurchasing initialize.");
		}

		private void AddProduct(ConfigurationBuilder builder, Product product)
		{
			// Maps the shared ProductType onto Unity's; any value the switch does not list stays
			// Consumable.
			UnityEngine.Purchasing.ProductType productType = UnityEngine.Purchasing.ProductType.Consumable;

			switch (product.Type)
			{
				case ProductType.Consumable:
					productType = UnityEngine.Purchasing.ProductType.Consumable;
					break;
				case ProductType.NonConsumable:
					productType = UnityEngine.Purchasing.ProductType.NonConsumable;
					break;
				case ProductType.Subscription:
					productType = UnityEngine.Purchasing.ProductType.Subscription;
					break;
			}

			builder.AddProduct(product.Id, productType);
		}

		void OnTransactionsRestored(bool success)
		{
			Debug.Log("Transactions restored. ==> " + success);
		}

		public override Product GetProductById(string productId)
		{
			if (Initialized)
			{
				if (controller.products != null && controller.products.set != null)
				{
					foreach (var productInfo in controller.products.set)
					{
						// Compares ids ignoring case, so asking for "gem_100" matches a registered
						// "GEM_100"; the returned Product is built from the store's localized
						// metadata rather than the caller's registration data.
						if (productInfo.definition.id.Equals(productId, System.StringComparison.OrdinalIgnoreCase))
						{
							UnityEngine.Purchasing.Product product = productInfo;
							if (product != null)
							{
								Product productInfo2 = new Product()
								{
									Id = product.definition.id,
									Type = Product.Convert(product.definition.type),
									Price = product.metadata.localizedPrice,
									Title = product.metadata.localizedTitle,
									Description = product.metadata.localizedDescription,
									PriceString = product.metadata.localizedPriceString,
									CurrencyCode = product.metadata.isoCurrencyCode
								};

								return productInfo2;
							}
						}
					}
				}
			}

			// Reached when setup has not finished or no id matches; the base returns null.
			return base.GetProductById(productId);
		}

		public override void BuyProduct(string productId)
		{
			if (!Initialized)
			{
				Debug.LogWarning("AppleInAppPurchase.BuyProduct() : Not initialized.");

				// A purchase before setup is reported to the initialization listener with false,
				// not to the purchase listener, so no PurchasedResult is produced.
				if (this.OnInitializedCallback != null)
				{
					this.OnInitializedCallback.Invoke(false, "AppleInAppPurchase.BuyProduct() : Not initialized.");
				}

				return;
			}

			UnityEngine.Purchasing.Product product = controller.products.WithID(productId);
			try
			{
				// WithID yields null for an unregistered id; a null or unavailable product is
				// reported as ProductUnavailable without contacting the store.
				if (product != null && product.availableToPurchase)
				{
					Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
					controller.InitiatePurchase(productId);
				}
				else
				{
					Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
					OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
				}
			}
			catch (System.Exception e)
			{
				// Any exception thrown while starting the purchase becomes a PurchasingUnavailable
				// failure result.
				Debug.LogError("BuyProductID: FAIL. Exception during purchase. " + e);

				OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
			}
		}

		public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
			// Unity IAP calls this once products are fetched; the flag and controller are both set
			// before the listener is told.
			Initialized = true;

			this.controller = controller;
			this.extensions = extensions;
			this.appleExtensions = extensions.GetExtension<IAppleExtensions>();

			if (this.OnInitializedCallback != null)
			{
				this.OnInitializedCallback.Invoke(true, string.Empty);
			}
		}

		public void OnInitializeFailed(InitializationFailureReason error)
		{
			Initialized = false;

			if (this.OnInitializedCallback != null)
			{
				this.OnInitializedCallback.Invoke(false, error.ToString());
			}
		}

		public void OnPurchaseFailed(UnityEngine.Purchasing.Product product, PurchaseFailureReason reason)
		{
			if (this.OnPurchasedResultCallback != null)
			{
				// Failure results carry the store-specific id, or "Unknown ProductId" when the
				// product was not found, whereas successful results carry the definition id.
				PurchasedResult purchasedResult = new PurchasedResult()
				{
					Success = false,
					Receipt = string.Empty,
					Signature = string.Empty,
					TransactionID = string.Empty,

					ProductId = (product != null ? product.definition.storeSpecificId : "Unknown ProductId"),
					Error = reason.ToString(),
					PurchaseFailureReason = reason
				};

				this.OnPurchasedResultCallback.Invoke(purchasedResult);
			}
		}

		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
		{
			if (this.OnPurchasedResultCallback != null)
			{
				PurchasedResult purchasedResult = new PurchasedResult()
				{
					Success = true,
					Receipt = args.purchasedProduct.receipt,
					Signature = string.Empty,
					TransactionID = args.purchasedProduct.transactionID,

					ProductId = args.purchasedProduct.definition.id,
					Error = string.Empty,
					PurchaseFailureReason = PurchaseFailureReason.Unknown
				};

				this.OnPurchasedResultCallback.Invoke(purchasedResult);

				Debug.Log("Receipt: " + args.purchasedProduct.receipt);
			}

			// Complete tells Unity IAP the purchase is finished; with no listener the purchase
			// stays Pending, and Unity IAP delivers pending purchases to ProcessPurchase again on
			// a later initialization.
			return (this.OnPurchasedResultCallback != null) ? PurchaseProcessingResult.Complete : PurchaseProcessingResult.Pending;
		}
	}
}
