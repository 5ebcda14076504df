/*
 * Spawns recycled obstacles and hearts from two mirrored sides of the play area. ComponentStart
 * builds a fixed pool per side and per kind, and GameStart parks everything at objectPoolPosition
 * and resets the timers. On each call, GameUpdate may teleport that side's preselected next
 * obstacle and its next heart to a random height at the side's spawn x. Obstacles are picked only
 * if their ObstacleItemController level does not exceed MainController.instance.currentGameLevel.
 * Freeze and Unfreeze stop and restart the whole pool, and SetObstacleLevel and
 * SelectObstacleUpDown reshape the obstacles' Up and Down parts.
 */
using UnityEngine;

public class ObstacleController : MonoBehaviour 
{
	/// <summary>
	/// The sides mirror each other: left obstacles spawn at x = -43 with x velocity -scrollSpeed,
	/// and right ones at +43 with +scrollSpeed.
	/// </summary>
	private float spawnXPositionLeft = -43f;
	private float spawnXPositionRight = 43f;

	// Obstacles left side
	public GameObject[] obstacleTypes;
	/// <summary>
	/// Copies per obstacle type on each side, so each side holds obstacleTypes.Length ×
	/// obstaclesPoolSize obstacles.
	/// </summary>
	public int obstaclesPoolSize;
	private GameObject[] obstaclesLeft;

	public float minTimeSpawnRate;
	public float maxTimeSpawnRate;

	public float maxHeight;
	public float minHeight;

	private float timeSinceLastObstacleSpawnedLeft;
	private float timeNextRateLeft;
	/// <summary>
	/// Index of the obstacle to place at the next left spawn. It is chosen in advance so it can be
	/// kept apart from the last two spawns.
	/// </summary>
	private int nextObstacleLeft;
	/// <summary>
	/// Indices of the two most recent left spawns, -1 until that many spawns have happened; the
	/// next pick must avoid both.
	/// </summary>
	private int currentObstacleLeft;
	private int lastObstacleLeft;

	// Obstacles right side
	private GameObject[] obstaclesRight;

	private float timeSinceLastObstacleSpawnedRight;
	private float timeNextRateRight;
	private int nextObstacleRight;
	private int currentObstacleRight;
	private int lastObstacleRight;

	// Hearts
	public GameObject heartPrefab;
	/// <summary>
	/// Hearts are reused in ring order, so each side has at most heartsPoolSize hearts out at once.
	/// </summary>
	public int heartsPoolSize;

	private GameObject[] heartsLeft;
	private int currentHeartLeft;
	private GameObject[] heartsRight;
	private int currentHeartRight;

	/// <summary>
	/// Must run before every other method here, because it allocates and fills the four pools they
	/// all index. Each object gets its velocity here. Later methods only move positions, so
	/// velocity changes only through Freeze and Unfreeze.
	/// </summary>
	public void ComponentStart()
	{
		//Pool obstacles
		int totalObstacleTypes = obstacleTypes.Length;
		obstaclesLeft = new GameObject[totalObstacleTypes * obstaclesPoolSize];

		for( int t = 0; t < totalObstacleTypes; t++ )
		{
			for( int i = 0; i < obstaclesPoolSize; i++ )
			{
				GameObject obstacle = Instantiate( obstacleTypes[t], MainController.instance.objectPoolPosition, Quaternion.identity );
				obstacle.GetComponent<Rigidbody2D>().velocity = new Vector2( -MainController.instance.scrollSpeed, 0.0f );	
				// Flat layout grouped by type: with 4 copies per type, type 1 fills indices 4 to
				// 7.
				obstaclesLeft[ t * obstaclesPoolSize + i ] = obstacle;
			}
		}

		//Pool obstacles
		obstaclesRight = new GameObject[totalObstacleTypes * obstaclesPoolSize];

		for( int t = 0; t < totalObstacleTypes; t++ )
		{
			for( int i = 0; i < obstaclesPoolSize; i++ )
			{
				GameObject obstacle = Instantiate( obstacleTypes[t], MainController.instance.objectPoolPosition, Quaternion.identity );
				obstacle.GetComponent<Rigidbody2D>().velocity = new Vector2( MainController.instance.scrollSpeed, 0.0f );	
				obstaclesRight[ t * obstaclesPoolSize + i ] = obstacle;
			}
		}

		//Pool hearts
		heartsLeft = new GameObject[heartsPoolSize];

		for( int i = 0; i < heartsPoolSize; i++ )
		{
			GameObject heart = Instantiate( heartPrefab, MainController.instance.objectPoolPosition, Quaternion.identity );
			heart.GetComponent<Rigidbody2D>().velocity = new Vector2( -MainController.instance.scrollSpeed, 0.0f );	
			heartsLeft[ i ] = heart;
		}

		//Pool hearts
		heartsRight = new GameObject[heartsPoolSize];

		for( int i = 0; i < heartsPoolSize; i++ )
		{
			GameObject heart = Instantiate( heartPrefab, MainController.instance.objectPoolPosition, Quaternion.identity );
			heart.GetComponent<Rigidbody2D>().velocity = new Vector2( MainController.instance.scrollSpeed, 0.0f );	
			heartsRight[ i ] = heart;
		}
	}

	public void GameStart()
	{
		int totalObstacles = obstacleTypes.Length * obstaclesPoolSize;

		//Obstacles pool
		timeSinceLastObstacleSpawnedLeft = minTimeSpawnRate;
		// The elapsed time starts at minTimeSpawnRate, so the first spawn comes after
		// timeNextRateLeft minus that minimum. For a 1 to 3 second range and a draw of 2.2, that
		// is 1.2 seconds into the run.
		timeNextRateLeft = Random.Range( minTimeSpawnRate, maxTimeSpawnRate );

		for (int i = 0; i < totalObstacles; i++) 
		{
			obstaclesLeft[i].transform.position = MainController.instance.objectPoolPosition;
		}

		currentObstacleLeft = -1;
		lastObstacleLeft = -1;

		// Draws until an obstacle's level does not exceed currentGameLevel; an unrecognised level
		// string gives -1 and always qualifies. If no pooled obstacle qualifies, this loop does
		// not end.
		do{
			nextObstacleLeft = Random.Range( 0, totalObstacles );
		}while( obstaclesLeft[nextObstacleLeft].GetComponent<ObstacleItemController>().GetLevel() > MainController.instance.currentGameLevel );
			
		//Obstacles pool
		timeSinceLastObstacleSpawnedRight = minTimeSpawnRate;
		timeNextRateRight = Random.Range( minTimeSpawnRate, maxTimeSpawnRate );

		for (int i = 0; i < totalObstacles; i++) 
		{
			obstaclesRight[i].transform.position = MainController.instance.objectPoolPosition;
		}

		currentObstacleRight = -1;
		lastObstacleRight = -1;

		do{
			nextObstacleRight = Random.Range( 0, totalObstacles );
		}while( obstaclesRight[ nextObstacleRight ].GetComponent<ObstacleItemController>().GetLevel() > MainController.instance.currentGameLevel );

		//Move hearts to position
		currentHeartLeft = 0;

		for (int i = 0; i < heartsPoolSize; i++) 
		{
			heartsLeft[i].transform.position = MainController.instance.objectPoolPosition;
		}

		//Move hearts to position
		currentHeartRight = 0;

		for (int i = 0; i < heartsPoolSize; i++) 
		{
			heartsRight[i].transform.position = MainController.instance.objectPoolPosition;
		}
	}

	/// <summary>
	/// Each side runs its own timer. A side spawns at most once per call, since its timer resets to
	/// zero on firing and any overshoot is dropped.
	/// </summary>
	public void GameUpdate()
	{
		int totalObstacles = obstacleTypes.Length * obstaclesPoolSize;

		timeSinceLastObstacleSpawnedLeft += Time.deltaTime;
		timeSinceLastObstacleSpawnedRight += Time.deltaTime;

		if( timeSinceLastObstacleSpawnedLeft >= timeNextRateLeft )
		{
			//Reset last time spawn
			timeSinceLastObstacleSpawnedLeft = 0.0f;
			timeNextRateLeft = Random.Range( minTimeSpawnRate, maxTimeSpawnRate );

			//Height for obstacle and heart
			float heightObstacle = Random.Range( minHeight, maxHeight );

			//Change situation Up Down
			SelectObstacleUpDown( obstaclesLeft[ nextObstacleLeft ] );

			// Remove from object pool and place to spawn position
			obstaclesLeft[ nextObstacleLeft ].transform.position = new Vector2( spawnXPositionLeft, heightObstacle );

			// Moving current into last before storing the new index keeps the two-spawn history
			// that the next pick must avoid.
			lastObstacleLeft = currentObstacleLeft;
			currentObstacleLeft = nextObstacleLeft;

			// Calculate next obstacle spawn
			do{ //Not the current or last one and within the game level
			// The pick must also differ from the last two spawns. After the first spawn at least
			// two obstacles must qualify, and from the second on at least three, or this loop does
			// not end.
			nextObstacleLeft = Random.Range( 0, totalObstacles );
			}while( (nextObstacleLeft == currentObstacleLeft || nextObstacleLeft == lastObstacleLeft || obstaclesLeft[ nextObstacleLeft ].
				GetComponent<ObstacleItemController>().GetLevel() > MainController.instance.currentGameLevel ) );

			//Create heart
			heartsLeft[currentHeartLeft].transform.position = new Vector2( spawnXPositionLeft+2f, heightObstacle );
			// Round-robin over the heart pool: with heartsPoolSize 3 the indices go 0, 1, 2, 0.
			// Each heart is reused from wherever it currently is, placed 2 units inward from the
			// obstacle's x.
			currentHeartLeft += 1;
			if( currentHeartLeft >= heartsPoolSize )
			{
				currentHeartLeft = 0;
			}
		}

		// Same steps as the left side, mirrored; here the heart goes to x = 41 instead of -41.
		if( timeSinceLastObstacleSpawnedRight >= timeNextRateRight )
		{
			//Reset last time spawn
			timeSinceLastObstacleSpawnedRight = 0.0f;
			timeNextRateRight = Random.Range( minTimeSpawnRate, maxTimeSpawnRate );

			//Height for obstacle and heart
			float heightObstacle = Random.Range( minHeight, maxHeight );
			
			//Change situation Up Down
			SelectObstacleUpDown( obstaclesRight[ nextObstacleRight ] );

			// Remove from object pool and place to spawn position
			obstaclesRight[ nextObstacleRight ].transform.position = new Vector2( spawnXPositionRight, heightObstacle );
			lastObstacleRight = currentObstacleRight;
			currentObstacleRight = nextObstacleRight;

			// Calculate next obstacle spawn
			do{ //Not the current or last one and within the game level
			nextObstacleRight = Random.Range( 0, totalObstacles );
			}while( (nextObstacleRight == currentObstacleRight || nextObstacleRight == lastObstacleRight || obstaclesRight[ nextObstacleRight ].
				GetComponent<ObstacleItemController>().GetLevel() > MainController.instance.currentGameLevel ) );

			//Create heart
			heartsRight[currentHeartRight].transform.position = new Vector2( spawnXPositionRight-2f, heightObstacle );
			currentHeartRight += 1;
			if( currentHeartRight >= heartsPoolSize )
			{
				currentHeartRight = 0;
			}
		}
	}

	/// <summary>
	/// Stops every pooled obstacle and heart, parked ones included, and pauses the heart
	/// animations; positions stay as they are.
	/// </summary>
	public void Freeze()
	{
		//Left
		foreach (var obstacle in obstaclesLeft) 
		{
			obstacle.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		}

		//Right
		foreach (var obstacle in obstaclesRight) 
		{
			obstacle.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		}

		//Left
		foreach (var heart in heartsLeft) 
		{
			heart.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			heart.GetComponent<Animator>().speed = 0.0f;
		}

		//Right
		foreach (var heart in heartsRight) 
		{
			heart.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			heart.GetComponent<Animator>().speed = 0.0f;
		}
	}

	/// <summary>
	/// Velocities come from the current scrollSpeed rather than values kept by Freeze, so a speed
	/// change made in between takes effect here.
	/// </summary>
	public void Unfreeze()
	{
		//Left
		foreach (var obstacle in obstaclesLeft) 
		{
			obstacle.GetComponent<Rigidbody2D>().velocity = new Vector2( -MainController.instance.scrollSpeed, 0.0f );
		}

		//Right
		foreach (var obstacle in obstaclesRight) 
		{
			obstacle.GetComponent<Rigidbody2D>().velocity = new Vector2( MainController.instance.scrollSpeed, 0.0f );
		}

		//Left
		foreach (var heart in heartsLeft) 
		{
			heart.GetComponent<Rigidbody2D>().velocity = new Vector2( -MainController.instance.scrollSpeed, 0.0f );
			heart.GetComponent<Animator>().speed = 1.0f;
		}

		//Right
		foreach (var heart in heartsRight) 
		{
			heart.GetComponent<Rigidbody2D>().velocity = new Vector2( MainController.instance.scrollSpeed, 0.0f );
			heart.GetComponent<Animator>().speed = 1.0f;
		}
	}

	/// <summary>
	/// On every pooled obstacle, sets the Up part to local y = +h and the Down part to -h, so their
	/// origins are 2h apart: 3.0 for easy, 2.0 for hard and 2.2 for any other level. Each obstacle
	/// needs children named Up and Down.
	/// </summary>
	public void SetObstacleLevel( int level )
	{
		float obstacleHeight;

		switch( level )
		{
			case Constants.GAME_LEVEL_EASY:
				obstacleHeight = 1.5f;
				break;
			case Constants.GAME_LEVEL_HARD:
				obstacleHeight = 1.0f;
				break;
			default:
				obstacleHeight = 1.1f;
				break;
		}

		foreach (var obstacle in obstaclesLeft) 
		{
			Transform obstacleUp = obstacle.transform.Find( "Up" );
			Transform obstacleDown = obstacle.transform.Find( "Down" );

			Vector3 position = obstacleUp.localPosition;
			position.y = obstacleHeight;
			obstacleUp.localPosition = position;

			position = obstacleDown.localPosition;
			position.y = -obstacleHeight;
			obstacleDown.localPosition = position;
		}

		foreach (var obstacle in obstaclesRight) 
		{
			Transform obstacleUp = obstacle.transform.Find( "Up" );
			Transform obstacleDown = obstacle.transform.Find( "Down" );

			Vector3 position = obstacleUp.localPosition;
			position.y = obstacleHeight;
			obstacleUp.localPosition = position;

			position = obstacleDown.localPosition;
			position.y = -obstacleHeight;
			obstacleDown.localPosition = position;
		}
	}

	/// <summary>
	/// For Up and Down independently, shows at most one child and hides the rest.
	/// </summary>
	public void SelectObstacleUpDown( GameObject obstacle )
	{
		Transform obstacleUp = obstacle.transform.Find( "Up" );
		Transform obstacleDown = obstacle.transform.Find( "Down" );

		int totalChild = obstacleUp.childCount;
		// The int overload excludes the upper bound, so this gives -1 to totalChild - 1, and -1
		// matches no index, which hides every child. With 3 children, each of the four outcomes
		// has a chance of 1 in 4.
		int random = Random.Range( -1, totalChild );

		for (int z = 0; z < totalChild; z++) 
		{
			if( z == random )
			{
				obstacleUp.GetChild( z ).gameObject.SetActive( true );
			}
			else
			{
				obstacleUp.GetChild( z ).gameObject.SetActive( false );
			}
		}

		totalChild = obstacleDown.childCount;
		random = Random.Range( -1, totalChild );

		for (int z = 0; z < totalChild; z++) 
		{
			if( z == random )
			{
				obstacleDown.GetChild( z ).gameObject.SetActive( true );
			}
			else
			{
				obstacleDown.GetChild( z ).gameObject.SetActive( false );
			}
		}
	}
}
