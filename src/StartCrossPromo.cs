/*
 * References for one cross-promotion entry: image, name label, objects and animator.
 */
using UnityEngine;

using UnityEngine.UI;




[System.Serializable]
public class StartCrossPromo {

		public RawImage appImage;

		public Text appNameText;

		public GameObject[] crossPromoObjects;

		public Animator crossPromoAnimator;

}
