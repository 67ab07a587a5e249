/*
 * Two shot modes, each with an alias: Straight = GUIDE_NONE = 0 and Guide = GUIDE_BEZIER = 1.
 */
using UnityEngine;

public enum GUIDESHOT_STATE
{
    Straight,
    GUIDE_NONE = Straight,
    Guide,
    GUIDE_BEZIER = Guide,
}
