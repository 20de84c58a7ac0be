/*
 * Holds a hidden object's name and its translated word.
 */
using UnityEngine;
using UnityEngine.UI;

public class HiddenObject : MonoBehaviour {

public string hiddenObjectName,translatedWord;
}
