using UnityEngine;

/// <summary>
/// None is 0, the value an unset field holds.
/// </summary>
public enum STEPUP_RESULT_TYPE
{
    None,
    Lock,//Lock
    Remove,//Remove
    Reset//Reset
}
