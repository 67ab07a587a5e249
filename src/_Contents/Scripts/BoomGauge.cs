/*
 * Drives the bomb HUD gauge from the player's PlayerBombInfo every frame. Update finds the tagged
 * player lazily and sets the slider to the bomb ratio. It then shows either a numbered
 * partial-gauge sprite or, when bombs are full, the filled gauge with its glow effect.
 */
using UnityEngine;

public class BoomGauge : MonoBehaviour 
{
	private GameObject player;
	private PlayerBombInfo bombHandler;
	private Transform tfBombGauge;
	private Transform tfFilledGauge;
	private UISprite sprite;

    
    // 폭탄 게이지가 가득 찼을 때 켜지는 효과
    public GameObject glowingEffect;

	// Use this for initialization
	void Start () 
	{
		tfBombGauge		= gameObject.transform.FindChild("BombGauge");
		tfFilledGauge	= gameObject.transform.FindChild("FilledGauge");

		if(null != tfBombGauge)
		{
			sprite = tfBombGauge.gameObject.GetComponent<UISprite>();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The player may not exist yet, so the lookup repeats each frame until an object tagged
		// Player is found.
		if(null == player)
		{
			player = GameObject.FindWithTag("Player");
			if(null != player)
			{
				bombHandler = player.GetComponent<PlayerBombInfo>();
			}
		}
		
		if(null != bombHandler)
		{
			UISlider slider = GetComponent<UISlider>();
			slider.sliderValue = bombHandler.Ratio;
			
			// 폭탄이 풀게이지 상태가 아니라면,
			if(!bombHandler.IsFull)
			{
				// The ratio is scaled by 19 and floored to pick the sprite. For example, a ratio
				// of 0.5 gives 9.5, which floors to 9 and selects INGAME_HUD_BOMB_09.
				int SpriteNum = (int)Mathf.Floor(bombHandler.Ratio * 19.0f);				
				ChangeUI(SpriteNum);
                if(null != glowingEffect)  glowingEffect.gameObject.SetActiveRecursively(false);
			}
			else 	// 풀게이지 상태로 바뀌는 시점
			{
                FullGauge();                

            }
		}
	}
	
	void ChangeUI(int spriteNum)
	{
		// 꺼져 있으면 켜줌
		if(null != tfBombGauge)
		{
			if(!tfBombGauge.gameObject.active)
				tfBombGauge.gameObject.SetActiveRecursively(true);
			
			if(null != sprite)
			{
				sprite.spriteName = string.Format("INGAME_HUD_BOMB_{0:00}", spriteNum);			
			}
		}
		
		if(null != tfFilledGauge)	
		{
			tfFilledGauge.gameObject.SetActiveRecursively(false);
		}
	}
	
	void OnSliderChange(float value)
	{
	}
		
	/// <summary>
	/// Runs every frame while the bombs are full, swapping the partial gauge for the filled one.
	/// </summary>
	void FullGauge()
	{
		// 꺼져 있으면 켜줌
		if(null != tfFilledGauge)
		{
			tfFilledGauge.gameObject.SetActiveRecursively(true);
		}
		
		// BombGauge는 꺼줌
		if(null != tfBombGauge)
		{
			tfBombGauge.gameObject.SetActiveRecursively(false);
		}
        if (null != glowingEffect)
            glowingEffect.gameObject.SetActiveRecursively(true);
    }
}
