// Stand-in for the Facebook SDK (no Facebook here): the host's account, an in-memory Graph, app requests and unpaid payments.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
    public enum HttpMethod { GET, POST }

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface IGraphResult : IResult { }
    public interface ILoginResult : IResult { }
    public interface IAccessTokenRefreshResult : IResult { }
    public interface IAppRequestResult : IResult { }
    public interface IPayResult : IResult { }

    sealed class Result : IGraphResult, ILoginResult, IAccessTokenRefreshResult, IAppRequestResult, IPayResult
    {
        public string Error { get; set; }
        public string RawResult { get; set; }
        public bool Cancelled { get; set; }

        public static Result Ok(object json) => new Result { RawResult = json is string s ? s : JsonConvert.SerializeObject(json) };
        public static Result Fail(string message) => new Result { Error = message, RawResult = JsonConvert.SerializeObject(new { error = new { message } }) };
        public static Result Cancel() => new Result { Cancelled = true, RawResult = "{\"cancelled\":true}" };
    }

    public class AccessToken
    {
        public AccessToken(string userId, string tokenString, params string[] permissions)
        {
            UserId = userId; TokenString = tokenString; Permissions = permissions ?? new string[0];
        }
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string TokenString { get; }
        public string UserId { get; }
        public IEnumerable<string> Permissions { get; }
    }

    public static class FB
    {
        public static AccessToken HostAccount;
        public static readonly Dictionary<string, string> Graph = new Dictionary<string, string>();
        public static List<string> HostAppRequestRecipients;
        public static bool ApprovePurchases;
        public static bool CancelPurchases;
        public static int AppActivations { get; private set; }
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
            => Host.Post(() => { IsInitialized = true; onInitComplete?.Invoke(); });

        /// <summary>
        /// Only counts calls here; the SDK logs an app activation event instead.
        /// </summary>
        public static void ActivateApp() => AppActivations++;

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null) => LogIn(permissions, callback);

        /// <summary>
        /// No login dialog is shown: the host's account is signed in at once. With no account the
        /// result is Cancelled. Requested permissions the account lacks come back as declined.
        /// </summary>
        static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            var requested = permissions?.ToList() ?? new List<string>();
            Host.Post(() =>
            {
                var account = HostAccount;
                Result result;
                if (!IsInitialized)
                    result = Result.Fail("FB.Init has not been called");
                else if (account == null)
                    result = Result.Cancel();
                else
                {
                    var granted = requested.Count == 0 ? account.Permissions.ToArray() : requested.Intersect(account.Permissions).ToArray();
                    AccessToken.CurrentAccessToken = new AccessToken(account.UserId, account.TokenString, granted);
                    result = Result.Ok(new { user_id = account.UserId, access_token = account.TokenString, granted_permissions = string.Join(",", granted), declined_permissions = string.Join(",", requested.Except(granted)) });
                }
                callback?.Invoke(result);
            });
        }

        public static void LogOut() => AccessToken.CurrentAccessToken = null;

        /// <summary>
        /// formData is ignored here, and nothing goes to Facebook. A GET is answered from the
        /// in-memory Graph by full path, then by the path without its query. A POST works only for
        /// "&lt;token&gt;/consume".
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
            => Host.Post(() => callback?.Invoke(Answer(query, method)));

        static Result Answer(string query, HttpMethod method)
        {
            string path = query ?? string.Empty;
            if (path.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                path = new Uri(path).PathAndQuery;
            path = path.TrimStart('/');
            if (path.Length > 1 && path[0] == 'v' && char.IsDigit(path[1]) && path.Contains('/'))
                path = path.Substring(path.IndexOf('/') + 1);
            string bare = path.Split('?')[0];
            if (bare == "me" || bare.StartsWith("me/"))
            {
                if (!IsLoggedIn)
                    return Result.Fail("An active access token must be used to query information about the current user.");
                bare = AccessToken.CurrentAccessToken.UserId + bare.Substring(2);
                path = AccessToken.CurrentAccessToken.UserId + path.Substring(2);
            }
            if (method == HttpMethod.POST)
                return bare.EndsWith("/consume") ? Consume(bare.Substring(0, bare.Length - "/consume".Length)) : Result.Fail("Unsupported post request: " + bare);
            if (Graph.TryGetValue(path, out string json) || Graph.TryGetValue(bare, out json))
                return Result.Ok(json);
            return bare == "app/purchases" ? Result.Ok(Purchases().ToString(Formatting.None)) : Result.Fail("Unsupported get request: " + bare);
        }

        static JObject Purchases() => Graph.TryGetValue("app/purchases", out string json) ? JObject.Parse(json) : new JObject { ["data"] = new JArray() };

        static Result Consume(string purchaseToken)
        {
            var purchases = Purchases();
            var purchase = purchases["data"].FirstOrDefault(p => (string)p["purchase_token"] == purchaseToken);
            if (purchase == null)
                return Result.Fail("Unknown purchase: " + purchaseToken);
            purchase["consumed"] = true;
            Graph["app/purchases"] = purchases.ToString(Formatting.None);
            return Result.Ok(new { success = true });
        }

        /// <summary>
        /// No request dialog appears, and message, to, filters, maxRecipients, data and title are
        /// ignored. The recipients are the host's list minus excludeIds, and an empty list gives a
        /// cancelled result.
        /// </summary>
        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            var recipients = (HostAppRequestRecipients ?? new List<string>()).Except(excludeIds ?? new string[0]).ToList();
            Host.Post(() => callback?.Invoke(!IsLoggedIn ? Result.Fail("Not logged in") : recipients.Count == 0 ? Result.Cancel()
                : Result.Ok(new { request = Guid.NewGuid().ToString("N"), to = string.Join(",", recipients) })));
        }

        internal static void HostReset()
        {
            HostAccount = null;
            Graph.Clear();
            HostAppRequestRecipients = null;
            ApprovePurchases = false;
            CancelPurchases = false;
            AppActivations = 0;
            IsInitialized = false;
            AccessToken.CurrentAccessToken = null;
        }

        public static class Mobile
        {
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback = null) => Host.Post(() =>
            {
                var current = AccessToken.CurrentAccessToken;
                if (current == null || HostAccount == null || HostAccount.UserId != current.UserId)
                {
                    callback?.Invoke(Result.Fail("No valid access token to refresh"));
                    return;
                }
                AccessToken.CurrentAccessToken = new AccessToken(current.UserId, HostAccount.TokenString, current.Permissions.ToArray());
                callback?.Invoke(Result.Ok(new { user_id = current.UserId, access_token = HostAccount.TokenString, permissions = string.Join(",", current.Permissions) }));
            });
        }

        public static class Canvas
        {
            /// <summary>
            /// No payment dialog opens, and action, the quantity bounds, pricepointId and
            /// testCurrency are ignored. The product must be in a Graph entry "app/products". The
            /// purchase is stored unconsumed in "app/purchases".
            /// </summary>
            public static void PayWithProductId(string productId, string action = "purchaseiap", int quantity = 1, int? quantityMin = null, int? quantityMax = null, string requestId = null, string pricepointId = null, string testCurrency = null, FacebookDelegate<IPayResult> callback = null)
            {
                bool approved = ApprovePurchases;
                Host.Post(() => callback?.Invoke(Pay(productId, quantity, requestId, approved)));
            }

            static Result Pay(string productId, int quantity, string requestId, bool approved)
            {
                var product = Graph.Where(g => g.Key.Split('?')[0] == "app/products").SelectMany(g => JObject.Parse(g.Value)["data"] ?? new JArray())
                    .FirstOrDefault(p => (string)p["product_id"] == productId);
                bool cancelled = IsLoggedIn && product != null && CancelPurchases;
                string error = !IsLoggedIn ? "Not logged in" : product == null ? "Unknown product: " + productId : cancelled ? "User canceled the order" : !approved ? "Payment declined" : null;
                if (error != null)
                    return new Result { Error = error, Cancelled = cancelled, RawResult = JsonConvert.SerializeObject(new { cancelled, error_code = "1", error_message = error, product_id = productId }) };
                string token = Guid.NewGuid().ToString("N"), paymentId = Guid.NewGuid().ToString("N");
                long time = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                var purchases = Purchases();
                ((JArray)purchases["data"]).Add(JObject.FromObject(new { purchase_token = token, product_id = productId, payment_id = paymentId, purchase_time = time, consumed = false }));
                Graph["app/purchases"] = purchases.ToString(Formatting.None);
                return Result.Ok(new
                {
                    error_code = "0", payment_id = paymentId, amount = (string)product["price"], currency = (string)product["price_currency_code"],
                    product_id = productId, purchase_time = time.ToString(), purchase_token = token, quantity = quantity.ToString(), request_id = requestId, status = "completed"
                });
            }
        }
    }
}
