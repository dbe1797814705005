/*
 * Acts as a static hub for app-wide notifications: other code subscribes to an event and calls the
 * matching On method to raise it. Each On method first checks for subscribers, since invoking a
 * null delegate would throw.
 */
using System;
using UnityEngine;

public static class SystemEvents {

	/// <summary>
	/// Handlers run in subscription order, synchronously inside the On call that raises them.
	/// </summary>
	public static event Action AppResetEvent;
	public static event Action KeyValuesDatabaseCreationEvent;
	/// <summary>
	/// Carries the ID of the config that finished loading.
	/// </summary>
	public static event Action<string> DatabaseLoadedEvent;
	public static event Action<DatabaseContent> DatabaseContentLoadedEvent;
	public static event Action<bool> BeforePreferenceSaveEvent;
	public static event Action<IAP> PurchaseSuccessful;
	public static event Action<KeyCode> KeyPressedEvent;

	public static void OnAppResetEvent() {
		if (AppResetEvent != null) AppResetEvent();
	}

	public static void OnKeyValuesDatabaseCreation() {
		if (KeyValuesDatabaseCreationEvent != null) KeyValuesDatabaseCreationEvent();
	}

	public static void OnDatabaseLoadedEvent(string configId) {
		if (DatabaseLoadedEvent != null) DatabaseLoadedEvent(configId);
	}

	public static void OnDatabaseContentLoadedEvent(DatabaseContent content) {
		if (DatabaseContentLoadedEvent != null) DatabaseContentLoadedEvent(content);
	}

	public static void OnBeforePreferenceSaveEvent(bool pause) {
		if (BeforePreferenceSaveEvent != null) BeforePreferenceSaveEvent(pause);
	}

	public static void OnPurchaseSuccessful(IAP iap) {
		if (PurchaseSuccessful != null) PurchaseSuccessful(iap);
	}

	public static void OnKeyPressedEvent(KeyCode key) {
		if (KeyPressedEvent != null) KeyPressedEvent(key);
	}
}
