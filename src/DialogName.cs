/*
 * Holds the name of the result dialog's prefab.
 */
using UnityEngine;

public class DialogName  {
	
	public const string DIALOG_RESULT = "ResultDialog";
}
