/*
 * Despawns its object through Global.PrefabMgr once more than one second of smoothed frame time
 * has built up.
 */
using UnityEngine;

public class InGameTextBehavior : MonoBehaviour
{
    private float elapsedTime;

    private void Start ()
    {
        elapsedTime = 0f;
    }

    private void Update ()
    {
        elapsedTime += Time.smoothDeltaTime;

        if ( 1f < elapsedTime )
        {
            // Resetting matters because Start runs only once per component, even if the object is
            // spawned again.
            elapsedTime = 0f;
            Global.PrefabMgr.Despawn( gameObject );
        }
    }
}
