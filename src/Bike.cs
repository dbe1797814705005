using System.Collections;
using UnityEngine;

/// <summary>
/// A bike with its paint job. Its game prefab comes from the bike's config, its visual and icon
/// from the paint job's; each instance is a new copy. Saved as JSON {"BikeID", "PaintJobID"}.
/// </summary>
public class Bike {

	public Bike(BikeConfig bikeConfig, PaintJobConfig paintJobConfig) {
		BikeConfig = bikeConfig;
		PaintJobConfig = paintJobConfig;
	}

	public BikeConfig BikeConfig { get; private set; }
	public PaintJobConfig PaintJobConfig { get; set; }

	public Price Price {
		get { return BikeConfig.Price; }
	}

	public GameObject GamePrefab {
		get { return Resources.Load(BikeConfig.Prefab) as GameObject; }
	}

	public GameObject VisualPrefab {
		get { return Resources.Load(PaintJobConfig.Prefab) as GameObject; }
	}

	public GameObject IconPrefab {
		get { return Resources.Load(PaintJobConfig.Icon) as GameObject; }
	}

	public GameObject GameInstance {
		get { return Object.Instantiate(GamePrefab) as GameObject; }
	}

	public GameObject VisualInstance {
		get { return Object.Instantiate(VisualPrefab) as GameObject; }
	}

	public static Bike FromJsonData(Hashtable data) {
		return BikesFactory.Create(JsonUtil.ExtractString(data, "BikeID", string.Empty), JsonUtil.ExtractString(data, "PaintJobID", string.Empty));
	}

	public Hashtable ToJsonData() {
		Hashtable data = new Hashtable();
		data["BikeID"] = BikeConfig.BikeID;
		data["PaintJobID"] = PaintJobConfig.PaintJobID;
		return data;
	}
}
