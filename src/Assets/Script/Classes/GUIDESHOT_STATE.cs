using UnityEngine;

public enum GUIDESHOT_STATE
{
    Straight,
    Guide,
}
