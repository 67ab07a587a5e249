using UnityEngine;

internal enum PanelAlphaState
{
	None,
	FadeInStart,
	FadeIn,
	FadeInEnd,
	Show,
	FadeOutStart,
	FadeOut,
	FadeOutEnd,
}
