using System;
using System.Collections;
using UnityEngine;
using System.Text;

/// <summary>
/// One table's raw text, with the game version and hash it was stored under.
/// </summary>
public class DatabaseContent {
	public static string ContentKey = "Content";
	
	public string ConfigId { get; private set; }
	public string Content { get; private set; }

	private string _version;
	private string _hash;
	
	public DatabaseContent(string configId, string version, string content) {
		ConfigId = configId;
		_version = version;
		Content = content;
		// The hash is computed from the content itself, so new content always passes the hash
		// check and only the version can reject it.
		_hash = ComputeHash(version, content);
	}
	
	/// <summary>
	/// Keeps the stored hash so IsValid can tell if the version or content changed after it was
	/// saved.
	/// </summary>
	private DatabaseContent(string configId, string version, string content, string hash) {
		ConfigId = configId;
		_version = version;
		Content = content;
		_hash = hash;
	}
	
	/// <summary>
	/// We only load from the server when the version of the game matches the version
	/// the server has. If the version doesn't match the server, or the data has been
	/// tampered with, we use an older, local copy.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is valid; otherwise, <c>false</c>.
	/// </returns>
	public bool IsValid() {
		// A cached copy from another build is rejected even when its hash matches.
		bool versionOk = _version == GameVersion.VERSION;
		string computedHash = ComputeHash(_version, Content);
		bool hashOk = computedHash == _hash;

		if (!versionOk || !hashOk) {
			Debug.Log ("*** REPORTING INVALID CONFIG (" + ConfigId + "): versionOK: " + versionOk + ", hashOK: " + hashOk);
			if (!hashOk) {
				Debug.Log ("Got hash: " + _hash + ", want hash: " + computedHash);
			}
		}

		return versionOk && hashOk;
	}

	/// <summary>
	/// The hash covers the version followed by the content, so changing either one changes it.
	/// </summary>
	private string ComputeHash(string version, string content) {
		var stringBuilder = new StringBuilder();
		stringBuilder.Append(version);
		stringBuilder.Append(content);
		return Valnevex.Security.ComputeHash(stringBuilder.ToString());
	}
	
	public Hashtable ToJsonData() {
		var data = new Hashtable();
		data[ "ConfigId" ] = ConfigId;
		data[ "Version" ] = _version;
		data[ ContentKey ] = Content;
		data[ "Hash" ] = _hash;
		return data;
	}
	
	public static DatabaseContent FromJsonData(Hashtable data) {
		if (data == null) {
			return null;
		}
		
		try {
			// Missing or non-string keys become null through "as" instead of throwing.
			var configId = data[ "ConfigId" ] as string;
			var version = data[ "Version" ] as string;
			var content = data[ ContentKey ] as string;
			var hash = data[ "Hash" ] as string;
			return new DatabaseContent(configId, version, content, hash);
		} catch (Exception) {
			Debug.LogWarning("Error while converting DatabaseContent from JSON");
			return null;
		}
	}
}

public abstract class BackedDatabase {
	public BackedDatabase() {
		bool databaseInitialized = false;
		// GetConfigName runs inside the base constructor, before any derived constructor body.
		// Overrides must not depend on derived fields.
		AutoSingleton<Database>.Instance.RegisterDatabase(GetConfigName(), this);
		
		string jsonData = PlayerPrefs.GetString(GetConfigName(), string.Empty);
		var parsedData = jsonData.hashtableFromJson();
		var dbContent = DatabaseContent.FromJsonData(parsedData);
		bool parseResults = TryParseDB(dbContent);
		
		if (parseResults) {
			databaseInitialized = true;
		}
		
		// The bundled asset is used only when the PlayerPrefs copy is missing, fails the checks or
		// throws while parsing.
		if (!databaseInitialized) {
		// Database config from the prefs, if present, is invalid.
		// Use the one from the file.
			var dbAsset = Resources.Load(GetConfigName()) as TextAsset;
			if (dbAsset != null) {
				// parse the asset 
				var bytes = dbAsset.bytes;
				var encoding = new System.Text.UTF8Encoding();
				jsonData = encoding.GetString(bytes);
				parsedData = jsonData.hashtableFromJson();
				dbContent = DatabaseContent.FromJsonData(parsedData);
				parseResults = TryParseDB(dbContent);
				if (parseResults) {
					databaseInitialized = true;
				} else {
					Debug.LogWarning("*** CURRENT DISK CONFIG IS NOT VALID ***");
				}
			}
		}
		
		if (!databaseInitialized) {
			Debug.LogWarning("Could not parse config " + GetConfigName() + " from cache or disk");
		}
	}

	/// <summary>
	/// Tries to parse a given DatabaseContent and
	/// returns true to indicate it was able to succesfully load
	/// the DB.
	/// </summary>
	/// <param name="dbContent"></param>
	/// <returns></returns>
	private bool TryParseDB(DatabaseContent dbContent) {
		// Null or invalid content never reaches ParseConfig. Any exception from ParseConfig is
		// reported as false.
		if (dbContent == null || !dbContent.IsValid()) {
			return false;
		}
		
		try {
			ParseConfig(dbContent.Content);
		} catch (Exception) {
			return false;
		}
		
		return true;
	}
	
	public void Load(DatabaseContent databaseContent) {
		if (TryParseDB(databaseContent)) {
			// Only content that parsed is cached, so rejected content never overwrites the last
			// good copy.
			PlayerPrefs.SetString(GetConfigName(), databaseContent.ToJsonData().toJson());
		}
	}
	
	public abstract string GetConfigName();
	protected abstract void ParseConfig(string config);
}
