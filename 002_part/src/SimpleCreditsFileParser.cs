/*
 * Loads a text asset from Resources and groups its "category=name" lines by category, then answers
 * queries about the categories and their names. All parsing happens once, in the constructor; a
 * missing asset leaves the lists empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimpleCreditsFileParser
{
	private Dictionary< string, List< string > > masterList;
	
	public SimpleCreditsFileParser( string _fileName )
	{
		TextAsset creditsAsset = (TextAsset)Resources.Load(_fileName);
		masterList = new Dictionary< string, List< string > >();
		
		if (creditsAsset == null)
		{
			Debug.Log ("credits not found");
		}
		else
		{
			// Splits only on '\n', so with "\r\n" line endings each name keeps a trailing '\r'.
			string[] lines = creditsAsset.text.Split("\n".ToCharArray());
			string[] lineParts;
			foreach (string line in lines)
			{
				lineParts = line.Split("=".ToCharArray());
				// Lines without '=' are skipped, and text after a second '=' is dropped:
				// "Art=Ann=B" adds only "Ann" under "Art".
				if (lineParts.Length > 1)
				{
					string category = lineParts[0];
					if (masterList.ContainsKey(category) == false)
					{
						masterList.Add(category, new List< string >());
					}
					masterList[category].Add(lineParts[1]);
				}
			}
		}
	}
	
	public int GetNumCategories()
	{
		return masterList.Count;
	}
	
	public string[] GetCategories()
	{
		// Gives null, not an empty array, when no categories were read; the order of the keys
		// follows the Dictionary.
		string[] categories = null;
		if (masterList.Count > 0)
		{
			categories = new string[masterList.Count];
			masterList.Keys.CopyTo(categories, 0);
		}
		return categories;
	}
	
	public string[] GetNamesInCategory( string _category )
	{
		List< string > nameList = null;
		string[] names = null;
		if (masterList.TryGetValue(_category, out nameList))
		{
			names = nameList.ToArray();
		}
		// Gives null for an unknown category.
		return names;
	}
	
	private void DebugCredits()
	{
		foreach ( KeyValuePair< string, List< string > > pair in masterList )
		{
			Debug.Log (pair.Key);
			foreach (string creditName in pair.Value)
			{
				Debug.Log (creditName);
			}
		}
	}
}
