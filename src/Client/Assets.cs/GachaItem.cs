/*
 * Shows one gacha result entry. Callers set the five string properties, and Init copies them into
 * whichever label and sprite references are assigned, then plays the cube-result sound. Start
 * calls Init, so values set before the first frame appear on their own; values set later need
 * another Init call. Each frame CheckEffect switches off the particle object once its playback
 * time reaches the start lifetime.
 */
using UnityEngine;

public class GachaItem : MonoBehaviour
{
    public UILabel m_ItemLevel;
    public UILabel m_ItemType;
    public UILabel m_ItemInfo;
    public UILabel m_ItemInfo2;
    public UISprite m_ItemSprite;
    public ParticleSystem m_ParticleSystem;
    
    string m_strLevel;

    string m_strEquip;

    string m_strItemInfo;

    string m_strItemInfo2;

    string m_strSpriteName;

    public string strLevel{
        get
        {
            return m_strLevel;
        }
        set
        {
            m_strLevel = value;
        }
    }

    public string strEquip
    {
        get
        {
            return m_strEquip;
        }
        set
        {
            m_strEquip = value;
        }
    }

    public string strItemInfo
    {
        get
        {
            return m_strItemInfo;
        }
        set
        {
            m_strItemInfo = value;
        }
    }

    public string strItemInfo2
    {
        get
        {
            return m_strItemInfo2;
        }
        set
        {
            m_strItemInfo2 = value;
        }
    }

    public string strSpriteName
    {
        get
        {
            return m_strSpriteName;
        }
        set
        {
            m_strSpriteName = value;
        }
    }
    
	void Start () 
    {
        Init();
    }

    public void Init()
    {
        // Each reference is optional, and an unassigned one is skipped.
        if( m_ItemLevel != (UILabel)null )
        {
            m_ItemLevel.text = strLevel;
        }

        if (m_ItemType != (UILabel)null)
        {
            m_ItemType.text = strEquip;
        }

        if (m_ItemInfo != (UILabel)null)
        {
            m_ItemInfo.text = strItemInfo;
        }

        if (m_ItemSprite != (UISprite)null)
        {
            m_ItemSprite.spriteName = strSpriteName;
        }

        if (m_ItemInfo2 != (UILabel)null)
        {
            m_ItemInfo2.text = strItemInfo2;
        }

        GameObject test = QSoundMgr.instance.Play("Sound/Sound/Cube_Result_Obj", false);
	}

    // Update is called once per frame
    void Update()
    {
        CheckEffect();
    }

    void CheckEffect()
    {
        // Once the particle object is inactive the check does nothing. m_ParticleSystem must be
        // assigned, because it is dereferenced every frame.
        if (!m_ParticleSystem.gameObject.active ) 
		{
            return;
        }
 
        // Example: with a startLifetime of 2, the object is disabled on the first frame whose
        // playback time reaches 2 s.
        if (m_ParticleSystem.time >= m_ParticleSystem.startLifetime )
        {
            m_ParticleSystem.gameObject.SetActiveRecursively(false);
         }
    }
}
