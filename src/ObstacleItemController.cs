/*
 * Maps an obstacle's serialized level string to a game level constant used for difficulty
 * filtering.
 */
using UnityEngine;

public class ObstacleItemController : MonoBehaviour 
{
	//Obstacle level for difficulties
	[SerializeField] public string level;

	public int GetLevel()
	{
		// Stays -1 for any other string, including other letter case, since the switch matches
		// exactly.
		int value = -1;

		switch( level )
		{
			case "easy":
				value = Constants.GAME_LEVEL_EASY;
				break;
			case "normal":
				value = Constants.GAME_LEVEL_NORMAL;
				break;
			case "hard":
				value = Constants.GAME_LEVEL_HARD;
				break;
			case "endless":
				value = Constants.GAME_LEVEL_ENDLESS;
				break;
		}

		return value;
	}
}
