/*
 * Holds a directory path and a helper that filters ".meta" entries out of a list of strings.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextExtractingScript : MonoBehaviour
{
	public string LanguageObjectsDirectory;

	private void Awake()
	{
	}

	private void Start()
	{
	}

	/// <summary>
	/// Returns a new list of the entries that don't contain ".meta" anywhere. Order is kept, and an
	/// empty input gives an empty list.
	/// </summary>
	private List<string> ClearOfMetasM(List<string> OriginalList)
	{
		List<string> list = new List<string>();
		if (OriginalList.Count > 0)
		{
			for (int i = 0; i < OriginalList.Count; i++)
			{
				if (!OriginalList[i].Contains(".meta"))
				{
					list.Add(OriginalList[i]);
				}
			}
		}
		return list;
	}
}
