/*
 * Serializable holder for a combo image and combo flags hidden from the inspector; nothing in this
 * class sets or reads the flags.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Combos
{
    public Image comboFull;

    [HideInInspector]
    public bool combo2x;

    [HideInInspector]
    public bool combo3x;

    [HideInInspector]
    public bool combo4x;

    [HideInInspector]
    public bool combo5x;

    [HideInInspector]
    public bool combo6x;

    [HideInInspector]
    public bool isCombo;
}
