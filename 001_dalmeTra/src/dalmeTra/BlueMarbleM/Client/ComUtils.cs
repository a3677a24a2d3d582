/*
 * Shared helpers for JSON settings in PlayerPrefs, an Android restart, switching sign-in
 * providers, and weekday names from the string tables. SwitchingAccount reaches each provider's
 * manager in its own way. Every provider reports back through the caller's callback with a success
 * flag and a message.
 */
using System;
using System.Text;
using dalmeTra.BlueMarbleM.Client.Global;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client
{
    public static class ComUtils
    {
        private const int SundayStrIdx = 222;

        // "encrypt" only scrambles the JSON (Base64) so it is not stored as readable text.
        public static void SavePlayerPrefs<T>(string key, T value, bool encrypt)
        {
            string json = JsonConvert.SerializeObject(value);
            PlayerPrefs.SetString(key, encrypt ? Convert.ToBase64String(Encoding.UTF8.GetBytes(json)) : json);
        }

        public static T LoadInfoPrefs<T>(string key, bool encrypt) where T : class
        {
            if (PlayerPrefs.HasKey(key) == false)
            {
                return null;
            }

            string text = PlayerPrefs.GetString(key);
            // The encrypt flag must match the one used when saving. Base64 text parsed as JSON, or
            // plain JSON passed to FromBase64String, fails with an exception. A missing key
            // returns null before any parsing.
            return JsonConvert.DeserializeObject<T>(encrypt ? Encoding.UTF8.GetString(Convert.FromBase64String(text)) : text);
        }

        public static class AndroidUtil
        {
            public static void ReStartApplication(int delayMilliseconds)
            {
                // Gets the current activity through JNI to build a launch intent for this app's
                // own package.
                var activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
                var intent = activity.Call<AndroidJavaObject>("getPackageManager").Call<AndroidJavaObject>("getLaunchIntentForPackage", activity.Call<string>("getPackageName"));
                var pending = new AndroidJavaClass("android.app.PendingIntent").CallStatic<AndroidJavaObject>("getActivity", activity, 0, intent, 0x10000000);
                long now = new AndroidJavaClass("java.lang.System").CallStatic<long>("currentTimeMillis");
                // Schedules the pending launch intent delayMilliseconds from now, then quits, so
                // the app starts again after the delay.
                activity.Call<AndroidJavaObject>("getSystemService", "alarm").Call("set", 1, now + delayMilliseconds, pending);
                Application.Quit();
            }
        }

        // Signs in with the provider of newType through its manager, then reports success or the failure message.
        public static void SwitchingAccount(NetworkCommon.AccountType currentType, NetworkCommon.AccountType newType, UnityAction<bool, string> callback)
        {
            switch (newType)
            {
                case NetworkCommon.AccountType.GOOGLE:
                    MonoSingleton<GooglePlayGamesManager>.Instance.SignIn(callback);
                    break;

                case NetworkCommon.AccountType.FACEBOOK:
                    var facebook = MonoSingleton<FacebookManager>.Instance;
                    // The wrapper clears the static callback before forwarding, so it reports once
                    // and does not fire for later logins.
                    FacebookManager.OnLoginCallback = (success, message) =>
                    {
                        FacebookManager.OnLoginCallback = null;
                        callback(success, message);
                    };
                    // The login callback is set before Login or Initialize, so a result that
                    // arrives during either call is not missed.
                    if (facebook.Initialized)
                    {
                        facebook.Login();
                        break;
                    }
                    // When not yet initialized, login waits for initialization. A failed
                    // initialization is reported as a failure without trying to log in.
                    FacebookManager.OnInitializeCallback = success =>
                    {
                        FacebookManager.OnInitializeCallback = null;
                        if (success)
                            facebook.Login();
                        else
                            callback(false, "Facebook is not available");
                    };
                    facebook.Initialize();
                    break;

                case NetworkCommon.AccountType.GODLIKE:
                    var godlike = MonoSingleton<GodlikeServiceManager>.Instance;
                    // once is declared first so the lambda can refer to itself and remove its own
                    // listener after the first result.
                    UnityAction<bool, string> once = null;
                    once = (success, message) =>
                    {
                        godlike.OnAuthenticateCallback.RemoveListener(once);
                        callback(success, message);
                    };
                    godlike.OnAuthenticateCallback.AddListener(once);
                    // GodLikeLogin is called straight after Initialize, without waiting for
                    // initialization to finish.
                    if (!godlike.Initialized)
                        godlike.Initialize();
                    godlike.GodLikeLogin();
                    break;

                default:
                    callback(false, "No sign-in for " + newType);
                    break;
            }
        }

        public static string GetWeekDay(DateTime dateTime)
        {
            // DayOfWeek counts from Sunday at 0, so Wednesday (3) reads string 225 of SC_SYSTEM.
            return SingletonGO<StrMGR>.Instance.GetString(STR_CATEGORY.SC_SYSTEM, SundayStrIdx + (int)dateTime.DayOfWeek);
        }
    }
}
