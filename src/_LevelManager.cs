/*
 * On Start, activates the one level object at the stored level index; that index must lie within
 * _allLevel.
 */
using UnityEngine;

public class _LevelManager : MonoBehaviour
{
    public _Levels[] _allLevel;

    private void Start()
    {
        ActiveCurrentLevel();
    }

    void ActiveCurrentLevel()
    {
        print("Active Level: " + _DataManager.instance.CurrentActiveLevel);
        _allLevel[_DataManager.instance.CurrentActiveLevel].gameObject.SetActive(true);
    }
}
