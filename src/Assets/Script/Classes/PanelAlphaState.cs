/*
 * Fade steps run from None = 0 to FadeOutEnd = 7, fading in and then out. Each step has a State_
 * alias except Show = 4.
 */
using UnityEngine;

internal enum PanelAlphaState
{
	None,
	State_None = None,
	FadeInStart,
	State_Show_Init = FadeInStart,
	FadeIn,
	State_Show_Increase = FadeIn,
	FadeInEnd,
	State_Show_End = FadeInEnd,
	Show,
	FadeOutStart,
	State_Hide_Init = FadeOutStart,
	FadeOut,
	State_Hide_Decrease = FadeOut,
	FadeOutEnd,
	State_Hide_End = FadeOutEnd,
}
