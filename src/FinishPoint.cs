using UnityEngine;

public class FinishPoint : MonoBehaviour
{
    /// <summary>
    /// Finish fires once: it disables itself and completes the level.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            gameObject.SetActive(false);
            _EventManager.OnLevelComplete();
        }
    }
}
