using UnityEngine;

/// <summary>
/// Shows the name of each stunt the bike does, for a moment, at the top of the screen, until the bike
/// crashes.
/// </summary>
public class StuntHud : MonoBehaviour {

	private const float SHOW_TIME = 1.5f;

	private BikeController _bike;
	private MetroLabel _label;
	private float _hideTime;

	public void Setup(BikeController bike) {
		_bike = bike;
		CameraGUI camera = PrefabSingleton<CameraGUI>.Instance;
		transform.position = new Vector3(camera.HalfScreenWidth, camera.ScreenHeight * 0.75f, 0f);
		_label = MetroLabel.Create(string.Empty);
		_label.transform.parent = transform;
		_label.SetFont(MetroSkin.FontBig);
		_label.AddOutline();
		_label.Layout(new Rect(-camera.HalfScreenWidth, -camera.ScreenHeight * 0.05f, camera.ScreenWidth, camera.ScreenHeight * 0.1f));
		GameEvents.StuntEvent += OnStunt;
	}

	void OnDestroy() {
		GameEvents.StuntEvent -= OnStunt;
	}

	void OnStunt(Stunt stunt) {
		_label.SetText(Database.StuntsDB.GetStuntConfig(stunt.StuntID).DisplayName);
		_hideTime = Time.time + SHOW_TIME;
	}

	void Update() {
		if (Time.time >= _hideTime || _bike.IsCrashed()) {
			_label.SetText(string.Empty);
		}
	}
}
