/*
 * Serializable pair of flags for whether music and sound are active.
 */
using UnityEngine;

[System.Serializable]
public class PlayerConfig {
	public bool activeMusic;
	public bool activeSound;
}
