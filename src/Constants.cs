using UnityEngine;

public static class Constants {
	/* Game States */
	/* ************************/
	// Undefined state
    public const int GAME_STATE_NONE = 0;
	// Initial state. Start and Menus.
    public const int GAME_STATE_INIT = 1;
	// Play state.
    public const int GAME_STATE_PLAY = 2;
	// Lose state.
    public const int GAME_STATE_LOSE = 3;
	// Pause state. Not being used.
    public const int GAME_STATE_PAUSE = 4;
	// Win State (Only for infinite mode, the amount of levels can be different afterwards).
    public const int GAME_STATE_WIN = 5;

    /* Game Levels */
    /* ************************/
    // No Game
    public const int GAME_LEVEL_NONE = 0;
    // Easy Game
    public const int GAME_LEVEL_EASY = 1;
    // Normal Game
    public const int GAME_LEVEL_NORMAL = 2;
    // Hard Game
    public const int GAME_LEVEL_HARD = 3;
    // Infinite Game
    public const int GAME_LEVEL_ENDLESS = 4;

    /* Panel Codes */
    /* ************************/
    // Title panel disappear commands.
    public const int TITLE_DISAPPEAR_GAME_EASY = 0;
    /// <summary>
    /// These follow the level order shifted down by one: command value plus one equals the matching
    /// GAME_LEVEL code.
    /// </summary>
    public const int TITLE_DISAPPEAR_GAME_NORMAL = 1;
    public const int TITLE_DISAPPEAR_GAME_HARD = 2;
    public const int TITLE_DISAPPEAR_GAME_ENDLESS = 3;
    // Lose game panel disappear commands.
    public const int LOSE_GAME_DISAPPEAR_BACK = 0;
    public const int LOSE_GAME_DISAPPEAR_REPLAY = 1;
    public const int LOSE_GAME_DISAPPEAR_HEAL_BIRDS = 2;

    /* Transition Commands */
    /* ************************/
    // Transition commands.
    public const int TRANSITION_COMMAND_NEW_GAME_EASY = 0;
    public const int TRANSITION_COMMAND_NEW_GAME_NORMAL = 1;
    public const int TRANSITION_COMMAND_NEW_GAME_HARD = 2;
    public const int TRANSITION_COMMAND_NEW_GAME_ENDLESS = 3;
    public const int TRANSITION_COMMAND_BACK_INIT_PANEL = 4;
    public const int TRANSITION_COMMAND_HEAL_BIRDS = 5;
    public const int TRANSITION_COMMAND_CONFIG = 6;
    public const int TRANSITION_COMMAND_CREDITS = 7;
    public const int TRANSITION_COMMAND_FINAL = 8;

    /// <summary>
    /// Maps a lowercase level name to its level code; any other string, including differently cased
    /// names, returns -1 rather than GAME_LEVEL_NONE.
    /// </summary>
    public static int GameLevelCode (string level) {
        int code = -1;
        switch(level) {
            case "easy":
                code = Constants.GAME_LEVEL_EASY;
                break;
            case "normal":
                code = Constants.GAME_LEVEL_NORMAL;
                break;
            case "hard":
                code = Constants.GAME_LEVEL_HARD;
                break;
            case "endless":
                code = Constants.GAME_LEVEL_ENDLESS;
                break;
            default:
                break;
        }
        return code;
    }
	
}
