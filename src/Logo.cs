/*
 * Serializable holder that exposes five Text references in the inspector, with no logic of its
 * own.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Logo
{
    public Text hiddenObjectText;

    public Text gameText;

    public Text startButton;

    public Text freeSimilarGames;

    public Text logInFacebookText;
}
