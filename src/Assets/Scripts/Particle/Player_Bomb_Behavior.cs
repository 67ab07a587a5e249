/*
 * Destroys its game object as soon as no child is left.
 */
using UnityEngine;

public class PlayerBombBehavior : MonoBehaviour
{
    void Start ()
    {
    
    }
    
    void Update ()
    {
        if(this.transform.childCount == 0)
        {
            Destroy(this.gameObject);
        }
    }
}
