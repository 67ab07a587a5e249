/*
 * Shows a running FPS readout on the attached UILabel. Each frame adds the instant rate to an
 * accumulator. Every updateInterval seconds it shows the frame count, the average rate and the
 * process's private and virtual memory in KB, colours the text by rate, and resets the counters.
 */
using System;
using System.Diagnostics;
using UnityEngine;
///
/// class HudLabelFps
/// FPS check
///
public class HudLabelFps : MonoBehaviour
{
	public float		updateInterval		= 0.5f;
	
	private float		m_accum				= 0;
	private int			m_frames			= 0;
	private float		m_timeleft;
	private UILabel		m_Label;
	
	void Start ()
	{
		m_timeleft	= updateInterval;
		m_Label	= GetComponent<UILabel>();
	}
	
	void Update ()
	{
		m_timeleft	-= Time.deltaTime;
		// Each frame adds timeScale / deltaTime. At timeScale 1 with deltaTime 1/60, 30 frames
		// each add 60, for an average of 60. At timeScale 0 the reading drops to 0.
		m_accum		+= Time.timeScale/Time.deltaTime;
		++m_frames;
		
		if( m_timeleft <= 0.0 )
		{
			float fps	= m_accum/m_frames;
			string format       = string.Format("({0}){1:F2} FPS", m_frames, fps);
			
			Process proc		= Process.GetCurrentProcess();
			Int64 byUsed		= proc.PrivateMemorySize64;
			Int64 byMem			= proc.VirtualMemorySize64;
			
			format += string.Format("\n used:{0}k \n total:{1}k", byUsed/1024, byMem/1024);
			m_Label.text				= format;
			
			// Below 10 is red, 10 to under 30 is yellow, and 30 and above is green. The colour is
			// set on the label's material.
			if( fps < 10 )
				m_Label.material.color	= Color.red;
			else if( fps < 30 )
				m_Label.material.color	= Color.yellow;
			else
				m_Label.material.color   = Color.green;
			
			m_timeleft		= updateInterval;
			m_accum	= 0;
			m_frames	= 0;
		}
	}
}
