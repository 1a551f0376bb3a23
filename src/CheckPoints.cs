/*
 * When a Player-tagged collider enters this trigger, it hides the checkpoint and records its
 * transform as the game manager's respawn point.
 */
using UnityEngine;

public class CheckPoints : MonoBehaviour
{

    public int checkPointID;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            gameObject.SetActive(false);
            _GameManager.instance.currentCheckPoint = transform;
        }
    }
}
