/*
 * Serializable set of title, yes and no labels for the video-for-coins prompt.
 */
using UnityEngine;



using UnityEngine.UI;



[System.Serializable]
public class VideoForCoinsElements {

		public Text videoTitle;

		public Text videoYes;

		public Text videoNo;

}
