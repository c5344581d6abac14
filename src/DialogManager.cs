/*
 * Tracks open dialogs twice: in a dictionary keyed by name for lookup, and in a list in creation
 * order for stacking. createDialog instantiates the prefab under the container, attaches the
 * dialog component, registers it and restacks every dialog by depth. destroyDialogByName removes
 * the dialog from both collections and lets it destroy itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DialogManager
{
	
	private Dictionary<string,BasicDialog> _dialogDic;

	private List<BasicDialog> _dialogLayerList;

	private Transform _containerTransform;

	public DialogManager (Transform containerTransform)
	{
		_containerTransform = containerTransform;
		init ();
	}
	
	private void init() {
		_dialogDic = new Dictionary<string,BasicDialog>();
		_dialogLayerList = new List<BasicDialog> ();		
	}
	
	/// <summary>
	/// Destroys dialogs oldest first by always taking index 0.
	/// </summary>
	public void destroy() {
		BasicDialog dialog = null;
		while (_dialogLayerList.Count > 0)
		{
			dialog = _dialogLayerList[0];
			_dialogLayerList.RemoveAt(0);
			dialog.destroy();
			dialog = null;
		}
		_dialogLayerList.Clear();	
		_dialogDic.Clear ();
	}
	
	/// <summary>
	/// Loads the prefab Prefabs/&lt;dialogName&gt; without caching. setMessage runs before init,
	/// and init runs last so it sees its final depth. Opening a second dialog under a name that is
	/// already open makes Dictionary.Add throw.
	/// </summary>
	public void createDialog<T>(string dialogName,Hashtable ht=null) where T:BasicDialog {
		GameObject dialogGameObject = null;
		dialogGameObject = ResourceManager.getIns().dialogQuene.InstantiateObj (dialogName, false);
		dialogGameObject.transform.parent = _containerTransform;
		dialogGameObject.transform.localScale = Vector3.one;
		dialogGameObject.transform.localPosition = Vector3.zero;
		BasicDialog dialog = dialogGameObject.AddComponent < T > ();
		dialog.setMessage (ht);
		dialog.name = dialogName;
		if (dialog != null) {
			Debug.Log ("createDialog=" + dialogName);
			_dialogDic.Add (dialogName, dialog);
			_dialogLayerList.Add (dialog);
			changeDialogLayer ();
			dialog.init ();
		}
	}

	public void sendMsg() {
	}

	public void setDialogData(){
	}
    //销毁指定窗口
	public void destroyDialogByName(string dialogName) {
		// An unknown name throws KeyNotFoundException from the indexer.
		BasicDialog dialog = _dialogDic [dialogName];
		if (dialog != null) {
			int len = _dialogLayerList.Count;
			for (int i = 0; i < len; i++) {
				BasicDialog d = _dialogLayerList [i];
				if (d == dialog) {				
					_dialogLayerList.RemoveAt (i);
					d = null;
					break;
				}
			}			
			dialog.destroy();
			_dialogDic.Remove (dialogName);
			dialog = null;
		}		
	}
	
	private void changeDialogLayer () {
		int len = _dialogLayerList.Count;
		for (int i = 0; i < len; i++) {
			BasicDialog d = _dialogLayerList [i];
			// The first dialog sits at z -10, the second at -20, and so on, so each later dialog
			// gets a lower z.
			d.transform.localPosition = new Vector3 (0, 0, - (i + 1) * 10);
		}	
	}
}
