/*
 * On Awake, activates the scene player object at the stored bike index and places it at the spawn
 * point. SaveMe later reactivates that same object at the last checkpoint, with identity rotation
 * and speed zeroed. Awake also publishes the static instance that checkpoints write to.
 */
using UnityEngine;

public class _GameManager : MonoBehaviour
{
    public GameObject[] players;
    public Transform spawnPoint;
    public Transform currentCheckPoint;

    GameObject temp;

    public static _GameManager instance;

    private void Awake()
    {
        instance = this;

        temp = players[_DataManager.instance.CurrentSelectedBike];
        temp.SetActive(true);
        temp.transform.position = spawnPoint.position;
    }

    internal void SaveMe()
    {
        temp = players[_DataManager.instance.CurrentSelectedBike];
        temp.transform.position = currentCheckPoint.position;
        temp.transform.rotation = Quaternion.identity;
        temp.GetComponent<RCC_CarControllerV3>().speed = 0;
        temp.SetActive(true);
    }
}
