using UnityEngine;

/// <summary>
/// Owns the dynamic mesh of one render layer (scene objects "RenderLayerBase" and "RenderLayerUI").
/// The mesh is shown through the object's MeshFilter, whose renderer carries the atlas material.
/// UnityManager writes the game's quad arrays into mesh every frame.
/// </summary>
public class RenderLayer : MonoBehaviour {

	public Mesh mesh;

	/// <summary>
	/// Creates the layer's mesh and shows it through the MeshFilter. UnityManager.Awake then hands it
	/// the game's own arrays of max_quads quads through InitializeArrays.
	/// </summary>
	public void InitRenderLayer(int max_quads) {
		mesh = new Mesh();
		GetComponent<MeshFilter>().mesh = mesh;
	}

	/// <summary>
	/// Clear comes first so that triangles never index past a shorter vertex array.
	/// </summary>
	public void InitializeArrays(Vector3[] vertices, Vector2[] uvs, Color[] colors, int[] triangles) {
		mesh.Clear();
		mesh.vertices = vertices;
		mesh.uv = uvs;
		mesh.colors = colors;
		mesh.triangles = triangles;
	}
}
