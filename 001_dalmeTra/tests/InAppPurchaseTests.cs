/*
 * Tests the Apple, Google and Facebook InAppPurchase components against host stores. Add attaches
 * the component to a fresh GameObject and records its init messages and purchase results. Store
 * initializes it with product ids and waits for the first init message, and Buy waits for the
 * purchase result. Facebook first signs in through FacebookManager and serves a two-page product
 * catalog from FB.Graph. Init failures and BuyProduct's not-initialized message both go to inits,
 * so the order of that list matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using dalmeTra.BlueMarbleM.Client.InAppPurchase;
using Facebook.Unity;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using Iap = UnityEngine.Purchasing;

public class InAppPurchaseTests : GameTest
{
    readonly List<string> inits = new List<string>();
    readonly List<PurchasedResult> results = new List<PurchasedResult>();

    InAppPurchase Add(Type type)
    {
        var iap = (InAppPurchase)new GameObject("IAP").AddComponent(type);
        iap.OnInitializedCallback = (ok, message) => inits.Add(ok + ":" + message);
        iap.OnPurchasedResultCallback = results.Add;
        return iap;
    }

    InAppPurchase Store(Type type, params string[] ids)
    {
        var iap = Add(type);
        // Only "pass" is registered as non-consumable; every other id is consumable.
        iap.Initialize(ids.Select(id => new Product { Id = id, Type = id == "pass" ? ProductType.NonConsumable : ProductType.Consumable }).ToList());
        Assert.True(Host.RunUntil(() => inits.Count > 0));
        return iap;
    }

    PurchasedResult Buy(InAppPurchase iap, string id)
    {
        iap.BuyProduct(id);
        Assert.True(Host.RunUntil(() => results.Count > 0));
        // Single throws on a second result, so each purchase must report exactly once.
        return results.Single();
    }

    FacebookInAppPurchase Facebook()
    {
        FB.HostAccount = new AccessToken("77", "tok");
        var fb = FacebookManager.Instance;
        fb.Initialize();
        Host.RunUntil(() => fb.Initialized);
        fb.Login();
        Assert.True(Host.RunUntil(() => fb.IsLoggedIn));
        // The first page's paging.next is a full graph URL, and the second page is stored under
        // its path and query, "app/products?after=A". A null next ends the paging.
        FB.Graph["app/products"] = Page("gem_100", "https://graph.facebook.com/v2.11/app/products?after=A");
        FB.Graph["app/products?after=A"] = Page("gem_500", null);
        return (FacebookInAppPurchase)Add(typeof(FacebookInAppPurchase));
    }

    static string Page(string id, string next) => JsonConvert.SerializeObject(new
    {
        data = new[] { new { product_id = id, title = id, description = "gems", price = "$0.99", price_amount_cents = 99, price_currency_code = "USD" } },
        paging = new { next }
    });

    [Fact]
    public void Apple_InitializeFindAndApprovedPurchase()
    {
        Application.platform = RuntimePlatform.IPhonePlayer;
        Iap.UnityPurchasing.HostMetadata["pass"] = new Iap.ProductMetadata("₩5,500", "Pass", "Monthly", "KRW", 5500m);
        Iap.UnityPurchasing.ApprovePurchases = true;
        var iap = Store(typeof(AppleInAppPurchase), "gem_100", "pass");
        Assert.Equal("True:", inits.Single());
        // Lookup ignores case, so "PASS" finds "pass" with the metadata the host supplied. An
        // unknown id gives null.
        var p = iap.GetProductById("PASS");
        Assert.Equal(("pass", ProductType.NonConsumable, 5500m, "Pass", "Monthly", "₩5,500", "KRW"), (p.Id, p.Type, p.Price, p.Title, p.Description, p.PriceString, p.CurrencyCode));
        Assert.Null(iap.GetProductById("gem_9"));
        var r = Buy(iap, "pass");
        Assert.True(r.Success);
        // An Apple purchase has an empty signature and error. Its receipt is a unified receipt
        // naming "AppleAppStore" with the same transaction id.
        Assert.Equal(("pass", "", ""), (r.ProductId, r.Signature, r.Error));
        Assert.Equal(r.TransactionID, JsonUtility.FromJson<Iap.UnifiedReceipt>(r.Receipt).TransactionID);
        Assert.Contains("AppleAppStore", r.Receipt);
    }

    [Theory]
    [InlineData(typeof(AppleInAppPurchase))]
    [InlineData(typeof(GoogleInAppPurchase))]
    public void NoProducts_InitFailsAndBuyReportsNotInitialized(Type type)
    {
        var iap = Store(type);
        iap.BuyProduct("gem_100");
        Host.Frames(2);
        // With no products, init fails with "NoProductsAvailable". BuyProduct then reports
        // "<class>.BuyProduct() : Not initialized." through the init callback and produces no
        // purchase result.
        Assert.Equal("False:NoProductsAvailable", inits[0]);
        Assert.Equal("False:" + type.Name + ".BuyProduct() : Not initialized.", inits[1]);
        Assert.Empty(results);
    }

    [Theory]
    [InlineData(typeof(GoogleInAppPurchase), "gem_off", Iap.PurchaseFailureReason.ProductUnavailable, "gem_off")]
    [InlineData(typeof(GoogleInAppPurchase), "gem_9", Iap.PurchaseFailureReason.ProductUnavailable, "Unknown ProductId")]
    [InlineData(typeof(GoogleInAppPurchase), "gem_100", Iap.PurchaseFailureReason.PaymentDeclined, "gem_100")]
    [InlineData(typeof(AppleInAppPurchase), "gem_100", Iap.PurchaseFailureReason.PaymentDeclined, "gem_100")]
    public void UnavailableOrUnpaid_FailureResult(Type type, string id, Iap.PurchaseFailureReason reason, string productId)
    {
        Iap.UnityPurchasing.HostUnavailable.Add("gem_off");
        var r = Buy(Store(type, "gem_100", "gem_off"), id);
        Assert.False(r.Success);
        Assert.Equal((productId, reason, reason.ToString(), ""), (r.ProductId, r.PurchaseFailureReason, r.Error, r.Receipt));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Google_ApprovedPurchase_PlainOrValidatedThroughChannelReceipt(bool unityChannel)
    {
        Iap.UnityPurchasing.ApprovePurchases = true;
        Iap.UnityPurchasing.HostUnityChannel = unityChannel;
        var iap = Store(typeof(GoogleInAppPurchase), "gem_100");
        Assert.Equal(("True:", "gem_100"), (inits.Single(), iap.GetProductById("gem_100").Id));
        int pendingAtResult = -1;
        iap.OnPurchasedResultCallback = result => { pendingAtResult = Iap.UnityPurchasing.HostPending.Count; results.Add(result); };
        var r = Buy(iap, "gem_100");
        Assert.True(r.Success);
        // While the result callback runs, the purchase is still pending (1). It is confirmed only
        // after the callback returns (0).
        Assert.Equal((1, 0), (pendingAtResult, Iap.UnityPurchasing.HostPending.Count));
        // Only a Unity channel purchase carries a signature; a plain Google purchase leaves it
        // empty.
        Assert.Equal(unityChannel, !string.IsNullOrEmpty(r.Signature));
        var receipt = JsonUtility.FromJson<Iap.UnifiedReceipt>(r.Receipt);
        Assert.Equal(("GooglePlay", r.TransactionID, "gem_100"), (receipt.Store, receipt.TransactionID, r.ProductId));

        iap.OnPurchasedResultCallback = null;
        iap.BuyProduct("gem_100");
        Host.Frames(3);
        // With no result callback set, the second purchase stays pending after three frames.
        Assert.Single(Iap.UnityPurchasing.HostPending);
    }

    [Fact]
    public void Facebook_InitializeFollowsPagingNext()
    {
        var iap = Facebook();
        iap.BuyProduct("gem_100");
        iap.Initialize(new List<Product>());
        // BuyProduct before Initialize reports not initialized. Initialize with an empty list
        // reports "True:" at once, and the catalog fills in later by following paging.next.
        Assert.Equal(new[] { "False:FacebookInAppPurchase.BuyProduct() : Not initialized.", "True:" }, inits);
        Assert.True(Host.RunUntil(() => iap.ProductList.Count == 2));
        var p = iap.GetProductById("gem_500");
        // Facebook products all come back consumable, with title and price string taken from the
        // page.
        Assert.Equal(("gem_500", "gem_500", "$0.99", "USD", ProductType.Consumable), (p.Id, p.Title, p.PriceString, p.CurrencyCode, p.Type));
        Assert.Null(iap.GetProductById("gem_9"));
    }

    [Fact]
    public void Facebook_PaidPurchaseSucceedsAndEveryPurchaseIsConsumed()
    {
        var iap = Facebook();
        iap.Initialize(new List<Product>());
        // An earlier unconsumed "old" purchase sits in the store. The test expects it to be
        // consumed along with the new one.
        FB.Graph["app/purchases"] = "{\"data\":[{\"purchase_token\":\"old\",\"product_id\":\"gem_500\",\"consumed\":false}]}";
        FB.ApprovePurchases = true;
        var r = Buy(iap, "gem_100");
        Assert.True(r.Success);
        // A Facebook purchase reports its transaction id as the signature, and the receipt
        // contains that id.
        Assert.Equal(("gem_100", r.TransactionID), (r.ProductId, r.Signature));
        Assert.Contains(r.TransactionID, r.Receipt);
        Func<JToken[]> purchases = () => JObject.Parse(FB.Graph["app/purchases"])["data"].ToArray();
        Assert.True(Host.RunUntil(() => purchases().All(x => (bool)x["consumed"])));
        Assert.Equal(new[] { "old", r.TransactionID }, purchases().Select(x => (string)x["purchase_token"]));
    }

    [Theory]
    [InlineData(false, Iap.PurchaseFailureReason.Unknown, "Payment declined")]
    [InlineData(true, Iap.PurchaseFailureReason.UserCancelled, "User canceled the order")]
    public void Facebook_DeclinedOrCancelled_FailureResult(bool cancel, Iap.PurchaseFailureReason reason, string error)
    {
        var iap = Facebook();
        iap.Initialize(new List<Product>());
        FB.CancelPurchases = cancel;
        var r = Buy(iap, "gem_100");
        Assert.False(r.Success);
        Assert.Equal(("gem_100", reason, error), (r.ProductId, r.PurchaseFailureReason, r.Error));
    }

    [Fact]
    public void IapError_ToStringListsItsFields()
    {
        var e = new IapError.Error { requestId = "r1", errorCode = "E9", errorMessage = "bad" };
        // Each field is written on its own line under an "[Error]" heading, and every line ends in
        // "\n".
        Assert.Equal("[Error]\nrequestId: r1\nerrorCode: E9\nerrorMessage: bad\n", e.ToString());
    }
}
