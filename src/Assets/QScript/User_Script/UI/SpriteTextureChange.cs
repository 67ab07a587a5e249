/*
 * Picks this object's UISprite name from a state: DISABLE shows m_DisableKey, ENABLE and NORMAL
 * both show m_NormalKey, and SetState skips the write when the state is unchanged.
 */
using UnityEngine;

public class SpriteTextureChange : MonoBehaviour
{
	public enum SPRITE_STATE{
		ENABLE = 0,
		NORMAL,
		DISABLE
	}
	
	public string m_NormalKey;
	public string m_DisableKey;
	
	private SPRITE_STATE m_Cur;
	
	// Use this for initialization
	void Start ()
	{
		// m_Cur starts at ENABLE, the enum default, so this call differs and forces the first
		// sprite write.
		SetState(SPRITE_STATE.NORMAL);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void SetState(SPRITE_STATE state)
	{
		if (m_Cur == state)
			return;
		
		m_Cur = state;
		OnChangeTexture();
	}
	
	void OnChangeTexture()
	{
		string spriteName = m_NormalKey;
		
		if (m_Cur == SPRITE_STATE.DISABLE)
		{
			spriteName = m_DisableKey;
		}
		
		var sprite = gameObject.GetComponent<UISprite>();
		sprite.spriteName = spriteName;
	}
}
