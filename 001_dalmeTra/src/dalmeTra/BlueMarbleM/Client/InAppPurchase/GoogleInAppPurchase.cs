/*
 * Wraps Unity IAP for Android, with an optional Unity Channel step that validates receipts before
 * reporting. Initialize registers products and starts Unity IAP; OnInitialized stores the
 * controller and fetches the Unity Channel extension, and whether that extension exists decides
 * how ProcessPurchase behaves. Without it a purchase is reported and completed at once. With it
 * the receipt is validated asynchronously, the result is reported from the validation callback,
 * and a valid purchase is confirmed through the controller afterwards. Failures go through
 * OnPurchaseFailed to OnPurchasedResultCallback.
 */
namespace dalmeTra.BlueMarbleM.Client.InAppPurchase
{
	using System.Collections.Generic;
	using System.ComponentModel;
	using UnityEngine;
	using UnityEngine.Purchasing.Extension;
	using UnityEngine.Purchasing;
	using UnityEngine.Events;

	public sealed class GoogleInAppPurchase : InAppPurchase, IStoreListener
	{
		private IStoreController controller;
		private IExtensionProvider extensions;
		/// <summary>
		/// Non-null only once OnInitialized obtained the extension; its presence switches
		/// ProcessPurchase to the validate-then-confirm path.
		/// </summary>
		private IUnityChannelExtensions unityChannelExtensions;

		public GoogleInAppPurchase()
		{
		}

		public override void Initialize(List<Product> products)
		{
			if (Initialized)
			{
				// Returns at once after a successful setup; Initialized stays false while Unity
				// IAP is still starting.
				return;
			}

			ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

			// 상품 추가
			for (int index = 0; index < products.Count; index++)
			{
				AddProduct(builder, products[index]);
			}

			UnityPurchasing.Initialize(this, builder);
			Debug.Log("GoogleInAppPurchase.Initialize() : UnityPurchasing initialize.");
		}

		private void AddProduct(ConfigurationBuilder builder, Product product)
		{
			// Enum values the switch does not list fall through to Consumable.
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

		public override Product GetProductById(string productId)
		{
			if (Initialized)
			{
				if (controller.products != null && controller.products.set != null)
				{
					foreach (var productInfo in controller.products.set)
					{
						// Case-insensitive id match; with a registered "GEM_100", asking for
						// "gem_100" returns a Product built from the store's localized title,
						// price and currency.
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
				Debug.LogWarning("GoogleInAppPurchase.BuyProduct() : Not initialized.");

				// A purchase before setup reports false to the initialization listener instead of
				// producing a purchase result.
				if (this.OnInitializedCallback != null)
				{
					this.OnInitializedCallback.Invoke(false, "GoogleInAppPurchase.BuyProduct() : Not initialized.");
				}

				return;
			}

			UnityEngine.Purchasing.Product product = controller.products.WithID(productId);
			try
			{
				// Unknown ids give a null product from WithID and are reported as
				// ProductUnavailable; exceptions while starting the purchase become
				// PurchasingUnavailable.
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
				Debug.LogError("BuyProductID: FAIL. Exception during purchase. " + e);

				OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
			}
		}

		public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
			Initialized = true;

			this.controller = controller;
			this.extensions = extensions;
			// The extension is looked up here, so unityChannelExtensions stays null until this
			// callback runs.
			this.unityChannelExtensions = extensions.GetExtension<IUnityChannelExtensions>();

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
				// The last Unity Channel error is parsed only to log its order details; it does
				// not change the reported result.
				if (this.unityChannelExtensions != null)
				{
					string unityChannelLastPurchaseError = unityChannelExtensions.GetLastPurchaseError();
					UnityChannelPurchaseError unityChannelPurchaseError = JsonUtility.FromJson<UnityChannelPurchaseError>(unityChannelLastPurchaseError);
					if (unityChannelPurchaseError != null && unityChannelPurchaseError.purchaseInfo != null)
					{
						UnityChannelPurchaseInfo purchaseInfo = unityChannelPurchaseError.purchaseInfo;
						Debug.LogFormat("UnityChannel purchaseInfo: productCode = {0}, gameOrderId = {1}, orderQueryToken = {2}", purchaseInfo.productCode, purchaseInfo.gameOrderId, purchaseInfo.orderQueryToken);
					}
				}

				// A duplicate transaction is still reported as a failure; only this log line marks
				// it.
				if (reason == PurchaseFailureReason.DuplicateTransaction)
				{
					Debug.Log("Duplicate transaction detected, unlock this item");
				}

				// Failure results name the product by store-specific id, or "Unknown ProductId"
				// when none was found.
				PurchasedResult purchasedResult = new PurchasedResult()
				{
					Success = false,
					Receipt = string.Empty,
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
				if (this.unityChannelExtensions != null)
				{
					// The unified receipt's Payload is decoded only to log Unity Channel ids; an
					// empty payload skips that log.
					UnifiedReceipt unifiedReceipt = JsonUtility.FromJson<UnifiedReceipt>(args.purchasedProduct.receipt);
					if (unifiedReceipt != null && !string.IsNullOrEmpty(unifiedReceipt.Payload))
					{
						UnityChannelPurchaseReceipt unityChannelPurchaseReceipt = JsonUtility.FromJson<UnityChannelPurchaseReceipt>(unifiedReceipt.Payload);
						Debug.LogFormat("UnityChannel receipt: storeSpecificId = {0}, transactionId = {1}, orderQueryToken = {2}", unityChannelPurchaseReceipt.storeSpecificId, unityChannelPurchaseReceipt.transactionId, unityChannelPurchaseReceipt.orderQueryToken);
					}

					// Validation runs asynchronously by transaction id, so ProcessPurchase has
					// already returned Pending when this callback fires.
					unityChannelExtensions.ValidateReceipt(args.purchasedProduct.transactionID, (bool success, string signData, string signature) =>
					{
						if (success)
						{
							PurchasedResult purchasedResult = new PurchasedResult()
							{
								Success = success,
								Receipt = args.purchasedProduct.receipt,
								Signature = signature,
								TransactionID = args.purchasedProduct.transactionID,

								ProductId = args.purchasedProduct.definition.id,
								Error = string.Empty,
								PurchaseFailureReason = PurchaseFailureReason.Unknown
							};

							this.OnPurchasedResultCallback.Invoke(purchasedResult);
							// Confirming after the listener has the result lets Unity IAP finish
							// the purchase; a failed validation is reported as SignatureInvalid
							// and is never confirmed, so it stays pending.
							controller.ConfirmPendingPurchase(args.purchasedProduct);
						}
						else
						{
							PurchasedResult purchasedResult = new PurchasedResult()
							{
								Success = success,
								Receipt = args.purchasedProduct.receipt,
								Signature = signature,
								TransactionID = args.purchasedProduct.transactionID,

								ProductId = args.purchasedProduct.definition.id,
								Error = PurchaseFailureReason.SignatureInvalid.ToString(),
								PurchaseFailureReason = PurchaseFailureReason.SignatureInvalid
							};

							this.OnPurchasedResultCallback.Invoke(purchasedResult);
						}

						Debug.LogFormat("ValidateReceipt transactionId {0}, success {1}, signData {2}, signature {3}", args.purchasedProduct.transactionID, success, signData, signature);
					});
				}
				else
				{
					// Without the extension the result is reported at once, with no validation and
					// no signature.
					PurchasedResult purchasedResult = new PurchasedResult()
					{
						Success = true,
						Receipt = args.purchasedProduct.receipt,
						TransactionID = args.purchasedProduct.transactionID,

						ProductId = args.purchasedProduct.definition.id,
						Error = string.Empty,
						PurchaseFailureReason = PurchaseFailureReason.Unknown
					};

					this.OnPurchasedResultCallback.Invoke(purchasedResult);
				}
			}

			// The store completes the purchase only once its result was handed on; a validated one is confirmed above.
			return (this.OnPurchasedResultCallback != null && this.unityChannelExtensions == null) ? PurchaseProcessingResult.Complete : PurchaseProcessingResult.Pending;
		}

		/// <summary>
		/// Field names match the JSON keys, since JsonUtility fills public fields by name.
		/// </summary>
		[System.Serializable]
		public class UnityChannelPurchaseError
		{
			public string error;
			public UnityChannelPurchaseInfo purchaseInfo;
		}

		[System.Serializable]
		public class UnityChannelPurchaseInfo
		{
			public string productCode;
			public string gameOrderId;
			public string orderQueryToken;
		}
	}
}
