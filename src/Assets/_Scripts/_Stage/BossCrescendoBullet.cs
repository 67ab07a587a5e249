/*
 * Boss bullet that, for changePointTime seconds, drifts along dir at half speed. After that it
 * accelerates and either weaves along a sine curve (LefttoRight) or locks once onto a heading
 * toward the player, or toward the world origin if no player is found. It despawns once it moves
 * beyond fixed limits around the camera and enables its sphere collider after a short delay.
 */
using UnityEngine;

public class BossCrescendoBullet : BulletBase {
    private Vector2 m_fLmit = new Vector2(1000.0f, 1600.0f);
    public float speed = 10;
    public float addSpeed = 50;

    public float addAngularPower = 0.002f;
    public float angularPower = 1.0f;
    public float changePointTime = 0.3f;

    float elapsedTime = 0;
    float angularT = 0;
    private float startTime;
    private float colTime = 0.2f;
    public bool startCollider;
    private GameObject targetPlayer;
    public Vector3 dir = new Vector3(-1, 0, 0);

    public bool LefttoRight = true;

    // 플레이어를 노리는 특수탄인지 (LefttoRight 의 반대)
    public bool Checkspecial
    {
        get { return !LefttoRight; }
        set { LefttoRight = !value; }
    }

    bool targetingStart;
    float prevTime;

    // Use this for initialization
    protected override void Start() {
        angularT = 0;
        Init();
        if(!LefttoRight)
            targetPlayer = GameObject.FindWithTag("Player");

    }

    /// <summary>
    /// Integer Range excludes its maximum, so the whole part is 2 to 6 and the fraction 0.01 to
    /// 0.99, e.g. 4 and 37 give 4.37.
    /// </summary>
    public void   RandShotData()
    {
        float a = Random.Range(1, 100) * 0.01f; 
        angularPower = Random.Range(2, 7) + a;
    }

    // Update is called once per frame
    protected override void Update() {
        elapsedTime += Time.smoothDeltaTime;
        // Frames in which no smoothed time passed are skipped entirely.
        if (elapsedTime == prevTime) {
            return;
        }
        prevTime = elapsedTime;
        Vector3 movePos = transform.position;

        if (elapsedTime > changePointTime)
        {
            // The increment grows with elapsed time, so acceleration itself rises, e.g. at 0.5 s
            // with addSpeed 50 the speed gains 25 that frame.
            speed += addSpeed * elapsedTime;

            if (LefttoRight)
            {
                // angularT grows by 0.002 per frame, so sin(pi * angularT) completes one full
                // swing every 1000 frames; startCollider false mirrors the weave to the other
                // side.
                angularT += addAngularPower;
                float x = Mathf.Sin((Mathf.PI * angularT));
                if (!startCollider)
                {
                    x = -x;
                }
                forwardVec = new Vector3(x * angularPower, 0, -1);
            }
            else
            {
                // The heading is computed only once, so a targeted bullet flies straight and does
                // not follow the player afterwards.
                if (!targetingStart)
                {
                    if (targetPlayer != null)
                    {
                        Vector3 newPos = targetPlayer.transform.position - transform.position;
                        newPos.Normalize();
                        forwardVec = newPos;
                        targetingStart = true;
                    }
                    else
                    {
                        Vector3 newPos = new Vector3(0, 0, 0) - transform.position;
                        newPos.Normalize();
                        forwardVec = newPos;
                        targetingStart = true;
                    }
                }
            }

            // Turns the bullet about y by forwardVec.x degrees each frame, so the sideways weave
            // also shows as rotation.
            transform.Rotate(new Vector3(0, 1, 0) * forwardVec.x);
            movePos += forwardVec * speed * Time.smoothDeltaTime;

        }
        else
        {
            movePos += dir * speed / 2 * Time.smoothDeltaTime;

        }

        transform.position = movePos;
        // Despawns when z passes 1600 beyond the camera's z, or x is more than 1000 either side of
        // the camera's x.
        if (movePos.z > m_fLmit.y + Camera.mainCamera.transform.position.z)
        {
            Global.PrefabMgr.EnemyDespawn(this.gameObject);
        }
        else if (movePos.x > m_fLmit.x + Camera.mainCamera.transform.position.x || movePos.x < -m_fLmit.x + Camera.mainCamera.transform.position.x)
        {
            Global.PrefabMgr.EnemyDespawn(this.gameObject);
        }
        // The sphere collider is switched on once colTime has passed since startTime.
        if (startTime + colTime < Time.time)
        {
            SphereCollider m_Collider = gameObject.GetComponent<SphereCollider>();
            if (null != m_Collider)
            {
                if (!m_Collider.enabled)
                    m_Collider.enabled = true;
            }
        }
        base.Update();
    }
}
