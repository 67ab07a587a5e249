using UnityEngine;

public enum eImageDownloadState
{
	None = 0,
	Downloading,
	Complete,
}
