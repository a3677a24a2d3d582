/*
 * Builds JSON bodies for the member and account endpoints and sends each through Send. Send adds
 * the user id, resolves the game server address, posts UTF-8 JSON with BestHTTP, and turns
 * whatever comes back into a ResponseData passed to the callback once. Success needs both an HTTP
 * success status and result 0 in the body.
 */
using System;
using System.Reflection;
using System.Text;
using BestHTTP;
using dalmeTra.BlueMarbleM.Client.Global;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client
{
    public static class WebRequest
    {
        public static void DeviceLogin(int accountType, string deviceId, WebResponseCallback callback)
        {
            // The userId field is added by Send once a user id is known.
            Send("/member/login", new JObject { ["loginType"] = accountType, ["accountId"] = deviceId }, callback);
        }

        public static void GameSetting(string nightPushTime, WebResponseCallback callback)
        {
            var options = new JObject();
            // Every public static property of Config is copied under its own name, so adding a
            // property to Config changes this payload.
            foreach (var property in typeof(Config).GetProperties(BindingFlags.Public | BindingFlags.Static))
                options[property.Name] = JToken.FromObject(property.GetValue(null));
            Send("/member/setting", new JObject { ["nightPushTime"] = nightPushTime, ["options"] = options }, callback);
        }

        public static void MemberLeave(NetworkCommon.AccountType accountType, string userId, WebResponseCallback callback)
        {
            // The enum is cast so the server receives its number.
            Send("/member/leave", new JObject { ["accountType"] = (int)accountType, ["accountId"] = userId }, callback);
        }

        public static void CheckAccount(int accountType, string newId, WebResponseCallback callback)
        {
            Send("/account/check", new JObject { ["accountType"] = accountType, ["accountId"] = newId }, callback);
        }

        public static void ChangeAccount(int accountType, string newId, WebResponseCallback callback)
        {
            Send("/account/change", new JObject { ["accountType"] = accountType, ["accountId"] = newId }, callback);
        }

        static void Send(string path, JObject body, WebResponseCallback callback)
        {
            var user = SingletonGO<UserAccount>.Instance.UserInfo;
            // Before login the body goes out without userId.
            if (user != null && user.UserId != 0)
                body["userId"] = user.UserId;
            // The address is looked up on every call, so a server change applies to the next
            // request.
            var server = SingletonGO<NetworkMGR>.Instance.GetServerbyGroup(NetworkMGR.GameServerGroup);
            var request = new HTTPRequest(new Uri(server.Address + path), HTTPMethods.Post, (HTTPRequest original, HTTPResponse response) =>
            {
                // These defaults cover requests that never finish. A timed-out request reaches the
                // callback with Result -1 and Message "TimedOut".
                var data = new WebResponse.ResponseData { Result = -1, Message = original.State.ToString() };
                if (original.State == HTTPRequestStates.Finished)
                {
                    data.Json = response.DataAsText;
                    var answer = JObject.Parse(data.Json);
                    // A missing result key gives -1 and a missing message gives an empty string.
                    data.Result = (int?)answer["result"] ?? -1;
                    data.Message = (string)answer["message"] ?? string.Empty;
                    // For example, HTTP 200 with result 3 fails and carries the server's message.
                    data.Success = response.IsSuccess && data.Result == 0;
                }
                // The callback runs in every case, after the warning on failure.
                if (!data.Success)
                    Debug.LogWarning("WebRequest " + path + " failed: " + data.Message);
                callback(data);
            });
            request.AddHeader("Content-Type", "application/json");
            // Compact JSON encoded as UTF-8 bytes.
            request.RawData = Encoding.UTF8.GetBytes(body.ToString(Newtonsoft.Json.Formatting.None));
            request.Send();
        }
    }
}
