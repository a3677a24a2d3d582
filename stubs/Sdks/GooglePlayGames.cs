// Stand-in for Google Play Games sign-in (no Play services here): signs in only the player the host gives.
using System;
using UnityEngine;

namespace GooglePlayGames
{
    public sealed class PlayGamesPlatform
    {
        static string userId;

        public static (string Id, string Name)? HostPlayer;
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        /// <summary>
        /// No sign-in screen appears; only the host's player can sign in.
        /// </summary>
        public void Authenticate(Action<bool, string> callback) => Host.Post(() =>
        {
            if (HostPlayer is (string id, string name))
            {
                userId = id;
                callback?.Invoke(true, string.Empty);
            }
            else
                callback?.Invoke(false, "Sign-in failed: no player signed in on this device");
        });

        public bool IsAuthenticated() => userId != null;
        public string GetUserId() => userId ?? string.Empty;
        public void SignOut() => userId = null;

        internal static void HostReset()
        {
            HostPlayer = null;
            userId = null;
        }
    }
}
