/*
 * Scrolls one pool of background items leftward and recycles it, as the left half of
 * LevelController does. ComponentStart instantiates backgroundItemsPoolSize copies per prefab at
 * its own pool position (0, -100) and sets each copy's speed once. GameStart places slots 0 and 1,
 * and GameUpdate moves the next slot 14.6 to the right of the watched item once that item reaches
 * x <= -50. Nothing here stops the items, so velocities stay as set at creation.
 */
using UnityEngine;

public class LevelLeftController : MonoBehaviour {
	public GameObject[] backgroundItems;
	public int backgroundItemsPoolSize;
	
	/// <summary>
	/// Indexed by prefab and slot; each row's slots form a ring that GameUpdate walks.
	/// </summary>
	public GameObject[,] backgroundItemsPool;
	int[] currentBackgroundItem;

	Vector2 objectPoolPosition = new Vector2 (0f, -100f);
	Vector2 backgroundItemFirstPosition = new Vector2 (-50f, 0f);
	Vector2 backgroundItemSecondPosition = new Vector2 (-35.4f, 0f);
	float backgroundItemXReposition = 14.6f;

	public void ComponentStart () {
		int tempSortingOrder;
		int maxSortingOrder = 0;

		for (int a = 0; a < backgroundItems.Length; a++) {
			tempSortingOrder = backgroundItems[a].transform.Find ("item").GetComponent <SpriteRenderer> ().sortingOrder;
			if (tempSortingOrder > maxSortingOrder) {
				maxSortingOrder = tempSortingOrder;
			}
		}

		currentBackgroundItem = new int[backgroundItems.Length];
		
		backgroundItemsPool = new GameObject[backgroundItems.Length, backgroundItemsPoolSize];
		for (int a = 0; a < backgroundItems.Length; a++) {
			for (int b = 0; b < backgroundItemsPoolSize; b++) {
				GameObject backgroundItem = GameObject.Instantiate (backgroundItems [a], objectPoolPosition, Quaternion.identity);
				tempSortingOrder = backgroundItem.transform.Find ("item").GetComponent <SpriteRenderer> ().sortingOrder;
				// Speed is computed once per instance: scrollSpeed 10, order 3 and highest order 6
				// give 5, applied toward negative x.
				float tempSpeed = MainController.instance.scrollSpeed * tempSortingOrder / maxSortingOrder;
				backgroundItem.GetComponent<Rigidbody2D> ().velocity = new Vector2 (-tempSpeed, 0f);
				backgroundItemsPool [a, b] = backgroundItem;
			}
		}
	}
	
	public void GameStart () {
		for (int a = 0; a < backgroundItems.Length; a++) {
			backgroundItemsPool [a, 0].transform.position = backgroundItemFirstPosition;
			backgroundItemsPool [a, 1].transform.position = backgroundItemSecondPosition;
			// Slot 1 becomes the watched slot, so the pool size must be at least 2.
			currentBackgroundItem [a] = 1;
		}
	}
	
	public void GameUpdate () {
		for (int a = 0; a < backgroundItems.Length; a++) {
			if (backgroundItemsPool [a, currentBackgroundItem [a]].transform.position.x <= -50f) {
				Vector2 backgroundItemPosition = backgroundItemsPool [a, currentBackgroundItem [a]].transform.position;
				backgroundItemPosition.x += backgroundItemXReposition;
				currentBackgroundItem[a]++;
				if (currentBackgroundItem[a] >= backgroundItemsPoolSize) {
					currentBackgroundItem[a] = 0;
				}
				backgroundItemsPool[a, currentBackgroundItem[a]].transform.position = backgroundItemPosition;
			}
		}
	}
}
