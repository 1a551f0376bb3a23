using UnityEngine;

public class _EventManager : MonoBehaviour
{
    /// <summary>
	/// player died -> Show fail screen
	/// </summary>
	public delegate void Level_Fail_Event();
    /// <summary>
    /// Static event, so subscribers outlive scene loads unless they unsubscribe; _GamePlayGUI
    /// removes itself in OnDisable.
    /// </summary>
    public static event Level_Fail_Event LevelFail;

    /// <summary>
    /// player reached end goal -> Show win screen
    /// </summary>
    public delegate void Level_Complete_Event();
    public static event Level_Complete_Event LevelComplete;

    /// <summary>Called when the level is Failed.</summary>
    public static void OnLevelFail()
    {   // check if event is null or not
        // With no subscriber the call is only logged, so raising it before any listener is enabled
        // does nothing.
        if (LevelFail != null)
        { // invoke/call the event
            LevelFail();
        }
        else
        {// Event is null
            Debug.LogError("Level Fail Event Can't Be Null");
        }
    }

    /// <summary>Called when the level is complete.</summary>
    public static void OnLevelComplete()
    {   // check if event is null or not
        if (LevelComplete != null)
        { // invoke/call the event
            LevelComplete();
        }
        else
        {// Event is null
            Debug.LogError("Level Complete Event Can't Be Null");
        }
    }
}
