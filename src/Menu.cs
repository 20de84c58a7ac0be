using UnityEngine;

/// <summary>
/// Marks the root of a menu that MenuManager opens and closes.
/// </summary>
public class Menu : MonoBehaviour {
}
