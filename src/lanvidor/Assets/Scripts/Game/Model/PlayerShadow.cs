using UnityEngine;

public class PlayerShadow : MonoBehaviour
{
	GameObject parentObj;
	/// <summary>
	/// Offset from the parent, taken once in Start. Update keeps it fixed in world space and
	/// ignores parent rotation.
	/// </summary>
	Vector3 PlanetDiff;
	Transform PlanetTransform;
	bool revisionApplied;

	public Material	shadowMaterial;
	// Mecanim_Rigging은 태극 마크의 위아래차이에서 발생하기 때문에 이것을 보정하기 위한 것
	GameObject shadowObj;
	public bool useRevisionPosY;		
	
	// Use this for initialization
	void Start ()
	{
		parentObj = this.transform.parent.gameObject;
		if(parentObj)
			PlanetTransform = parentObj.GetComponent<Transform>();
		
		if(PlanetTransform)
			PlanetDiff = this.transform.position - PlanetTransform.position;

	}
	
	// Update is called once per frame
	void Update ()
	{
		if( null != PlanetTransform )
		{
			this.transform.position = PlanetTransform.position + PlanetDiff;

			// The 180° turn about Y runs once, because revisionApplied stops it repeating every
			// frame.
			if (useRevisionPosY && !revisionApplied)		// 보정이 필요한 경우만 수정된 값으로 적용되게 변경
			{
				this.transform.Rotate (new Vector3(0, 1, 0) * 180);
				revisionApplied = true;
			}
		}
	}
}
