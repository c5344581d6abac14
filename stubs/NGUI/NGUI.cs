// Stand-in for NGUI's event listener, image button, sprite and label, written from the game's calls;
// not NGUI's code. Nothing is drawn; the host delivers clicks through UIEventListener.onClick.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate (GameObject go);

	public VoidDelegate onClick;

	public static UIEventListener Get (GameObject go)
	{
		return go.GetComponent<UIEventListener> () ?? go.AddComponent<UIEventListener> ();
	}
}

public class UIImageButton : MonoBehaviour
{
}

public class UISprite : MonoBehaviour
{
}

public class UILabel : MonoBehaviour
{
	public string text;
}
