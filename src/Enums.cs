/*
 * Holds the game's named constants as enums nested inside a MonoBehaviour, so other code names
 * them through the outer class, such as Enums.Levels.
 */
using UnityEngine;

public class Enums : MonoBehaviour {

	public enum Worlds
	{
		WORLD_ONE,
		WORLD_TWO,
		WORLD_THRE

	}

    public enum IsLevelLocked
    {
        LOCKED,
        UNLOCKED

    }

    public enum CharacterMenuPhases
    {
        SHOW_1,
        SHOW_2,
        SHOW_3,
        SHOW_4
    }


	public enum Levels
	{
        LEVEL_1,
        LEVEL_2,
        LEVEL_3,
        LEVEL_4,      
        LEVEL_5,
        LEVEL_6,
        LEVEL_7,
        LEVEL_8,
        LEVEL_9,
        LEVEL_10,
        LEVEL_11,
        LEVEL_12,
        LEVEL_13,
        LEVEL_14,
        LEVEL_15,
        LEVEL_16,
        LEVEL_17,
        LEVEL_18,
        /// <summary>
        /// NULL is set to 100 so that it stays clear of LEVEL_1 to LEVEL_18, which take the default
        /// values 0 to 17.
        /// </summary>
        NULL = 100,
        
	}

    /// <summary>
    /// GAME_TA, GAME_ONE and GAME_TUTORIAL all equal 1, so a stored value of 1 compares equal to
    /// each of them.
    /// </summary>
    public enum NumberOfGames
    {
        GAME_TA = 1,
        GAME_ONE = 1,
        GAME_TWO = 2,
        GAME_THREE = 3,
        GAME_FOUR = 4,
        GAME_FIVE = 5,
        GAME_SIX = 6,
        GAME_TUTORIAL=1
    }

    public enum NumberOfHiddenObjectsInGame
    {
        /// <summary>
        /// Values repeat, so HO_GAME_TWO and HO_GAME_THREE are both 5 and cannot be told apart once
        /// converted to a number.
        /// </summary>
        HO_GAME_ONE = 4,
        HO_GAME_TWO = 5,
        HO_GAME_THREE = 5,
        HO_GAME_FOUR = 6,
        HO_GAME_FIVE = 6,
        HO_GAME_SIX = 7,
        HO_GAME_TUTORIAL = 5
    }

    public enum TypeOfFilesForDownload
    {
        CROSSPROMO_JSON,
        CROSSPROMO_AB,
        ADS_JSON,
        SCENE
    }

    public enum TutorialPhases
    {
        HIDDEN_OBJECTS = 0,
        HINT_1 = 1,
        HINT_2 = 2,
        DEFAULT = 3
    }

}
