/*
 * Serializable player totals and flags, all starting at zero or false.
 */
using UnityEngine;

[System.Serializable]
public class PlayerData {
	public long allCollected = 0;
	public int best = 0;
	public int silverCount = 0;
	public bool removeAds = false;
}
