/*
 * Popup view that closes and destroys itself through ViewControllerMGR, from either its close
 * button or the back key.
 */
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public class UI_CouponInputPopup : ViewController
    {
        LobbyUI_Setting setting;

        public void SetLobbyUI_Setting(LobbyUI_Setting setting)
        {
            this.setting = setting;
        }

        public void OnClickClose()
        {
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
        }

        protected override void BackButton()
        {
            OnClickClose();
        }
    }
}
