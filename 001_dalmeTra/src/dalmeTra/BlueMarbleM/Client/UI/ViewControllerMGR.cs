/*
 * Loads UI prefabs from asset bundles, keeping one bundle per file path, and stacks the spawned
 * ViewControllers so that removing one resumes the new top. Common popups are tracked in a
 * separate list. The Escape key closes the top popup first, and otherwise sends back to the top
 * view. A toast message runs on a countdown and mirrors its visibility into the lobby controller's
 * flag.
 */
using System.Collections.Generic;
using dalmeTra.BlueMarbleM.Client.Global;
using UnityEngine;
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    [Persistent(false)]
    public class ViewControllerMGR : SingletonGO<ViewControllerMGR>
    {
        /// <summary>
        /// Lifetime of a toast in seconds; Update counts toastLeft down from this value.
        /// </summary>
        const float ToastSeconds = 2f;

        /// <summary>
        /// Used as a stack whose last element is the top view. LoadAndInstantiate pushes onto it,
        /// and RemoveViewController may remove any entry.
        /// </summary>
        public readonly List<ViewController> Views = new List<ViewController>();
        /// <summary>
        /// UI_CommonPopup entries are added by CreateCommonPopupOut and removed by the popup's own
        /// Close. Escape targets the last one.
        /// </summary>
        public readonly List<UI_CommonPopup> Popups = new List<UI_CommonPopup>();
        /// <summary>
        /// Null means no indicator is requested.
        /// </summary>
        public string RequestIndicator;
        /// <summary>
        /// Null means no toast is showing; Update clears it when the timer expires.
        /// </summary>
        public string Toast;
        /// <summary>
        /// Bundles stay loaded for the manager's lifetime, so repeated loads from one path reuse
        /// the same AssetBundle.
        /// </summary>
        readonly Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();
        float toastLeft;

        public GameObject LoadAndInstantiate(string bundlePath, string assetName, Transform parent, object arg3, object arg4, object arg5, bool popup)
        {
            // A cached entry that is null, as after a failed load, is loaded again rather than
            // reused.
            if (!bundles.TryGetValue(bundlePath, out var bundle) || bundle == null)
                bundles[bundlePath] = bundle = AssetBundle.LoadFromFile(bundlePath);
            // A bundle that failed to load falls through to the error path, the same as a missing
            // asset.
            var prefab = bundle == null ? null : bundle.LoadAsset<GameObject>(assetName);
            if (prefab == null)
            {
                Debug.LogError("ViewControllerMGR: no " + assetName + " in " + bundlePath);
                return null;
            }
            var view = Instantiate(prefab, parent);
            // Renaming to the asset name drops the "(Clone)" suffix that Instantiate adds.
            view.name = assetName;
            var controller = view.GetComponent<ViewController>();
            // Only prefabs with a ViewController on their root are registered. OnCreate runs
            // before CreateContents, so RootView is set before the contents are built.
            if (controller != null)
            {
                Views.Add(controller);
                controller.OnCreate(assetName);
                controller.CreateContents();
            }
            return view;
        }

        public void RemoveViewController(ViewController viewController, bool destroy)
        {
            // An unregistered controller is a no-op, so a second removal does not run
            // DestroyContents or OnResume again.
            if (!Views.Remove(viewController))
                return;
            viewController.DestroyContents();
            // destroy false only deactivates the object, so the caller still owns it.
            if (destroy)
                Destroy(viewController.gameObject);
            else
                viewController.gameObject.SetActive(false);
            // Resumes whichever view is now last, even when the removed view was not the top.
            if (Views.Count > 0)
                Views[Views.Count - 1].OnResume();
        }

        public void ShowMessageBox(string title, string message, UI_CommonPopup.DelOk onOk, UI_CommonPopup.DelCancel onCancel)
        {
            CreateCommonPopupOut(title, message, onOk, onCancel);
        }

        public void CreateCommonPopupOut(string title, string message, UI_CommonPopup.DelOk onOk, UI_CommonPopup.DelCancel onCancel)
        {
            // The popup is spawned from the popup bundle under GameCommon.m_UiCenter and then
            // configured.
            var popup = LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Popup, "UI_CommonPopup", GameCommon.m_UiCenter, null, null, null, true).GetComponent<UI_CommonPopup>();
            popup.Set(title, message, onOk, onCancel);
            // Adding it to Popups lets Escape reach it before any view.
            Popups.Add(popup);
        }

        public void ShowRequestIndicator(string message)
        {
            RequestIndicator = message;
        }

        public void StopRequestIndicator()
        {
            RequestIndicator = null;
        }

        public void ShowToast(string message, int arg1, ToastType toastType)
        {
            Toast = message;
            // A new toast replaces the text and restarts the full two-second timer.
            toastLeft = ToastSeconds;
            SetToastFlag(true);
        }

        void SetToastFlag(bool shown)
        {
            // The lobby flag is touched only while a lobby controller exists.
            if (LobbySceneController.Instance != null)
                LobbySceneController.Instance.m_IsToast = shown;
        }

        void Update()
        {
            // The && short-circuit means the timer counts down only while a toast is set; at 60
            // frames a second, a toast clears after about 120 frames.
            if (Toast != null && (toastLeft -= Time.deltaTime) <= 0f)
            {
                Toast = null;
                SetToastFlag(false);
            }
            // The toast timer above runs every frame, so only the back-key handling depends on
            // Escape.
            if (!Input.GetKeyDown(KeyCode.Escape))
                return;
            // Each press handles one level. The top popup's cancel closes it even without a cancel
            // callback, and views get back only when no popup is open.
            if (Popups.Count > 0)
                Popups[Popups.Count - 1].OnClickCancel();
            else if (Views.Count > 0)
                Views[Views.Count - 1].OnClickBack();
        }
    }
}
