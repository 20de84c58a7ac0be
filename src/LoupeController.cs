/*
 * Moves a magnifier image around a UI canvas in an endless tour: a coroutine picks target anchored
 * positions, and Update eases the loupe toward the current target each frame. A second surface is
 * shifted by the loupe's per-frame movement so both travel together. Each object entry is visited
 * through two neutral points, then its visible point, then its hidden point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoupeController : MonoBehaviour
{
    /// <summary>
    /// Pair of markers whose anchored positions serve as the loupe's targets when one object is
    /// visited.
    /// </summary>
    [System.Serializable]
    public class ActiveObjects
    {
        public GameObject visible;
        public GameObject hidden;
    }

    public ActiveObjects[] objectsFocusPoints;
    public GameObject[] neutralFocusPoints;
    public GameObject loupe;
    public GameObject transparentSurface;

    private Vector2 moveAmount;
    private Vector2 previousPosition;

    private Vector3 targetPosition;
    private float movespeed;

    void Start()
    {
        previousPosition = (loupe.GetComponent<RectTransform>().anchoredPosition);
        StartCoroutine("SearchAnimation");
    }

    void Update()
    {
        // movespeed is reset to 0 at each new target and then closes a fifth of its gap to 0.03
        // each frame (0, 0.006, 0.0108, ...), so every move starts slowly.
        movespeed = Mathf.Lerp(movespeed, 0.03f, 0.2f);
        loupe.GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(loupe.GetComponent<RectTransform>().anchoredPosition, targetPosition, movespeed);
        // The loupe's movement for this frame is added to the transparent surface, which keeps
        // their offset from each other fixed.
        moveAmount = loupe.GetComponent<RectTransform>().anchoredPosition - previousPosition;
        transparentSurface.GetComponent<RectTransform>().anchoredPosition += moveAmount;
        previousPosition = loupe.GetComponent<RectTransform>().anchoredPosition;
    }

    IEnumerator SearchAnimation()
    {

        while (true)
        {
            for (int i = 0; i < objectsFocusPoints.Length; i++)
            {
                //Supplemental neutral point
                movespeed = 0;
                // The integer range excludes its upper bound, so this index lies in 1..Length-1.
                // The next pick from 0..neutralPointID-1 is therefore a different, lower-indexed
                // point; with Length 4, a first pick of 3 leaves 0 to 2 for the second.
                int neutralPointID = Random.Range(1, neutralFocusPoints.Length);

                targetPosition = neutralFocusPoints[neutralPointID].GetComponent<RectTransform>().anchoredPosition;
                yield return new WaitForSeconds(Random.Range(2f, 2.5f));

                //Supplemental neutral point
                movespeed = 0;
                neutralPointID = Random.Range(0, neutralPointID);
                targetPosition = neutralFocusPoints[neutralPointID].GetComponent<RectTransform>().anchoredPosition;
                yield return new WaitForSeconds(Random.Range(2f, 2.5f));

                movespeed = 0;
                targetPosition = objectsFocusPoints[i].visible.GetComponent<RectTransform>().anchoredPosition;

                yield return new WaitForSeconds(Random.Range(2.5f, 3f));

                movespeed = 0;
                targetPosition = objectsFocusPoints[i].hidden.GetComponent<RectTransform>().anchoredPosition;

                yield return new WaitForSeconds(Random.Range(3.5f, 4f));
            }
        }
    }
}
