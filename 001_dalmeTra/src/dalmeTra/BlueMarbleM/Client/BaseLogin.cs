/*
 * Keeps the signed-in account in memory and in PlayerPrefs under "LoginAccount", Base64-encoded
 * through ComUtils. DeviceLogin fills the UserAccount singleton from the server's member JSON
 * before saving. ChangeAccount switches the stored account locally. LogOut clears both and fires a
 * one-shot callback.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client
{
    public static class BaseLogin
    {
        public delegate void LogOutCallback();

        public class LoginAccount
        {
            public NetworkCommon.AccountType AccountType = NetworkCommon.AccountType.UNDEFINED;
            public string UserId = string.Empty;
        }

        private const string LoginKey = "LoginAccount";

        public static LogOutCallback OnLogOutCallback;

        public static LoginAccount Account { get; private set; } = new LoginAccount();

        public static void LogOut()
        {
            PlayerPrefs.DeleteKey(LoginKey);
            Account = new LoginAccount();

            // The handler is taken and cleared before it runs, so it fires once per registration.
            // A handler that registers again during the call stays set for the next logout.
            LogOutCallback callback = OnLogOutCallback;
            OnLogOutCallback = null;
            callback?.Invoke();
        }

        public static void DeviceLogin(string deviceId, UnityAction<bool> callback)
        {
            WebRequest.DeviceLogin((int)NetworkCommon.AccountType.DEVICE, deviceId, response =>
            {
                if (response.Success)
                {
                    var member = JObject.Parse(response.Json);
                    var user = SingletonGO<UserAccount>.Instance;
                    // The same id is written to both UserInfo and UserLogin.
                    user.UserInfo.UserId = user.UserLogin.UserId = (long)member["userId"];
                    user.UserInfo.NickName = (string)member["nickname"];
                    user.UserLogin.LoginType = (NetworkCommon.AccountType)(int)member["loginType"];
                    user.UserGameSetting = member["gameSetting"].ToObject<UserAccount.GameSetting>();
                    Account = new LoginAccount { AccountType = user.UserLogin.LoginType, UserId = (string)member["accountId"] };
                    ComUtils.SavePlayerPrefs(LoginKey, Account, true);
                }
                // Also called on failure, in which case the stored account is left unchanged.
                callback(response.Success);
            });
        }

        public static void ChangeAccount(NetworkCommon.AccountType accountType, string newId)
        {
            Account = new LoginAccount { AccountType = accountType, UserId = newId };
            SingletonGO<UserAccount>.Instance.UserLogin.LoginType = accountType;
            // Counts account changes in the game setting loaded at sign-in.
            SingletonGO<UserAccount>.Instance.UserGameSetting.changeAccountCnt++;
            ComUtils.SavePlayerPrefs(LoginKey, Account, true);
        }
    }
}
