/*
 * Lays a strip of textured quads sized from Global.Bound.worldBound end to end along z and slides
 * them toward negative z each frame. A quad that passes a limit behind the world is moved past the
 * farthest one, so the strip repeats. With a single texture, only one quad is built and only its
 * texture offset scrolls. Start runs Init only for a root object and subscribes OnPause to the
 * play toggle. Each frame's scroll distance is added to Global.FlyDistance. FadeIn and FadeOut
 * start a colour blend that Update pushes to the renderers through SetBackGroudColor.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class BackgroundControllerExtend : MonoBehaviour
{
	// update  背景材質
	public Material mat;
	
	public Camera camera;
	// 背景尺寸
    public Vector2 Size;
	
	/// <summary>
	/// Init fills this list and m_BackGroundsRenderer in step, so the same index names the same
	/// plane in both lists. SetRandTexture and SetBackGroudColor index the renderer list.
	/// </summary>
	private List<GameObject>  m_BackGrounds = new List<GameObject>();
	private List<MeshRenderer>  m_BackGroundsRenderer = new List<MeshRenderer>();
	/// <summary>
	/// Read in parallel with m_TextureArray: entry i is a prefab instantiated as a child of plane
	/// i, and a null entry is skipped. It needs at least as many entries as there are textures.
	/// </summary>
	public List<GameObject> m_Objects;
	/// <summary>
	/// Per-plane flags for SetRandTexture. A missing or false entry leaves that plane's texture
	/// unchanged.
	/// </summary>
	public List<bool>      m_CheckRandom;
	private float m_BackGroundWidth;
	private float m_BackGroundZlength;
	private float m_BackGroundHeight;
	/// <summary>
	/// World z limit. A plane whose centre plus half its height falls below this value is moved to
	/// the far end in Update.
	/// </summary>
	private float m_BackGroundMaxNumber;
	private float m_BackBlockOfset;
	private float m_GetOrder;
	private float m_SplitZlength;
	public float m_NematicLength;
	public int m_TextureNumber = 2;
	public Texture[] m_TextureArray;


	public float flowSpeed = 0.5f;
	/// <summary>
	/// Seconds left in the colour fade; a negative value means no fade is running. It starts below
	/// zero, so nothing fades until FadeIn or FadeOut is called.
	/// </summary>
	private float m_RenderSpeed = -0.1f;
	public float m_ColorRenderTime = 3.0f;
	private bool m_IsFade;
	public Color StartColor = Color.white;
	public Color EndColor;
	public Color m_RenderColor;
	private float m_OldRealtime;
	private float m_NowRealtime;
	/// <summary>
	/// Texture v-offset used only in single-texture mode.
	/// </summary>
	private float m_OffsetPos = 0;
	private bool m_Ispause;
	private float m_FaceLength;
	
	/** 背景尺寸変更前の倍率 */
	public float m_BgScale = 1.0f;
	
	
	
	// Use this for initialization
	void Start()
    {
		m_BackGrounds.Clear();
		m_BackGroundsRenderer.Clear();
		
		// For an object with a parent, the lists stay empty until something calls Init.
		if(transform.parent == null)
		{
			Init();
		}
		Global.Player.GameInfo.OnTogglePlay
 			+= OnPause;
	}
	public void Init()
	{
		Bounds wokeBound = Global.Bound.worldBound;
		m_BackGroundWidth = wokeBound.size.x;
		
		// If the world bound is narrower than the texture size, the planes are widened to Size.x +
		// 10.
		if(m_BackGroundWidth < Size.x)
		{
			m_BackGroundWidth = Size.x + 10; 
		}
		// Keeps the Size aspect ratio after truncating the width to an integer. For example, width
		// 100 and Size 50x100 give a height of 200.
		m_BackGroundHeight = ((int)m_BackGroundWidth * (Size.y/Size.x));
		m_BackGroundZlength = (int)wokeBound.size.z;
		// The recycle limit sits 350 units behind the near z edge of the world bound.
		m_BackGroundMaxNumber = wokeBound.min.z - 350;
		// Centring the first plane here puts its near edge at -Z/2. For example, height 200 and z
		// length 120 give an offset of 40, so the plane spans z -60 to 140.
		m_BackBlockOfset = (m_BackGroundHeight - m_BackGroundZlength)/2;
		m_GetOrder = m_BackGroundHeight /2;
		m_TextureNumber = m_TextureArray.Length;
		// With one texture, the single plane sits at z 0 and never moves; Update scrolls its
		// texture offset instead.
		if(m_TextureNumber==1)
		{
			GameObject plane = CreateMesh(m_BackGroundWidth, m_BackGroundHeight,  new Material(mat));
			plane.GetComponent<Renderer>().material.mainTexture = m_TextureArray[0];
			plane.transform.parent = this.gameObject.transform;
			plane.transform.position=new Vector3(0, this.gameObject.transform.position.y, m_BackGroundHeight * 0 +0 * -m_FaceLength );		
			
			GameObject mesh= m_Objects[0];
			if(null != mesh)
			{
				GameObject gobj = UnityEngine.Object.Instantiate(mesh) as GameObject;	
				if(null!=gobj)
				{	
					gobj.transform.parent = plane.gameObject.transform;
				}
			}
			
			m_BackGrounds.Add(plane);
			
			MeshRenderer planeRenderer = plane.GetComponent<MeshRenderer>();
			
			
			m_BackGroundsRenderer.Add(planeRenderer);
		}
		else
		{
			for(int i=0; i< m_TextureNumber ; i++)
			{
					GameObject plane = CreateMesh(m_BackGroundWidth, m_BackGroundHeight,  new Material(mat));
					plane.GetComponent<Renderer>().material.mainTexture = m_TextureArray[i];
					plane.transform.parent = this.gameObject.transform;
					// Plane i is centred at offset + height*i - i*m_FaceLength, so planes follow
					// each other along z. Each one is also raised i units in y.
					plane.transform.position=new Vector3(0, this.gameObject.transform.position.y + (i * 1), m_BackBlockOfset + m_BackGroundHeight * i + i * -m_FaceLength );
				
					GameObject mesh= m_Objects[i];
					if(null != mesh)
					{
						GameObject gobj = UnityEngine.Object.Instantiate(mesh) as GameObject;	
						if(null!=gobj)
						{	
							gobj.transform.parent = plane.gameObject.transform;
						}
					}
					
					m_BackGrounds.Add(plane);
					
					MeshRenderer planeRenderer = plane.GetComponent<MeshRenderer>();
					
					
					m_BackGroundsRenderer.Add(planeRenderer);

			}
			
			SetBackGroudColor(StartColor);
			
			// An EndColor left at transparent black falls back to 75% of StartColor. This only
			// happens in the multi-texture branch.
			if(EndColor == new Color(0,0,0,0))
			{
				EndColor = StartColor * 0.75f;
			}
		}
		
	
	}
	
	public void RemoveBackgrounds()
	{
        // Clears both lists, then destroys every child of this object, including the planes and
        // their attached prefabs.
        m_BackGrounds.RemoveRange(0, (int)m_BackGrounds.Count);
        m_BackGroundsRenderer.RemoveRange(0, (int)m_BackGroundsRenderer.Count);
		     
        
		for(int i=0; i< this.transform.GetChildCount() ; ++i)
		{
			Transform obj = transform.GetChild(i) as Transform;
			GameObject gobj = obj.gameObject as GameObject;
			Destroy(gobj);
		}
		
	}
	
	/// <summary>
	/// Builds a plane for texture index and places it one height beyond the farthest plane. Its y
	/// is raised Count+1 units above that plane. It is added to m_BackGrounds only.
	/// </summary>
	private void AddBackGround(int index)
	{
		
		Material appliedMaterial = new Material(mat);
		appliedMaterial.mainTexture = m_TextureArray[index];
		GameObject plane = CreateMesh(m_BackGroundWidth, m_BackGroundHeight,  appliedMaterial);
		
		int topOder = GetTopBackgoundIndex();
		int planelength= m_BackGrounds.Count+1;
		GameObject TopBackObject = m_BackGrounds[topOder];
		
		plane.transform.parent = this.gameObject.transform;
		plane.transform.position=new Vector3(0, TopBackObject.transform.position.y + (planelength * 1), 
		m_BackBlockOfset + (m_BackGroundHeight + TopBackObject.transform.position.z) + planelength * -m_FaceLength );
		m_BackGrounds.Add(plane);
		
		
		
		GameObject mesh= m_Objects[index];
		if(null != mesh)
		{
			GameObject gobj = UnityEngine.Object.Instantiate(mesh) as GameObject;	
			if(null!=gobj)
			{	
				gobj.transform.parent = plane.transform;
			}
		}
		
	}

	/** 背景の流れる速度を変更する
	 */
	public void SetFlowSpeed( float speed )
	{
		flowSpeed = speed;
	}
	
	// Update is called once per frame
	void Update()
    {
		if(m_Ispause)
			return;
		// Real seconds since the last Update, scaled by timeScale. On the first frame
		// m_OldRealtime is 0, so this covers all the time since startup.
		float ai = (Time.realtimeSinceStartup - m_OldRealtime) * Time.timeScale;
		m_OldRealtime = Time.realtimeSinceStartup;
        // Averages three estimates of frame time.
        float aniTime = (Time.deltaTime + Time.smoothDeltaTime + ai)*0.33333f;
		// World distance for this frame. For example, an average of 0.02 s at flowSpeed 0.5 with z
		// length 120 gives 1.2 units.
		float realOffset = aniTime * flowSpeed * m_BackGroundZlength;
		
		// Skips frames with no motion, such as timeScale 0, and frames whose jump is larger than
		// one plane height. Neither case adds to FlyDistance.
		if(realOffset <= 0 || m_BackGroundHeight < realOffset)
		{
			return;
		}
		Global.FlyDistance += realOffset;	// 背景が流れた分だけ飛んだ距離 (GameController が 0 にする)
		
		if(m_TextureNumber==1)
		{
			// Single-texture mode advances by smoothDeltaTime*flowSpeed rather than realOffset.
			// Subtracting 1 once it passes 1 keeps the value small.
			m_OffsetPos += Time.smoothDeltaTime*flowSpeed;
			m_BackGroundsRenderer[0].material.mainTextureOffset = new Vector2(0, m_OffsetPos);
			if(m_OffsetPos>1)
				m_OffsetPos--;
			return;
		}
		
		
		// Only the last plane found past the limit is recycled in this frame; any others wait for
		// later frames.
		int removeIndex = -1;
		for(int i=0;i < m_BackGrounds.Count;i++)
		{
			GameObject gobj =  m_BackGrounds[i];
			gobj.transform.position -= new Vector3(0,0,realOffset);	

			if(gobj.transform.position.z + m_GetOrder < m_BackGroundMaxNumber)
			{
				removeIndex = i;
			}
			
		}
		if(removeIndex != -1)
		{
			int topOder = GetTopBackgoundIndex();
			GameObject removeObject = m_BackGrounds[removeIndex];

			GameObject TopBackObject = m_BackGrounds[topOder];
			
			// The recycled plane keeps its y and moves one height beyond the farthest plane's z,
			// less twice m_FaceLength.
			removeObject.transform.position = new Vector3(0,removeObject.transform.position.y, TopBackObject.transform.position.z + m_BackGroundHeight - (m_FaceLength*2));
			
		}
	
		
		
		// Runs only in multi-texture mode, on frames that pass the guard above.
		if(m_RenderSpeed>=0)
		{
			m_RenderSpeed -= Time.deltaTime;
			Color fromColor =StartColor;
			Color toColor = EndColor;
			if(!m_IsFade)
			{
				fromColor =EndColor;
				toColor = StartColor;
			}
			
			// The factor falls from 1 to 0 as the timer runs down, so the colour moves from
			// toColor back to fromColor. For example, FadeIn goes from EndColor to StartColor.
			m_RenderColor = (fromColor + (toColor - fromColor) * m_RenderSpeed / m_ColorRenderTime);
			SetBackGroudColor(m_RenderColor);
		}
		
	}
	
	
	/// <summary>
	/// Assigns a random texture to one plane's renderer when its flag is set. Random.Range with
	/// ints excludes the upper bound, so any array index can be picked.
	/// </summary>
	private void SetRandTexture(int index)
	{
		if(m_CheckRandom.Count <= index)
			return;
		
		if(m_CheckRandom[index] == false)
			return;
		
		int random = UnityEngine.Random.Range(0,m_TextureArray.Length);
		m_BackGroundsRenderer[index].material.mainTexture = m_TextureArray[random];
		
		
	}
	
	/// <summary>
	/// Returns the index of the plane with the largest z; on a tie, the earlier plane wins. An
	/// empty list returns 0.
	/// </summary>
	private int GetTopBackgoundIndex() 
	{
		//トップを探す
		int index =0;
		for(int i=0;i<m_BackGrounds.Count;i++)
		{
			
			
			Vector3 pos = m_BackGrounds[i].transform.position;
			if( pos.z > m_BackGrounds[index].transform.position.z )
			{
				index = i;
			}
		}
		
		return index;
	}
	// 背景メイシナ生成
    GameObject CreateMesh(float  w, float h , Material appliedMaterial)
    {
		// 初期化
        GameObject plane = new GameObject("background");
        Mesh mesh = new Mesh();
        mesh.name = "Plane";
        // The vertices already span w by h around the origin, so the scale stays at 1.
        float width =w/2;
        float height= h /2;
        mesh.vertices = new Vector3[] {
        new Vector3(-width, 0, height),
        new Vector3(width, 0, height),
        new Vector3(-width, 0, -height),
        new Vector3(width, 0, -height) };

		// UV座標
        float min = 0;
        float max = 1;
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
        plane.AddComponent<MeshRenderer>().material = appliedMaterial;
       
        plane.GetComponent<Renderer> ().castShadows = false;
        plane.GetComponent<Renderer> ().receiveShadows = false;
        
		// 尺	
        plane.transform.localScale = new Vector3(1, 1, 1);
		
		// 背景位置
        plane.transform.position = new Vector3(0, 0, 0);
        // Copies this object's layer so any layer-based camera culling treats the plane the same
        // way.
        plane.layer = this.gameObject.layer;

        return plane;
    }
	
	void OnDrawGizmos()
    {
    }
	
	/// <summary>
	/// Starts the timed blend that Update applies, with from set to StartColor and to set to
	/// EndColor.
	/// </summary>
	public void FadeIn()
	{
		m_RenderSpeed = m_ColorRenderTime;
		m_IsFade = true;
	}
	
	/// <summary>
	/// Starts the same timed blend with the direction reversed.
	/// </summary>
	public void FadeOut()
	{
		m_RenderSpeed = m_ColorRenderTime;
		m_IsFade = false;
	}

	public void OnPause( bool inPause )
	{
		m_Ispause = inPause;
	}
	
	/// <summary>
	/// Sets "_Color" on each renderer in m_BackGroundsRenderer. Planes not in that list keep their
	/// colour.
	/// </summary>
	private void SetBackGroudColor(Color color)
	{
		foreach(var renderer in m_BackGroundsRenderer)
		{
			renderer.material.SetColor("_Color",color);

		}
	}
	/// <summary>
	/// The int overload of Random.Range gives -1, 0 or 1. Because 0 becomes 1, the result is 1 two
	/// times in three.
	/// </summary>
	private float ChooseDir() 
	{
		//-1 から 1を含む を発生 0はリメイント
		float randNumber = UnityEngine.Random.Range(-1,2);
		if(randNumber == 0)
		{
				randNumber = 1;
		}
		return randNumber;
	}
}
