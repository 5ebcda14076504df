using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
#if UNITY_ADS
using UnityEngine.Advertisements;
#endif 

public class LoseGamePanelController : MonoBehaviour
{
    public GameObject transitionPanel;
    public GameObject shopPanel;
    public GameObject birdDeadLeft;
    public GameObject birdDeadRight;
    public GameObject starsLeft;
    public GameObject starsRight;
    public Text silverCountText;
    public Text heartCountText;
    public Text bestCountText;
    public Text respawnCountText;
	public Button respawnButton;
    public Slider respawnSlider;
    public float respawnTime;
    public GameObject audioControl;
    private float respawnTimeLeft;
    public GameObject healMessage;
    public bool stopRespawnTime = true;

    public void UpdateData(int silver, int heart, int best, int respawn)
    {
        silverCountText.text = silver.ToString();
        heartCountText.text = heart.ToString();
        bestCountText.text = best.ToString();
        respawnCountText.text = respawn.ToString();
    }

    public void DisappearTo(string command)
    {
        stopRespawnTime = true;
        Animator animator = GetComponent<Animator>();
        int transitionCommand = -1;

        switch (command)
        {
            case "back":
                MainController.instance.SaveDataWithLeaderBoards();
                transitionCommand = Constants.TRANSITION_COMMAND_BACK_INIT_PANEL;
                if (respawnSlider.value > 0)
                {
                    animator.Play("Disappear heal to");
                    birdDeadLeft.GetComponent<Animator>().Play("Disappear damage");
                    birdDeadRight.GetComponent<Animator>().Play("Disappear damage");
                }
                else
                {
                    animator.Play("Disappear best to");
                    birdDeadLeft.GetComponent<Animator>().Play("Disappear dead");
                    birdDeadRight.GetComponent<Animator>().Play("Disappear dead");
                }
                break;
            case "replay":
                MainController.instance.SaveDataWithLeaderBoards();
                switch (MainController.instance.currentGameLevel)
                {
                    case Constants.GAME_LEVEL_EASY:
                        transitionCommand = Constants.TRANSITION_COMMAND_NEW_GAME_EASY;
                        break;
                    case Constants.GAME_LEVEL_NORMAL:
                        transitionCommand = Constants.TRANSITION_COMMAND_NEW_GAME_NORMAL;
                        break;
                    case Constants.GAME_LEVEL_HARD:
                        transitionCommand = Constants.TRANSITION_COMMAND_NEW_GAME_HARD;
                        break;
                    case Constants.GAME_LEVEL_ENDLESS:
                        transitionCommand = Constants.TRANSITION_COMMAND_NEW_GAME_ENDLESS;
                        break;
                }
                if (respawnSlider.value > 0)
                {
                    animator.Play("Disappear heal to");
                    birdDeadLeft.GetComponent<Animator>().Play("Disappear damage");
                    birdDeadRight.GetComponent<Animator>().Play("Disappear damage");
                }
                else
                {
                    animator.Play("Disappear best to");
                    birdDeadLeft.GetComponent<Animator>().Play("Disappear dead");
                    birdDeadRight.GetComponent<Animator>().Play("Disappear dead");
                }
                break;
			case "heal birds":
				respawnButton.enabled = true;
				transitionCommand = Constants.TRANSITION_COMMAND_HEAL_BIRDS;
				animator.Play("Disappear heal to");
                birdDeadLeft.GetComponent<Animator>().Play("Disappear fly");
                birdDeadRight.GetComponent<Animator>().Play("Disappear fly");
				break;
        }

        transitionPanel.GetComponent<TransitionPanelController>().transitionCommand = transitionCommand;
        transitionPanel.SetActive(true);
        transitionPanel.GetComponent<Animator>().Play("Expand");
    }

    public void DisappearToCommand()
    {
        birdDeadLeft.SetActive(false);
        birdDeadRight.SetActive(false);
        gameObject.SetActive(false);
    }

    public void StartRespawnCount()
    {
        respawnButton.enabled = true;
        stopRespawnTime = false;
        respawnSlider.value = 1;
        respawnTimeLeft = respawnTime;
        audioControl.GetComponent<AudioController>().TransitionToMusic(audioControl.GetComponent<AudioController>().healMusic, 1);
    }

    private void Update()
    {
        if (!stopRespawnTime && respawnSlider.value > 0)
        {
            respawnTimeLeft -= Time.deltaTime;
            respawnSlider.value = respawnTimeLeft / respawnTime;
        }
    }

    public void DisappearHealBirdsAppearBest()
    {
        if (respawnSlider.value > 0)
            return;

        GetComponent<Animator>().Play("Disappear heal birds appear best");
        birdDeadLeft.GetComponent<Animator>().Play("Damage to dead");
        birdDeadRight.GetComponent<Animator>().Play("Damage to dead");
        audioControl.GetComponent<AudioController>().TransitionToMusic(audioControl.GetComponent<AudioController>().gameOverMusic, 1);
    }

    public void OpenShop()
    {
        stopRespawnTime = true;
        shopPanel.SetActive(true);
    }

    public void CloseShop()
    {
        stopRespawnTime = false;
        shopPanel.SetActive(false);
    }

    public void HealBirds()
    {
        if (respawnSlider.value <= 0)
            return;

        stopRespawnTime = true;
        if (MainController.instance.dataSaved.silverCount >= MainController.instance.respawnCount)
        {
            birdDeadLeft.GetComponent<Animator>().Play("Fly");
            birdDeadRight.GetComponent<Animator>().Play("Fly");
            starsLeft.SetActive(true);
            starsRight.SetActive(true);
            respawnButton.enabled = false;
            MainController.instance.dataSaved.silverCount -= MainController.instance.respawnCount;
            MainController.instance.SaveData();
            audioControl.GetComponent<AudioController>().StopAllMusic();
            audioControl.GetComponent<AudioController>().PlayHealSound();
            respawnCountText.text = "0";
            silverCountText.text = MainController.instance.dataSaved.silverCount.ToString();
            StartCoroutine("HealBirdsDisappearTo");
        }
        else
        {
			audioControl.GetComponent<AudioController>().PlayButtonBlockSound();
            healMessage.SetActive(true);
        }
    }

    private IEnumerator HealBirdsDisappearTo()
    {
        yield return new WaitForSeconds(2);

        starsLeft.SetActive(false);
        starsRight.SetActive(false);
        
        DisappearTo("heal birds");
    }

    public void Appear()
    {
        birdDeadLeft.SetActive(true);
        birdDeadRight.SetActive(true);
    }
}
