/*
 * Plays SoundPrefab through QSoundMgr when the object starts and again whenever it receives
 * OnSpawned, and does nothing when no prefab is set.
 */
using UnityEngine;

public class QSound : MonoBehaviour 
{
    public GameObject SoundPrefab;

    void StartSound()
    {
        if (null != SoundPrefab)
        {
            GameObject go = QSoundMgr.instance.Play(SoundPrefab);
        }
    }

    void Start()
    {
        StartSound();
    }

    void OnSpawned()
    {
        StartSound();
    }
}
