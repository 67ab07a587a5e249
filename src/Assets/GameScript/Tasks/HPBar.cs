/*
 * Shows the player's HP as up to six life sprites named Life1 to Life6 under this object. Start
 * caches the sprites and waits until the end of the first frame before looking up DamageInfo on
 * the Player-tagged object; Update redraws only when CurrentHP changes.
 */
using UnityEngine;
using System.Collections;

public class HPBar : MonoBehaviour
{
	private DamageInfo damageInfo;
	
	/// <summary>
	/// Starts at 0, so an HP of 0 at start triggers no redraw until the value changes.
	/// </summary>
	private int lastLife;
	private UISprite[] lifeSprites = new UISprite[6];

	// Use this for initialization
	void Start ()
	{
        for (int i = 0; i < 6; ++i)
        {
            lifeSprites[i] = transform.FindChild(string.Format("Life{0}",(i+1))).GetComponent<UISprite>();
        }
			
		StartCoroutine ( Init () );
	}
	
	private IEnumerator Init()
    { 
        yield return new WaitForEndOfFrame();

        GameObject gameObject = GameObject.FindWithTag("Player");
        if (null != gameObject)
        {
            damageInfo = gameObject.GetComponent<DamageInfo>();
        }
        else
        {
            Debug.LogError("Not found Player");
        }
    }

	// Update is called once per frame
	void Update ()
    {
        if (damageInfo)
        {
            if (damageInfo.CurrentHP != lastLife)
            {
                lastLife = damageInfo.CurrentHP;

                for (int i = 0; i < (lifeSprites.Length); ++i )
                {
                    // Enables the first CurrentHP sprites: HP 4 shows Life1 to Life4 and hides
                    // Life5 and Life6.
                    lifeSprites[i].enabled = i < damageInfo.CurrentHP;
                }
            }
        }
    }
}
