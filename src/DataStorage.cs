/*
 * Holds one process-wide table of string values by key; ints are stored as their text and parsed
 * back on read. A missing key returns the caller's default, 0 or the text Null, rather than
 * failing.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class DataStorage
{
	private static readonly DataStorage ReadOnly_Instance = new DataStorage();
	private Dictionary<string,string>DataDictionary = new Dictionary<string,string>();
	private DataStorage()
	{}
	public static DataStorage Instance
	{
	 get{return ReadOnly_Instance;}
	}

	public int GetInt(string Key, int DefaultValue = 0)
	{
	 if (DataDictionary.ContainsKey(Key))
	 {
	  return int.Parse(DataDictionary[Key]);
	 }
	 return DefaultValue;
	}
	public void SetInt (string Key, int NewValue)
	{
	 DataDictionary[Key] = NewValue.ToString ();
	}
	public string GetString(string Key, string DefaultString = "Null")
	{
	 if (DataDictionary.ContainsKey(Key))
	 {
	  return DataDictionary[Key];
	 }
	 return DefaultString;
	}
}
