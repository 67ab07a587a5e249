/*
 * Struct grouping an object, a 2D direction and a delay in frames; it is copied on assignment.
 */
using UnityEngine;

public struct PlasmaEntity
{
	public GameObject obj;
	public Vector2 direction;
	public int delayFrame;
}
