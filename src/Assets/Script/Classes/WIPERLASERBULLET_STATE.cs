using UnityEngine;

public enum WIPERLASERBULLET_STATE  
{
    Ready,
    Fire,
    Sweep,
    End,
}
