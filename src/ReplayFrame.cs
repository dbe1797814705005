using System;
using UnityEngine;

/// <summary>
/// One sample of a transform: its world x and y and its rotation about z, three floats in
/// BitConverter's byte order (12 bytes).
/// </summary>
public class ReplayFrame {

	public const int Size = 12;

	private float _x;
	private float _y;
	private float _angle;

	public ReplayFrame(Transform transform) {
		_x = transform.position.x;
		_y = transform.position.y;
		_angle = transform.eulerAngles.z;
	}

	public ReplayFrame(byte[] data) {
		_x = BitConverter.ToSingle(data, 0);
		_y = BitConverter.ToSingle(data, 4);
		_angle = BitConverter.ToSingle(data, 8);
	}

	public Vector2 Position() {
		return new Vector2(_x, _y);
	}

	public Quaternion Rotation() {
		return Quaternion.Euler(0f, 0f, _angle);
	}

	public byte[] ToByteArray() {
		byte[] data = new byte[Size];
		Buffer.BlockCopy(BitConverter.GetBytes(_x), 0, data, 0, 4);
		Buffer.BlockCopy(BitConverter.GetBytes(_y), 0, data, 4, 4);
		Buffer.BlockCopy(BitConverter.GetBytes(_angle), 0, data, 8, 4);
		return data;
	}
}
