/*
 * A sale badge showing a discount percentage in its label, with visibility switched by
 * deactivating its own object.
 */
using UnityEngine;

public class SaleMark : MonoBehaviour {
	public UILabel _SaleLabel;
	
	private int _SalePercent = 0;
	private bool _IsShow = true;

	void Start () {
	
	}
	
	// 할인율
	public int SalePercent
	{
		get{return _SalePercent;}
		set
		{
			if(_SalePercent == value)
				return;
			
			_SalePercent = value;
			// The label shows only the number.
			if(null != _SaleLabel)
				_SaleLabel.text = _SalePercent.ToString();
		}
	}
	
	// 할인 표시 여부
	public bool IsShow
	{
		get{return _IsShow;}
		set
		{
			// Even when the value is unchanged, the object's active state is re-synced if it has
			// drifted from _IsShow.
			if(_IsShow == value)
			{
				if(gameObject.active == _IsShow)
					return;
			}
				
			_IsShow = value;
			if(gameObject.active != value)
				NGUITools.SetActive(gameObject, value);
		}
	}
}
