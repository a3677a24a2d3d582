// Stand-in for Unity IAP (no store here): products from the builder; billing unpaid unless a test approves purchases.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule { }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { NoProductsAvailable }

    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension { }

    public interface IUnityChannelExtensions : IStoreExtension
    {
        string GetLastPurchaseError();
        void ValidateReceipt(string transactionId, Action<bool, string, string> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        /// <summary>
        /// Every call returns a new object here, whereas Unity IAP hands back one shared module
        /// instance.
        /// </summary>
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        /// <summary>
        /// The modules are ignored, so no store implementation is chosen from them; products come
        /// only from AddProduct.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.RemoveAll(d => d.id == id);
            definitions.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
        public string id { get; }
        public string storeSpecificId => id;
        public ProductType type { get; }
    }

    public class ProductMetadata
    {
        public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal localizedPrice)
        {
            localizedPriceString = priceString; localizedTitle = title; localizedDescription = description;
            isoCurrencyCode = currencyCode; this.localizedPrice = localizedPrice;
        }
        public decimal localizedPrice { get; }
        public string localizedPriceString { get; }
        public string localizedTitle { get; }
        public string localizedDescription { get; }
        public string isoCurrencyCode { get; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition, ProductMetadata metadata) { this.definition = definition; this.metadata = metadata; }
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        public bool availableToPurchase => !UnityPurchasing.HostUnavailable.Contains(definition.id);
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        internal ProductCollection(IEnumerable<Product> products) { set = new HashSet<Product>(products); }
        public HashSet<Product> set { get; }
        public Product WithID(string id) => set.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
        public Product purchasedProduct { get; }
    }

    [Serializable]
    public class UnifiedReceipt
    {
        public string Store;
        public string TransactionID;
        public string Payload;
    }

    [Serializable]
    public class UnityChannelPurchaseReceipt
    {
        public string storeSpecificId;
        public string transactionId;
        public string orderQueryToken;
    }

    public abstract class UnityPurchasing
    {
        public static bool ApprovePurchases;
        public static bool HostUnityChannel;
        public static string HostCurrency = "KRW";
        public static readonly Dictionary<string, ProductMetadata> HostMetadata = new Dictionary<string, ProductMetadata>();
        public static readonly HashSet<string> HostUnavailable = new HashSet<string>();
        public static readonly HashSet<string> HostPending = new HashSet<string>();

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // The definitions are copied now, so products added to the builder after this call do
            // not reach the store.
            var definitions = builder.definitions.ToList();
            Host.Post(() =>
            {
                // A product with no host metadata gets a placeholder with price 0, its id as title
                // and HostCurrency, instead of data fetched from a store.
                var store = new Store(listener, definitions.Select(d => new Product(d, HostMetadata.TryGetValue(d.id, out var m) ? m : new ProductMetadata("0", d.id, string.Empty, HostCurrency, 0m))));
                if (store.products.set.Count == 0)
                    listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                else
                    listener.OnInitialized(store, store);
            });
        }

        internal static void HostReset()
        {
            ApprovePurchases = false;
            HostUnityChannel = false;
            HostCurrency = "KRW";
            HostMetadata.Clear();
            HostUnavailable.Clear();
            HostPending.Clear();
        }
    }

    sealed class Store : IStoreController, IExtensionProvider, IAppleExtensions, IUnityChannelExtensions
    {
        readonly IStoreListener listener;
        readonly Dictionary<string, string> issued = new Dictionary<string, string>();
        string lastError = "{}";

        public Store(IStoreListener listener, IEnumerable<Product> products) { this.listener = listener; this.products = new ProductCollection(products); }

        public ProductCollection products { get; }

        public T GetExtension<T>() where T : IStoreExtension
            => typeof(T) == typeof(IUnityChannelExtensions) && !UnityPurchasing.HostUnityChannel ? default : this is T extension ? extension : default;

        public string GetLastPurchaseError() => lastError;

        public void InitiatePurchase(string productId)
        {
            Product product = products.WithID(productId);
            bool approved = UnityPurchasing.ApprovePurchases;
            string transactionId = Guid.NewGuid().ToString("N");
            Host.Post(() =>
            {
                var reason = product == null || !product.availableToPurchase ? PurchaseFailureReason.ProductUnavailable
                    : approved ? (PurchaseFailureReason?)null : PurchaseFailureReason.PaymentDeclined;
                if (reason != null)
                {
                    lastError = JsonConvert.SerializeObject(new { error = reason.ToString(), purchaseInfo = new { productCode = productId, gameOrderId = transactionId, orderQueryToken = string.Empty } });
                    listener.OnPurchaseFailed(product, reason.Value);
                    return;
                }
                string payload = JsonConvert.SerializeObject(new UnityChannelPurchaseReceipt { storeSpecificId = productId, transactionId = transactionId, orderQueryToken = Guid.NewGuid().ToString("N") });
                string store = Application.platform == RuntimePlatform.IPhonePlayer ? "AppleAppStore" : "GooglePlay";
                product.transactionID = transactionId;
                product.receipt = issued[transactionId] = JsonConvert.SerializeObject(new UnifiedReceipt { Store = store, TransactionID = transactionId, Payload = payload });
                UnityPurchasing.HostPending.Add(transactionId);
                if (listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Complete)
                    ConfirmPendingPurchase(product);
            });
        }

        public void ConfirmPendingPurchase(Product product) => UnityPurchasing.HostPending.Remove(product.transactionID);

        /// <summary>
        /// Unlike the Unity Channel service, no server is asked: a receipt is valid only if this
        /// store issued its transaction, and the signature is random bytes that sign nothing.
        /// </summary>
        public void ValidateReceipt(string transactionId, Action<bool, string, string> callback)
        {
            bool valid = transactionId != null && issued.ContainsKey(transactionId);
            string signature = valid ? Convert.ToBase64String(Guid.NewGuid().ToByteArray()) : string.Empty;
            Host.Post(() => callback(valid, valid ? issued[transactionId] : string.Empty, signature));
        }
    }
}
