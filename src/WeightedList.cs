/*
 * Picks items at random with probability proportional to their weight. It uses its own seeded
 * generator, so the same seed repeats the same picks.
 */
using System.Collections.Generic;

public class WeightedList<T> {

	public class ListElement<U> {
		public U obj;
		public int weight;
	}

	private List<ListElement<T>> _list = new List<ListElement<T>>();
	private System.Random _random;
	private int _totalWeight;

	public WeightedList(int seed) {
		_random = new System.Random(seed);
	}

	public void Add(T obj, int weight) {
		_list.Add(new ListElement<T> { obj = obj, weight = weight });
		_totalWeight += weight;
	}

	public T Pick() {
		// With weights 1 and 3, a roll of 0 picks the first item and rolls of 1 to 3 pick the
		// second.
		int roll = _random.Next(_totalWeight);
		foreach (ListElement<T> element in _list) {
			roll -= element.weight;
			if (roll < 0) {
				return element.obj;
			}
		}
		return default(T);
	}

	public List<ListElement<T>> GetList() {
		return _list;
	}
}
