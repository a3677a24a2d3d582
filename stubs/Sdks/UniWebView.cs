// Stand-in for UniWebView (no web view here): pages load next frame, a static cookie jar, page and user actions from the host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
    public delegate void ReceivedKeyCodeDelegate(UniWebView webView, int keyCode);

    static readonly Dictionary<(string Domain, string Name), string> cookies = new Dictionary<(string, string), string>();
    static string failNextLoad;

    public static readonly List<UniWebView> Live = new List<UniWebView>();
    public static string DoneButtonText { get; private set; }

    public event LoadCompleteDelegate OnLoadComplete;
    public event ReceivedMessageDelegate OnReceivedMessage;
    public event WebViewShouldCloseDelegate OnWebViewShouldClose;
    public event ReceivedKeyCodeDelegate OnReceivedKeyCode;

    public string url { get; set; }
    public bool toolBarShow;
    public bool Shown { get; private set; }

    void Awake() => Live.Add(this);

    void OnDestroy() => Live.Remove(this);

    public void Load()
    {
        // Nothing is fetched: the load reports success on a later Host.Post unless HostFailLoad
        // set a message or url is empty, and only the next Load uses that message.
        string error = failNextLoad ?? (string.IsNullOrEmpty(url) ? "No url to load" : null);
        failNextLoad = null;
        Host.Post(() =>
        {
            if (this)
                OnLoadComplete?.Invoke(this, error == null, error);
        });
    }

    /// <summary>
    /// The fade argument is ignored and no view appears; only the Shown flag is set.
    /// </summary>
    public void Show(bool fade = false) => Shown = true;

    public void ShowToolBar(bool animate) => toolBarShow = true;

    public static void SetDoneButtonText(string text) => DoneButtonText = text;

    public static void SetCookie(string url, string cookie)
    {
        string domain = new Uri(url).Host, name = null, value = null;
        bool expired = false;
        foreach (string part in cookie.Split(';'))
        {
            int eq = part.IndexOf('=');
            string key = (eq < 0 ? part : part.Substring(0, eq)).Trim(), val = eq < 0 ? string.Empty : part.Substring(eq + 1).Trim();
            if (name == null)
            {
                name = key;
                value = val;
            }
            else if (key.Equals("domain", StringComparison.OrdinalIgnoreCase) && val.Length > 0)
                domain = val.TrimStart('.');
            else if (key.Equals("expires", StringComparison.OrdinalIgnoreCase) && DateTime.TryParse(val, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out DateTime expires))
                expired = expires <= DateTime.UtcNow;
            else if (key.Equals("max-age", StringComparison.OrdinalIgnoreCase) && int.TryParse(val, out int maxAge))
                expired = maxAge <= 0;
        }
        if (string.IsNullOrEmpty(name))
            return;
        var id = (domain.ToLowerInvariant(), name);
        if (expired)
            cookies.Remove(id);
        else
            cookies[id] = value;
    }

    public static string GetCookie(string url, string key)
    {
        string host = new Uri(url).Host.ToLowerInvariant();
        return cookies.Where(c => c.Key.Name == key && (host == c.Key.Domain || host.EndsWith("." + c.Key.Domain))).Select(c => c.Value).FirstOrDefault() ?? string.Empty;
    }

    public static void HostFailLoad(string message) => failNextLoad = message;

    public void HostSendMessage(string rawMessage) => OnReceivedMessage?.Invoke(this, new UniWebViewMessage(rawMessage));

    public void HostPressKey(int keyCode) => OnReceivedKeyCode?.Invoke(this, keyCode);

    public void HostClose()
    {
        if (OnWebViewShouldClose?.Invoke(this) ?? true)
            Destroy(this);
    }

    internal static void HostReset()
    {
        cookies.Clear();
        failNextLoad = null;
        DoneButtonText = null;
        Live.Clear();
    }
}

public struct UniWebViewMessage
{
    public UniWebViewMessage(string rawMessage)
    {
        this.rawMessage = rawMessage;
        int at = rawMessage.IndexOf("://", StringComparison.Ordinal);
        string rest = at < 0 ? rawMessage : rawMessage.Substring(at + 3);
        int q = rest.IndexOf('?');
        args = new Dictionary<string, string>();
        if (q >= 0)
            foreach (string pair in rest.Substring(q + 1).Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                args[Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq))] = eq < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(eq + 1));
            }
    }

    public string rawMessage { get; }
    public Dictionary<string, string> args { get; }

    public override string ToString() => rawMessage;
}
