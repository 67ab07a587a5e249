// Stand-in for 2D Toolkit's sprites and sprite collections (Unikron Software), written for this project.
// A sprite keeps its collection, sprite id, color and scale; names are looked up in the collection.
using System;
using UnityEngine;

[Serializable]
public class tk2dSpriteDefinition
{
	public string name = "";
	public Vector3[] positions = new Vector3[0];
	public Vector2[] uvs = new Vector2[0];
	public int[] indices = new int[0];
	public int materialId;
	public Vector3[] untrimmedBoundsData = new Vector3[0];
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];
	public Material[] materials = new Material[0];

	public int GetSpriteIdByName(string name, int defaultValue)
	{
		for (int i = 0; i < spriteDefinitions.Length; i++)
			if (spriteDefinitions[i] != null && spriteDefinitions[i].name == name) return i;
		return defaultValue;
	}
}

public class tk2dSprite : MonoBehaviour
{
	[SerializeField] tk2dSpriteCollectionData collection;
	[SerializeField] int _spriteId;

	public tk2dSpriteCollectionData Collection { get { return collection; } set { collection = value; } }

	public int spriteId
	{
		get { return _spriteId; }
		// Clamps as 2D Toolkit does, but rebuilds no mesh, so a new id changes nothing drawn.
		set
		{
			int n = collection != null ? collection.spriteDefinitions.Length : 0;
			_spriteId = n > 0 ? Mathf.Clamp(value, 0, n - 1) : value;
		}
	}

	public int GetSpriteIdByName(string name)
	{
		if (collection == null) { Debug.LogError("tk2dSprite " + this.name + " has no sprite collection"); return 0; }
		int id = collection.GetSpriteIdByName(name, -1);
		if (id < 0) { Debug.LogError("Sprite '" + name + "' not found in collection " + collection.name); return 0; }
		return id;
	}
}
