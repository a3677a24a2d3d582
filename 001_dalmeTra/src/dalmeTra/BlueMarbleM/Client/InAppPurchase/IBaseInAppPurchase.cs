namespace dalmeTra.BlueMarbleM.Client.InAppPurchase
{
	using System.Collections.Generic;

	public interface IBaseInAppPurchase
	{
		bool Initialized { get; }

		void Initialize(List<Product> products);

		Product GetProductById(string productId);

		void BuyProduct(string productId);
	}
}
