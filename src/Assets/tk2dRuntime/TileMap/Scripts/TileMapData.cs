/*
 * Builds the render meshes for a tile map, chunk by chunk. Build walks each non-empty layer's grid
 * of chunks and rebuilds a chunk when the build is forced or the chunk or its color chunk is
 * dirty. It clears the old mesh first, then calls BuildForChunk for non-empty chunks.
 * BuildForChunk gathers vertices, UVs and colors for every valid tile sprite and groups triangle
 * indices by material. It then writes them into the chunk's mesh as one submesh per material that
 * received any triangles. LayerInfo and TileInfo are serializable holders for per-layer settings
 * and per-tile values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using tk2dRuntime.TileMap;

namespace tk2dRuntime.TileMap
{
	[Serializable]
	public class LayerInfo
	{
		public LayerInfo(){
			unityLayer = 0;
			useColor = true;
			generateCollider = true;
			skipMeshGeneration = false;
		}
		
		public string name = null;
		public int hash = 0;

		public bool useColor = true;		
		public bool generateCollider = true;
		public int unityLayer = 0;
		public bool skipMeshGeneration = false;
		public float z = 0.1f;
	}
	
	[Serializable]
	public class TileInfo
	{
		public int intVal = 0;
		public float floatVal = 0.0f;
		public string stringVal = string.Empty;
	}
	
	public static class RenderMeshBuilder
	{
		public static void BuildForChunk(tk2dTileMap tileMap, SpriteChunk chunk, ColorChunk colorChunk, bool useColor, bool skipPrefabs, int baseX, int baseY)
		{
			List<Vector3> vertices = new List<Vector3>();
			List<Color> colors = new List<Color>();
			List<Vector2> uvs = new List<Vector2>();

			// Generate the data, ignoring layers, and then
			// split into subsets keyed by material id
			int[] spriteIds = chunk.spriteIds;
			Vector3 tileSize = tileMap.data.tileSize;
			
			int numTileIds = tileMap.SpriteCollectionInst.spriteDefinitions.Length;	
			GameObject[] tilePrefabs = tileMap.data.tilePrefabs;
			
			// This flat color goes on every vertex whenever per-corner coloring ends up off.
			Color currentColor = (useColor && tileMap.colorChunks != null)?tileMap.colorChunks.clearColor:Color.white;
			Color32 currentColor32 = currentColor;
			
			// A missing or empty color chunk falls back to the flat color even if the caller asked
			// for colors.
			if (colorChunk == null || colorChunk.colors.Length == 0)
			{
				useColor = false;
			}

			int xStart, xEnd, xStep, yStart, yEnd, yStep;
			// The loops below test with != rather than <, so the start, end and step returned here
			// must meet the end value exactly.
			BuilderUtil.GetLoopOrder(tileMap.data.tileOrigin,
									 tileMap.partitionSizeX, tileMap.partitionSizeY,
									 out xStart, out xEnd, out xStep,
									 out yStart, out yEnd, out yStep);
			
			float yOffsetFraction = 0.0f;
			float zOffsetFraction = 0.0f;
			tileMap.data.GetTileOffset(out yOffsetFraction, out zOffsetFraction);
			
			// There is one index list per collection material, addressed by spriteDef.materialId,
			// so all tiles sharing a material land in the same submesh.
			List<int>[] subMeshIndices = new List<int>[tileMap.SpriteCollectionInst.materials.Length];
			for (int i = 0; i < subMeshIndices.Length; ++i)
			{
				subMeshIndices[i] = new List<int>();
			}
			
			// The color grid stores tile corners, so it is one wider than the tile grid. For
			// example, with partitionSizeX 32 the stride is 33, and tile (2,1) reads corners 35,
			// 36, 68 and 69.
			int colorChunkBoundsX = tileMap.partitionSizeX + 1;
			for (int y = yStart; y != yEnd; y += yStep)
			{
				// Rows whose absolute index (baseY + y) is odd are shifted sideways by
				// yOffsetFraction tiles. With 0.5, row 3 moves half a tile along x.
				float yOffset = (((baseY + y) & 1) * yOffsetFraction);
				for (int x = xStart; x != xEnd; x += xStep)
				{
					// Sprite ids are stored row-major with stride partitionSizeX. Ids outside the
					// collection's range are skipped below.
					var currSpriteId = spriteIds[y * tileMap.partitionSizeX + x];
					Vector3 basePos = new Vector3(tileSize.x * (x + yOffset),
												  tileSize.y * y,
												  0.0f);
					// Check index validity
					if (currSpriteId < 0 || currSpriteId >= numTileIds)
						continue;
					// Ignore tiles associated with tile prefabs
					if (skipPrefabs) {
						// A tile whose id has a non-null prefab slot gets no geometry when
						// skipPrefabs is set.
						if (tilePrefabs[currSpriteId]) continue;
					}
					
					// It's completely valid
					var spriteDef = tileMap.SpriteCollectionInst.spriteDefinitions[currSpriteId];
					
					// The sprite's local indices are offset by this count so they point into the
					// shared vertex list.
					int currIndex = vertices.Count;
					for (int p = 0; p < spriteDef.positions.Length; ++p)
					{
						if (useColor) {
							Color c0 = colorChunk.colors[y * colorChunkBoundsX + x];
							Color c1 = colorChunk.colors[y * colorChunkBoundsX + x + 1];
							Color c2 = colorChunk.colors[(y+1) * colorChunkBoundsX + x];
							Color c3 = colorChunk.colors[(y+1) * colorChunkBoundsX + (x + 1)];
							
							// The vertex offset from untrimmedBoundsData[0] plus half a tile gives
							// its place within the tile. This is normalized to 0..1 per axis for a
							// bilinear blend of the four corner colors, so x at a quarter of the
							// tile width gives xl 0.25.
							var pos = (Vector3)spriteDef.positions[p] - spriteDef.untrimmedBoundsData[0];
							pos += tileMap.data.tileSize * 0.5f;
							var xl = Mathf.Clamp01(pos.x / tileMap.data.tileSize.x);
							var yl = Mathf.Clamp01(pos.y / tileMap.data.tileSize.y);
							Color cc = Color.Lerp(Color.Lerp(c0, c1, xl), Color.Lerp(c2, c3, xl), yl);
							colors.Add(cc);
						}
						else {
							colors.Add(currentColor32);
						}
						
						vertices.Add((Vector3)spriteDef.positions[p] + basePos);
						uvs.Add((Vector3)spriteDef.uvs[p]);
					}
					
					var subMeshIndexSource = subMeshIndices[spriteDef.materialId];
					for (int i = 0; i < spriteDef.indices.Length; ++i)
					{
						subMeshIndexSource.Add(currIndex + spriteDef.indices[i]);
					}
				}
			}
			
			if(chunk.mesh == null)
			{
				// An existing mesh is reused across rebuilds; a new one is fetched only when none
				// exists.
				chunk.mesh = tileMap.GetOrCreateMesh();	
			}
			
			chunk.mesh.vertices = vertices.ToArray();
			chunk.mesh.uv = uvs.ToArray();
			chunk.mesh.colors = colors.ToArray();

			// copy submesh indices
			var realSubMeshMaterials = new List<Material>();
			
			int j = 0;
			int submeshCount = 0;
			foreach (var v in subMeshIndices)
			{
				if (v.Count > 0)	// don't add empty submeshes
				{
					// j follows the position in subMeshIndices, so each kept material matches its
					// index list.
					realSubMeshMaterials.Add(tileMap.SpriteCollectionInst.materials[j]);
					++submeshCount;
				}
				++j;
			}
			
			// If no tile produced triangles, the vertex data is still written, but the submesh
			// count and materials are left as they were.
			if(submeshCount > 0)
			{
				chunk.mesh.subMeshCount = submeshCount;

				chunk.gameObject.renderer.materials = realSubMeshMaterials.ToArray();	
			
				// Submesh numbers are compacted. Both loops skip the same empty lists, so submesh
				// k always pairs with the k-th entry in realSubMeshMaterials.
				int destSubMesh = 0;
				foreach (var v in subMeshIndices)
				{
					if (v.Count > 0)
					{
						chunk.mesh.SetTriangles(v.ToArray(), destSubMesh);
						++destSubMesh;
					}
				}
			}
			
			chunk.mesh.RecalculateBounds();
			if (tileMap.RenderNormals)
			{
				chunk.mesh.RecalculateNormals();
			}
			
			MeshFilter meshFilter = (MeshFilter)chunk.gameObject.GetComponent(typeof(MeshFilter));
			meshFilter.sharedMesh = chunk.mesh;
		}
		
		public static void Build(tk2dTileMap tileMap, bool editMode, bool forceBuild)
		{
			// Prefab-backed tiles get meshes only in edit mode.
			bool skipPrefabs = !editMode;
			bool skipChunkIfClean = !forceBuild;
			
			for (int layer = 0, n = tileMap.data.NumLayers; layer < n; ++layer)
			{
				Layer currLayer = tileMap.layers[layer];
				if (currLayer.IsEmpty) {
					continue;
				}
				
				var layerInfo = tileMap.data.layers[layer];
				// Corner colors are used only when the map has color data and the layer enables
				// them.
				bool useColor = tileMap.colorChunks.IsEmpty == false && tileMap.data.layers[layer].useColor;
				
				for (int y = 0; y < currLayer.numRows; ++y)
				{
					// baseY is the chunk's first absolute row, which BuildForChunk needs for the
					// odd-row offset.
					int baseY = y * currLayer.divY;
					for (int x = 0; x < currLayer.numColumns; ++x)
					{
						int baseX = x * currLayer.divX;
						var c = currLayer.GetChunk(x, y);
						ColorChunk cc = tileMap.colorChunks.GetChunk(x, y);
						bool ccDirty = (cc != null && cc.Dirty == true);
												
						// A chunk is rebuilt when forced, or when either its color chunk or its
						// sprite chunk is dirty.
						if (skipChunkIfClean && !ccDirty) {
							if (c.Dirty == false) {
								continue;
							}
						}
						
						// Clear the mesh anyway, even if the chunk is empty
						if (c.mesh != null) {
							c.mesh.Clear();
						}
						if (c.IsEmpty) { // don't generate meshes if this chunk is empty
							continue;
						}
												
						// Outside edit mode, a layer with skipMeshGeneration keeps the cleared
						// mesh and gets no geometry.
						if (editMode || !layerInfo.skipMeshGeneration) {
							BuildForChunk(tileMap, c, cc, useColor, skipPrefabs, baseX, baseY);
						}
						if (c.mesh != null) {
							// Any existing mesh is passed to TouchMesh, including one that was
							// only cleared.
							tileMap.TouchMesh(c.mesh);
						}
					}
				}
			}
		}
	}
}
