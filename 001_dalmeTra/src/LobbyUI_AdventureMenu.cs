/*
 * Lists three adventure menus, with values running from 11 to 13.
 */
using UnityEngine;

public class LobbyUI_AdventureMenu : MonoBehaviour
{
    public enum AdventureMenuType
    {
        SpaceAdventure = 11,
        RuinsAdventure = 12,
        TimeAdventure = 13,
    }
}
