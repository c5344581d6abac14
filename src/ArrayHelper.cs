/*
 * Converts int arrays to arrays of their decimal strings by joining the values with commas and
 * splitting again. A result with no values gives an empty array.
 */
using UnityEngine;

public class ArrayHelper
{
	
	public ArrayHelper ()
	{
	}
	
	public static string[] arrayChangeIntToStr (int[] arr)
	{		
		string _str = string.Empty;
		for (int i = 0; i < arr.Length; i++) {
			_str += arr [i].ToString ()+",";
		}		
		if (_str == string.Empty) {
			return new string[0];
		}
		_str = _str.Substring (0, _str.Length - 1);
		return _str.Split (new char[]{','});
	}

	/// <summary>
	/// Keeps only positive values: {3, 0, -2, 5} gives {"3", "5"}.
	/// </summary>
	public static string[] arrayThanZeroIntToStr (int[] arr)
	{		
		string _str = string.Empty;
		for (int i = 0; i < arr.Length; i++) {
			if(arr[i] > 0)
			{
				_str += arr [i].ToString ()+",";
			}
		}		
		if (_str == string.Empty) {
			return new string[0];
		}
		_str = _str.Substring (0, _str.Length - 1);
		return _str.Split (new char[]{','});
	}	

}
