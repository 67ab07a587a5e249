/*
 * Builds one textured quad as a background under this object and scrolls its texture vertically
 * every frame. Start copies the assigned material, builds the quad with that copy through
 * CreateMesh, parents it here, and then shifts this object along z using the camera's orthographic
 * size. Update changes only the copy's texture offset, so the material asset in mat is not
 * altered.
 */
using UnityEngine;
using System;

/// <summary>
/// 背景切り替え.mesh Object
/// </summary>
public class BackgroundController : MonoBehaviour
{
	// update  背景材質
	public Material mat;
	/// <summary>
	/// Per-instance copy of mat made in Start. It must exist before CreateMesh runs, because the
	/// quad's renderer gets this copy and Update scrolls it.
	/// </summary>
	private Material mat2;
	public Camera camera;
	// 背景尺寸
    public Vector2 Size;
    public Vector2 Ratio;
    private GameObject[] backGrounds;
    public float flowSpeed = 0.5f;
    public int numOfBgs = 1;
    private float cameraDistance = 0.1f;

    private Bounds _bound;
    public Bounds bound
    {
        get { return _bound; }
        set { _bound = value; }
    }
	// Use this for initialization
	void Start()
    {
		//背景描画範囲
        bound = new Bounds(Vector3.zero,new Vector3(Size.x,Size.y,0));

        // World units per screen pixel: the orthographic size divided by GetScreenHeight.
        // CreateMesh uses it for z spacing and Start uses it for the z shift below.
        cameraDistance = camera.orthographicSize / camera.GetScreenHeight();
       
		// 初回マテリルコピー
        this.mat2 = new Material(this.mat);

		//背景メイシナ生成 meshを作成
        GameObject bkg = CreateMesh(0);
        bkg.transform.parent = this.gameObject.transform; //親子分け

	
		float height = camera.GetScreenHeight();
        float y = Size.y;

        Vector3 vector = this.gameObject.transform.position;
        // If both GetScreenHeight calls return the same value, this reduces to Size.y minus the
        // orthographic size. For example, Size.y 20 and orthographic size 5 give z = 15.
        vector.z = y - height * cameraDistance;       

        this.gameObject.transform.position = vector;
	}
	
	// Update is called once per frame
	void Update()
	{
		// 1をいければリセットされる、背景繰り返す　感じ
        float aniTime = Time.time * flowSpeed;
		// Taking the value modulo 1 keeps the offset in [0,1) so the texture wraps. For example,
		// 7.3 s at speed 0.5 gives 3.65, which becomes 0.65.
		mat2.mainTextureOffset = new Vector2(0, aniTime % 1);
    }

	void Awake()
	{
	}


	// 背景メイシナ生成
    GameObject CreateMesh(int index)
    {
		// 初期化
        GameObject plane = new GameObject("background");
        Mesh mesh = new Mesh();
        mesh.name = "Plane";
        // A 2x2 quad in the XZ plane centred on the origin. The localScale set below stretches it
        // by Size.
        mesh.vertices = new Vector3[] {
        new Vector3(-1, 0, 1),
        new Vector3(1, 0, 1),
        new Vector3(-1, 0, -1),
        new Vector3(1, 0, -1) };

		// UV座標
        float ratio = Size.x/Ratio.x;
        float min = ratio * index;
        float max = ratio * (index + 1);
		min = 0;
		max = 1;
        mesh.uv = new Vector2[] {
			new Vector2(min, 1),
			new Vector2(max,1),
			new Vector2(min,0),
			new Vector2(max,0)
		};
		//三角形
        mesh.triangles = new int[] { 0, 1, 2, 2, 1, 3 };		
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();
        mesh.Optimize();
        
        plane.AddComponent<MeshFilter>().mesh = mesh;
        plane.AddComponent<MeshRenderer>().material = mat2;
        
        plane.renderer.castShadows = false;
        plane.renderer.receiveShadows = false;
        // 尺
        plane.transform.localScale = new Vector3(Size.x,1, Size.y);
		
		// 背景位置
        plane.transform.position = new Vector3(0, this.gameObject.transform.position.y, cameraDistance * Size.y * index);
        // Copies this object's layer so any layer-based camera culling treats the quad the same
        // way.
        plane.layer = this.gameObject.layer;

        return plane;
    }
	
	void OnDrawGizmos()
    {
    }
}
