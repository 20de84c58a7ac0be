using UnityEngine;

/// <summary>
/// Opens and closes the menus of the menu scene. An open menu is an active one, which the menu
/// code tests with activeInHierarchy.
/// </summary>
public class MenuManager : MonoBehaviour {

	public Menu CurrentMenu;

	public void ShowMenu (GameObject menu) {
		if (CurrentMenu != null) {
			CurrentMenu.gameObject.SetActive (false);
		}
		ShowMenuWithoutClosePreviousMenu (menu);
	}

	public void ShowMenuWithoutClosePreviousMenu (GameObject menu) {
		CurrentMenu = menu.GetComponent<Menu> ();
		menu.SetActive (true);
	}

	public void EnableObject (GameObject gameObject) {
		gameObject.SetActive (true);
	}

	public void DisableObject (GameObject gameObject) {
		gameObject.SetActive (false);
	}
}
