using UnityEngine;

public class SaveMeScript : MonoBehaviour
{
    public GameObject saveMePanel;
}
