using System;
using System.Collections;

/// <summary>
/// The player's backend credentials, built from the "Backend" preference; a local id and password
/// are made and saved there the first time none exist.
/// </summary>
public class BackendCredentialsManager : AutoSingleton<BackendCredentialsManager> {

	public Credentials GetCurrentCredentials() {
		Hashtable backend = Preference.GetString("Backend", "{}").hashtableFromJson();
		if (string.IsNullOrEmpty(backend.ExtractString("Rid"))) {
			backend["Rid"] = Guid.NewGuid().ToString("N");
			backend["Rpwd"] = Guid.NewGuid().ToString("N");
			Preference.SetString("Backend", backend.toJson());
			Preference.Save();
		}
		return GameCloud.CreateCredentials();
	}
}
