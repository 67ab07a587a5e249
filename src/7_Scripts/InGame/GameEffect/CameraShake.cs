/// <summary>
/// Shakes the background and main cameras vertically by moving their viewport rects. Start caches
/// both cameras and their original rect y values, then starts a shake. Update applies an offset
/// every frame until m_ShakeTime seconds have passed. Calling OnSpawned resets the timer and
/// replays the shake around the cached values.
/// </summary>
public class CameraShake : UnityEngine.MonoBehaviour {
   
    UnityEngine.Vector3 m_originPosition;   // 흔드는 동안에도 원래 위치만 바뀌지 않도록 함.
    
    public float  m_ShakeStrength   = 10.0f;// 흔들림의 강도
    public float  m_ShakeTime       = 2.0f; // 흔드는 시간
    /// <summary>
    /// Despite its name, this is elapsed time; the shake stops once it reaches m_ShakeTime.
    /// </summary>
    float m_remainTime;
    
    private UnityEngine.Camera[] 	m_cameraArr 			= new UnityEngine.Camera[2];
    private float[]         		m_cameraoriginal_rect_y = new float[2];
    
    private void Start () {
        
        m_cameraArr[0] = UnityEngine.GameObject.Find("BgCamera").GetComponent<UnityEngine.Camera>();
        m_cameraArr[1] = UnityEngine.Camera.mainCamera;
        
        m_cameraoriginal_rect_y[0] = m_cameraArr[0].rect.y;
        m_cameraoriginal_rect_y[1] = m_cameraArr[1].rect.y;
        
        OnSpawned();
    }
    
    private void OnSpawned() {        
        m_remainTime = 0.0f;     
    }
    
    // Update is called once per frame
    private void Update () {
        Shake();
    }
    
    private void Shake() {
        if(  m_ShakeTime <= m_remainTime ) {
            return ;
        }
        
        float _progress = m_remainTime / m_ShakeTime;
        // The offset is a sine of about 7.5 cycles over the shake, fading linearly from 0.05
        // viewport heights to 0. For example, with a 2 s shake at 0.5 s elapsed, progress 0.25
        // gives about 0.05 * sin(11.78) * 0.75 ≈ -0.027.
        float _offset = 0.05f * UnityEngine.Mathf.Sin( _progress * 3.14f * 15.0f ) * ( ( m_ShakeTime - m_remainTime ) / m_ShakeTime );

        for( int i = 0; i < 2; i++ ) {
            UnityEngine.Camera _camera = m_cameraArr[i];
            _camera.rect = new UnityEngine.Rect( _camera.rect.xMin,
                                                 m_cameraoriginal_rect_y[i] + _offset, 
                                                 _camera.rect.width, 
                                                 _camera.rect.height );
        }

        m_remainTime += UnityEngine.Time.smoothDeltaTime;
    }
    
}
