/*
 * Result-screen button that loads the lobby scene or reloads the main game scene by name,
 * depending on the type set in the inspector.
 */
using UnityEngine;

public class ResultEventHandler : MonoBehaviour {

    public enum EventType
    {
        LOBBY,
        REPLAY
    }

    public EventType type;

    void OnClick()
    {
        string levelStr = "";

        if (type == EventType.LOBBY)
            levelStr = "RenewalLobbyScene";
        else if (type == EventType.REPLAY)
            levelStr = "MainGameScene";
        else
        {
            Debug.LogWarning("EventType is not assigned");
            return;
        }

        Application.LoadLevel(levelStr);
    }
}
