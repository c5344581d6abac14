/*
 * Reads config text either from a .txt file on disk or from a Resources TextAsset, chosen by
 * Global.loadLocalConfig.
 */
using UnityEngine;
using System.IO;

public class TextQuene
{

	public TextQuene ()
	{
	}

	private string loadConfigFile (string fileName)
	{		
		if (Global.loadLocalConfig)
		{
			return loadLocalFile(fileName);
		}
		else 
		{
			return loadFile(fileName);
		}
	}
	private string loadFile(string fileName)
	{
		TextAsset asset = Resources.Load (fileName) as TextAsset;
		if (asset == null) {
			Debug.Log ("not exist file==="+ fileName);
		}
		// A missing asset is logged, and then reading text from the null result throws
		// NullReferenceException.
		return asset.text;
	}
	
	private string loadLocalFile (string fileName)
	{				
		fileName = fileName + ".txt";
		StreamReader st  = null;
		
		st = File.OpenText (fileName);
		
		string txt;
		string str = string.Empty;
	
		// ReadLine strips line endings, so lines are joined with no separator: "a" and "b" become
		// "ab".
		while ((txt = st.ReadLine ()) != null) {
			str = str + txt;			
		}
		
		st.Close ();
		st.Dispose ();
		return str;
	}
	
	
	
}
