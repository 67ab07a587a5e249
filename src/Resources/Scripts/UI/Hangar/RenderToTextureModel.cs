/*
 * Keeps one plane model as a child of this object. Each Set call first destroys the existing
 * children, then instantiates the prefab that _Plane3D returns for the given type and puts it on
 * this object's layer at the local origin with no rotation. Sub planes are also scaled to 1.6.
 */
using UnityEngine;

public class RenderToTextureModel : MonoBehaviour {
	// 전투기 저장소
	public Plane3D _Plane3D;

	void Start () {
	
	}

	// 메인 전투기 프리팹 셋팅
	public void SetMainPlanePrefab(MAIN_PLANE_TYPE type)
	{
		// Removal happens before the null check, so the old model is cleared even when _Plane3D is
		// missing.
		RemovePrefab();

		if(null == _Plane3D)
			return;

		GameObject planePrefab = _Plane3D.GetMainShipPrefab(type);
		if(null != planePrefab)
		{
			GameObject p = CreatePrefab(planePrefab);
		}
	}
	
	// 서브 전투기 프리팹 셋팅
	public void SetSubPlanePrefab(SUB_TYPE type)
	{
		RemovePrefab();
		
		if(null == _Plane3D)
			return;

		GameObject planePrefab = _Plane3D.GetSubShipPrefab(type);
		if(null != planePrefab)
		{
			GameObject p = CreatePrefab(planePrefab);
			p.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
		}
	}

	private GameObject CreatePrefab(GameObject prefab)
	{
		// The new model takes this object's layer through NGUITools.SetLayer.
		GameObject p = Instantiate(prefab) as GameObject;
		
		// 레이어 변경
		NGUITools.SetLayer(p, gameObject.layer);
		// 부모 변경
		p.transform.parent = gameObject.transform;
		// 재 정렬
		p.transform.localPosition = Vector3.zero;
		p.transform.localRotation = Quaternion.identity;

		return p;
	}
	
	private void RemovePrefab()
	{
		int childCount = gameObject.transform.childCount;
		for(int i = childCount-1; i >= 0; --i)
		{
			Transform transform = gameObject.transform.GetChild(i);
			if(null != transform)
			{
				// Unparenting first takes the child out of the hierarchy at once, because Unity's
				// Destroy only runs at the end of the frame.
				transform.parent = null;
				Destroy(transform.gameObject);
			}
		}
	}
}
