using UnityEngine;

public class DeathPoint : MonoBehaviour
{
    /// <summary>
    /// Water or a drop: the bike explodes and is gone until SaveMe brings it back, and the level fails.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            _SoundManager.instance.PlayExplosionSound();
            other.gameObject.SetActive(false);
            _EventManager.OnLevelFail();
        }
    }
}
