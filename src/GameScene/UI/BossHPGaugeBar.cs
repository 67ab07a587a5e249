/*
 * Shows a boss or middle-boss HP bar split into equal-HP lines, each drawn with one of five
 * cycling sprites so the last line uses GaugeSprite[0]. OnBossGaugeBar binds the widgets, sizes
 * the lines and shows the bar; ReceiveDamage scales each hit, removes whole lines at once and
 * queues partial hits as DamageAmount entries. Each frame Update copies the boss HP, checks for
 * death, lowers the main slider and trails DamageSlider behind it, and after death drains the
 * remaining lines and hides the bar. SaveBossHPData and ShowPrevBossHPData snapshot and restore
 * one boss's bar.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BossHPGaugeBar : MonoBehaviour {
	public GameObject BossGaugeUI;
	public GameObject MiddleBossGaugeUI;
	public GameObject ObstacleBossHpSection; 


	public UISlider BossHpGaugeBar; 
	public UISlicedSprite GaugeForeground;
	public UISlicedSprite GaugeBackground;
	public UISlider DamageSlider;
	public UISlider VirtualSlider;
	public GameObject VirtualForeground;
	
	public UILabel BossInfoLabel;
	public UILabel LineCountLabel;
	
	public int InitTotalBossHP;
    public int CurrentTotalBossHP; 
    public int PerLineHP;
	public int CurrentLineHP;
	
	public float CurrentBarFillAmount;
    public float CurrentFillAmount;
	
	private string EmptySprite;
	private string[] GaugeSprite = new string[5];
	public List<DamageAmount> ReceiveDamageList = new List<DamageAmount>();
	
	
	/// <summary>
	/// One queued partial hit: CurrentTimeValue is the line fill before it and FillAmount the fill
	/// after, both 0 to 1. DestroyState is set once UpdateGaugeBarInfo has lowered the main slider
	/// for it.
	/// </summary>
	public struct DamageAmount
    {
        public float CurrentTimeValue;
        public float FillAmount;
        public bool DestroyState;
        public bool FullState;

    }
	
	public int InitBossLineCount;
    public int CurrentBossLine;
    private int SpriteCurrentImageIndex;
	/// <summary>
	/// With i_ModeLevel 2 the line count becomes 65 plus 5 per hell level for a boss, or 27 plus 3
	/// otherwise: level 2 gives 75 or 33 lines.
	/// </summary>
	private int HellModeBossLineCount = 65;
	private int HellModeBossLineCountPerLevel = 5;
	private int HellModeMiddleBossLineCount = 27;
	private int HellModeMiddleBossLineCountPerLevel = 3;
	
	
	public int CurrentHP;
    private bool mIsPause;
	private bool mIsStart;
	
	private BossAttackBehavior mBossAttackComponent;
	private DamageInfo mBossDamageInfo;
	/// <summary>
	/// Fill per second for the slider drains: 1 after setup, 0.2 with one hit pending, 4 once the
	/// boss is dead.
	/// </summary>
	public float currentDamageValue = 1.0f;
	private bool IsBarDestoryed;
	
	// 이전보스체력정보
	private int front_m_InitTotalBossHP;
	private int front_m_CurrentTotalBossHP;
	private int front_m_CurrentLineHP;
	private int front_m_PerLineHP;
	private int front_m_InitBossLineCount;
	private int front_m_CurrentBossLine;
	private int front_m_SpriteCurrentImageIndex;
	private float front_m_CurrentBarFillAmount;
	private float front_m_CurrentFillAmount;
	private float front_DamageSlider_fillAmount;
	private float front_BossHpGaugeBar_fillAmount;
	private float front_VirtualSlider_fillAmount;
	private string front_BossInfoLabel_text;
	private DamageInfo front_mBossDamageInfo;
	private BossAttackBehavior front_mBossAttackComponent;
	
	// Use this for initialization
	void Start () 
	{
		Global.Player.GameInfo.OnTogglePlay += OnPause;	
		Global.Player.GameInfo.HandlerBossBreakUp += HideObject;
		
		// Hides every child, then re-enables only this object so Update keeps running while
		// nothing is visible.
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;
		
		mIsStart = false;
	}
	
	void OnPause(bool ispause)
	{
		mIsPause = ispause;
	}
	
	void HideObject(GameObject obj)
	{
		Invoke("HideBossHPBar", 3.0f);
	}
	
	/// <summary>
	/// Leaves only the chosen gauge subtree active under this object.
	/// </summary>
	void SetUIActive(bool isBoss)
	{
		gameObject.SetActiveRecursively(false);

		if(isBoss == true)
		{
			BossGaugeUI.SetActiveRecursively(true);
		}
		else
		{
			MiddleBossGaugeUI.SetActiveRecursively(true);
		}
		
		gameObject.active = true;			
	}
	
	/// <summary>
	/// SetUIObject must run first because InitBossHPInfo writes to the sprites and sliders it
	/// binds; SetUIActive runs last. In hell mode both the line count and the shown level are
	/// replaced.
	/// </summary>
	public void OnBossGaugeBar(int BossLineCount, int TotalBossHP, string BossName, int BossLevel, DamageInfo BossDamageInfo, bool IsBoss)
	{
		mBossAttackComponent = BossDamageInfo.gameObject.GetComponent<BossAttackBehavior>();
		mBossDamageInfo = BossDamageInfo;
		
		SetUIObject(IsBoss);
		
		if(SetupDataInfo.Get.i_ModeLevel == 2)
		{
			if(Global.Util.IsHellModeBoss(BossDamageInfo.gameObject) == true)
			{
				BossLineCount = HellModeBossLineCount + (Global.Player.HellModeCurrentLevel * HellModeBossLineCountPerLevel);
			}
			else
			{
				BossLineCount = HellModeMiddleBossLineCount + (Global.Player.HellModeCurrentLevel * HellModeMiddleBossLineCountPerLevel);
			}
		}
				
		if(SetupDataInfo.Get.i_ModeLevel == 2)
		{
			BossLevel = Global.Player.HellModeCurrentLevel;
		}
		
		InitBossHPInfo(BossLineCount, TotalBossHP, BossName, BossLevel);
		
		SetUIActive(IsBoss);
	}
	
	/// <summary>
	/// Binds widgets by child name from the chosen subtree; middle-boss sprite names carry a
	/// trailing S. Each named child must exist, as every result is dereferenced directly.
	/// </summary>
	void SetUIObject(bool Isboss)
	{
		GameObject ui = Isboss == true ? BossGaugeUI : MiddleBossGaugeUI;
		
		EmptySprite = Isboss == true ?
			"BOSS_EMPTY" : "BOSS_EMPTYS";
		
		GaugeSprite[0] = Isboss == true ?
			"BOSS_RED" : "BOSS_REDS";
		
		GaugeSprite[1] = Isboss == true ?
			"BOSS_ORANGE" : "BOSS_ORANGES";
		
		GaugeSprite[2] = Isboss == true ?
			"BOSS_GREEN" : "BOSS_GREENS";
		
		GaugeSprite[3] = Isboss == true ?
			"BOSS_BLUE" : "BOSS_BLUES";
		
		GaugeSprite[4] = Isboss == true ?
			"BOSS_PURPLE" : "BOSS_PURPLES";
		
		BossHpGaugeBar = Global.Util.GetChild(ui, "BossHpGaugeSlider").GetComponent<UISlider>();
		GaugeForeground = Global.Util.GetChild(ui, "GaugeForeground").GetComponent<UISlicedSprite>();
		GaugeBackground = Global.Util.GetChild(ui, "GaugeBackground").GetComponent<UISlicedSprite>();
		DamageSlider = Global.Util.GetChild(ui, "DamageSlider").GetComponent<UISlider>();
		VirtualSlider = Global.Util.GetChild(ui, "VirtualSlider").GetComponent<UISlider>();
		VirtualForeground = Global.Util.GetChild(ui, "VirtualForeground");
		BossInfoLabel = Global.Util.GetChild(ui, "BossInfoLabel").GetComponent<UILabel>();
		LineCountLabel = Global.Util.GetChild(ui, "LineCountLabel").GetComponent<UILabel>();
	}
	
	void InitBossHPInfo(int BossLineCount, int TotalBossHP, string BossName, int BossLevel)
	{
		InitBossLineCount = BossLineCount;
		CurrentBossLine = InitBossLineCount;
		
		// Picks the top line's sprite so that stepping down one index per line ends on
		// GaugeSprite[0]: 7 lines gives 7 % 5 - 1 = 1, 10 lines gives index 4.
		if((InitBossLineCount % GaugeSprite.Length) == 0)
		{
			SpriteCurrentImageIndex = GaugeSprite.Length - 1;
		}
		else
		{
			SpriteCurrentImageIndex = (InitBossLineCount % GaugeSprite.Length) - 1;
			
		}
		
		ChangeCurrentSpriteImage();
		ChangeNextSpriteImage();
		
		
		InitTotalBossHP = TotalBossHP;
		CurrentTotalBossHP = InitTotalBossHP;
		
		// Integer division drops any remainder, e.g. 10005 HP over 10 lines gives 1000 per line;
		// the line count must not be zero.
		PerLineHP = InitTotalBossHP / InitBossLineCount;
		CurrentLineHP = PerLineHP;		
		
		CurrentBarFillAmount = 1.0f;
		CurrentFillAmount = 1.0f;
		
		BossHpGaugeBar.Value =  1.0f;
		VirtualSlider.Value = 1.0f;
		
		string bossName = string.Format("{0} Lv {1}", BossName, BossLevel);
		BossInfoLabel.text = bossName;

		UpdateLineCountInfo();
		
		ClearDamageList();
		IsBarDestoryed = false;
		mIsStart = true;
		
		
		currentDamageValue = 1.0f;
		DamageSlider.Value = 1.0f;
	}
	
	void ClearDamageList()
	{
		ReceiveDamageList.Clear();
	}
	
	/// <summary>
	/// Update also polls this each frame, so death is caught without a hit; after the first
	/// detection IsBarDestoryed keeps it true.
	/// </summary>
	public bool IsBossDestroy()
	{
		if(IsBarDestoryed == true)
		{
			return true;
		}
		
		if(mBossDamageInfo != null)
		{
			// Boss dead: zero the sliders, drop pending hits, and set speed 4 so DecreaseAllHPBar
			// empties each remaining line in a quarter second.
			if(mBossDamageInfo.CurrentHP <= 0)
			{
				DestroyBoss();
				ClearDamageList();
				
				DamageSlider.Value = 0.0f;
				VirtualSlider.Value = 0.0f;
				BossHpGaugeBar.Value = 0.0f;
				
				CurrentBarFillAmount = 0.0f;
        		CurrentFillAmount = 0.0f;				
				
				currentDamageValue = 4.0f;
				
				return true;
			}
			else if(CurrentTotalBossHP <= 0)
			{
				Debug.Log("BossHPBar IsBossDestroy() : CurrentBar CurrentHP < mBossDamageInfo.CurrentHp ");
				
				CurrentTotalBossHP = mBossDamageInfo.CurrentHP;
			}
		}		
		
		return false;
		
	}		
	
	/// <summary>
	/// Scales a hit so the bar tracks the boss's real HP, CurrentHP. For a boss the factor is bar
	/// total over real HP: 6000 over 3000 turns 100 into 200. Otherwise it is bar total minus real
	/// HP over summed part HP, capped at 1: (5000 - 2000) / 6000 = 0.5 turns 100 into 50. A
	/// negative factor returns the raw damage.
	/// </summary>
	int GetRevisionDamage(int mdamage, bool isBoss)
	{
		float revision = 1.0f;
		
		if(isBoss == true)
		{
			revision = (float)CurrentTotalBossHP / (float)CurrentHP;
		}
		else
		{
			int remainHPPatrs = CurrentTotalBossHP - CurrentHP;
			
			BossAttackBehavior attack_behavior = mBossDamageInfo.gameObject.GetComponent<BossAttackBehavior>();
			if(attack_behavior != null) 
			{
				int maxHP = attack_behavior.GetAllCurrentPartsHP();
				revision = (float)remainHPPatrs / (float)maxHP;
				revision = Mathf.Min( revision, 1.0f);
			}
		}
		
		if(revision < 0)
		{
			return mdamage;
		}
		
		float fmdamage = mdamage * revision;
		
		
		int retvalue = revision == 1.0f ? mdamage : (int)fmdamage;
		
		if(retvalue < 0) // revision radmage overflow
		{
			return mdamage;
		}
			
		return retvalue;
	}
	
	bool CheckIsBossWarState()
	{
		if(mBossAttackComponent != null)
		{
			return mBossAttackComponent.IsBossWarState();
		}
		
		return false;
	}
	
	/// <summary>
	/// Hits count only in the boss fight state while bar and boss both have HP; zero or negative
	/// damage is ignored.
	/// </summary>
	public void ReceiveDamage(int damage, bool isBoss)
	{
		if(CheckIsBossWarState() == false)
		{
			return ;
		}
		
		if(IsBossDestroy() == true)
		{
			return ;
		}
		
		if(IsBarDestoryed == true || CurrentTotalBossHP <= 0)
		{
			return ;
		}
		
		if(damage > 0 && CurrentTotalBossHP > 0)
		{
			DecreaseHPBar(GetRevisionDamage(damage, isBoss));
		}
	}
	
	/// <summary>
	/// A hit reaching the line's remaining HP ends it and every further full line at once, resets
	/// the fill and queue, then recurses with the remainder, now under one line. With 1000 per
	/// line, 300 left and 2500 damage: 300 ends the line, 2000 ends two more, 200 leaves fill 0.8.
	/// </summary>
	void DecreaseHPBar(int damage)		
	{
		float fillamount = 0;
		if(CurrentLineHP <= damage)
		{					
			CurrentTotalBossHP -=  Mathf.Max(CurrentLineHP, 0);
			int reminderDamage =  Mathf.Max( damage - CurrentLineHP, 0);		
			
			ChangeGaugeBar();
			
			CurrentLineHP = PerLineHP;
			
			if(CurrentLineHP <= reminderDamage)
			{
				int count = reminderDamage / PerLineHP;
				for(int i = 0; i < count; i++)
				{
					CurrentTotalBossHP -=  Mathf.Max(PerLineHP, 0);
					reminderDamage =  Mathf.Max( reminderDamage - PerLineHP, 0);		
					
					ChangeGaugeBar();
				}
				
			}
            CurrentFillAmount = 1.0f;
			CurrentBarFillAmount = 1.0f;

            VirtualSlider.Value = 1.0f;
			DamageSlider.Value = 1.0f;
			
			DamageSlider.foregroundWidget.GetComponent<UISlicedSprite>().alpha = 1.0f;
			ClearDamageList();
			
			if(reminderDamage > 0 && CurrentTotalBossHP > 0)
			{
				if(reminderDamage > CurrentTotalBossHP)
				{
					Debug.Log("CurrenHP: " + CurrentTotalBossHP);
				}			
				
				DecreaseHPBar(reminderDamage);
			}			
		}
		else
		{
			// Partial hit: the fill falls by damage over line HP and the before and after fills
			// are queued, e.g. 100 damage at 0.8 queues 0.8 to 0.7.
			CurrentTotalBossHP -=  Mathf.Max(damage, 0);
			
			fillamount = Mathf.Min(damage / (float)PerLineHP, 1.0f);
			
			CurrentBarFillAmount = CurrentFillAmount;			
			CurrentFillAmount = Math.Max(CurrentFillAmount - fillamount, 0.0f);
			CurrentLineHP -=  Mathf.Max(damage, 0);
			
			DamageAmount currentAmount = new DamageAmount();
			currentAmount.CurrentTimeValue = CurrentBarFillAmount;
			currentAmount.FillAmount = CurrentFillAmount;
			currentAmount.DestroyState = false;
			currentAmount.FullState = false;
			
			ReceiveDamageList.Add(currentAmount);
		}
	}
	
	
	/// <summary>
	/// After death, drains the main slider and moves to the next line each time it hits zero until
	/// none remain.
	/// </summary>
	void DecreaseAllHPBar()
	{
		if(CurrentBossLine > 0) 
		{
			BossHpGaugeBar.Value = Math.Max(0, BossHpGaugeBar.Value - (Time.smoothDeltaTime *currentDamageValue));
		}
		
		if(BossHpGaugeBar.Value == 0)
		{
			if(CurrentBossLine > 0)
			{
				ChangeGaugeBar();
			}
			else
			{
				BossHpGaugeBar.Value = 0;
				
				// Clearing mBossDamageInfo schedules the hide only once.
				if(mBossDamageInfo != null)
				{
					Debug.Log("DestroyBoss Hide BossHPBarUI");
					mBossDamageInfo = null;
					Invoke("HideBossHPBar", 2f);
				}	
			}
		}
	}
	
	/// <summary>
	/// The front entry is marked by replacing it, since list elements are struct copies, and the
	/// main slider drops to its fill. With one entry DamageSlider drains toward it and pops it on
	/// arrival; with several it jumps to each fill in turn, after 0.05 s under five entries or at
	/// once from five.
	/// </summary>
	void UpdateGaugeBarInfo()
	{
		if(IsBarDestoryed == true)
		{
			DecreaseAllHPBar();
			
			return ;
		}
		
		if(ReceiveDamageList.Count == 0)
		{
			return ;
		}
		
		DamageAmount tmpAmount;
		
		
		if(ReceiveDamageList[0].DestroyState == false)
		{
			tmpAmount = new DamageAmount();
			tmpAmount.DestroyState = true;
			tmpAmount.CurrentTimeValue = ReceiveDamageList[0].CurrentTimeValue;
			tmpAmount.FillAmount = ReceiveDamageList[0].FillAmount;
			tmpAmount.FullState = ReceiveDamageList[0].FullState;
			
			ReceiveDamageList.RemoveAt(0);
			ReceiveDamageList.Insert(0, tmpAmount);
			
			
			if(IsBarDestoryed == false && CurrentBossLine > 0)
			{			
				CheckTooMuchListCount();

				BossHpGaugeBar.Value = Mathf.Min(BossHpGaugeBar.Value, ReceiveDamageList[0].FillAmount);
				DamageSlider.foregroundWidget.GetComponent<UISlicedSprite>().alpha = 1.0f;
                
			}
		}
		
		if((ReceiveDamageList.Count == 1) && (IsBarDestoryed == false))
		{
			currentDamageValue = 0.2f;
			
			if(ReceiveDamageList.Count > 0)
			{
				DamageSlider.Value = Math.Max(ReceiveDamageList[0].FillAmount, DamageSlider.Value - (Time.smoothDeltaTime * currentDamageValue));
				DamageSlider.foregroundWidget.GetComponent<UISlicedSprite>().alpha = 0.7f;
				
				
				if(DamageSlider.Value <= ReceiveDamageList[0].FillAmount)
				{
					NextReceiveDamage();
				}
			}
		}
		else
		{
			currentDamageValue = 2.0f;
			
			if(ReceiveDamageList[0].DestroyState == false)
			{
				return ;
			}
			
			DamageSlider.foregroundWidget.GetComponent<UISlicedSprite>().alpha = 1.0f;
			
			currentTimeValue = ReceiveDamageList[0].FillAmount;
			
			if(ReceiveDamageList.Count < 5)
			{
				Invoke("DamageSliderValue", coolDown);
			}
			else
			{
				DamageSliderValue();
			}
			
			NextReceiveDamage();
			
		}
	}	
	/// <summary>
	/// With five or more queued, skips to the entry before the first one more than 0.1 below the
	/// front's fill or flagged FullState: fills 0.9, 0.88, 0.86, 0.75, 0.7 stop at 0.75, dropping
	/// two so 0.86 leads.
	/// </summary>
	void CheckTooMuchListCount()
	{
		if(ReceiveDamageList.Count < 5)
		{
			return ;
		}
		
		int index = 0;
		
		// This local hides the field of the same name, which stays unchanged here.
		float currentTimeValue = ReceiveDamageList[0].FillAmount;
		
		for(int i=0; i<ReceiveDamageList.Count;i++)
		{
			if(ReceiveDamageList[i].FullState == true && i != 0)
			{
				index = i - 1;
				break;
			}
			else
			{
				if(currentTimeValue - ReceiveDamageList[i].FillAmount > coolTimeValue && i != 0)
				{
					index = i - 1;
					break;
				}
			}
		}
		
		if(index != 0)
		{
			ReceiveDamageList.RemoveRange(0, index);
			CancelInvoke("DamageSliderValue");
			Invoke("DamageSliderValue", coolDown);
		}		
	}
	
	/// <summary>
	/// coolDown is the delay before DamageSliderValue applies its target; coolTimeValue is the fill
	/// gap CheckTooMuchListCount uses.
	/// </summary>
	private float coolDown = 0.05f;
	private float coolTimeValue = 0.1f;
	
	float currentTimeValue;
	/// <summary>
	/// Only lowers DamageSlider, to currentTimeValue as it stands when this runs rather than when
	/// it was scheduled.
	/// </summary>
	void DamageSliderValue()
	{
		if(mIsPause == true)
		{
			return ;
		}
		
		if(IsBarDestoryed == true)
		{
			return ;
		}
		
		if(DamageSlider.Value > currentTimeValue)
		{
			DamageSlider.Value = currentTimeValue;
		}
	}
	
	void HideBossHPBar()
	{
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;
		mIsStart = false;
	}
	
	/// <summary>
	/// Pops the front entry, first moving to the next line if it emptied the line and is flagged
	/// FullState.
	/// </summary>
	void NextReceiveDamage()
	{
		DamageAmount tmpAmount = ReceiveDamageList[0];
		
		if(tmpAmount.FillAmount == 0)
		{
			if(CurrentBossLine != 0)
			{
				if(ReceiveDamageList[0].FullState == true)
				{
					ChangeGaugeBar();			
				}
			}
		}
		
		
		if(ReceiveDamageList.Count > 0)
		{
			ReceiveDamageList.RemoveAt(0);
		}
	}
	
	/// <summary>
	/// The sprite index steps down, wrapping from 0 to 4, and the line count drops but not below
	/// zero; the slider refills only while lines remain.
	/// </summary>
	void ChangeGaugeBar()
	{
		if(SpriteCurrentImageIndex == 0)
		{
			SpriteCurrentImageIndex = GaugeSprite.Length - 1;
		}
		else
		{
			SpriteCurrentImageIndex -=1;
		}
		
		if(CurrentBossLine > 0)
		{
			CurrentBossLine -= 1;
		}
		
		
		ChangeCurrentSpriteImage();
		
		CurrentBarFillAmount = 1.0f;
		
		if(CurrentBossLine > 0)
		{
			BossHpGaugeBar.Value = CurrentBarFillAmount;
			
			if(IsBarDestoryed == false)
			{
				DamageSlider.Value = 1.0f;
			}
		}
		
		ChangeNextSpriteImage();
		
		UpdateLineCountInfo();
	}
	
	void ChangeCurrentSpriteImage()
	{
		if(CurrentBossLine == 0)
		{
			return ;
		}
		
		if( SpriteCurrentImageIndex < 0 || SpriteCurrentImageIndex >= GaugeSprite.Length)
		{
			Debug.Log("IndexOut");
			
			return ;
		}
		else
		{
			GaugeForeground.spriteName = GaugeSprite[SpriteCurrentImageIndex];
		}
	}
	
	/// <summary>
	/// The background shows the line beneath: index minus 1, wrapping to 4 from 0, or the empty
	/// sprite on the last line.
	/// </summary>
	void ChangeNextSpriteImage()
	{
		if(CurrentBossLine == 0)
		{
			return ;
		}
		
		if(CurrentBossLine == 1 )
		{
			GaugeBackground.spriteName = EmptySprite;
		}
		else
		{
			if(SpriteCurrentImageIndex == 0)
			{
				GaugeBackground.spriteName = GaugeSprite[GaugeSprite.Length - 1];				
			}
			else
			{
				if( SpriteCurrentImageIndex < 0 || SpriteCurrentImageIndex >= GaugeSprite.Length)
				{
					Debug.Log("IndexOut");
					return ;
				}
				else
				{
					GaugeBackground.spriteName = GaugeSprite[SpriteCurrentImageIndex - 1];
				}
				
			}
		}
	}
	
	void DestroyBoss()
	{
		IsBarDestoryed = true;
	}
	
	void UpdateLineCountInfo()
	{
		if(CurrentBossLine <= 1)
		{
			LineCountLabel.gameObject.active = false;
		}
		
		LineCountLabel.text = string.Format("X{0}",CurrentBossLine);
	}
	
	// Update is called once per frame
	void Update () 
	{		
		// While paused nothing runs, including the real-HP copy GetRevisionDamage relies on.
		if(mIsPause)
		{
			return ;
		}
		
		if(mBossDamageInfo != null)
		{
			CurrentHP = mBossDamageInfo.CurrentHP;
		}
		
		if(mIsStart == true)
		{
			bool ret = IsBossDestroy();
			
			UpdateGaugeBarInfo();
			UpdateLineCountInfo();
		}
	}
	
	/// <summary>
	/// Snapshots one boss's bar and hides it; queued hits are dropped, not saved.
	/// </summary>
	public void SaveBossHPData()
	{
		front_m_InitTotalBossHP		= InitTotalBossHP;
		front_m_CurrentTotalBossHP 	= CurrentTotalBossHP;
		front_m_CurrentLineHP 		= CurrentLineHP;
		front_m_PerLineHP 			= PerLineHP;
		front_m_InitBossLineCount 	= InitBossLineCount;
		front_m_CurrentBossLine 	= CurrentBossLine;
		front_m_SpriteCurrentImageIndex = SpriteCurrentImageIndex;
    	front_m_CurrentBarFillAmount 	= CurrentBarFillAmount;
		front_m_CurrentFillAmount 		= CurrentFillAmount;
		front_DamageSlider_fillAmount 	= DamageSlider.Value;
		front_BossHpGaugeBar_fillAmount = BossHpGaugeBar.Value;
		front_VirtualSlider_fillAmount 	= VirtualSlider.Value;
		front_BossInfoLabel_text 		= BossInfoLabel.text;
		front_mBossDamageInfo			= mBossDamageInfo;
		front_mBossAttackComponent		= mBossAttackComponent;
		
		HideBossHPBar();
		ClearDamageList();
	}
	
	/// <summary>
	/// Always restores into the boss layout; the line count and sprite index are set before the
	/// sprite refresh, which does nothing at zero lines.
	/// </summary>
	public void ShowPrevBossHPData()
	{
		bool isBoss = true;
		
		mBossAttackComponent = front_mBossAttackComponent;
		mBossDamageInfo = front_mBossDamageInfo;
		SetUIObject(isBoss);
		
		CurrentBossLine 			= front_m_CurrentBossLine;
		InitBossLineCount 			= front_m_InitBossLineCount;
		SpriteCurrentImageIndex 	= front_m_SpriteCurrentImageIndex;
		ChangeCurrentSpriteImage();
		ChangeNextSpriteImage();
		
		
		InitTotalBossHP 	= front_m_InitTotalBossHP;
		CurrentTotalBossHP 	= front_m_CurrentTotalBossHP;
		PerLineHP 		= front_m_PerLineHP;
		CurrentLineHP 	= front_m_CurrentLineHP;		
		
		CurrentBarFillAmount 	= front_m_CurrentBarFillAmount;
		CurrentFillAmount 		= front_m_CurrentFillAmount;
		
		BossHpGaugeBar.Value 	= front_BossHpGaugeBar_fillAmount;
		VirtualSlider.Value 	= front_VirtualSlider_fillAmount;
		DamageSlider.Value 		= front_DamageSlider_fillAmount;
		BossInfoLabel.text 		= front_BossInfoLabel_text;
		
		UpdateLineCountInfo();
		
		ClearDamageList();
		IsBarDestoryed = false;
		mIsStart = true;
		currentDamageValue = 1.0f;
		SetUIActive(isBoss);
	}
}
