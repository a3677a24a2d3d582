/*
 * Outcome of one purchase: a success flag, receipt, signature and IDs, or an error with Unity's
 * failure reason.
 */
namespace dalmeTra.BlueMarbleM.Client.InAppPurchase
{
	using UnityEngine.Purchasing;

	public class PurchasedResult
	{
		public bool Success { get; set; }
		public string Receipt { get; set; }
		public string Signature { get; set; }
		public string TransactionID { get; set; }
		public string ProductId { get; set; }
		public string Error { get; set; }
		public PurchaseFailureReason PurchaseFailureReason { get; set; }
	}
}
