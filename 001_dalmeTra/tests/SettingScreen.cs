/*
 * Each call runs the whole sign-in: it waits on the login callback with RunUntil, then builds the
 * lobby root and the settings view inside the Lobby scene, and lets one frame pass before handing
 * back the component.
 */
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.Global;
using dalmeTra.BlueMarbleM.Client.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

// Opens the settings screen as the example does: Entry's managers, device sign-in, Lobby, the views.
public abstract class SettingScreen : GameTest
{
    protected LobbyUI_Setting OpenSettings(string deviceId = "device-1")
    {
        _ = Server;
        SceneManager.LoadScene("Entry");
        _ = FirebaseManager.Instance;
        _ = IGAWorksManager.Instance;
        _ = AnalyticsManager.Instance;
        Host.Frames(2);
        bool? signedIn = null;
        BaseLogin.DeviceLogin(deviceId, ok => signedIn = ok);
        Host.RunUntil(() => signedIn != null);
        SceneManager.LoadScene("Lobby");
        var mgr = ViewControllerMGR.Instance;
        // The lobby root is instantiated first and the view goes under GameCommon.m_UiCenter,
        // matching the UI_Lobby/UiCenter paths the tests use.
        mgr.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "UI_Lobby", null, null, null, null, false);
        var view = mgr.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "LobbyUI_Setting", GameCommon.m_UiCenter, null, null, null, false);
        Host.Frame();
        return view.GetComponent<LobbyUI_Setting>();
    }
}
