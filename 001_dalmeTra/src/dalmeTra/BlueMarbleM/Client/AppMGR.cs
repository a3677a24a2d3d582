/*
 * Holds app-wide flags and the game mode, and on awake builds the two persistent loading screens
 * from the loading bundle.
 */
using dalmeTra.BlueMarbleM.Client.Global;
using UnityEngine;
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client
{
    public class AppMGR : SingletonGO<AppMGR>
    {
        public bool UseInGameTutorial = true;
        public bool UseTodaysMapSystem;
        public GameController.GameMode GameMode;

        protected override void OnAwake()
        {
            // Skips creation when UISceneLoading.Instance is already set, so the screens are not
            // built again.
            if (UI.UISceneLoading.Instance != null)
                return;
            var bundle = AssetBundle.LoadFromFile(AssetBundlePathes.Ui_Prefab_Loading);
            foreach (var name in new[] { "UISceneLoading", "UISceneLoadingTodaysMap" })
            {
                var screen = Instantiate(bundle.LoadAsset<GameObject>(name));
                // Instantiate appends "(Clone)" to the name; renaming restores the prefab name.
                screen.name = name;
                // The screens survive scene loads.
                DontDestroyOnLoad(screen);
            }
        }
    }
}
