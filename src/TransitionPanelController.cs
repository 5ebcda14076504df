/*
 * Runs the command another panel stored in transitionCommand, then retracts the overlay. Panels
 * set the field, activate this object and play Expand. CallTransitionCommand then starts a game,
 * reopens the title, config, credits or final panel, or heals the birds. AfterRetract deactivates
 * the overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class TransitionPanelController : MonoBehaviour
{
    public GameObject titlePanel;
    /// <summary>
    /// -1 means no command: it matches no case, so only the Retract animation plays.
    /// </summary>
    public int transitionCommand;

    public void CallTransitionCommand()
    {
        switch (transitionCommand)
        {
            case Constants.TRANSITION_COMMAND_NEW_GAME_EASY:
                MainController.instance.NewGame(Constants.GAME_LEVEL_EASY);
                break;
            case Constants.TRANSITION_COMMAND_NEW_GAME_NORMAL:
                MainController.instance.NewGame(Constants.GAME_LEVEL_NORMAL);
                break;
            case Constants.TRANSITION_COMMAND_NEW_GAME_HARD:
                MainController.instance.NewGame(Constants.GAME_LEVEL_HARD);
                break;
            case Constants.TRANSITION_COMMAND_NEW_GAME_ENDLESS:
                MainController.instance.NewGame(Constants.GAME_LEVEL_ENDLESS);
                break;
            case Constants.TRANSITION_COMMAND_BACK_INIT_PANEL:
                titlePanel.GetComponent<TitlePanelController>().UpdateData(MainController.instance.dataSaved.silverCount);
                titlePanel.SetActive(true);
                break;
            case Constants.TRANSITION_COMMAND_HEAL_BIRDS:
                MainController.instance.HealBirds();
                break;
            case Constants.TRANSITION_COMMAND_CONFIG:
				MainController.instance.configPanel.SetActive(true);
                break;
            case Constants.TRANSITION_COMMAND_CREDITS:
                MainController.instance.creditsPanel.SetActive(true);
                break;
            case Constants.TRANSITION_COMMAND_FINAL:
                MainController.instance.finalPanel.SetActive(true);
                break;
        }

        // Resetting to -1 makes a later run of this method without a fresh command do nothing but
        // retract.
        transitionCommand = -1;
        GetComponent<Animator>().Play("Retract");
    }

    public void AfterRetract()
    {
        gameObject.SetActive(false);
    }
}
