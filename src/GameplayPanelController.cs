/*
 * Shows the gameplay heart counters, and hides the per-level heart panel for endless games while
 * keeping it visible for easy, normal and hard.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayPanelController : MonoBehaviour
{
    public Text heartCountText;
    public Text heartLevelCount;
    public GameObject heartsLevelPanel;

    public void NewGame(int level)
    {
        // Any level outside these four leaves the panel's active state unchanged.
        switch (level)
        {
            case Constants.GAME_LEVEL_EASY:
            case Constants.GAME_LEVEL_NORMAL:
            case Constants.GAME_LEVEL_HARD:
                heartsLevelPanel.SetActive(true);
                break;
            case Constants.GAME_LEVEL_ENDLESS:
                heartsLevelPanel.SetActive(false);
                break;
        }
    }

    public void UpdateHeartCount(int count, int countLevel)
    {
        heartCountText.text = count.ToString();
        heartLevelCount.text = countLevel.ToString();
    }
}
