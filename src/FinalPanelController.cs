using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hides this panel behind the transition overlay and returns to the title screen.
/// </summary>
public class FinalPanelController : MonoBehaviour
{
    public GameObject transitionPanel;

    public void DisappearTo()
    {
        // Command 4 makes the overlay reopen the title panel with the current silver count.
        int transitionCommand = 4;
        GetComponent<Animator>().Play("Disappear to");

		transitionPanel.GetComponent<TransitionPanelController>().transitionCommand = transitionCommand;
		transitionPanel.SetActive(true);
		transitionPanel.GetComponent<Animator>().Play("Expand");
    }

    public void DisappearToCommand()
    {
        gameObject.SetActive(false);
    }
}
