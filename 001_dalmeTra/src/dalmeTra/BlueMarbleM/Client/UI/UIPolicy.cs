/*
 * Opens a URL in a new UniWebView GameObject, shows it when loading ends whatever the outcome, and
 * destroys that object when closed.
 */
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public static class UIPolicy
    {
        public static void ShowWebView(string url, bool toolBar)
        {
            var view = new GameObject("PolicyWebView").AddComponent<UniWebView>();
            view.toolBarShow = toolBar;
            view.url = url;
            view.OnLoadComplete += (UniWebView v, bool success, string error) => v.Show(false);
            view.OnWebViewShouldClose += (UniWebView v) =>
            {
                // Returning true lets the close go ahead.
                Object.Destroy(v.gameObject);
                return true;
            };
            view.Load();
        }
    }
}
