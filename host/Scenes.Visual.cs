// The stage's look (BackGroundControlMgr's backgrounds): each stage background ("Background01") scrolls
// its textured planes with BackgroundControllerExtend, spawns the clouds that BackGroundFlowObjectController
// flows past, and loops its fog layers (BackGroundFogController). The background's camera ("BgCamera") beside the
// main one, which the blast of a hit on the plane shakes with it (CameraShake).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static partial void GameVisual(GameObject background)
		{
			foreach (var stage in background.GetComponent<BackGroundControlMgr>().BackGrounds_List) VisualStage(stage);
			// the background's camera beside the main one; a hit's blast shakes both (CameraShake)
			Root("BgCamera").AddComponent<Camera>();
			roots.First(r => r.name == "preloader").GetComponent<Preloader>().DamageBoomObj = Prefabs.GamePrefabs("FX/DamageBoom")[0];
		}

		/// <summary>A stage background: two textured planes one after the other, clouds at two depths, two fog layers.</summary>
		static void VisualStage(GameObject stage)
		{
			var planes = stage.transform.Find("Background").GetComponent<BackgroundControllerExtend>();
			planes.mat = new Material(Shader.Find("Unlit/Texture"));
			planes.m_TextureArray = new Texture[] { new Texture2D(256, 512), new Texture2D(256, 512) };
			planes.m_Objects = new List<GameObject> { null, null };
			planes.m_CheckRandom = new List<bool> { false, false };

			var clouds = planes.gameObject.AddComponent<BackGroundFlowObjectController>();
			clouds.FlowObjectList_TextField = new[]
			{
				VisualFlow(BackGroundFlowObjectController.ObjectDepthLevel.Level_1, 1f, 2f, 150f, 250f, false),
				VisualFlow(BackGroundFlowObjectController.ObjectDepthLevel.Level_3, 3f, 5f, 60f, 100f, true),
			};

			var fog = Child(stage, "Fog").AddComponent<BackGroundFogController>();
			fog.Speed = 0.1f;
			fog.FigList = new List<GameObject>();
			for (int i = 0; i < 2; i++)
			{
				var layer = Child(fog.gameObject, "Fog0" + (i + 1));
				layer.AddComponent<MeshRenderer>();
				layer.transform.position = new Vector3(0f, -50f, 0f);
				fog.FigList.Add(layer);
			}
		}

		static BackGroundFlowObjectController.TestFlowObjectClass VisualFlow(BackGroundFlowObjectController.ObjectDepthLevel depth,
			float intervalMin, float intervalMax, float speedMin, float speedMax, bool onlyOne)
		{
			return new BackGroundFlowObjectController.TestFlowObjectClass
			{
				depthlevel = depth, FlowObjects = Prefabs.GamePrefabs("Background/Cloud"),
				ObjectScaleMin = 80f, ObjectScaleMax = 160f, SpawnIntervalMin = intervalMin, SpawnIntervalMax = intervalMax,
				MoveSpeedMin = speedMin, MoveSpeedMax = speedMax, RotationSpeedMin = 10f, RotationSpeedMax = 30f, isRotation = true, isOnlyOne = onlyOne,
			};
		}
	}
}
