using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the shared transition overlay and hides this panel once its own "Disappear to" animation
/// ends.
/// </summary>
public class CreditsPanelController : MonoBehaviour
{
    public GameObject transitionPanel;

    public void DisappearTo(string command)
    {
        Animator animator = GetComponent<Animator>();
        int transitionCommand = -1;

        switch (command)
        {
			case "back":
                transitionCommand = Constants.TRANSITION_COMMAND_CONFIG;
                animator.Play("Disappear to");
                break;
		}

		// TRANSITION_COMMAND_CONFIG makes the overlay open the config panel; any other command
		// stays -1, and the overlay then opens nothing.
		transitionPanel.GetComponent<TransitionPanelController>().transitionCommand = transitionCommand;
		transitionPanel.SetActive(true);
		transitionPanel.GetComponent<Animator>().Play("Expand");
    }

    public void DisappearToCommand()
    {
		gameObject.SetActive(false);
    }
}
