using UnityEngine;

/// <summary>
/// Empty behaviour; attaching it adds no movement or collision handling.
/// </summary>
public class LinePlayerSubBullet : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	}
	
	void Update()
	{
	}
}
