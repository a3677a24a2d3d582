/*
 * Parses a language button's string into eSupportLanguage and asks the stored setting to confirm
 * the change; unmatched or differently cased names throw.
 */
using System;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public class UIChangeLanguage : MonoBehaviour
    {
        LobbyUI_Setting setting;

        public void Initialize(LobbyUI_Setting setting)
        {
            this.setting = setting;
        }

        public void OnClickLanguage(string language)
        {
            setting.ChangeLanguagePopUp((AppSettings.eSupportLanguage)Enum.Parse(typeof(AppSettings.eSupportLanguage), language));
        }
    }
}
