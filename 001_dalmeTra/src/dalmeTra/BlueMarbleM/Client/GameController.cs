/*
 * Component that holds the GameMode enum used by AppMGR.
 */
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client
{
    public class GameController : MonoBehaviour
    {
        public enum GameMode
        {
            None,
            Pvp,
        }
    }
}
