using UnityEngine;

public class ScoreDialog : MonoBehaviour {
	/// <summary>
	/// Has no behaviour yet.
	/// </summary>
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
