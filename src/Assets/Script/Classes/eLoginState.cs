/*
 * Three login states in order: None = 0, LoggingIn = 1 and LoggedIn = 2.
 */
using UnityEngine;

public enum eLoginState
{
	None = 0,
	LoggingIn,
	LoggedIn,
}
