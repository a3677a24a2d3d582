/*
 * Relative bundle paths for the popup, lobby and loading UI; AppMGR loads the loading one.
 */
namespace dalmeTra.BlueMarbleM.Client.Global
{
    public static class AssetBundlePathes
    {
        public const string Ui_Prefab_Popup = "AssetBundles/ui/popup.json";
        public const string Ui_Prefab_Lobby = "AssetBundles/ui/lobby.json";
        public const string Ui_Prefab_Loading = "AssetBundles/ui/loading.json";
    }
}
