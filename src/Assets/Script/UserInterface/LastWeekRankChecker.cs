/*
 * On Start, instantiates the last-week rank tab prefab under the object tagged CommonPanel at z
 * -100; without that panel nothing is created.
 */
using UnityEngine;

public class LastWeekRankChecker : MonoBehaviour {
	public UnityEngine.GameObject m_objLastWeekRankTabPrefab;
	
	void Start () {
		UnityEngine.GameObject panel = (UnityEngine.GameObject)UnityEngine.GameObject.FindWithTag("CommonPanel");
		if( null != panel ) {
			UnityEngine.GameObject lastWeekRankTabObj = NGUITools.AddChild(panel, m_objLastWeekRankTabPrefab);
			lastWeekRankTabObj.transform.localPosition = new Vector3(0.5f, 0.5f,-100);
		}
	}
}
