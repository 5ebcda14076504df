/*
 * Deactivates its own game object when Disappear is called.
 */
using UnityEngine;

public class BirdStarsController : MonoBehaviour 
{
	public void Disappear()
	{
		gameObject.SetActive( false );
	}
}
