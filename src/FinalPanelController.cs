/*
 * Hides the final panel with its own animation and opens the transition overlay set to return to
 * the title panel. The overlay later runs that command and hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinalPanelController : MonoBehaviour
{
    public GameObject transitionPanel;

    public void DisappearTo()
    {
        GetComponent<Animator>().Play("Disappear to");

		// The overlay reopens the title panel with the current silver count.
		transitionPanel.GetComponent<TransitionPanelController>().transitionCommand = Constants.TRANSITION_COMMAND_BACK_INIT_PANEL;
		transitionPanel.SetActive(true);
		transitionPanel.GetComponent<Animator>().Play("Expand");
    }

    public void DisappearToCommand()
    {
        gameObject.SetActive(false);
    }
}
