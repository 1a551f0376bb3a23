using UnityEngine;

/// <summary>
/// Offers the save-me panel when the level fails; saving respawns the bike at the last checkpoint.
/// </summary>
public class SaveMeScript : MonoBehaviour
{
    public GameObject saveMePanel;

    private void OnEnable()
    {
        _EventManager.LevelFail += OnLevelFail;
    }

    private void OnDisable()
    {
        _EventManager.LevelFail -= OnLevelFail;
    }

    void OnLevelFail()
    {
        saveMePanel.SetActive(true);
    }

    public void OnSaveMeButtonClick()
    {
        _SoundManager.instance.PlayButtonClickSound();
        _GameManager.instance.SaveMe();
        saveMePanel.SetActive(false);
    }
}
