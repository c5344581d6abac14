/*
 * Base component for the dialogs that DialogManager creates, registers by name and closes.
 */
using UnityEngine;
using System.Collections;

public class BasicDialog : MonoBehaviour
{
	public string name;

	public BasicDialog ()
	{
	}
	
	//初始化
	public virtual void init() {		
	}	
	//销毁
	public virtual void destroy() {
			
	}
	
	public virtual void setMessage(Hashtable ht)
	{
		
	}
	
	/// <summary>
	/// Looks the dialog up by this name field, which DialogManager sets to the prefab name when it
	/// creates the dialog.
	/// </summary>
	protected void close() {
		MainScreen.current.dialogManager.destroyDialogByName(name);
	}
}
