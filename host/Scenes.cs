// The scenes the game loads, by name and index, each built from the game's own components in place
// of the editor's scene files, and the helper that gives a built component's empty object fields a
// blank child object named after the field.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Internal;

namespace Host
{
	public static partial class Scenes
	{
		public static void Register()
		{
			Scene("LogoScene", BuildLogo);
			Scene("LoginScene", BuildLogin);
			Scene("LoadingScene", BuildLoading);
			Scene("RenewalLobbyScene", BuildLobby);
			Scene("MainGameScene", BuildMainGame);
			Scene("TutorialGameScene", BuildTutorialGame);
		}

		/// <summary>The logo: the publisher's and the developer's pictures (blank), which LogoFadeOut shows in turn,
		/// its sound with the second, before the login.</summary>
		static void BuildLogo()
		{
			var logo = Root("Logo");
			Child<UITexture>(logo, "PublisherLogo");
			Child<UITexture>(logo, "DeveloperLogo");
			Add<LogoFadeOut>(logo).startSound = new AudioClip { name = "startSound" };
		}

		/// <summary>Registers a scene whose roots are built inactive, so that their fields are
		/// filled before the engine wakes them, as a scene file would have them.</summary>
		static void Scene(string name, Action build)
		{
			Player.RegisterScene(name, () =>
			{
				roots.Clear();
				build();
				foreach (var root in roots.ToArray()) root.SetActive(true);
			});
		}

		static readonly System.Collections.Generic.List<GameObject> roots = new System.Collections.Generic.List<GameObject>();

		public static GameObject Root(string name)
		{
			var go = new GameObject(name);
			go.SetActive(false);
			roots.Add(go);
			return go;
		}

		/// <summary>A child object under a parent, active unless told otherwise.</summary>
		public static GameObject Child(GameObject parent, string name, bool active = true)
		{
			var go = new GameObject(name);
			go.transform.SetParent(parent.transform, false);	// at its parent's origin, as a new child in a scene file
			if (!active) go.SetActive(false);
			return go;
		}

		/// <summary>A child object holding one game component, its empty object fields filled.</summary>
		public static T Child<T>(GameObject parent, string name, bool active = true) where T : Component
		{
			return Add<T>(Child(parent, name, active));
		}

		/// <summary>Adds a game component and fills its empty object fields.</summary>
		public static T Add<T>(GameObject go) where T : Component
		{
			var c = go.AddComponent<T>();
			Fill(c, 1);
			return c;
		}

		/// <summary>Gives each empty public GameObject or component field a blank child named after the field.</summary>
		public static void Fill(Component c, int depth)
		{
			for (var type = c.GetType(); type != null && type.Namespace == null; type = type.BaseType)
				foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					bool isObject = f.FieldType == typeof(GameObject);
					bool isComponent = typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract && f.FieldType != typeof(Transform);
					if ((!isObject && !isComponent && f.FieldType != typeof(Transform)) || f.GetValue(c) as UnityEngine.Object) continue;
					var child = new GameObject(f.Name);
					child.transform.SetParent(c.transform, false);
					if (isObject) f.SetValue(c, child);
					else if (f.FieldType == typeof(Transform)) f.SetValue(c, child.transform);
					else
					{
						var added = child.AddComponent(f.FieldType);
						f.SetValue(c, added);
						if (depth > 0) Fill(added, depth - 1);
					}
				}
		}
	}
}
