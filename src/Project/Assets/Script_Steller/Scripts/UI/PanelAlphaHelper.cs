/*
 * Fades all child UIWidgets of its object in or out over m_Timer seconds. Show and Hide only set
 * an entry state; Update then steps a small state machine each frame and scales every widget's
 * alpha by one shared factor against the alpha the widget had at Start. Showing first activates
 * all direct children and starts the factor at 0; hiding deactivates them once the factor reaches
 * 0.
 */
using UnityEngine;

public class PanelAlphaHelper : MonoBehaviour 
{
	PanelAlphaState m_State;
	
	//조절된 알파값
	float m_ConditionAlpha;
	
	/// <summary>
	/// Collected once at Start, including inactive widgets; widgets added later are not faded.
	/// </summary>
	UIWidget[] m_Widgets;
	/// <summary>
	/// Each widget's alpha at Start, used as its fully shown value.
	/// </summary>
	float[] m_ConditionAlphaList;
	
	//연출에 걸리는 시간
	float m_Timer = 0.5f;
	
	void Start()
	{	
		// The true flag includes inactive children, which are still collected if the panel starts
		// hidden.
		m_Widgets = GetComponentsInChildren<UIWidget>(true);

		// Disabling stops Update, so no fade runs; Show still sets the state and activates the
		// children.
		if (m_Widgets.Length == 0)
		{
			Debug.LogError("Expected to find widgets to work with", this);
			enabled = false;
			return;
		}
		
		m_ConditionAlphaList = new float[m_Widgets.Length];
		
		for (int i = 0, imax = m_Widgets.Length ; i < imax ; ++i)
		{
			m_ConditionAlphaList[i] = m_Widgets[i].alpha;
		}
	}
	
	void Update()
	{
		// State_None is idle, so the widgets keep the alpha last written.
		if (m_State != PanelAlphaState.State_None)
		{		
			UpdateAlpha();
		}
	}
	
	//상태에 따른 알파값을 조절한다.
	void UpdateAlpha()
	{
		//1프레임에 갱신되는 알파값의 보정치.
		float amount = Time.deltaTime / m_Timer;

        // With m_Timer 0.5 at 60 fps, deltaTime is about 0.0167 and amount about 0.033, so a full
        // fade takes about 30 frames.
        switch (m_State)
        {
            //보여주기
            case PanelAlphaState.State_Show_Init:				
                // Init states last one frame, so the fade begins on the frame after Show or Hide.
                ChangeState(PanelAlphaState.State_Show_Increase);
				break;


            //알파값 증가
            case PanelAlphaState.State_Show_Increase:
                m_ConditionAlpha += amount;

                //알파값이 최대치가 됬을 때는 None상태로 돌아간다.
                if (m_ConditionAlpha > 1f)
                {
                    // Clamped so that widget alphas never go above their Start values.
                    m_ConditionAlpha = 1f;
                    ChangeState(PanelAlphaState.State_Show_End);
                }
                break;
				
			case PanelAlphaState.State_Show_End:				
                ChangeState(PanelAlphaState.State_None);
                break;
				
            //지워주기
            case PanelAlphaState.State_Hide_Init:				
                ChangeState(PanelAlphaState.State_Hide_Decrease);
				break;


            //알파값 감소
            case PanelAlphaState.State_Hide_Decrease:
                m_ConditionAlpha -= amount;

                //알파값이 최소치가 됬을 때는 None상태로 돌아간다.
                if (m_ConditionAlpha < 0f)
                {
                    m_ConditionAlpha = 0f;
                    ChangeState(PanelAlphaState.State_Hide_End);
                }
                break;

			case PanelAlphaState.State_Hide_End:				
                ChangeState(PanelAlphaState.State_None);
                break;			
		}
		
		// Runs on every frame that is not idle, including Init and End frames, so the widgets
		// always carry the current factor.
		for (int i = 0, imax = m_Widgets.Length ; i < imax ; ++i)
		{
			UIWidget widget = m_Widgets[i];
		
			if (widget != null)
			{
				// E.g. a widget that started at 0.8 shows 0.4 when the factor is 0.5.
				widget.alpha = (m_ConditionAlphaList[i] * m_ConditionAlpha);
			}		
		}
	}
	
	//상태변화
    void ChangeState(PanelAlphaState changeState)
    {
        //현재 상태를 바꿔준다.
        m_State = changeState;

        //방금 변경된 상태
        switch (m_State)
        {
            // Only Show_Init and Hide_End change which children are active.
            case PanelAlphaState.State_Show_Init:
				{																				
					Transform t = this.transform;
					
					for (int i = 0, imax = t.childCount ; i < imax ; ++i)
					{
						GameObject obj = t.GetChild(i).gameObject;
						
                    	NGUITools.SetActive(obj, true);
                	}
					
					// Resetting to 0 means Show always fades from invisible, even if a hide was
					// only half done.
					m_ConditionAlpha = 0f;
                }
                break;
				
			case PanelAlphaState.State_Hide_End:
            {
				Transform t = this.transform;
							
				for (int i = 0, imax = t.childCount ; i < imax ; ++i)
				{
					GameObject obj = t.GetChild(i).gameObject;
					
                	// Children are deactivated on the frame the factor reaches 0, and the last
                	// alpha write follows in the same Update.
                	NGUITools.SetActive(obj, false);
            	}				
            }
            break;
				
        }
    }
	
	/// <summary>
    /// Show panel
    /// </summary>
	public void Show()
	{		
		ChangeState(PanelAlphaState.State_Show_Init);
	}
	
	/// <summary>
    /// Hide panel
    /// </summary>
	public void Hide()
	{
		// The factor is not reset, so the fade-out starts from wherever the fade-in had reached.
		ChangeState(PanelAlphaState.State_Hide_Init);
	}	
}
