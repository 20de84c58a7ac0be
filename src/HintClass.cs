/*
 * Serializable group for a hint: its object, button, inspector-hidden on flag, animation holder,
 * and lost-coins animator with a precomputed state hash.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class HintClass
{
    public GameObject hint;

    public Button btnHint;

    [HideInInspector]
    public bool hintOn;

    public GameObject buttonHintAnimHolder;

    public Animator lostCoinsAnimator;

    public static readonly int lostCoinsState = Animator.StringToHash("Base Layer.LoseCoins");
}
