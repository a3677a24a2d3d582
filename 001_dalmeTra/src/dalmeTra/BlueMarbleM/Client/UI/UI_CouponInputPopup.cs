using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public class UI_CouponInputPopup : MonoBehaviour
    {
        LobbyUI_Setting setting;

        public void SetLobbyUI_Setting(LobbyUI_Setting setting)
        {
            this.setting = setting;
        }

        public void OnClickClose()
        {
            Destroy(gameObject);
        }
    }
}
