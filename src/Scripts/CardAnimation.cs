/*
 * Animates the reward card. Setting IsMove to true tweens this object to a fixed centre position.
 * CardMoveEnd then rotates the card panel to 90 degrees, and OnActiveRotation shows the front
 * contents and continues to 180 degrees. OnActiveRotationEnd plays the final effect and schedules
 * DestoryEffect after that effect's particle lifetime. DestoryEffect stops the effects and
 * switches the card button to Success, while Reset puts the card back at its recorded position.
 */
using UnityEngine;
using System.Collections.Generic; // Dictonary를 위하여
using System.Xml; // XML 파서를 위하여

public class CardAnimation : MonoBehaviour
{
	public enum CARD_TYPE
	{
		GOLD,
		CRYSTAL,
		FRIEND,
		JOIN,
	}
	
	public GameObject cardPanel;
	public CardButton cardButton;
	public GameObject cardRotationEffect_1;
	public GameObject cardRotationEffect_2;
	public GameObject cardRotationEffect_3;
	
	public float cardInterval = 1.0f;
	public float openInterval = 0.2f;
	
	/// <summary>
	/// Vector3.zero serves as "not yet recorded", so Start or Reset records the current position
	/// only while this is still zero.
	/// </summary>
	private Vector3 initPosition = Vector3.zero;
	private CARD_TYPE		m_eCardType;			// 카드 타입
	private bool			m_bMove	= false;		// 중앙으로 위치 이동
			
	public CARD_TYPE cardType
	{
		set
		{
			m_eCardType	= value;
			// Also pushes the type's sprites and colour to the CardPanel on cardPanel, so that
			// object must be assigned before this is set.
			cardPanel.GetComponent<CardPanel>().SetCard(value);
		}
		get
		{
			return m_eCardType;
		}
	}

	public bool IsMove
	{
		set 
		{
			m_bMove = value;
			if (m_bMove == true)
			{
				Vector3 endPos = new Vector3(0, -40, -3);
				// The tween lasts cardInterval seconds with ease-in-out. Its finish callback
				// chains into the rotation step.
				UITweener tweener = TweenPosition.Begin(this.gameObject, cardInterval, endPos);
				tweener.method = UITweener.Method.EaseInOut;
				tweener.onFinished = CardMoveEnd;
				
				float effectTime = EffectPlay(cardRotationEffect_1, true);
			}
			else
			{
				// Setting false does not tween back; it snaps the card to its start state through
				// Reset.
				Reset();
			}
		}
		get
		{
			return m_bMove;
		}
	}
	
	void Start ()
	{
		if (initPosition == Vector3.zero)
		{
			initPosition = this.gameObject.transform.position;
		}
	}
	
	public void SetData(int giftBoxIndex)
	{
		cardPanel.GetComponent<CardPanel>().SetOpenData(giftBoxIndex);
	}
	
	public void Reset()
	{
		if (initPosition == Vector3.zero)
		{
			initPosition = this.gameObject.transform.position;
		}
		
		this.DestoryEffect();
		
		cardPanel.GetComponent<CardPanel>().Reset();
		this.gameObject.transform.position = initPosition;
	}
	
	void CardMoveEnd(UITweener tween)
	{
		RotationFunc();
	}
	
	void RotationFunc()
	{
		if (null != cardRotationEffect_2)
		{
			float effectTime = EffectPlay(cardRotationEffect_2, true);
		}
		
		// The first half-turn to 90 degrees leaves the card edge-on. The contents are switched on
		// at that point, before the second half-turn.
		UITweener tweener = TweenRotation.Begin(cardPanel, openInterval, Quaternion.Euler(0, 90, 0));
		tweener.onFinished = OnActiveRotation;
	}
	
	public void OnActiveRotation(UITweener tween)
	{
		cardPanel.GetComponent<CardPanel>().ActiveOpenCard(true);
		
		UITweener tweener = TweenRotation.Begin(cardPanel, openInterval, Quaternion.Euler(0, 180, 0));
		tweener.onFinished = OnActiveRotationEnd;
	}
	
	public void OnActiveRotationEnd(UITweener tween)
	{
		float effectTime = EffectPlay(cardRotationEffect_3, true);
		// The delay is the effect's startLifetime, or 0 when it has no particle system, in which
		// case DestoryEffect runs almost at once.
		this.Invoke("DestoryEffect", effectTime);
	}
	
	public void DestoryEffect()
	{
		float stop_1 = EffectPlay(cardRotationEffect_3, false);
		float stop_2 = EffectPlay(cardRotationEffect_1, false);
		// Effect 2 may be unassigned, so it is stopped only when present.
		float stop_3 = (null != cardRotationEffect_2) ? EffectPlay(cardRotationEffect_2, false) : 0.0f;
		
		if (null != cardButton)
		{
			cardButton.BtnState = CardButton.CardButtonState.Success;
		}
	}
	
	// =============================================================
	// PRIVATE
	// =============================================================
	float EffectPlay(GameObject psObject, bool isPlay)
	{
		// Returns the particle system's startLifetime so callers can time the next step, and 0
		// when the object has no particle system.
		ParticleSystem ps = psObject.GetComponentInChildren<ParticleSystem>();
		if (null != ps)
		{
			if (isPlay == true)
			{
				ps.Play();
			}
			else
			{
				ps.Stop();
				ps.Clear();
			}
			
			return ps.startLifetime;
		}
		
		return 0.0f;
	}
}
