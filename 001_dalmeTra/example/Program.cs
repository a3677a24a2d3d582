/*
 * Runs the client without a device. It starts a local game server and points the network and
 * sign-in hosts at it. It then loads Entry, signs in with a device id, and opens Lobby with its
 * settings screen. After that it reads commands from standard input and acts on each through Host.
 * For commands that change state it prints a snapshot: scene, open views, toast, loading bar, push
 * topics and the server's saved-settings count.
 */
using System;
using System.Globalization;
using System.Linq;
using BestHTTP;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.Global;
using dalmeTra.BlueMarbleM.Client.UI;
using Firebase.Messaging;
using Stubs;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityHelper;

// The host's part: the game server on loopback, Entry, the device sign-in, Lobby, the settings screen, then input lines.
Host.Reset();
int port = GameServer.FreePort();
using var server = new GameServer(port);
// NetworkMGR rewrites loopback addresses only when it first loads its server list, so the port
// must be set before anything asks for a server.
NetworkMGR.LoopbackPort = port;
HTTPManager.HostMap["auth.publisher.example"] = "127.0.0.1:" + port;
Application.platform = RuntimePlatform.Android;

SceneManager.LoadScene("Entry");
// The results are discarded; only the effect of the first access is wanted.
_ = FirebaseManager.Instance;
_ = IGAWorksManager.Instance;
_ = AnalyticsManager.Instance;
Host.Frames(2);
bool? signedIn = null;
// The callback stores the result, and the wait below stops once it is non-null, so a failed
// sign-in (false) also ends the wait and is printed.
BaseLogin.DeviceLogin("device-0001", ok => signedIn = ok);
Host.RunUntil(() => signedIn != null);
Console.WriteLine("signed in: " + signedIn + ", user " + SingletonGO<UserAccount>.Instance.UserInfo.UserId);

SceneManager.LoadScene("Lobby");
ViewControllerMGR.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "UI_Lobby", null, null, null, null, false);
// Parented under GameCommon.m_UiCenter, which LobbySceneController sets in its Awake.
ViewControllerMGR.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "LobbyUI_Setting", GameCommon.m_UiCenter, null, null, null, false);
Step("open");

string line;
while ((line = Console.ReadLine()) != null)
{
    // Splits at the first space only, so "tap UI_Lobby/Panel/Button Ok" keeps the space inside the
    // path; a blank line gives the word "" and is skipped.
    string[] words = line.Trim().Split(' ', 2);
    string arg = words.Length > 1 ? words[1] : string.Empty;
    switch (words[0])
    {
        case "tap":
            var target = Host.Find(arg);
            if (target == null)
                Console.WriteLine("no object " + arg);
            else
                Host.Tap(target);
            break;
        case "back": Host.Back(); break;
        case "pause": Host.Pause(); break;
        case "resume": Host.Resume(); break;
        // Invariant culture makes "wait 1.5" parse the same on every locale.
        case "wait": Host.Advance(float.Parse(arg, CultureInfo.InvariantCulture)); break;
        // Cases ending in continue print no snapshot, while those ending in break fall through to
        // Step.
        case "show": Show(); continue;
        // Returning ends the loop and disposes the server through its using declaration.
        case "quit": Host.Quit(); return;
        case "": continue;
        default: Console.WriteLine("commands: tap <path>, back, pause, resume, wait <seconds>, show, quit"); continue;
    }
    Step(line.Trim());
}

void Step(string name)
{
    // The condition never turns true, so this run ends only through its second argument, before
    // the snapshot is read.
    Host.RunUntil(() => false, 0.2f);
    var mgr = ViewControllerMGR.Instance;
    Console.WriteLine("> " + name + " | scene " + SceneManager.GetActiveScene().name
        + " | views " + string.Join(",", mgr.Views.Select(v => v.name).Concat(mgr.Popups.Select(p => p.name)))
        + (mgr.Toast != null ? " | toast \"" + mgr.Toast + "\"" : "")
        + (UISceneLoading.Instance != null && UISceneLoading.Instance.Panel.activeSelf ? " | loading " + UISceneLoading.Instance.Percent.text : "")
        + " | topics " + string.Join(",", FirebaseMessaging.SubscribedTopics)
        + " | settings saved " + server.SettingSaves.Count);
}

void Show()
{
    var mgr = ViewControllerMGR.Instance;
    foreach (var view in mgr.Views.Select(v => v.transform).Concat(mgr.Popups.Select(p => p.transform)))
        Walk(view, view.name);
}

void Walk(Transform node, string path)
{
    // An inactive object hides its whole subtree, since its children are never visited.
    if (!node.gameObject.activeSelf)
        return;
    var label = node.GetComponent<UILabel>();
    if (label != null && !string.IsNullOrEmpty(label.text))
        Console.WriteLine("  " + path + ": " + label.text);
    var toggle = node.GetComponent<UIToggle>();
    // An active toggle is printed as its parent's path set to its own name: path
    // "LobbyUI_Setting/Sound/On" prints "LobbyUI_Setting/Sound = On".
    if (toggle != null && toggle.value)
        Console.WriteLine("  " + path.Substring(0, path.LastIndexOf('/')) + " = " + node.name);
    for (int i = 0; i < node.childCount; i++)
        Walk(node.GetChild(i), path + "/" + node.GetChild(i).name);
}
