using UnityEngine;

/// <summary>
/// 게임 오브젝트 생성 도우미.
/// </summary>
public class ObjectHelper
{
	// name 이름의 평면 메시 오브젝트(xz 평면, -1 ~ 1)를 만들어 재질을 입힌다.
	public static GameObject CreateMesh( string name, Material appliedMaterial )
	{
		GameObject plane = new GameObject( name );
		Mesh mesh = new Mesh();
		mesh.name = name;

		mesh.vertices = new Vector3[] {
			new Vector3( -1, 0, 1 ),
			new Vector3( 1, 0, 1 ),
			new Vector3( -1, 0, -1 ),
			new Vector3( 1, 0, -1 ) };

		mesh.uv = new Vector2[] {
			new Vector2( 0, 1 ),
			new Vector2( 1, 1 ),
			new Vector2( 0, 0 ),
			new Vector2( 1, 0 ) };

		mesh.triangles = new int[] { 0, 1, 2, 2, 1, 3 };
		mesh.RecalculateBounds();
		mesh.RecalculateNormals();

		plane.AddComponent<MeshFilter>().mesh = mesh;
		plane.AddComponent<MeshRenderer>().material = appliedMaterial;

		return plane;
	}
}
