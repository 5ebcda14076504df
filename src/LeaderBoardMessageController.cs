/*
 * Hides the leaderboard message by deactivating its own game object.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderBoardMessageController : MonoBehaviour
{
    public void Disappear()
    {
        gameObject.SetActive(false);
    }
}
