/*
 * Serializable holder for a bingo object, its multiplier text and animator, plus a state hash
 * computed once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Bingo
{
    public GameObject bingo;

    public Text bingoMultiplierText;

    public Animator bingoAnimator;

    public static readonly int bingoStateHash = Animator.StringToHash("Base Layer.Bingo2Animation");
}
