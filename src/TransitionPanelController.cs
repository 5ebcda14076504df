using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The panel sets transitionCommand before playing "Expand"; this overlay runs that command once
/// its expand animation ends, then retracts.
/// </summary>
public class TransitionPanelController : MonoBehaviour
{
    public GameObject titlePanel;
    public int transitionCommand;

    public void CallTransitionCommand()
    {
        // Commands 0 to 3 start levels 1 to 4, so command 2 starts level 3.
        switch (transitionCommand)
        {
            case 0:
                MainController.instance.NewGame(1);
                break;
            case 1:
                MainController.instance.NewGame(2);
                break;
            case 2:
                MainController.instance.NewGame(3);
                break;
            case 3:
                MainController.instance.NewGame(4);
                break;
            case 4:
                titlePanel.GetComponent<TitlePanelController>().UpdateData(MainController.instance.dataSaved.silverCount);
                titlePanel.SetActive(true);
                break;
            case 5:
                MainController.instance.HealBirds();
                break;
            case 6:
				MainController.instance.configPanel.SetActive(true);
                break;
            case 7:
                MainController.instance.creditsPanel.SetActive(true);
                break;
            case 8:
                MainController.instance.finalPanel.SetActive(true);
                break;
        }

        // Resets to -1 so that a later expand with no command set opens no panel.
        transitionCommand = -1;
        GetComponent<Animator>().Play("Retract");
    }

    /// <summary>
    /// Runs at the end of "Retract" and hides the overlay until the next transition.
    /// </summary>
    public void AfterRetract()
    {
        gameObject.SetActive(false);
    }
}
