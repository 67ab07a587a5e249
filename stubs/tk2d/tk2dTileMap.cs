// Stand-in for 2D Toolkit's tile map (Unikron Software): tk2dTileMap and the tk2dRuntime.TileMap data
// types that the game's own TileMapData.cs (LayerInfo, TileInfo, RenderMeshBuilder) builds on.
// Written for this project; the types hold the map's data and answer it back.
using System;
using System.Collections.Generic;
using UnityEngine;
using tk2dRuntime.TileMap;

/// <summary>
/// Keeps a tile map's layers, colour chunks and tile settings as plain fields with fixed defaults,
/// but builds no meshes: GetOrCreateMesh returns a new empty Mesh on every call and TouchMesh does
/// nothing.
/// </summary>
public class tk2dTileMap : MonoBehaviour
{
	public TileMapData data;
	[SerializeField] tk2dSpriteCollectionData spriteCollection;
	public int partitionSizeX = 32;
	public int partitionSizeY = 32;
	public Layer[] layers = new Layer[0];
	public ColorChannel colorChunks = new ColorChannel();
	[SerializeField] bool renderNormals;

	public tk2dSpriteCollectionData SpriteCollectionInst { get { return spriteCollection; } set { spriteCollection = value; } }
	public bool RenderNormals { get { return renderNormals; } set { renderNormals = value; } }

	public Mesh GetOrCreateMesh() { return new Mesh(); }

	public void TouchMesh(Mesh mesh) { }
}

namespace tk2dRuntime.TileMap
{
	public class TileMapData : UnityEngine.Object
	{
		public enum SortMethod { BottomLeft, TopLeft, BottomRight, TopRight }

		public Vector3 tileSize = Vector3.one;
		public SortMethod tileOrigin = SortMethod.BottomLeft;
		public GameObject[] tilePrefabs = new GameObject[0];
		public List<LayerInfo> layers = new List<LayerInfo>();

		public int NumLayers { get { return layers.Count; } }

		public void GetTileOffset(out float x, out float y)
		{
			x = 0f;	// rectangular tiles
			y = 0f;
		}
	}

	[Serializable]
	public class SpriteChunk
	{
		public int[] spriteIds = new int[0];
		public GameObject gameObject;
		public Mesh mesh;
		bool dirty;

		public bool Dirty { get { return dirty; } set { dirty = value; } }
		public bool IsEmpty { get { return spriteIds.Length == 0; } }
	}

	[Serializable]
	public class Layer
	{
		public int divX, divY, numColumns, numRows;
		public SpriteChunk[] chunks = new SpriteChunk[0];

		public Layer() { }

		public bool IsEmpty { get { return chunks.Length == 0; } }

		public SpriteChunk GetChunk(int x, int y) { return chunks[y * numColumns + x]; }
	}

	[Serializable]
	public class ColorChunk
	{
		public Color32[] colors = new Color32[0];
		bool dirty;

		public bool Dirty { get { return dirty; } set { dirty = value; } }
	}

	[Serializable]
	public class ColorChannel
	{
		public Color clearColor = Color.white;
		public int numColumns, numRows;
		public ColorChunk[] chunks = new ColorChunk[0];

		public ColorChannel() { }

		public bool IsEmpty { get { return chunks.Length == 0; } }

		public ColorChunk GetChunk(int x, int y)
		{
			if (chunks.Length == 0 || x >= numColumns || y >= numRows) return null;
			return chunks[y * numColumns + x];
		}
	}

	public static class BuilderUtil
	{
		public static void GetLoopOrder(TileMapData.SortMethod sortMethod, int w, int h,
			out int x0, out int x1, out int dx, out int y0, out int y1, out int dy)
		{
			bool right = sortMethod == TileMapData.SortMethod.BottomRight || sortMethod == TileMapData.SortMethod.TopRight;
			bool top = sortMethod == TileMapData.SortMethod.TopLeft || sortMethod == TileMapData.SortMethod.TopRight;
			if (right) { x0 = w - 1; x1 = -1; dx = -1; } else { x0 = 0; x1 = w; dx = 1; }
			if (top) { y0 = h - 1; y1 = -1; dy = -1; } else { y0 = 0; y1 = h; dy = 1; }
		}
	}
}
