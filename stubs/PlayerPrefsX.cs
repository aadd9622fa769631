// Replacement for PlayerPrefsX (not its code): int arrays kept in PlayerPrefs as comma lists.
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	public static int[] GetIntArray(string key)
	{
		string list = PlayerPrefs.Get(key);
		return string.IsNullOrEmpty(list) ? new int[0] : list.Split(',').Select(int.Parse).ToArray();
	}

	public static void SetIntArray(string key, int[] intArray)
	{
		PlayerPrefs.Set(key, string.Join(",", intArray));
	}
}
