/*
 * Shows the name and part levels of the plane centred in m_planeSelector. The labels refresh when
 * the child draggable panel finishes moving, and once from Update when a centred object first
 * appears.
 */
using UnityEngine;

public class ContinuePlaneSelector : MonoBehaviour
{
	public UILabel m_lbPlaneName = null;
	public UILabel m_lbLevel	 = null;
	public UICenterOnChild m_planeSelector = null;
	GameObject m_centeredObject = null;
	
	void Start () 
	{
		GetComponentInChildren<UIDraggablePanel>().OnFinished += OnSelectPlane;
	}
	
	/// <summary>
	/// m_centeredObject only marks that a centred object has been seen; after the first one,
	/// refreshes come only through OnFinished.
	/// </summary>
	void Update () 
	{
		GameObject centeredObject = m_planeSelector.centeredObject;
		if (null == centeredObject)
		{
			return;
		}
		
		if (m_centeredObject == null)
		{
			OnSelectPlane();
		}
		
		
		
		m_centeredObject = centeredObject;
	}
	
	/// <summary>
	/// Looks up the owned ship for the centred item's plane type and shows its plane name. The
	/// ability, bullet and bomb part levels are passed as the three arguments of the
	/// UITEXT_CONTINUE_LEVEL format.
	/// </summary>
	void OnSelectPlane()
	{		
		GameObject centeredObject = m_planeSelector.centeredObject;
		if (null == centeredObject)
		{
			return;
		}
		
		MAIN_PLANE_TYPE	planeType	= centeredObject.GetComponent<ContinueGridPlaneItem>().m_MainPlanType;
		QDataPlaneAbility	NextTurningPointPlane = GaldeVioDataMgr.Get.FindPlaneAbilityData(planeType);
		
		MainShipInfo	mainShipInfo	= Global.Player.Inventory.FindMainShipByDataId(NextTurningPointPlane.PlaneID);
		
		m_lbPlaneName.text	= mainShipInfo.FindPlaneAbilityData.PlaneName;
		
		QDataUIText level	= Global.GameData.FindUIText(eUIText.UITEXT_CONTINUE_LEVEL);
		m_lbLevel.text		= string.Format(level.Context, mainShipInfo.aeAbility.AbilityData.PartsLevel, mainShipInfo.aeBullet.WeaponData.PartsLevel, mainShipInfo.aeBomb.BombData.PartsLevel);

	}
}
