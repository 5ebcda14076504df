using UnityEngine;

/// <summary>
/// Starts the game and joins its parts: loads the saved config and data, starts the controllers and
/// runs them each frame while in play, and moves between title, play, lose and win.
/// </summary>
public class MainController : MonoBehaviour {
    public static MainController instance;

    public int state = Constants.GAME_STATE_NONE;
    public int currentGameLevel = Constants.GAME_LEVEL_NONE;
    public float scrollSpeed;
    public Vector2 objectPoolPosition;
    // Silver hearts that one heal costs.
    public int respawnCount;
    // Hearts to collect to win levels 1 to 3.
    public int[] levelHearts;

    public GameObject birdLeft;
    public GameObject birdRight;
    public GameObject audioControl;
    public GameObject levelControl;
    public GameObject obstacleControl;
    public GameObject inputControl;
    public GameObject titlePanel;
    public GameObject gameplayPanel;
    public GameObject loseGamePanel;
    public GameObject configPanel;
    public GameObject creditsPanel;
    public GameObject finalPanel;
    public GameObject transitionPanel;
    public GameObject leaderBoardMessage;
    public GameObject googleAds;

    public PlayerData dataSaved;
    public PlayerConfig configSaved;

    int heartCount;
    int heartLevelCount;

    void Awake () {
        instance = this;
    }

    /// <summary>
    /// On a first run there is no saved config, and music and sound start on.
    /// </summary>
    void Start () {
        if(PlayerPrefs.HasKey("config"))
            configSaved = JsonUtility.FromJson<PlayerConfig>(PlayerPrefs.GetString("config"));
        else {
            configSaved = new PlayerConfig();
            configSaved.activeMusic = true;
            configSaved.activeSound = true;
        }
        if(PlayerPrefs.HasKey("data"))
            dataSaved = JsonUtility.FromJson<PlayerData>(PlayerPrefs.GetString("data"));
        else
            dataSaved = new PlayerData();

        AudioController audioController = audioControl.GetComponent<AudioController>();
        audioController.activeMusic = configSaved.activeMusic;
        audioController.activeSound = configSaved.activeSound;
        configPanel.GetComponent<ConfigPanelController>().UpdateConfig(configSaved);

        birdLeft.GetComponent<BirdController>().ComponentStart();
        birdRight.GetComponent<BirdController>().ComponentStart();
        levelControl.GetComponent<LevelController>().ComponentStart();
        obstacleControl.GetComponent<ObstacleController>().ComponentStart();
        birdLeft.GetComponent<BirdController>().Freeze();
        birdRight.GetComponent<BirdController>().Freeze();

        if(dataSaved.removeAds)
            levelControl.GetComponent<LevelController>().AdjustRemoveAds();
        else
            googleAds.GetComponent<GoogleAds>().RequestBanner();

        titlePanel.GetComponent<TitlePanelController>().UpdateData(dataSaved.silverCount);
        titlePanel.SetActive(true);
        audioController.PlayTitleMusic();
        state = Constants.GAME_STATE_INIT;
    }

    void Update () {
        if(state != Constants.GAME_STATE_PLAY)
            return;
        inputControl.GetComponent<InputController>().GameUpdate();
        levelControl.GetComponent<LevelController>().GameUpdate();
        obstacleControl.GetComponent<ObstacleController>().GameUpdate();
    }

    public void NewGame (int level) {
        currentGameLevel = level;
        heartCount = 0;
        heartLevelCount = level <= Constants.GAME_LEVEL_HARD ? levelHearts[level - 1] : 0;
        gameplayPanel.GetComponent<GameplayPanelController>().NewGame(level);
        obstacleControl.GetComponent<ObstacleController>().SetObstacleLevel(level);
        levelControl.GetComponent<LevelController>().GameStart();
        HealBirds();
    }

    /// <summary>
    /// Goes on with the run as it was: counts are kept, birds and obstacles start again.
    /// </summary>
    public void HealBirds () {
        gameplayPanel.SetActive(true);
        gameplayPanel.GetComponent<GameplayPanelController>().UpdateHeartCount(heartCount, heartLevelCount);
        obstacleControl.GetComponent<ObstacleController>().GameStart();
        obstacleControl.GetComponent<ObstacleController>().Unfreeze();
        levelControl.GetComponent<LevelController>().Unfreeze();
        birdLeft.GetComponent<BirdController>().Reset();
        birdLeft.GetComponent<BirdController>().Unfreeze();
        birdRight.GetComponent<BirdController>().Reset();
        birdRight.GetComponent<BirdController>().Unfreeze();
        inputControl.GetComponent<InputController>().pauseButton.gameObject.SetActive(true);
        audioControl.GetComponent<AudioController>().PlayPlayMusic();
        state = Constants.GAME_STATE_PLAY;
    }

    /// <summary>
    /// Levels 1 to 3 are won when their last heart is collected; endless has no end.
    /// </summary>
    public void CollectHeart (GameObject heart) {
        heart.transform.position = objectPoolPosition;
        heartCount++;
        dataSaved.allCollected++;
        dataSaved.silverCount++;
        if(currentGameLevel <= Constants.GAME_LEVEL_HARD)
            heartLevelCount--;
        audioControl.GetComponent<AudioController>().PlayHeartSound();
        gameplayPanel.GetComponent<GameplayPanelController>().UpdateHeartCount(heartCount, heartLevelCount);
        if(currentGameLevel > Constants.GAME_LEVEL_HARD || heartLevelCount > 0)
            return;

        state = Constants.GAME_STATE_WIN;
        StopRun();
        audioControl.GetComponent<AudioController>().TransitionToMusic(audioControl.GetComponent<AudioController>().finalMusic, 1);
        transitionPanel.GetComponent<TransitionPanelController>().transitionCommand = Constants.TRANSITION_COMMAND_FINAL;
        transitionPanel.SetActive(true);
        transitionPanel.GetComponent<Animator>().Play("Expand");
    }

    /// <summary>
    /// BirdController has set the state to LOSE before calling this.
    /// </summary>
    public void LoseGame () {
        StopRun();
        LoseGamePanelController loseGame = loseGamePanel.GetComponent<LoseGamePanelController>();
        loseGamePanel.SetActive(true);
        loseGame.UpdateData(dataSaved.silverCount, heartCount, dataSaved.best, respawnCount);
        loseGame.Appear();
        loseGame.StartRespawnCount();
    }

    /// <summary>
    /// Freezes the world, hides the gameplay panel and keeps the best count.
    /// </summary>
    void StopRun () {
        birdLeft.GetComponent<BirdController>().Freeze();
        birdRight.GetComponent<BirdController>().Freeze();
        obstacleControl.GetComponent<ObstacleController>().Freeze();
        levelControl.GetComponent<LevelController>().Freeze();
        gameplayPanel.SetActive(false);
        dataSaved.best = Mathf.Max(dataSaved.best, heartCount);
        SaveData();
    }

    public void SaveConfig () {
        PlayerPrefs.SetString("config", JsonUtility.ToJson(configSaved));
        PlayerPrefs.Save();
    }

    public void SaveData () {
        PlayerPrefs.SetString("data", JsonUtility.ToJson(dataSaved));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The leaderboard message tells the player when the best count could not be posted.
    /// </summary>
    public void SaveDataWithLeaderBoards () {
        SaveData();
        Social.ReportScore(dataSaved.best, "best", success => {
            if(!success)
                leaderBoardMessage.SetActive(true);
        });
    }
}
