/*
 * Plays pooled sound-effect objects through one manager that is created lazily and survives scene
 * loads. Callers ask for a sound by resource name or by source object. The pool manager hands back
 * an instance, _PlaySound sets looping and starts its AudioSource, and the instance is returned.
 * Update lets the pools reclaim, each frame, the instances whose audio has stopped.
 */
using UnityEngine;

public class QSoundMgr : MonoBehaviour {

	static private QSoundMgr _instance = null;
	
	public QSoundObjPoolMgr soundObjPoolMgr = new QSoundObjPoolMgr();
	
	static public QSoundMgr instance
	{
		get
		{
			// The first access builds the host GameObject, attaches this component and points the
			// pool manager at it, so every pooled sound is parented under that one object.
			if(null == _instance)
			{
				GameObject qSoundMgrTopObj = new GameObject("QSoundManager");
				_instance = qSoundMgrTopObj.AddComponent<QSoundMgr>();
				_instance.soundObjPoolMgr.SetParentObj(qSoundMgrTopObj);
				DontDestroyOnLoad(qSoundMgrTopObj);
			}
			return _instance;
		}
	}
	
	public void OnApplicationQuit()
	{
		_instance = null;
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	public void Update ()
	{
		soundObjPoolMgr.Update();
	}

	private void _PlaySound(GameObject soundObj, bool isLoop)
	{
		if(null == soundObj)
		{
			return;
		}
		
		// play
		AudioSource audioSource = soundObj.GetComponent<AudioSource>();
		if(null == audioSource)
		{
			Debug.Log("AudioSource not find. " + soundObj.name);
			return;
		}
		
		if(null == audioSource.clip)
		{
			Debug.Log("AudioSource clip is null. " + soundObj.name);
			return;
		}
		
		audioSource.loop = isLoop;
		audioSource.Play();
	}
	
	public GameObject Play(string strSoundObjName, bool isLoop = false)
	{
		// Returns null without touching the pools when the sound-effect setting is off, so callers
		// must handle a null result.
		if(!SetupDataInfo.Get.IsSoundEffectEnable())
        {
            return null;
        }
		
		GameObject soundObj = soundObjPoolMgr.GetSound(strSoundObjName);
		if(null == soundObj)
		{
			return null;
		}
		
		_PlaySound(soundObj, isLoop);
		
		return soundObj;
	}
	
	public GameObject Play(GameObject sourceSoundObj, bool isLoop = false)
	{
		if(!SetupDataInfo.Get.IsSoundEffectEnable())
		{
			return null;
		}
		
		if(null == sourceSoundObj)
		{
			Debug.Log("soundObj is null");
			return null;
		}
		
		GameObject newSoundObj = soundObjPoolMgr.GetSound(sourceSoundObj);
		if(null == newSoundObj)
		{
			return null;
		}
		
		_PlaySound(newSoundObj, isLoop);
		
		return newSoundObj;
	}
	
	public void SetEnable(bool isEnable)
	{
	}
	
	public bool IsEnable()
	{
		return SetupDataInfo.Get.IsSoundEffectEnable();
	}

}
