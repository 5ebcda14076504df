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
				transitionCommand = 0;
				animator.Play("Play level with title disappear to");
				break;
			case "normal game":
				transitionCommand = 1;
				animator.Play("Play level with title disappear to");
				break;
			case "hard game":
				transitionCommand = 2;
				animator.Play("Play level with title disappear to");
				break;
			case "endless game":
				transitionCommand = 3;
				animator.Play("Play level with title disappear to");
				break;
			case "config":
				transitionCommand = 6;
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
