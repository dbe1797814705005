using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ground: a line of heights a metre apart from x = START, made from SeedUtil's next seed and
/// the GROUND keys (so the same seed gives the same ground), built as colliders tagged
/// GroundCollider. It starts flat a metre below the origin, where bikes spawn, for SAMPLING1_START
/// metres, then runs downhill by SLOPE_FACTOR a metre (SLOPE_NOISEY of it random each 100 m) over
/// hills (sampling 1) and, from SAMPLING2_START on, bumps (sampling 2).
/// </summary>
public class GroundManager : AutoSingleton<GroundManager>
{
	public const float START = -50f;
	public const int LENGTH = 4000;
	private const int CHUNK = 100;

	private float[] _heights;
	private GameObject _flag;

	public int OpponentDistance
	{
		set
		{
			_flag = new GameObject("OpponentFlag");
			_flag.transform.position = new Vector3(value, GetGroundHeight(value), 0f);
			_flag.SetActive(false);
		}
	}

	public void Create()
	{
		KeyValuesDatabase db = Database.KeyValuesDB;
		System.Random random = new System.Random(SeedUtil.GetSeed());
		float flat = db.Get(GROUND.SAMPLING1_START, 40f);
		float min = db.Get(GROUND.SAMPLING1_MIN, 25f);
		float max = db.Get(GROUND.SAMPLING1_MAX, 60f);
		float cutoff = db.Get(GROUND.HMAX_CUTOFF_DISTANCE, 1500f);
		float factor = db.Get(GROUND.SAMPLING1_FACTOR, 1f);
		float[] hills = Sample(random, flat, min * factor, max * factor, db.Get(GROUND.H1_MIN, 2f), db.Get(GROUND.H1_MAX, 10f), cutoff, db.Get(GROUND.SAMPLING1_NOISEY, 0.3f));
		factor = db.Get(GROUND.SAMPLING2_FACTOR, 0.25f);
		float[] bumps = Sample(random, db.Get(GROUND.SAMPLING2_START, 400f), min * factor, max * factor, db.Get(GROUND.H2_MIN, 0.3f), db.Get(GROUND.H2_MAX, 1.5f), cutoff, db.Get(GROUND.SAMPLING2_NOISEY, 0.5f));
		float slope = db.Get(GROUND.SLOPE_FACTOR, 0.12f);
		float slopeNoise = db.Get(GROUND.SLOPE_NOISEY, 0.3f);

		_heights = new float[LENGTH + 1];
		float y = -1f;
		float segmentSlope = slope;
		for (int i = 0; i <= LENGTH; i++)
		{
			if (START + i > flat)
			{
				if (i % CHUNK == 0)
				{
					segmentSlope = slope * (1f + slopeNoise * (float)(2.0 * random.NextDouble() - 1.0));
				}
				y -= segmentSlope;
			}
			_heights[i] = y + hills[i] + bumps[i];
		}

		for (int c = 0; c < LENGTH; c += CHUNK)
		{
			List<CurvePoint> points = new List<CurvePoint>();
			for (int i = c; i <= c + CHUNK; i++)
			{
				Vector3 tangent = new Vector3(2f, Height(i + 1) - Height(i - 1), 0f);
				points.Add(new CurvePoint(new Vector3(START + i, _heights[i], 0f), new Vector3(-tangent.y, tangent.x, 0f).normalized));
			}
			CurveMeshCollider.Create(transform, points, "GroundCollider", LayerMask.NameToLayer("Ground"), AutoSingleton<BikePhysics>.Instance.Ground);
		}
	}

	/// <summary>
	/// Cosine-eased heights between control points spaced min to max apart from start on, going up
	/// and down in turn by up to h (hMin at the start, hMax from the cutoff distance on), the noise
	/// share of it random.
	/// </summary>
	private float[] Sample(System.Random random, float start, float min, float max, float hMin, float hMax, float cutoff, float noise)
	{
		float[] values = new float[LENGTH + 1];
		float x0 = start;
		float y0 = 0f;
		float sign = 1f;
		while (x0 < START + LENGTH)
		{
			float x1 = x0 + Mathf.Lerp(min, max, (float)random.NextDouble());
			float h = Mathf.Lerp(hMin, hMax, Mathf.Clamp01(x1 / cutoff));
			float y1 = sign * h * (1f - noise * (float)random.NextDouble());
			sign = -sign;
			for (int i = Mathf.Max(0, Mathf.CeilToInt(x0 - START)); i <= LENGTH && START + i < x1; i++)
			{
				float t = (START + i - x0) / (x1 - x0);
				values[i] = Mathf.Lerp(y0, y1, (1f - Mathf.Cos(t * Mathf.PI)) * 0.5f);
			}
			x0 = x1;
			y0 = y1;
		}
		return values;
	}

	private float Height(int i)
	{
		return _heights[Mathf.Clamp(i, 0, LENGTH)];
	}

	public float GetGroundHeight(float x)
	{
		float f = x - START;
		int i = Mathf.FloorToInt(f);
		return Mathf.Lerp(Height(i), Height(i + 1), f - i);
	}

	public void ShowOpponentFlag()
	{
		if (_flag != null)
		{
			_flag.SetActive(true);
		}
	}
}
