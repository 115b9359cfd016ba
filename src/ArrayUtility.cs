/*
 * Picks a random element of a list, and in the second method also removes it, so the list shrinks
 * by one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArrayUtility : MonoBehaviour
{
	public static T GetRandomElement<T>(IList<T> array)
	{
		// Integer Range excludes Count.
		return array[UnityEngine.Random.Range(0, array.Count)];
	}
	
	public static T GetRandomElementAndRemove<T>(IList<T> array)
	{
		int index = UnityEngine.Random.Range(0, array.Count);
		T element = array[index];
		
		array.RemoveAt(index);

		return element;
	}
}
