/*
 * Serializable holder of image and name-label arrays for exit cross-promotion entries.
 */
using UnityEngine;

using UnityEngine.UI;




[System.Serializable]
public class ExitCrossPromo {

		public RawImage[] appImage;

		public Text[] appNameText;

}
