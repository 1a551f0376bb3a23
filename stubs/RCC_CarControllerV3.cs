// Stand-in for the bike physics controller: only the speed that the game resets.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float speed;
}
