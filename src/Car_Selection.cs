/*
 * Shows a preview of the stored bike choice while this object is enabled. Enabling spawns a copy
 * of that bike prefab at a marker and shows the preview camera. Disabling destroys the copy and
 * hides the camera, the play button and the colour pickers.
 */
using UnityEngine;

public class Car_Selection : MonoBehaviour
{
    public GameObject playButton;
    public GameObject[] activePlayer;
    public GameObject _camera;
    public Transform playerPos;
    GameObject temp;

    public GameObject[] ColorPickers;

    private void OnEnable()
    {
        // The stored bike index must lie within activePlayer. The copy is kept in temp so
        // OnDisable can destroy it.
        temp = Instantiate(activePlayer[_DataManager.instance.CurrentSelectedBike]);
        temp.transform.position = playerPos.position;
        temp.transform.rotation = playerPos.rotation;
        temp.SetActive(true);
        _camera.SetActive(true);
        playButton.SetActive(false);
    }

    private void OnDisable()
    {
        if (temp != null)
        {
            Destroy(temp);
        }
        if (_camera != null)
        {
            _camera.SetActive(false);
        }

        playButton.SetActive(false);
        DisableObjects();
    }

    void DisableObjects()
    {
        if (ColorPickers != null)
        {
            foreach (GameObject obj in ColorPickers)
            {
                obj.SetActive(false);
            }
        }
    }
}
