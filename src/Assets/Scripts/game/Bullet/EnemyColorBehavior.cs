/*
 * Tints a target object by the health percentage read from the DamageInfo on the same object.
 * Update polls that percentage and repaints only when it changes. ColorChanged starts a flash that
 * paints the public color until the timer condition ends it, and then the health tint is applied
 * again.
 */
using UnityEngine;

public class EnemyColorBehavior : MonoBehaviour
{
	public GameObject targetObject;

	private Color changeColor;

	private DamageInfo damageInfo;

	private bool bUpdateColor;

	private float currentTime;

	public Color color;

	/// <summary>
	/// Starts at 100, so the first reading below full health triggers a repaint.
	/// </summary>
	private float beforeHpPer = 100f;

	public float colorChangeTime = 0.1f;

	private void Start()
	{
		changeColor = Color.white;
		damageInfo = GetComponent<DamageInfo>();
	}

	private void SetColor(Color color)
	{
		// If the target has its own renderer, only that renderer is painted. Otherwise each direct
		// child's renderer is painted, but deeper descendants are not.
		if (null != targetObject.renderer)
		{
			targetObject.renderer.material.color = color;
			return;
		}
		for (int i = 0; i < targetObject.transform.GetChildCount(); i++)
		{
			Transform child = targetObject.transform.GetChild(i);
			if (null != child.gameObject.renderer)
			{
				Debug.Log("render found!!");
				child.transform.gameObject.renderer.material.color = color;
			}
		}
	}

	private void Update()
	{
		if (null == damageInfo || null == targetObject)
		{
			return;
		}
		if (bUpdateColor)
		{
			// While a flash is active, the flash color is applied every frame.
			currentTime += Time.smoothDeltaTime;
			SetColor(color);
			// When this condition holds, the flash ends and the tint is rebuilt from the current
			// health, not the stored value.
			if (colorChangeTime > currentTime)
			{
				bUpdateColor = false;
				UpdateColor(beforeHpPer, true);
			}
		}
		else
		{
			// The stored percentage is updated every frame, even when nothing changed.
			float hpPer = damageInfo.getMaxHP_percent;
			if (hpPer != beforeHpPer)
			{
				UpdateColor(hpPer);
			}
			beforeHpPer = hpPer;
		}
	}

	private void UpdateColor(float hpPer, bool currentHp = false)
	{
		if (currentHp)
		{
			hpPer = damageInfo.getMaxHP_percent;
		}
		if (hpPer < 70f)
		{
			// Only the red channel changes, and green and blue keep their current values. For
			// example, 50 percent gives 55 + 0.5 × 200 = 155.
			changeColor.r = 55f + hpPer / 100f * 200f;
		}
		else
		{
			// At 70 percent health or more, the full white color is restored.
			changeColor = Color.white;
		}
		SetColor(changeColor);
	}

	public void ColorChanged()
	{
		// Calling this restarts the flash timer, even if a flash is already running.
		bUpdateColor = true;
		currentTime = 0f;
	}
}
