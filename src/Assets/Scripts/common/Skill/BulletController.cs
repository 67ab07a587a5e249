/*
 * A beam bullet that moves along +z each frame and stretches a child quad back toward its spawn
 * point, drawing a growing laser. Start builds the quad, then records originPos before Init.
 * Update stops moving once the next step would pass worldBound's z size.
 */
using UnityEngine;
public class BeamObject : BulletBase {

	public Material m_LaserMaterial;
	
	private GameObject laser_mesh;
	public float beamSpeed = 1.0f;
	
	public float useDistance;
	
	protected override void Start () 
	{
		laser_mesh = ObjectHelper.CreateMesh( "plane" ,new Material( m_LaserMaterial) );
		laser_mesh.transform.parent = this.gameObject.transform;
		laser_mesh.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f );
		laser_mesh.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

		originPos = this.gameObject.transform.position;
		Init ();
	}

	protected override void Update () 
	{
		Vector3 newpos = this.gameObject.transform.position + Time.smoothDeltaTime * new Vector3(0.0f, 0.0f, beamSpeed * (Global.Bound.worldBound.size.z / 2));
		if (Global.Bound.worldBound.size.z < newpos.z)
		{
			return;
		}
		
		this.gameObject.transform.position = newpos;
		
		float distance = (newpos - originPos).magnitude;
		// Centres the quad half the travelled distance behind the head and scales its z by the
		// same half distance.
		laser_mesh.transform.localPosition = new Vector3(0.0f, 0.0f, -distance * 0.5f);
		laser_mesh.transform.localScale = new Vector3(1.0f, 1.0f, distance * 0.5f );
	}

	override public bool IsCollisionWorldEraseArea {get {return true;}}
}
