/*
 * Hides the heal message and clears the lose panel's stopRespawnTime flag so its respawn countdown
 * resumes.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealMessageController : MonoBehaviour
{
    public GameObject loseGamePanel;

    public void Disappear()
    {
        gameObject.SetActive(false);
        loseGamePanel.GetComponent<LoseGamePanelController>().stopRespawnTime = false;
    }
}
