/*
 * Holds a store error as three string fields and renders them as a labeled multi-line block, one
 * "name: value" line per field, under an "[Error]" header.
 */
using System.Text;
using System;
namespace IapError
{
	[Serializable]
	[Obsolete("This class was obsoleted. Use InAppPurchaseOneStore instead.")]
	public class Error
	{
		public string requestId;
		public string errorCode;
		public string errorMessage;

		public override string ToString()
		{
			var sb = new StringBuilder("[Error]\n");
			sb.Append("requestId: " + requestId + "\n");
			sb.Append("errorCode: " + errorCode + "\n");
			sb.Append("errorMessage: " + errorMessage + "\n");
			return sb.ToString();
		}
	}
}
