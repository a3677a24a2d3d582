// Stand-in for Firebase (no Google services here): dependencies available (or fixed asynchronously when the host marks them missing), analytics recorded, messaging from the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public sealed class FirebaseApp
    {
        public static bool HostDependenciesMissing;

        public static DependencyStatus CheckDependencies() => HostDependenciesMissing ? DependencyStatus.UnavailableOther : DependencyStatus.Available;
        public static Task FixDependenciesAsync() => Task.Run(() => HostDependenciesMissing = false);
    }
}

namespace Firebase.Extensions
{
    public static class TaskExtension
    {
        /// <summary>
        /// The returned task finishes as soon as the continuation is queued on the main thread,
        /// before it runs. The Firebase version finishes only after the continuation has run.
        /// </summary>
        public static Task ContinueWithOnMainThread(this Task task, Action<Task> continuation)
            => task.ContinueWith(t => Host.Post(() => continuation(t)));
    }
}

namespace Firebase.Analytics
{
    public sealed class Parameter
    {
        public Parameter(string parameterName, string parameterValue) : this(parameterName, (object)parameterValue) { }
        public Parameter(string parameterName, long parameterValue) : this(parameterName, (object)parameterValue) { }
        internal Parameter(string parameterName, object parameterValue) { Name = parameterName; Value = parameterValue; }
        public string Name { get; }
        public object Value { get; }
    }

    public static class FirebaseAnalytics
    {
        public const string EventLogin = "login";
        public const string UserPropertySignUpMethod = "sign_up_method";

        public static readonly List<(string Name, Parameter[] Parameters)> Events = new List<(string, Parameter[])>();
        public static readonly Dictionary<string, string> UserProperties = new Dictionary<string, string>();
        public static string UserId { get; private set; }
        public static string ScreenName { get; private set; }
        public static string ScreenClass { get; private set; }
        public static bool CollectionEnabled { get; private set; } = true;

        public static void SetAnalyticsCollectionEnabled(bool enabled) => CollectionEnabled = enabled;
        public static void LogEvent(string name) => LogEvent(name, new Parameter[0]);
        public static void LogEvent(string name, string parameterName, int parameterValue) => LogEvent(name, new Parameter(parameterName, parameterValue));
        public static void LogEvent(string name, string parameterName, long parameterValue) => LogEvent(name, new Parameter(parameterName, parameterValue));
        public static void LogEvent(string name, string parameterName, double parameterValue) => LogEvent(name, new Parameter(parameterName, parameterValue));
        public static void LogEvent(string name, string parameterName, string parameterValue) => LogEvent(name, new Parameter(parameterName, parameterValue));

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            if (CollectionEnabled)
                Events.Add((name, parameters ?? new Parameter[0]));
        }

        public static void SetUserId(string userId) => UserId = userId;
        public static void SetUserProperty(string name, string property) => UserProperties[name] = property;
        public static void SetCurrentScreen(string screenName, string screenClass) { ScreenName = screenName; ScreenClass = screenClass; }

        internal static void HostReset()
        {
            Events.Clear();
            UserProperties.Clear();
            UserId = ScreenName = ScreenClass = null;
            CollectionEnabled = true;
        }
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessage
    {
    }

    public sealed class TokenReceivedEventArgs : EventArgs
    {
        public TokenReceivedEventArgs(string token) { Token = token; }
        public string Token { get; }
    }

    public sealed class MessageReceivedEventArgs : EventArgs
    {
        public MessageReceivedEventArgs(FirebaseMessage message) { Message = message; }
        public FirebaseMessage Message { get; }
    }

    public static class FirebaseMessaging
    {
        static EventHandler<TokenReceivedEventArgs> tokenReceived;
        static string token;

        public static string Token => token ??= Guid.NewGuid().ToString("N");
        public static readonly HashSet<string> SubscribedTopics = new HashSet<string>();

        public static event EventHandler<TokenReceivedEventArgs> TokenReceived
        {
            add
            {
                tokenReceived += value;
                // Each new handler is sent the current token on the next main-thread step. The
                // token is a random value kept until HostReset, not one issued by Firebase.
                Host.Post(() =>
                {
                    if (tokenReceived != null && tokenReceived.GetInvocationList().Contains(value))
                        value(null, new TokenReceivedEventArgs(Token));
                });
            }
            remove => tokenReceived -= value;
        }

        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;

        public static void Subscribe(string topic) => SubscribedTopics.Add(topic);
        public static void Unsubscribe(string topic) => SubscribedTopics.Remove(topic);
        public static void HostDeliver(FirebaseMessage message) => MessageReceived?.Invoke(null, new MessageReceivedEventArgs(message));

        internal static void HostReset()
        {
            tokenReceived = null;
            MessageReceived = null;
            token = null;
            SubscribedTopics.Clear();
        }
    }
}
