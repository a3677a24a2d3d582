/*
 * Persistent facade over Unity Analytics that builds each event's parameter dictionary and passes
 * it straight to Analytics.CustomEvent or SetUserId.
 */
using System.Collections.Generic;
using dalmeTra.BlueMarbleM.Client;
using UnityEngine.Analytics;
using UnityHelper;

[Persistent(true)]
public sealed class UnityAnalyticsManager : MonoSingleton<UnityAnalyticsManager>
{
    public void CustomEvent(string eventName)
    {
        // Events without parameters send an empty dictionary, not null.
        Analytics.CustomEvent(eventName, new Dictionary<string, object>());
    }

    public void CustomEvent(string eventName, string key, object value)
    {
        Analytics.CustomEvent(eventName, new Dictionary<string, object> { { key, value } });
    }

    public void CustomEvent(string eventName, IDictionary<string, object> eventData)
    {
        Analytics.CustomEvent(eventName, eventData);
    }

    public void FirstInteraction(string name)
    {
        Analytics.CustomEvent("first_interaction", new Dictionary<string, object> { { "action_id", name } });
    }

    public void FirstInteraction(string name, string key, object value)
    {
        // A key of "action_id" collides with the first entry and makes the dictionary initializer
        // throw ArgumentException.
        Analytics.CustomEvent("first_interaction", new Dictionary<string, object> { { "action_id", name }, { key, value } });
    }

    public void SetUserId(string userId)
    {
        Analytics.SetUserId(userId);
    }

    public void UserSignUp(NetworkCommon.AccountType accountType)
    {
        // The enum's name is sent, so DEVICE becomes "DEVICE".
        Analytics.CustomEvent("user_signup", new Dictionary<string, object> { { "authorization_network", accountType.ToString() } });
    }
}
