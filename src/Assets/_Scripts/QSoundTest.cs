/*
 * Plays SoundPrefab every PlayInterval seconds. The timer resets to zero instead of subtracting
 * the interval, so leftover frame time is dropped and the gaps run slightly long.
 */
using UnityEngine;

public class QSoundTest : MonoBehaviour
{
    public GameObject SoundPrefab;
    public float PlayInterval = 1.0f;
    private float _Time;

    void Update()
    {
        _Time += Time.deltaTime;

        if (_Time > PlayInterval)
        {
            _Time = 0f;

            if (null != SoundPrefab)
            {
                GameObject go = QSoundMgr.instance.Play(SoundPrefab);
            }
        }
    }
}
