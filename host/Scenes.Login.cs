// The sign-in scenes: login (service check, terms, the sign-in and guest buttons, message box,
// loading view) and loading.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static void BuildLogin()
		{
		}

		static void BuildLoading()
		{
		}
	}
}
