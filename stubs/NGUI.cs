// Stand-in for NGUI's touch widgets: the members that the scripts in src/ call. The host clicks a
// button by sending it NGUI's OnClick message.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	/// <summary>Gets the object's listener, or adds one.</summary>
	public static UIEventListener Get(GameObject go)
	{
		return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
	}

	void OnClick()
	{
		if (onClick != null)
			onClick(gameObject);
	}
}

public class UILabel : MonoBehaviour { public string text = ""; }

public class UITexture : MonoBehaviour { public Texture mainTexture; }
