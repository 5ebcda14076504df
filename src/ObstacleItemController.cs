using UnityEngine;

public class ObstacleItemController : MonoBehaviour 
{
	//Obstacle level for difficulties
	[SerializeField] public string level;

	/// <summary>
	/// Case-sensitive; any other string yields -1, which passes every level filter.
	/// </summary>
	public int GetLevel()
	{
		int value = -1;

		switch( level )
		{
			case "easy":
				value = 1;
				break;
			case "normal":
				value = 2;
				break;
			case "hard":
				value = 3;
				break;
			case "endless":
				value = 4;
				break;
		}

		return value;
	}
}
