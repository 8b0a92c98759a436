/*
 * Writes a dictionary of typed values to Unity PlayerPrefs and reads them back. Each entry maps a
 * PlayerPrefs key to a pair made of a Type and a value. The supported types are int, float and
 * bool (stored as 1 or 0), plus int[] and float[], whose elements are stored one by one under
 * numbered keys. Load uses the same dictionary as its template: it reads back only the keys that
 * dictionary names and sizes arrays by the template's lengths. Both methods stop at the first
 * entry that is unsupported or fails, and keep the entries handled before it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayerPrefsSerializer
{
	/// <summary>
	/// This dictionary is held by reference, and it serves both as the data that Save writes and as
	/// the key and type list that Load reads.
	/// </summary>
	private IDictionary< string, KeyValuePair< Type, object > > playerPrefDictionary;
	
	public PlayerPrefsSerializer( IDictionary< string, KeyValuePair< Type, object > > _playerPrefDict )
	{
		playerPrefDictionary = _playerPrefDict;
	}
	
	public void Save()
	{
		try
		{
			// A marker entry is written first, and if that write throws, Save returns before
			// writing any entry.
			PlayerPrefs.SetString("Game Save Data", "Exists On This Machine");
		}
		catch( Exception e )
		{
			Debug.LogError ("Can't even write a single entry into PlayerPrefs!" + e.Message);
			return;
		}
		
		foreach ( KeyValuePair< string, KeyValuePair< Type, object > > pair in playerPrefDictionary )
		{
			bool noErrors = true;
			// Type.GetTypeCode returns Object for array types, so int[] and float[] are handled in
			// the TypeCode.Object case.
			TypeCode typeCode = Type.GetTypeCode(pair.Value.Key);
			switch(typeCode)
			{
			case TypeCode.Int32:
				try
				{
					// If the value is not a boxed int, the cast throws InvalidCastException, and
					// the catch records this as an error.
					PlayerPrefs.SetInt(pair.Key, (int)pair.Value.Value);
				}
				catch (Exception e)
				{
					Debug.Log (e.Message);
					noErrors = false;
				}
				break;
			case TypeCode.Single:
				try
				{
					PlayerPrefs.SetFloat(pair.Key, (float)pair.Value.Value);
				}
				catch (Exception e)
				{
					Debug.Log (e.Message);
					noErrors = false;
				}
				break;
			case TypeCode.Boolean:
				try
				{
					PlayerPrefs.SetInt(pair.Key, ((bool)pair.Value.Value) ? 1 : 0);
				}
				catch (Exception e)
				{
					Debug.Log (e.Message);
					noErrors = false;
				}
				break;
			case TypeCode.Object:
				if (pair.Value.Key == typeof(int[]))
				{
					int[] iArray = (int[])pair.Value.Value;
					for (int i = 0; i < iArray.Length; i++)
					{
						// Numbering starts at 1: key "Scores" holding {4, 7} writes "Scores_1" = 4
						// and "Scores_2" = 7, and the array length itself is not stored.
						string arrayIndex = string.Format("{0}_{1}", pair.Key, i + 1);
						try
						{
							PlayerPrefs.SetInt(arrayIndex, iArray[i]);
						}
						catch (Exception e)
						{
							Debug.Log (e.Message);
							noErrors = false;
							// This break leaves only the element loop; the noErrors check below
							// then ends the outer loop.
							break;
						}
					}
				}
				else if (pair.Value.Key == typeof(float[]))
				{
					float[] fArray = (float[])pair.Value.Value;
					for (int i = 0; i < fArray.Length; i++)
					{
						string arrayIndex = string.Format("{0}_{1}", pair.Key, i + 1);
						try
						{
							PlayerPrefs.SetFloat(arrayIndex, fArray[i]);
						}
						catch (Exception e)
						{
							Debug.Log (e.Message);
							noErrors = false;
							break;
						}
					}
				}
				else
				{
					Debug.Log ("Did not know that " + pair.Key + " was a " + 
						pair.Value.Key);
					noErrors = false;
				}
				break;
			default:
				Debug.Log ("Did not know that " + pair.Key + " had typecode of " +
					typeCode);
				noErrors = false;
				break;
			}
			
			if (noErrors == false)
			{
				Debug.Log ("An exception was found or an unsuported " +
					"data type was given to the PlayerPrefsSerializer!");
				// Entries after the failing one are not written, and entries already written stay
				// in PlayerPrefs.
				break;
			}
		}
	}
	
	public IDictionary< string, KeyValuePair< Type, object > > Load()
	{
		IDictionary< string, KeyValuePair< Type, object > > returnValue =
			new Dictionary< string, KeyValuePair< Type, object >>();
		
		foreach ( KeyValuePair< string, KeyValuePair< Type, object > > pair in playerPrefDictionary )
		{
			bool noErrors = true;
			TypeCode typeCode = Type.GetTypeCode(pair.Value.Key);
			switch(typeCode)
			{
			case TypeCode.Int32:
				// PlayerPrefs.GetInt returns 0 for a key that was never saved.
				int intValue = PlayerPrefs.GetInt(pair.Key);
				returnValue.Add(pair.Key, new KeyValuePair<Type, object>(typeof(int), 
					intValue));
				break;
			case TypeCode.Single:
				float floatValue = PlayerPrefs.GetFloat(pair.Key);
				returnValue.Add(pair.Key, new KeyValuePair<Type, object>(typeof(float), 
					floatValue));
				break;
			case TypeCode.Boolean:
				// Any stored value other than 1, including a missing key that reads as 0, gives
				// false.
				bool boolValue = (PlayerPrefs.GetInt(pair.Key) == 1) ? true : false;
				returnValue.Add(pair.Key, new KeyValuePair<Type, object>(typeof(bool), 
					boolValue));
				break;
			case TypeCode.Object:
				if (pair.Value.Key == typeof(int[]))
				{
					// Only the template array's length is used: a saved "Scores_3" beyond a
					// two-element template is not read, and elements that were never saved read as
					// 0.
					int[] iArray = new int[((int[])pair.Value.Value).Length];
					for (int i = 0; i < iArray.Length; i++)
					{
						string arrayIndex = string.Format("{0}_{1}", pair.Key, i + 1);
						iArray[i] = PlayerPrefs.GetInt(arrayIndex);
					}
					returnValue.Add(pair.Key, new KeyValuePair<Type, object>(typeof(int[]), 
						iArray));
				}
				else if (pair.Value.Key == typeof(float[]))
				{
					float[] fArray = new float[((float[])pair.Value.Value).Length];
					for (int i = 0; i < fArray.Length; i++)
					{
						string arrayIndex = string.Format("{0}_{1}", pair.Key, i + 1);
						fArray[i] = PlayerPrefs.GetFloat(arrayIndex);
					}
					returnValue.Add(pair.Key, new KeyValuePair<Type, object>(typeof(float[]), 
						fArray));
				}
				else
				{
					Debug.Log ("Did not know that " + pair.Key + " was a " + 
						pair.Value.Key);
					noErrors = false;
				}
				break;
			default:
				Debug.Log ("Did not know that " + pair.Key + " had typecode of " +
					typeCode);
				noErrors = false;
				break;
			}
			
			if (noErrors == false)
			{
				Debug.Log ("An exception was found or an unsuported " +
					"data type was read from the PlayerPrefs!");
				break;
			}
		}
		
		// After a failure, this holds only the entries read before it.
		return returnValue;
	}
	
	/// <summary>
	/// Logs each loaded entry under its key; entries of other types get only the heading line.
	/// </summary>
	private void DebugDictionary( IDictionary< string, KeyValuePair< Type, object > > _inDict )
	{
		Debug.Log ("This was loaded from PlayerPrefs");
		foreach ( KeyValuePair< string, KeyValuePair< Type, object > > pair in _inDict )
		{
			Debug.Log ("-----------------" + pair.Key + "-----------------");
			TypeCode typeCode = Type.GetTypeCode(pair.Value.Key);
			switch(typeCode)
			{
			case TypeCode.Int32:
				Debug.Log( (int)pair.Value.Value );
				break;
			case TypeCode.Single:
				Debug.Log( (float)pair.Value.Value );
				break;
			case TypeCode.Boolean:
				Debug.Log( (bool)pair.Value.Value );
				break;
			case TypeCode.Object:
				if (pair.Value.Key == typeof(int[]))
				{
					int[] iArray = (int[])pair.Value.Value;
					for (int i = 0; i < iArray.Length; i++)
					{
						Debug.Log (iArray[i]);
					}
				}
				else if (pair.Value.Key == typeof(float[]))
				{
					float[] fArray = (float[])pair.Value.Value;
					for (int i = 0; i < fArray.Length; i++)
					{
						Debug.Log (fArray[i]);
					}
				}
				break;
			}
		}
	}
}
