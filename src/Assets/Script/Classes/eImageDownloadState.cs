/*
 * None = NotDownload = 0, Downloading = 1, and Complete = 2 with two aliases.
 */
using UnityEngine;

public enum eImageDownloadState
{
	None = 0,
	NotDownload = None,
	Downloading,
	Complete,
	DOWNLOADED = Complete,
	Load_RPC_Complete = Complete,
}
