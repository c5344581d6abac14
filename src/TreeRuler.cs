/*
 * Displays a height value on a child tk2dTextMesh; setText floors the value, stores it in
 * Global.rulerHeight and commits the text, so init must have found the mesh first.
 */
using UnityEngine;


public class TreeRuler : MonoBehaviour
{
		#region private parameters content
		private tk2dTextMesh _textMesh;
		#endregion
		
		#region spread function content
		public void init ()
		{
				_textMesh = this.GetComponentInChildren<tk2dTextMesh> ();
		}

		public void destroy ()
		{
		
		}
		
		public void setText (float distance)
		{
				Global.rulerHeight = Mathf.FloorToInt (distance);
				_textMesh.text = string.Empty + (Global.rulerHeight);
				_textMesh.Commit ();
		}
		#endregion
	
		#region private function
		#endregion
}
