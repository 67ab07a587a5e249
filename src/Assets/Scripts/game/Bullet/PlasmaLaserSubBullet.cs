using UnityEngine;
using System.Collections.Generic;

public class PlasmaLaserSubBullet : MonoBehaviour
{
	//return Weapon_SubWeaponの中の配列管理数
	//Plasma_Return配列の最大更新値
	public List<PlasmaEntity>[] vReturnEntity = new List<PlasmaEntity>[10];

	// Use this for initialization
	void Start()
	{
		//listをnewするぜ
		for (int i = 0; i < 10; i++)
		{
			// Fills all ten slots so indexes 0 to 9 are non-null after Start. The loop bound has
			// to match the array size.
			vReturnEntity[i] = new List<PlasmaEntity>();
		}
	}

	// Update is called once per frame
	void Update()
	{

	}

	void RenderTargetLine()
	{
		LineRenderer line = new LineRenderer();
		line.SetWidth(0.0f, 3.0f);
		line.SetPosition(0, new Vector3(transform.position.x, transform.position.y, transform.position.z + 5));

	}
}
