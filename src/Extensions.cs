/*
 * Small helpers on strings, lists, transforms and behaviours.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Extensions {

	/// <summary>
	/// Greedy word wrap. For example, "ab cd ef" at width 5 gives "ab cd" and then "ef". A word
	/// longer than the width is not broken and gets a line to itself.
	/// </summary>
	public static string Wrap(this string text, int width) {
		var builder = new StringBuilder();
		int lineLength = 0;
		foreach (string word in text.Split(' ')) {
			if (lineLength > 0 && lineLength + 1 + word.Length > width) {
				builder.Append('\n');
				lineLength = 0;
			} else if (lineLength > 0) {
				builder.Append(' ');
				lineLength++;
			}
			builder.Append(word);
			lineLength += word.Length;
		}
		return builder.ToString();
	}

	public static void Shuffle<T>(this List<T> list) {
		// Fisher–Yates shuffle; Range's int upper bound is exclusive, so i + 1 lets an item stay
		// where it is.
		for (int i = list.Count - 1; i > 0; i--) {
			int j = UnityEngine.Random.Range(0, i + 1);
			T item = list[i];
			list[i] = list[j];
			list[j] = item;
		}
	}

	public static string GetPath(this Transform transform) {
		// Recurses up to the root, giving the names from the root down, joined by slashes.
		return (transform.parent == null) ? transform.name : transform.parent.GetPath() + "/" + transform.name;
	}

	public static void After(this MonoBehaviour behaviour, float seconds, Action action) {
		// The coroutine runs on the behaviour, so the action is dropped if its object is disabled
		// or destroyed first.
		behaviour.StartCoroutine(AfterCR(seconds, action));
	}

	private static IEnumerator AfterCR(float seconds, Action action) {
		yield return new WaitForSeconds(seconds);
		action();
	}
}
