/*
 * A scene component carrying a location's ID and display name.
 */
using UnityEngine;

public class Location : MonoBehaviour {
	public string ID { get; set; }
	public string DisplayName { get; set; }
}
