// Stand-in for the IGAWorks plugin (no IGAWorks here): records sessions, events, cohorts, targeting data, purchases and popups.
using System.Collections.Generic;
using UnityEngine;

namespace IgaworksUnityAOS
{
    /// <summary>
    /// Nothing here reaches IGAWorks servers; every call only sets a flag or appends to the static
    /// lists and maps, which HostReset empties.
    /// </summary>
    public class IgaworksUnityPluginAOS : MonoBehaviour
    {
        public delegate void callbackOnReceiveDeeplinkData(string result);
        public delegate void callbackOnRequestPopupResource(bool isSuccess);
        public enum CohortVariable { COHORT_1 }

        public static callbackOnReceiveDeeplinkData OnReceiveDeeplinkData;
        public static callbackOnRequestPopupResource OnRequestPopupResource;

        public static bool PluginInitialized { get; private set; }
        public static bool ApplicationStarted { get; private set; }
        public static readonly List<string> Sessions = new List<string>();
        public static readonly List<(string Kind, string Name, string Param)> Events = new List<(string, string, string)>();
        public static readonly Dictionary<CohortVariable, string> Cohorts = new Dictionary<CohortVariable, string>();
        public static readonly Dictionary<string, object> TargetingData = new Dictionary<string, object>();
        public static readonly List<(string OrderId, string ProductId, string ProductName, double Price, int Quantity, string Currency, string Category)> Purchases
            = new List<(string, string, string, double, int, string, string)>();
        public static readonly List<string> Popups = new List<string>();
        public static string UserId { get; private set; }
        public static string LiveOpsUserId { get; private set; }
        public static int LiveOpsResumes { get; private set; }

        public static void InitPlugin() => PluginInitialized = true;

        public static void HostDeliverDeeplink(string json) => OnReceiveDeeplinkData?.Invoke(json);

        internal static void HostReset()
        {
            OnReceiveDeeplinkData = null;
            OnRequestPopupResource = null;
            PluginInitialized = ApplicationStarted = false;
            Sessions.Clear();
            Events.Clear();
            Cohorts.Clear();
            TargetingData.Clear();
            Purchases.Clear();
            Popups.Clear();
            UserId = LiveOpsUserId = null;
            LiveOpsResumes = 0;
        }

        public static class Common
        {
            public static void startApplication() => ApplicationStarted = true;
            public static void startSession() => Sessions.Add("start");
            public static void endSession() => Sessions.Add("end");
            public static void setUserId(string userId) => UserId = userId;
        }

        public static class Adbrix
        {
            public static class Currency
            {
                public const string KR_KRW = "KRW";
            }

            public static void firstTimeExperience(string name) => Events.Add(("firstTimeExperience", name, null));
            public static void firstTimeExperience(string name, string param) => Events.Add(("firstTimeExperience", name, param));
            public static void retention(string name) => Events.Add(("retention", name, null));
            public static void retention(string name, string param) => Events.Add(("retention", name, param));
            public static void setCustomCohort(CohortVariable cohortVariable, string cohort) => Cohorts[cohortVariable] = cohort;

            public static void purchase(string orderId, string productId, string productName, double price, int quantity, string currencyString, string category)
                => Purchases.Add((orderId, productId, productName, price, quantity, currencyString, category));
        }

        public static class LiveOps
        {
            public static void initialize(string userId) => LiveOpsUserId = userId;
            public static void resume() => LiveOpsResumes++;
            /// <summary>
            /// Always reports success on the next main-thread step, and nothing is fetched.
            /// </summary>
            public static void requestPopupResource() => Host.Post(() => OnRequestPopupResource?.Invoke(true));
            public static void showPopUp(string spaceKey) => Popups.Add(spaceKey);
            /// <summary>
            /// Removes only the most recently shown space key and does nothing when none is shown.
            /// </summary>
            public static void destroyPopup() { if (Popups.Count > 0) Popups.RemoveAt(Popups.Count - 1); }
            public static void destroyAllPopups() => Popups.Clear();
            public static void setTargetingData(string userGroup, int userData) => TargetingData[userGroup] = userData;
            public static void setTargetingData(string userGroup, string userData) => TargetingData[userGroup] = userData;
            public static void setTargetingData(string userGroup, bool userData) => TargetingData[userGroup] = userData;
        }
    }
}
