using UnityEngine;
using UnityEngine.UI;
#if UNITY_ADS
using UnityEngine.Advertisements;
#endif 

public class TitlePanelController : MonoBehaviour
{
    public GameObject transitionPanel;
    public GameObject audioControl;
    public Text silverHeartCount;

    public void DisappearTo(string command)
    {
        Animator animator = GetComponent<Animator>();
        int transitionCommand = -1;

		switch (command)
		{
			case "easy game":
				transitionCommand = Constants.TRANSITION_COMMAND_NEW_GAME_EASY;
				animator.Play("Play level with title disappear to");
				break;
			case "normal game":
				transitionCommand = Constants.TRANSITION_COMMAND_NEW_GAME_NORMAL;
				animator.Play("Play level with title disappear to");
				break;
			case "hard game":
				transitionCommand = Constants.TRANSITION_COMMAND_NEW_GAME_HARD;
				animator.Play("Play level with title disappear to");
				break;
			case "endless game":
				transitionCommand = Constants.TRANSITION_COMMAND_NEW_GAME_ENDLESS;
				animator.Play("Play level with title disappear to");
				break;
			case "config":
				transitionCommand = Constants.TRANSITION_COMMAND_CONFIG;
				animator.Play("Title disappear to");
				break;
		}

		transitionPanel.GetComponent<TransitionPanelController>().transitionCommand = transitionCommand;
		transitionPanel.SetActive(true);
		transitionPanel.GetComponent<Animator>().Play("Expand");

    }

    public void DisappearToCommand()
    {
        gameObject.SetActive(false);
    }

    public void UpdateData(int silverCount)
    {
        silverHeartCount.text = silverCount.ToString();
    }

    public void PlayTitleMusic()
    {
        audioControl.GetComponent<AudioController>().TransitionToMusic(audioControl.GetComponent<AudioController>().titleMusic, 1);
    }
}
