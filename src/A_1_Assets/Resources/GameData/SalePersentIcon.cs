/*
 * Shows a percentage on a label, and rewrites the label text only when the stored number actually
 * changes.
 */
using UnityEngine;

public class SalePersentIcon : MonoBehaviour
{
    public UILabel m_uiMainText;
    private int m_iResPersent = 0;

	public int PercentData { 
		get { return m_iResPersent; }
		set {
			if (m_iResPersent == value)
                return;

			m_iResPersent = value;
			if(null != m_uiMainText)
				m_uiMainText.text =m_iResPersent.ToString(); 
		}
	}
}
