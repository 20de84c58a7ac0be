using UnityEngine;

/// <summary>
/// The coins sub-menu of the settings, which the menu controller holds.
/// </summary>
public class SettingsCoinsSubMenu : MonoBehaviour {
}
