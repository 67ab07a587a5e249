/*
 * An empty MonoBehaviour whose Start method does nothing.
 */
using UnityEngine;

public class GaldeVioDataSample : MonoBehaviour
{
	void Start()
	{
	}
}
