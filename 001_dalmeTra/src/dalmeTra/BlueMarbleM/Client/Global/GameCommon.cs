/*
 * Shared UI center transform, set by LobbySceneController in its Awake.
 */
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.Global
{
    public static class GameCommon
    {
        public static Transform m_UiCenter;
    }
}
