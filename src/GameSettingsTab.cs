/*
 * Tab base class bound to the GameSettingsScreen that owns it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSettingsTab : GUI3DTab<GameSettingsScreen>
{
}
