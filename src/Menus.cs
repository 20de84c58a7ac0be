/*
 * Serializable holder that exposes six menu GameObjects to the inspector, with no logic of its
 * own.
 */
using System;
using UnityEngine;

[Serializable]
public class Menus
{
    public GameObject gamePlayMenu;

    public GameObject highScoreMenu;

    public GameObject pauseMenu;

    public GameObject penaltyPauseMenu;

    public GameObject startMenu;

    public GameObject videoForCoinsMenu;
}
