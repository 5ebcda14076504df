/*
 * Passes the given URL straight to Application.OpenURL when asked.
 */
using UnityEngine;

public class ButtonUrlController : MonoBehaviour 
{
	public void OpenUrl( string url )
	{
		Application.OpenURL( url );
	}
}
