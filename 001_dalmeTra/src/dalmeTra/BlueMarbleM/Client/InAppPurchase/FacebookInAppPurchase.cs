/*
 * Sells products through Facebook canvas payments using the Graph API instead of Unity IAP.
 * Initialize marks the object ready and requests the app's product catalog, which productCallback
 * and NextProductCallback collect page by page into ProductList; GetProductById then searches that
 * list. BuyProduct queries outstanding purchases so unconsumed ones get consumed, stores the
 * requested id in ProductId and opens the pay dialog. payCallback sorts the reply into success,
 * cancel or error, and every result goes to OnPurchasedResultCallback tagged with the stored
 * ProductId.
 */
namespace dalmeTra.BlueMarbleM.Client.InAppPurchase
{
	using System.Collections.Generic;
	using System.Collections;

	using Facebook.Unity;
	using Newtonsoft.Json;
	using System;
	using LitJson;
	using UnityEngine.Purchasing;
	using UnityEngine;
	using UnityEngine.Events;

	public sealed class FacebookInAppPurchase : InAppPurchase
	{
		/// <summary>
		/// Holds the id from the latest BuyProduct; result callbacks read it, so each result is
		/// labeled with whichever id was stored last.
		/// </summary>
		public string ProductId { get; private set; }

		/// <summary>
		/// Filled by the catalog callbacks and never cleared here, so it only grows as pages
		/// arrive.
		/// </summary>
		public List<FaceBookProduct> ProductList = new List<FaceBookProduct>();

		public FacebookInAppPurchase()
		{
		}

		public override void Initialize(List<Product> products)
		{
			if (Initialized)
			{
				return;
			}
			// Initialized is set before the catalog request is sent, whereas the Unity IAP stores
			// wait for a store callback.
			Initialized = true;

			GetProducts();

			Debug.Log("FacebookInAppPurchase.Initialize() : UnityPurchasing initialize.");
		}

		private void GetProducts()
		{
			FB.API("app/products", HttpMethod.GET, productCallback);
			// The listener is told of success right after the request is sent, so ProductList may
			// still be empty when it runs.
			if (this.OnInitializedCallback != null)
			{
				this.OnInitializedCallback.Invoke(true, string.Empty);
			}
		}

		public void productCallback(IGraphResult Result)
		{
			Debug.Log("############ Products Response" + Result.RawResult);
			// Newtonsoft gives keyed access to the top-level object, while LitJson maps each
			// element of "data" onto a FaceBookProduct by field name.
			IDictionary jsonObject = JsonConvert.DeserializeObject<IDictionary>(Result.RawResult);
			JsonData data = JsonMapper.ToObject(jsonObject["data"].ToString());
			for (int i = 0; i < data.Count; i++)
			{
				FaceBookProduct p = JsonMapper.ToObject<FaceBookProduct>(data[i].ToJson());
				ProductList.Add(p);
				Debug.Log("Price ==> " + p.price);
			}
			// A non-empty paging.next URL continues the chain through NextPage; the chain ends at
			// the first page without one.
			if (jsonObject.Contains("paging"))
			{
				Paging paging = JsonMapper.ToObject<Paging>(jsonObject["paging"].ToString());
				if (!string.IsNullOrEmpty(paging.next))
				{
					NextPage(paging.next);
				}
			}

		}

		void NextPage(string query)
		{
			FB.API(query, HttpMethod.GET, NextProductCallback);
		}

		void NextProductCallback(IGraphResult Result)
		{
			IDictionary jsonObject = JsonConvert.DeserializeObject<IDictionary>(Result.RawResult);
			// Later pages without a "data" key are skipped rather than read.
			if (jsonObject.Contains("data"))
			{
				JsonData data = JsonMapper.ToObject(jsonObject["data"].ToString());
				for (int i = 0; i < data.Count; i++)
				{
					FaceBookProduct p = JsonMapper.ToObject<FaceBookProduct>(data[i].ToJson());
					ProductList.Add(p);
					Debug.Log("Price ==> " + p.price);
				}
			}
			if (jsonObject.Contains("paging"))
			{
				Paging paging = JsonMapper.ToObject<Paging>(jsonObject["paging"].ToString());
				if (!string.IsNullOrEmpty(paging.next))
				{
					NextPage(paging.next);
				}
			}
		}
		public override Product GetProductById(string productId)
		{
			Debug.Log("ProductId ==> " + productId);
			Product p = null;
			// Matches by substring, so asking for "gem" returns the first listed product whose id
			// contains "gem", such as "gem_100"; null when nothing matches or the catalog has not
			// arrived.
			FaceBookProduct product = ProductList.Find(item => item.product_id.Contains(productId));
			if (product != null)
			{
				p = new Product();
				p.Title = product.title;
				p.Id = product.product_id;
				// Only the formatted price string is carried over; the numeric Price is always 0
				// for this store.
				p.Price = 0;
				p.PriceString = product.price;
				p.Description = product.description;
				p.Type = ProductType.Consumable;
				p.CurrencyCode = product.price_currency_code;
			}
			return p;
		}

		public void payCallback(IPayResult result)
		{
			FaceBookPurchaseResponse purchase = JsonMapper.ToObject<FaceBookPurchaseResponse>(result.RawResult);
			// IsSuccess is true only when error_code is exactly "0"; otherwise the cancelled flag
			// decides between UserCancelled and Unknown.
			if (purchase.IsSuccess)
			{
				OnPurchaseSuccess(purchase.purchase_token, result.RawResult);
			}
			else if (purchase.cancelled)
			{
				OnPurchaseFailed(purchase.error_message, PurchaseFailureReason.UserCancelled);
			}
			else
			{
				OnPurchaseFailed(purchase.error_message, PurchaseFailureReason.Unknown);
			}
		}

		private void OnPurchaseSuccess(string purchaseToken, string receipt)
		{
			// Sends a consume request for the purchase token, whose reply is only logged by
			// consumeCallback, then reports success with the token as both Signature and
			// TransactionID.
			FB.API(string.Format("/{0}/consume?access_token={1}", purchaseToken, UnityHelper.MonoSingleton<FacebookManager>.Instance.AccessToken.TokenString), HttpMethod.POST, consumeCallback);

			PurchasedResult purchasedResult = new PurchasedResult()
			{
				Success = true,
				Receipt = receipt,
				Signature = purchaseToken,
				TransactionID = purchaseToken,

				ProductId = this.ProductId,
				Error = string.Empty,
				PurchaseFailureReason = PurchaseFailureReason.Unknown
			};

			this.OnPurchasedResultCallback.Invoke(purchasedResult);
		}

		private void OnPurchaseFailed(string error, PurchaseFailureReason reason)
		{
			PurchasedResult purchasedResult = new PurchasedResult()
			{
				Success = false,
				Receipt = string.Empty,
				TransactionID = string.Empty,

				ProductId = this.ProductId,
				Error = error,
				PurchaseFailureReason = reason
			};

			this.OnPurchasedResultCallback.Invoke(purchasedResult);
		}

		public void consumeCallback(IGraphResult result)
		{
			Debug.Log("########### consumeCallback:: " + result.RawResult);
		}

		void OnTransactionsRestored(bool success)
		{
			Debug.Log("Transactions restored. ==> " + success);
		}

		public override void BuyProduct(string productId)
		{
			// The outstanding-purchase query is sent on every call, including calls rejected below
			// as not initialized.
			FB.API(string.Format("/app/purchases?access_token={0}", UnityHelper.MonoSingleton<FacebookManager>.Instance.AccessToken.TokenString), HttpMethod.GET, purchasesCallback);
			if (!Initialized)
			{
				Debug.LogWarning("FacebookInAppPurchase.BuyProduct() : Not initialized.");

				if (this.OnInitializedCallback != null)
				{
					this.OnInitializedCallback.Invoke(false, "FacebookInAppPurchase.BuyProduct() : Not initialized.");
				}

				return;
			}
			Debug.Log("ProductId ==> " + productId);
			this.ProductId = productId;
			// Requests quantity 1 priced in USD with "purchaseiap" as the action; the reply
			// arrives in payCallback.
			FB.Canvas.PayWithProductId(this.ProductId, "purchaseiap", 1, null, null, null, null, "USD", payCallback);
		}

		public void purchasesCallback(IGraphResult result)
		{
			FaceBookconsumed p = JsonMapper.ToObject<FaceBookconsumed>(result.RawResult);
			IDictionary jsonObject = JsonConvert.DeserializeObject<IDictionary>(result.RawResult);
			JsonData data = JsonMapper.ToObject(jsonObject["data"].ToString());
			for (int i = 0; i < data.Count; i++)
			{
				FaceBookconsumed purchaseList = JsonMapper.ToObject<FaceBookconsumed>(data[i].ToJson());
				// Each listed purchase not yet marked consumed is consumed through its purchase
				// token.
				if (!purchaseList.consumed)
				{
					FB.API(string.Format("/{0}/consume?access_token={1}", purchaseList.purchase_token, UnityHelper.MonoSingleton<FacebookManager>.Instance.AccessToken.TokenString), HttpMethod.POST, consumeCallback);
				}
			}
		}

		public void OnInitializeFailed()
		{
			Initialized = false;

			if (this.OnInitializedCallback != null)
			{
				this.OnInitializedCallback.Invoke(false, "OnInitializeFailed");
			}
		}

		public void ProcessPurchase()
		{
			if (this.OnPurchasedResultCallback != null)
			{
				// Builds a bare success with every other field left at its default.
				PurchasedResult purchasedResult = new PurchasedResult()
				{
					Success = true,
				};

				this.OnPurchasedResultCallback.Invoke(purchasedResult);
			}
		}
		/// <summary>
		/// These nested classes mirror Graph API JSON; LitJson fills fields whose names match the
		/// keys, so renaming a field stops it from being filled.
		/// </summary>
		[Serializable]
		public class FaceBookProduct
		{
			public string title;
			public string product_id;
			public string product_type;
			public string description;
			public string price;
			public int price_amount_cents;
			public string price_currency_code;
		}
		[Serializable]
		public class FaceBookAPPPurchases
		{
			public string purchase_token;
			public string product_id;
			public string app_id;
			public int purchase_time;
			public string payment_id;
			public bool consumed;
			public string signed_request;
			public string payment_action_type;
		}
		[Serializable]
		public class FaceBookPurchaseResponse
		{
			public bool cancelled;
			public string payment_id;
			public string amount;
			public string app_id;
			public string currency;
			public string developer_payload;
			public string error_code;
			public string error_message;
			public string product_id;
			public string purchase_time;
			public string purchase_token;
			public string quantity;
			public string request_id;
			public string status;
			public string signed_request;
			public string callback_id;
			public bool IsSuccess { get { return error_code == "0" ? true : false; } }
		}

		[Serializable]
		public class Paging
		{
			[Serializable]
			public class Cursor
			{
				public string before;
				public string after;
			}

			/// <summary>
			/// Of the paging data, only next is read by the catalog callbacks.
			/// </summary>
			public Cursor cursors;
			public string next;
			public string previous;

		}

		[Serializable]
		public class FaceBookconsumed
		{
			public string product_id;
			public string purchase_token;
			public bool consumed;
		}
	}
}
