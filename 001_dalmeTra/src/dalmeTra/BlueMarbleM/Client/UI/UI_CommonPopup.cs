/*
 * Message popup with a title, text, OK and an optional Cancel. Either button closes it through the
 * view manager and then runs the matching callback.
 */
using UnityEngine;
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public class UI_CommonPopup : MonoBehaviour
    {
        public delegate void DelOk();
        public delegate void DelCancel();

        public UILabel Title;
        public UILabel Message;
        public GameObject CancelButton;
        DelOk onOk;
        DelCancel onCancel;

        public void Set(string title, string message, DelOk ok, DelCancel cancel)
        {
            Title.text = title;
            Message.text = message;
            onOk = ok;
            onCancel = cancel;
            // A null cancel callback hides the Cancel button, which gives an OK-only box.
            CancelButton.SetActive(cancel != null);
        }

        public void OnClickOk()
        {
            // Closing first takes the popup out of the manager's Popups list, so a popup opened by
            // the callback becomes the new top.
            Close();
            onOk?.Invoke();
        }

        public void OnClickCancel()
        {
            Close();
            onCancel?.Invoke();
        }

        void Close()
        {
            SingletonGO<ViewControllerMGR>.Instance.Popups.Remove(this);
            Destroy(gameObject);
        }
    }
}
