/*
 * Only logs a warning at Start and does nothing else.
 */
using UnityEngine;

using Random = UnityEngine.Random;


public class ResultUI : MonoBehaviour
{
    void Start()
    {
        Debug.LogWarning("ResultUI.cs file is using.");
        return;
    }
}
