/*
 * Empty MonoBehaviour: Start and Update have no body, so attaching it adds no behavior.
 */
using UnityEngine;

public class TutorialGameCoinScript : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
