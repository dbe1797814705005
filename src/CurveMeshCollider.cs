using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A collider along a curve in the x/y plane: a MeshCollider whose mesh vertices are the curve's
/// points in order (normals from the points), on a child object with the given tag and layer.
/// </summary>
public class CurveMeshCollider : MonoBehaviour
{
	public Collider Collider { get; private set; }

	public static CurveMeshCollider Create(Transform parent, List<CurvePoint> points, string tag, int layer, PhysicMaterial material)
	{
		GameObject go = new GameObject("CurveMeshCollider");
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.tag = tag;
		go.layer = layer;

		Mesh mesh = new Mesh();
		mesh.vertices = points.ConvertAll(p => p.Point).ToArray();
		mesh.normals = points.ConvertAll(p => p.Normal).ToArray();
		MeshCollider meshCollider = go.AddComponent<MeshCollider>();
		meshCollider.sharedMesh = mesh;
		meshCollider.material = material;

		CurveMeshCollider curve = go.AddComponent<CurveMeshCollider>();
		curve.Collider = meshCollider;
		return curve;
	}
}
