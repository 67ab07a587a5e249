/*
 * A sub-bullet that weaves side to side while always advancing along +z; its movement ignores
 * forwardVec. Move turns an angle that grows each frame into the x component through sin. The
 * collider is toggled every delay seconds.
 */
using UnityEngine;

public class SinCurvePlayerSubBullet : PlayerSubBullet
{
    //移動ベクトルを見る奴
    private Vector3 moveVector;

    //片寄せの計算に使うぶん
    private float shiftChecker;

    //あたり判定
    private SphereCollider sinCurveCollider;

    public float delay = 0.2f;

    //引数1
    public float arg1 = 15;
    //位置調整変数
    private bool shiftX;

   
    private void Start()
    {
        sinCurveCollider = gameObject.GetComponent<SphereCollider>();

        InvokeRepeating("colliderEnable", 0.0f, delay);

        // This is read before base.Start; a bullet launched toward +x weaves mirrored and swings
        // first to −x.
        shiftX = ((forwardVec.x > 0)? true : false);

        moveVector = new Vector3(0, 0, 1);
        base.Start();
    }

    void colliderEnable()
    {
        sinCurveCollider.enabled = (!sinCurveCollider.enabled) ? true : false;
    }

    //更新
    protected override void Update()
    {
	   
        base.Update();
    }

    //移動処理
    private float AddAngle()
    {
        // With arg1 at 15, the angle grows 750° per second, so one full weave takes about half a
        // second; it wraps to 0 past 360.
        shiftChecker += arg1*Time.smoothDeltaTime*50.0f;
        if (shiftChecker > 360.0f)
        {
            shiftChecker = 0.0f;
        }

        //-1をかけることで方向反転
        return (Mathf.Deg2Rad * shiftChecker) * ((shiftX) ? -1.0f : 1.0f);
    }

    public override void Move()
    {
        float sinX = AddAngle();

        moveVector.x = Mathf.Sin(sinX);
        moveVector.y = 0;
        moveVector.z = 1;
        // At a sine of 1, the vector normalises to about (0.71, 0, 0.71), so forward speed at the
        // peaks drops to about 71%.
        moveVector.Normalize();

		Vector3 pos = transform.position;
		pos += moveVector * speed * Time.smoothDeltaTime;
		transform.position = pos;
    }

    private void OnTriggerEnter(Collider other)
    {
		// tagで判別
        foreach (var tag in ignoreCollisionTags)
        {
            if (other.gameObject.CompareTag(tag))
            {
                return;
            }
        }
    }
}
