/*
 * Grid cell for one ship in the continue selector. ContinueGridController fills in the plane type,
 * sprite names and favourite value right after creating it, and Start applies them to the cell's
 * sprites.
 */
using UnityEngine;

public class ContinueGridPlaneItem : MonoBehaviour 
{
	public UISprite m_sprPlaneImage = null;
	public string m_strOriginTextureName = "";
	public string m_strOriginFitTextureName = "";
	public UISprite m_sprPlaneBookBack = null;
	public UISlicedSprite m_sprPlaneBookmark = null;
	public int m_FavoriteType = 0;
	public MAIN_PLANE_TYPE m_MainPlanType;
	
	void Start () 
	{
		m_sprPlaneImage.spriteName = m_strOriginTextureName;
		m_sprPlaneBookBack.spriteName = m_strOriginFitTextureName;
		// Favorite -1 hides the bookmark, and 0, 1 and 2 select bookmark sprites 1 to 3; any other
		// value leaves the bookmark as it is.
		if(-1 == m_FavoriteType)
		{
			m_sprPlaneBookmark.gameObject.active = false;
		}
		else if(0 == m_FavoriteType)
		{
			m_sprPlaneBookmark.spriteName = "FIT_ICO_PLANE_BOOKMARK_1";
		}
		else if(1 == m_FavoriteType)
		{
			m_sprPlaneBookmark.spriteName = "FIT_ICO_PLANE_BOOKMARK_2";
		}
		else if(2 == m_FavoriteType)
		{
			m_sprPlaneBookmark.spriteName = "FIT_ICO_PLANE_BOOKMARK_3";
		}
	}
	
	void Update () 
	{
	
	}
}
