using UnityEngine;

/// <summary>
/// Owns the dynamic mesh of one render layer (scene objects "RenderLayerBase" and "RenderLayerUI").
/// The mesh is shown through the object's MeshFilter, whose renderer carries the atlas material.
/// UnityManager writes the game's quad arrays into mesh every frame.
/// </summary>
public class RenderLayer : MonoBehaviour {

	public Mesh mesh;

	/// <summary>
	/// Creates the mesh with max_quads empty quads, so it is valid before the game hands over its
	/// own arrays. Each quad is two triangles, (0,1,3) and (3,1,2), as in RGame.InitXArrays.
	/// </summary>
	public void InitRenderLayer(int max_quads) {
		mesh = new Mesh();
		GetComponent<MeshFilter>().mesh = mesh;

		int[] triangles = new int[max_quads * 6];
		for( int i = 0; i < max_quads; i++ ) {
			triangles[i * 6] = i * 4;
			triangles[i * 6 + 1] = i * 4 + 1;
			triangles[i * 6 + 2] = i * 4 + 3;
			triangles[i * 6 + 3] = i * 4 + 3;
			triangles[i * 6 + 4] = i * 4 + 1;
			triangles[i * 6 + 5] = i * 4 + 2;
		}
		InitializeArryas(new Vector3[max_quads * 4], new Vector2[max_quads * 4], new Color[max_quads * 4], triangles);
	}

	/// <summary>
	/// Clear comes first so that triangles never index past a shorter vertex array.
	/// </summary>
	public void InitializeArryas(Vector3[] vertices, Vector2[] uvs, Color[] colors, int[] triangles) {
		mesh.Clear();
		mesh.vertices = vertices;
		mesh.uv = uvs;
		mesh.colors = colors;
		mesh.triangles = triangles;
	}
}
