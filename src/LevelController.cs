/*
 * Scrolls pooled background items outward on both sides, each at a speed scaled by its sprite
 * sorting order. ComponentStart builds a left and a right pool with backgroundItemsPoolSize copies
 * of every prefab, parks them at the shared pool position, and starts their motion through
 * Unfreeze. GameStart places the first two slots of each prefab, and each GameUpdate recycles
 * slots in a ring as items pass x = -50 or x = 50. Freeze and Unfreeze zero and recompute the
 * Rigidbody2D velocities, and ComponentStart must run first since every other method indexes its
 * pools.
 */
using UnityEngine;

public class LevelController : MonoBehaviour {
	public GameObject[] backgroundItems;
	public int backgroundItemsPoolSize;
	
	/// <summary>
	/// Rows are prefab indices into backgroundItems and columns are pool slots; the right pool has
	/// the same shape.
	/// </summary>
	GameObject[,] backgroundItemsPoolLeft;
	/// <summary>
	/// Per prefab, the slot placed most recently; GameUpdate checks only that slot.
	/// </summary>
	int[] currentBackgroundItemLeft;
	
	GameObject[,] backgroundItemsPoolRight;
	int[] currentBackgroundItemRight;

	/// <summary>
	/// The two start positions are 14.6 apart, the same step used when recycling, and -50 is also
	/// the left recycle threshold.
	/// </summary>
	Vector2 backgroundItemFirstPositionLeft = new Vector2 (-50f, 0f);
	Vector2 backgroundItemSecondPositionLeft = new Vector2 (-35.4f, 0f);
	float backgroundItemXRepositionLeft = 14.6f;

	Vector2 backgroundItemFirstPositionRight = new Vector2 (50f, 0f);
	Vector2 backgroundItemSecondPositionRight = new Vector2 (35.4f, 0f);
	float backgroundItemXRepositionRight = 14.6f;

	/// <summary>
	/// Each call instantiates new copies: 3 prefabs with pool size 4 give 12 per side, 24 in all.
	/// </summary>
	public void ComponentStart () {
		currentBackgroundItemLeft = new int[backgroundItems.Length];
		
		backgroundItemsPoolLeft = new GameObject[backgroundItems.Length, backgroundItemsPoolSize];
		for (int a = 0; a < backgroundItems.Length; a++) {
			for (int b = 0; b < backgroundItemsPoolSize; b++) {
				GameObject backgroundItem = GameObject.Instantiate (backgroundItems [a], MainController.instance.objectPoolPosition, Quaternion.identity);
				backgroundItemsPoolLeft [a, b] = backgroundItem;
			}
		}


		currentBackgroundItemRight = new int[backgroundItems.Length];
		
		backgroundItemsPoolRight = new GameObject[backgroundItems.Length, backgroundItemsPoolSize];
		for (int a = 0; a < backgroundItems.Length; a++) {
			for (int b = 0; b < backgroundItemsPoolSize; b++) {
				GameObject backgroundItem = GameObject.Instantiate (backgroundItems [a], MainController.instance.objectPoolPosition, Quaternion.identity);
				backgroundItemsPoolRight [a, b] = backgroundItem;
			}
		}

		Unfreeze ();
	}
	
	/// <summary>
	/// Only slots 0 and 1 are placed, so the pool size must be at least 2; other slots wait at the
	/// pool position.
	/// </summary>
	public void GameStart () {
		for (int a = 0; a < backgroundItems.Length; a++) {
			backgroundItemsPoolLeft [a, 0].transform.position = backgroundItemFirstPositionLeft;
			backgroundItemsPoolLeft [a, 1].transform.position = backgroundItemSecondPositionLeft;
			currentBackgroundItemLeft [a] = 1;
		}

		for (int a = 0; a < backgroundItems.Length; a++) {
			backgroundItemsPoolRight [a, 0].transform.position = backgroundItemFirstPositionRight;
			backgroundItemsPoolRight [a, 1].transform.position = backgroundItemSecondPositionRight;
			currentBackgroundItemRight [a] = 1;
		}
	}
	
	public void GameUpdate () {
		for (int a = 0; a < backgroundItems.Length; a++) {
			// When the watched item reaches x <= -50, the next slot is placed 14.6 to its right,
			// so -50.2 gives -35.6; at most one slot per prefab moves per call.
			if (backgroundItemsPoolLeft [a, currentBackgroundItemLeft [a]].transform.position.x <= -50f) {
				Vector2 backgroundItemPosition = backgroundItemsPoolLeft [a, currentBackgroundItemLeft [a]].transform.position;
				backgroundItemPosition.x += backgroundItemXRepositionLeft;
				// Advancing before the write moves the next slot, not the one that crossed; with
				// size 3 the index cycles 1, 2, 0, 1.
				currentBackgroundItemLeft[a]++;
				if (currentBackgroundItemLeft[a] >= backgroundItemsPoolSize) {
					currentBackgroundItemLeft[a] = 0;
				}
				backgroundItemsPoolLeft[a, currentBackgroundItemLeft[a]].transform.position = backgroundItemPosition;
			}
		}

		for (int a = 0; a < backgroundItems.Length; a++) {
			// Mirror of the left loop, recycling at x >= 50 and stepping 14.6 to the left.
			if (backgroundItemsPoolRight [a, currentBackgroundItemRight [a]].transform.position.x >= 50f) {
				Vector2 backgroundItemPosition = backgroundItemsPoolRight [a, currentBackgroundItemRight [a]].transform.position;
				backgroundItemPosition.x -= backgroundItemXRepositionRight;
				currentBackgroundItemRight[a]++;
				if (currentBackgroundItemRight[a] >= backgroundItemsPoolSize) {
					currentBackgroundItemRight[a] = 0;
				}
				backgroundItemsPoolRight[a, currentBackgroundItemRight[a]].transform.position = backgroundItemPosition;
			}
		}
	}

	/// <summary>
	/// Speeds are not stored; Unfreeze derives them again from sorting orders.
	/// </summary>
	public void Freeze () {
		for (int a = 0; a < backgroundItems.Length; a++) {
			for (int b = 0; b < backgroundItemsPoolSize; b++) {
				backgroundItemsPoolLeft [a, b].GetComponent <Rigidbody2D>().velocity = Vector2.zero;
			}
		}

		for (int a = 0; a < backgroundItems.Length; a++) {
			for (int b = 0; b < backgroundItemsPoolSize; b++) {
				backgroundItemsPoolRight [a, b].GetComponent <Rigidbody2D>().velocity = Vector2.zero;
			}
		}
	}

	public void Unfreeze () {
		int tempSortingOrder;
		// The highest order is taken from the prefabs rather than the instances, and it starts at
		// 0.
		int maxSortingOrder = 0;

		for (int a = 0; a < backgroundItems.Length; a++) {
			tempSortingOrder = backgroundItems[a].transform.Find ("item").GetComponent <SpriteRenderer> ().sortingOrder;
			if (tempSortingOrder > maxSortingOrder) {
				maxSortingOrder = tempSortingOrder;
			}
		}
		for (int a = 0; a < backgroundItems.Length; a++) {
			for (int b = 0; b < backgroundItemsPoolSize; b++) {
				tempSortingOrder = backgroundItemsPoolLeft [a, b].transform.Find ("item").GetComponent <SpriteRenderer> ().sortingOrder;
				// With scrollSpeed 10, order 2 and highest order 4 the item moves at 5; left items
				// get a negative x velocity.
				float tempSpeed = MainController.instance.scrollSpeed * tempSortingOrder / maxSortingOrder;
				backgroundItemsPoolLeft [a, b].GetComponent<Rigidbody2D> ().velocity = new Vector2 (-tempSpeed, 0f);
			}
		}

		for (int a = 0; a < backgroundItems.Length; a++) {
			for (int b = 0; b < backgroundItemsPoolSize; b++) {
				tempSortingOrder = backgroundItemsPoolRight [a, b].transform.Find ("item").GetComponent <SpriteRenderer> ().sortingOrder;
				float tempSpeed = MainController.instance.scrollSpeed * tempSortingOrder / maxSortingOrder;
				backgroundItemsPoolRight [a, b].GetComponent<Rigidbody2D> ().velocity = new Vector2 (tempSpeed, 0f);
			}
		}
	}

	/// <summary>
	/// Touches only the first prefab's row in both pools, setting each slot's first child to unit
	/// scale and a local y of -4.55.
	/// </summary>
	public void AdjustRemoveAds () {
		for (int a = 0; a < backgroundItemsPoolSize; a++) {
			backgroundItemsPoolLeft [0, a].transform.GetChild (0).localScale = new Vector3 (1f, 1f, 1f);
			Vector3 tempPosition = backgroundItemsPoolLeft [0, a].transform.GetChild (0).localPosition;
			tempPosition.y = -4.55f;
			backgroundItemsPoolLeft [0, a].transform.GetChild (0).localPosition = tempPosition;
		}

		for (int a = 0; a < backgroundItemsPoolSize; a++) {
			backgroundItemsPoolRight [0, a].transform.GetChild (0).localScale = new Vector3 (1f, 1f, 1f);
			Vector3 tempPosition = backgroundItemsPoolRight [0, a].transform.GetChild (0).localPosition;
			tempPosition.y = -4.55f;
			backgroundItemsPoolRight [0, a].transform.GetChild (0).localPosition = tempPosition;
		}
	}
}
