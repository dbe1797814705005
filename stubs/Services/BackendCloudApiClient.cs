// Stand-in for the maker's client library, its cloud-save part, answered from the server stand-in
// (GameServer). When the player signs in with Google Play or Facebook, the cloud copy kept under that
// social ID replaces the save if GameCloud prefers it; then the save is put as the cloud copy under the
// player's social IDs, and again every BACKEND_PROFILE_PUT_TIMER seconds. Only while GameCloud.CanUseCloud().
using System.Collections;
using UnityEngine;

public class BackendCloudApiClient : AutoSingleton<BackendCloudApiClient> {

	protected override void OnAwake() {
		DontDestroyOnLoad(this);
		base.OnAwake();
	}

	void OnEnable() {
		GPGManager.authenticationSucceededEvent += OnSignedIn;
		GameFacebookManager.OnUserInfoLoaded += OnFacebookSignedIn;
	}

	void OnDisable() {
		GPGManager.authenticationSucceededEvent -= OnSignedIn;
		GameFacebookManager.OnUserInfoLoaded -= OnFacebookSignedIn;
	}

	void OnFacebookSignedIn() {
		OnSignedIn(GameCloud.CreateCredentials().FacebookId);
	}

	void OnSignedIn(string socialId) {
		if (!GameCloud.CanUseCloud()) {
			return;
		}
		Hashtable cloud = GameServer.GetProfile(socialId);
		HashedProfileData profile = new HashedProfileData { PrivateData = (cloud == null) ? null : cloud.ExtractHashtable("PrivateData") };
		if (profile.PrivateData != null && GameCloud.AutoResolveProfileConflict(profile)) {
			GameCloud.OnOverwriteData(profile.PrivateData);
		}
		StopAllCoroutines();
		StartCoroutine(PutProfileCR());
	}

	private IEnumerator PutProfileCR() {
		while (GameCloud.CanUseCloud()) {
			Credentials c = GameCloud.CreateCredentials();
			foreach (string socialId in new[] { c.GooglePlayId, c.FacebookId }) {
				if (!string.IsNullOrEmpty(socialId)) {
					GameServer.PutProfile(socialId, GameCloud.GetPrivateData(), GameCloud.GetPublicData());
				}
			}
			yield return new WaitForSeconds(Database.KeyValuesDB.Get<float>(BACKEND.PROFILE_PUT_TIMER, 60f));
		}
	}
}
