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
		// An empty array leaves an empty string, and Substring with length -1 then throws.
		_str = _str.Substring (0, _str.Length - 1);
		return _str.Split (new char[]{','});
	}

	public static string[] arrayThanZeroIntToStr (int[] arr)
	{		
		string _str = string.Empty;
		for (int i = 0; i < arr.Length; i++) {
			if(arr[i] > 0)
			{
				_str += arr [i].ToString ()+",";
			}
		}		
		// Throws the same way when no element is above zero.
		_str = _str.Substring (0, _str.Length - 1);
		return _str.Split (new char[]{','});
	}	

}
