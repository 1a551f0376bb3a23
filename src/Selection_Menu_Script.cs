/*
 * Drives the menu that switches between the character and level selection panels, then shows a
 * timed loading bar. Choosing a level stores it, shows an ad and opens the loading panel. Update
 * then fills the bar over six seconds. Once the bar passes 75 percent, Update starts an
 * asynchronous scene load a single time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class Selection_Menu_Script : MonoBehaviour
{
    public GameObject _CharacterSelection;
    public GameObject _LevelSelectionPanel;
    public GameObject _LoadingPanel;

    public Image loadingImage;
    public Text loadingText;

    float progress;
    int nextLevel;
    bool isLoadingDone;

    void Start()
    {
        Time.timeScale = 1;
        _CharacterSelection.SetActive(true);
        GoogleGameCenter.unlockAchievement("<ACHIEVEMENT_ID_FIRST_START>");
    }

    public void OnLoadLevelButtonClick(int level)
    {
        _SoundManager.instance.PlayButtonClickSound();

        AdsManager.instance.ShowAd();
        _DataManager.instance.CurrentActiveLevel = level;
        // The scene loaded is always build index 1; the chosen level travels through the data
        // manager.
        nextLevel = 1;
        _LoadingPanel.SetActive(true);
    }

    void Update()
    {
        if (!_LoadingPanel.activeSelf)
        {
            return;
        }

        if (progress < 1)
        {
            // Adds one sixth per second, so 0.75 is reached after about 4.5 seconds and 1 after 6;
            // the else clamps any overshoot.
            progress += Time.deltaTime / 6f;
        }
        else
        {
            progress = 1;
        }
        loadingImage.fillAmount = progress;
        loadingText.text = (progress * 100).ToString("F1");

        if (progress > 0.75f && !isLoadingDone)
        {
            // Set before starting the load so later frames above 0.75 don't start it again.
            isLoadingDone = true;
            StartCoroutine(LoadScene(nextLevel));
        }
    }

    IEnumerator LoadScene(int level)
    {
        SceneManager.LoadSceneAsync(level);
        yield return null;
    }

    public void OnBackButtonClick()
    {
        _SoundManager.instance.PlayButtonClickSound();
        AdsManager.instance.ShowInterstitial();
        _LevelSelectionPanel.SetActive(false);
        _CharacterSelection.SetActive(true);
    }

    public void OnNextButtonClick()
    {
        _SoundManager.instance.PlayButtonClickSound();
        _LevelSelectionPanel.SetActive(true);
        _CharacterSelection.SetActive(false);
    }
}
