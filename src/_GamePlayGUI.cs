/*
 * Controls the in-level panels: HUD, pause, fail and complete. While enabled, it listens for the
 * level-complete event. Completion and failure both grow a panel from zero scale over half a
 * second, then freeze time after 0.75 seconds. Completion also advances the stored level, pays
 * coins from the remaining timer and submits a score. The buttons load scene 0 or 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class _GamePlayGUI : MonoBehaviour
{
    [Header("Game Play Panels")]
    public GameObject HUD_Panel;

    public GameObject LevelFailPanel;
    public GameObject LevelCompletePanel;
    public GameObject PausePanel;

    [Header("Level Complete UI")]
    public Text timeBasedRewardText;

    public Text clearBonusText;
    public Text totalCashText;

    public static _GamePlayGUI Instance;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        HUD_Panel.SetActive(true);
        Time.timeScale = 1f;
    }

    private void OnEnable()
    {
        _EventManager.LevelComplete += OnLevelComplete;
    }

    private void OnDisable()
    {
        _EventManager.LevelComplete -= OnLevelComplete;
    }

    public void OnLevelComplete()
    {
        AdsManager.instance.ShowAd();

        HUD_Panel.SetActive(false);
        // Starts at zero scale so DOScale can grow it to full size over 0.5 seconds.
        LevelCompletePanel.transform.localScale = new Vector3(0, 0, 0);
        LevelCompletePanel.SetActive(true);
        LevelCompletePanel.transform.DOScale(Vector3.one, 0.5f);
        UpdateLevel();

        // Reads the remaining seconds from an active _Levels. Each second pays 10 coins, plus a
        // flat 500: e.g. 30 seconds left gives 800.
        int timeBonus = FindObjectOfType<_Levels>().Timer;
        print("Remaining Time: " + timeBonus);

        timeBasedRewardText.text = "Time Bonus: " + (timeBonus * 10);
        clearBonusText.text = "Level Clear Bonus: " + 500;

        totalCashText.text = "Total Bonus: " + (timeBonus * 10 + 500);

        _DataManager.instance.TotalCoins += (timeBonus * 10 + 500);
        // The score submitted is twice the new coin total.
        GoogleGameCenter.Instance.OnGPSSubmitScoreClicked(_DataManager.instance.TotalCoins * 2);

        // Delayed so the scale tween, which runs on scaled time, finishes before timeScale drops
        // to 0.
        Invoke("PauseTimeScale", 0.75f);
    }

    void UpdateLevel()
    {
        // The achievement checks use the index before advancing; index 9 is the tenth level.
        if (_DataManager.instance.CurrentActiveLevel == 5)
        {
            GoogleGameCenter.unlockAchievement("<ACHIEVEMENT_ID_LEVEL_5>");
        }
        else if (_DataManager.instance.CurrentActiveLevel == 9)
        {
            GoogleGameCenter.unlockAchievement("<ACHIEVEMENT_ID_LEVEL_10_A>");
            GoogleGameCenter.unlockAchievement("<ACHIEVEMENT_ID_LEVEL_10_B>");
            GoogleGameCenter.unlockAchievement("<ACHIEVEMENT_ID_LEVEL_10_C>");
        }

        // Index wraps after the tenth level: 9 becomes 0.
        _DataManager.instance.CurrentActiveLevel = (_DataManager.instance.CurrentActiveLevel + 1) % 10;
        print("Level Complete, Updating Level:  " + _DataManager.instance.CurrentActiveLevel);

        // The unlocked count only grows: finishing index 3 moves the index to 4, which raises the
        // count to 4 if it was lower. After wrapping to 0, the count stays unchanged.
        if (_DataManager.instance.TotalUnlockedLevels <= _DataManager.instance.CurrentActiveLevel)
        {
            _DataManager.instance.TotalUnlockedLevels = _DataManager.instance.CurrentActiveLevel;
        }
    }

    void PauseTimeScale()
    {
        Time.timeScale = 0;
    }

    public void OnLevelFailed()
    {
        AdsManager.instance.ShowAd();

        HUD_Panel.SetActive(false);
        LevelFailPanel.transform.localScale = new Vector3(0, 0, 0);
        LevelFailPanel.SetActive(true);
        LevelFailPanel.transform.DOScale(Vector3.one, 0.5f);

        Invoke("PauseTimeScale", 0.75f);
    }

    public void OnGamePause()
    {
        _SoundManager.instance.PlayButtonClickSound();
        // Toggles pause; time stays frozen while the panel is open.
        if (!PausePanel.activeSelf)
        {
            AdsManager.instance.ShowInterstitial();
            PausePanel.SetActive(true);
            Time.timeScale = 0;
        }
        else if (PausePanel.activeSelf)
        {
            PausePanel.SetActive(false);
            Time.timeScale = 1;
        }
    }

    public void OnHomeButtonClick()
    {
        AdsManager.instance.ShowAd();
		_SoundManager.instance.PlayButtonClickSound();
		SceneManager.LoadScene(0);
	}

	public void OnNextButtonClick()
	{
		_SoundManager.instance.PlayButtonClickSound();
        AdsManager.instance.ShowInterstitial();
        // Loads scene 1 with the already advanced level index; Replay steps the index back first.
        SceneManager.LoadScene(1);
	}

	public void OnReplayButtonClick()
	{
        // Steps back one level because UpdateLevel already advanced it on completion; from 0 this
        // gives 9.
        _DataManager.instance.CurrentActiveLevel = (_DataManager.instance.CurrentActiveLevel + 9) % 10;
		_SoundManager.instance.PlayButtonClickSound();
        AdsManager.instance.ShowInterstitial();
        SceneManager.LoadScene(1);
	}

	public void OnRestartButtonClick()
	{
		_SoundManager.instance.PlayButtonClickSound();
        AdsManager.instance.ShowAd();
        // Keeps the current index, so after a failure the same level loads again.
        SceneManager.LoadScene(1);
    }
}
