/*
 * Counts the level timer down once a second, showing minutes and seconds. At zero it stops, hides
 * the save-me panel and reports a level failure.
 */
using UnityEngine.UI;
using UnityEngine;

public class _Levels : MonoBehaviour
{
    public int Timer = 0;
    public Text timerText;

    private void Start()
    {
        InvokeRepeating("UpdateTimer", 1f, 1f);
    }

    void UpdateTimer()
    {
        if (Timer > 0)
        {
            Timer--;

            // Pads single-digit seconds: 65 shows "1 : 05", while 75 shows "1 : 15".
            if ((Timer % 60) > 9)
            {
                timerText.text = (Timer / 60) + " : " + (Timer % 60);
            }
            else
            {
                timerText.text = (Timer / 60) + " : 0" + (Timer % 60);
            }
        }
        else
        {
            print("Timer Over");
            CancelInvoke("UpdateTimer");
            FindObjectOfType<SaveMeScript>().saveMePanel.SetActive(false);
            _GamePlayGUI.Instance.OnLevelFailed();
        }
    }
}
