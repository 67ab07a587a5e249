using UnityEngine;

/// <summary>
/// Boss movement handler.
/// Use : BossMovementHandler ScriptName;
/// start :
///     ScriptName = gameObject.AddComponent<BossMovementHandler>();
///     ScriptName.SetMovement(GameObject _object,float fMoveTime,float fRecoverTime);
/// 
///     gameObject -> gameObject that is parent gameObject.
///     fMoveTime  -> time for move to position (0,0,385f); 
///     fRecoverTime -> time for return to first position ( 0, 0, z ) // z value is first gameObject position.
/// 
/// end :
///     automatically returns to the first position when this component is destroyed.
/// 
/// </summary>

public class BossMovementHandler : MonoBehaviour {
	
	private GameObject gameObj;
	private float moveTime;
	private float backTime;
	
	private Vector3 oriPos;
	private Vector3 fowardPos;
	
	private bool endSkill = false;
	
	/// <summary>
	/// SetMovement must run before Start, because Start reads gameObj, fowardPos and moveTime.
	/// </summary>
	void Start () {
		iTween.MoveTo(gameObj,fowardPos,moveTime);
	}
	
	public void SetMovement(GameObject obj , float moveTime ,float recoverTime){
		gameObj = obj;
		this.moveTime = moveTime;
		this.backTime = recoverTime;
		
		// Only z is kept for the return. x and y go back to 0.
		oriPos = new Vector3(0,0,obj.transform.position.z);
		fowardPos = new Vector3(0,0,385f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// The return tween starts when this component is destroyed, taking backTime seconds.
	/// </summary>
	void OnDestroy(){
		if(gameObj != null) {
			iTween.MoveTo(gameObj,oriPos,backTime);
		}
	}
}
