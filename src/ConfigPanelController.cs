/*
 * Drives a settings panel whose two toggles mirror a PlayerConfig. Toggle changes are written into
 * MainController's saved config, saved, then pushed to the AudioController on audioControl.
 * Leaving the panel hands a transition command to the transition panel and expands it, while this
 * panel plays its own exit animation and is deactivated through DisappearToCommand.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfigPanelController : MonoBehaviour 
{
	public GameObject transitionPanel;
	public GameObject audioControl;

	public Toggle activeMusic;
	public Toggle activeSound;

	public void DisappearTo( string command )
	{
		Animator animator = GetComponent<Animator>();
		// Stays -1 for any command other than "back" or "credits"; in that case this panel plays
		// no animation, but the transition panel is still shown and expanded.
		int transitionCommand = -1;
		switch( command )
		{
			case "back":			
				transitionCommand = Constants.TRANSITION_COMMAND_BACK_INIT_PANEL;
				animator.Play("Disappear to");			
				break;
			case "credits":			
				transitionCommand = Constants.TRANSITION_COMMAND_CREDITS;
				animator.Play("Disappear to");			
				break;
		}

		transitionPanel.GetComponent<TransitionPanelController>().transitionCommand = transitionCommand;
		transitionPanel.SetActive( true );
		transitionPanel.GetComponent<Animator>().Play("Expand");
	}

	/// <summary>
	/// Only hides this panel; the transition panel was already set up in DisappearTo.
	/// </summary>
	public void DisappearToCommand()
	{
		gameObject.SetActive( false );
	}

	public void UpdateConfig( PlayerConfig config )
	{
		activeMusic.isOn = config.activeMusic;
		activeSound.isOn = config.activeSound;
	}

	public void ChangeActiveMusic()
	{
		// The saved config is updated and saved before the audio controller reads the flag back
		// from it.
		MainController.instance.configSaved.activeMusic = activeMusic.isOn;
		MainController.instance.SaveConfig();

		audioControl.GetComponent<AudioController>().activeMusic = MainController.instance.configSaved.activeMusic;
		audioControl.GetComponent<AudioController>().UpdateMusic();
	}

	public void ChangeActiveSound()
	{
		MainController.instance.configSaved.activeSound= activeSound.isOn;

		audioControl.GetComponent<AudioController>().activeSound = MainController.instance.configSaved.activeSound;
		MainController.instance.SaveConfig();

		audioControl.GetComponent<AudioController>().activeSound = MainController.instance.configSaved.activeSound;
		audioControl.GetComponent<AudioController>().UpdateSound();
	}
}
