using UnityEngine;

/// <summary>
/// A point of a curve and its normal.
/// </summary>
public class CurvePoint
{
	public Vector3 Point;
	public Vector3 Normal;

	public CurvePoint(Vector3 point, Vector3 normal)
	{
		Point = point;
		Normal = normal;
	}
}
