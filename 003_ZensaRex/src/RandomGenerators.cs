using System.Collections.Generic;
using UnityEngine;

public static class RandomGenerators
{
	/// <summary>
	/// Any one of the items, each as likely.
	/// </summary>
	public static T RandomOne<T>(IList<T> zItems)
	{
		return zItems[Random.Range(0, zItems.Count)];
	}

	/// <summary>
	/// Takes any one of the items out of the list and gives it back.
	/// </summary>
	public static T RandomOneAndRemove<T>(this List<T> zItems)
	{
		int index = Random.Range(0, zItems.Count);
		T item = zItems[index];
		zItems.RemoveAt(index);
		return item;
	}
}
