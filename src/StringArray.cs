/*
 * Serializable wrapper holding one string array as a nested serialized field.
 */
using UnityEngine;

[System.Serializable]
public class StringArray
{
	public StringArray ()
	{
	
	}

	public string[]_strings;
}
