/*
 * Serializable set of per-level text arrays for locks, points-to-next-star and play buttons.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class LevelsTexts
{
    public Text[] lockTexts;

    public Text[] pointsToNextStars;

    public Text[] playButtons;
}
