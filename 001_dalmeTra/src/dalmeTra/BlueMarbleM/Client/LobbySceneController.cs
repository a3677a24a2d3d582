/*
 * Lobby scene component that registers itself as Instance and publishes its UiCenter through
 * GameCommon, so other code can parent UI under it.
 */
using System;
using dalmeTra.BlueMarbleM.Client.Global;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client
{
    public class LobbySceneController : MonoBehaviour
    {
        [Serializable]
        public class LobbyUITopMenu
        {
            public UIPanel Panel;

            public void SetLobbyTopMenuDepth(int depth)
            {
                Panel.depth = depth;
            }
        }

        public static LobbySceneController Instance { get; private set; }
        public static bool isEnterLobbyFirst = true;

        public LobbyUITopMenu m_LobbyUITopMenu;
        public Transform UiCenter;
        public bool m_IsToast;

        void Awake()
        {
            Instance = this;
            // Must run before anything parents UI on GameCommon.m_UiCenter, such as the settings
            // screen Program opens.
            GameCommon.m_UiCenter = UiCenter;
        }

        void OnDestroy()
        {
            // Only the registered instance clears Instance, so a newer controller's registration
            // is kept.
            if (Instance == this)
                Instance = null;
        }
    }
}
