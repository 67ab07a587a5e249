/*
 * Empty component; it declares no members and adds no behavior.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public class RequestResultEventHandler : MonoBehaviour {
}
