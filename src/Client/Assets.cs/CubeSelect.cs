/*
 * Fills the cube-selection screen's labels when it starts. Fixed captions come from the UI text
 * table by eUIText key. The one-run and ten-run prices of the gold and crystal cubes come from
 * capsule-chance records 1 and 2. Every label is reached by a child path under this object, so
 * renaming a child in the hierarchy breaks Start. After that, Update watches the m_bReStart flag
 * of the GachaResultBefor on EasyGachaResult and clears it once it has stayed set for over a
 * second.
 */
using System;
using UnityEngine;

public class CubeSelect : MonoBehaviour
{
	public GameObject EasyGachaResult;

    /// <summary>
    /// Cached in Start from EasyGachaResult. Update reads and clears its m_bReStart flag every
    /// frame, so Update depends on Start having found the component.
    /// </summary>
    GachaResultBefor ResultBefor;

    /// <summary>
    /// Seconds the restart flag has been seen set. It is reset to zero only when it passes one
    /// second, so a flag cleared elsewhere leaves a partial value behind.
    /// </summary>
    float m_Time;
	// Use this for initialization
	void Start () 
    {
        Transform GoldCubePanel = this.transform.FindChild( "GoldCubePanel" );
        Transform CrystalCubePanel = this.transform.FindChild( "CrystalCubePanel" );

        SetLabel(eUIText.UI_GACHATITLE, gameObject.transform.FindChild("CubeSelect_Title_Label").gameObject);
        SetLabel(eUIText.UI_CUBECHOICE, gameObject.transform.FindChild("Cube_Choice_Label").gameObject );

        SetLabel(eUIText.UI_CUBELEGEND, GoldCubePanel.FindChild("CubeInfoLabel").gameObject );
        SetLabel(eUIText.UI_ONETIME, GoldCubePanel.FindChild("1RunButton").FindChild("CountLabel").gameObject );
        SetLabel(eUIText.UI_TENTIME, GoldCubePanel.FindChild("10RunButton").FindChild("CountLabel").gameObject );

        SetLabel(eUIText.UI_CUBERARE, CrystalCubePanel.FindChild("CubeInfoLabel").gameObject );
        SetLabel(eUIText.UI_ONETIME, CrystalCubePanel.FindChild("1RunButton").FindChild("CountLabel").gameObject );
        SetLabel(eUIText.UI_TENTIME, CrystalCubePanel.FindChild("10RunButton").FindChild("CountLabel").gameObject );
        
        // Glod Cube Price
        QDataCapsuleChance GoldCube = GaldeVioDataMgr.Get.FindCapsuleChance(1);
        // Price is reused for all four price labels and is reassigned before each use.
        GameObject Price = GoldCubePanel.FindChild("1RunButton").FindChild("PriceLabel").gameObject;
        SetLabel( Price , GoldCube.Price.ToString() );

        Price = GoldCubePanel.FindChild("10RunButton").FindChild("PriceLabel").gameObject;
        SetLabel( Price , GoldCube.Price10.ToString() );

        // Crystal Cube Price
        QDataCapsuleChance CrystalCube = GaldeVioDataMgr.Get.FindCapsuleChance(2);
        Price = CrystalCubePanel.FindChild("1RunButton").FindChild("PriceLabel").gameObject;
        SetLabel( Price , CrystalCube.Price.ToString() );

        Price = CrystalCubePanel.FindChild("10RunButton").FindChild("PriceLabel").gameObject;
        SetLabel( Price , CrystalCube.Price10.ToString() );

        ResultBefor = EasyGachaResult.GetComponent<GachaResultBefor>();
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (ResultBefor.m_bReStart == true)
        {
            m_Time += Time.deltaTime;

            // Example: at 60 fps about 61 frames pass (61 × 0.0167 ≈ 1.02 s) before the flag is
            // cleared and the timer restarts.
            if (m_Time > 1.0f)
            {
                m_Time = 0.0f;
                ResultBefor.m_bReStart = false;
            }
        }
	}

	/// <summary>
	/// Looks up the text record for the key and passes its Context string to the string overload.
	/// </summary>
	void SetLabel(eUIText euitext , GameObject Object )
	{
        QDataUIText CubeSelect = GaldeVioDataMgr.Get.FindUIText( euitext );
        SetLabel(Object, CubeSelect.Context );
    }

    void SetLabel(GameObject Object, string Text)
    {
        // The target object must carry a UILabel, because its text is written straight to that
        // component.
        UILabel ll = Object.GetComponent<UILabel>();    
        ll.text = Text;
    }

    void ExitCubeSelect()
    {
        this.gameObject.SetActiveRecursively(false);
    }
}
