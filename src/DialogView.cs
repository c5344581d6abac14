/*
 * An empty view component with no-op init and destroy hooks.
 */
using UnityEngine;

public class DialogView : MonoBehaviour
{

	public DialogView ()
	{
	}

	public void init ()
	{
	}

	public void destroy ()
	{

	}

}
