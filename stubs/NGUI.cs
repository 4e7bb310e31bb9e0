// Stand-in for the NGUI plug-in: the widgets that the scripts use, and UICamera.Tap in place of NGUI's
// touch, which sends OnClick to the tapped button.
using System.Linq;
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate (GameObject go);
	public VoidDelegate onClick;

	public static UIEventListener Get (GameObject go)
	{
		return go.GetComponent<UIEventListener> () ?? go.AddComponent<UIEventListener> ();
	}

	void OnClick ()
	{
		if (onClick != null)
			onClick (gameObject);
	}
}

public class UILabel : MonoBehaviour
{
	string shown = "";

	public string text {
		get { return shown; }
		set {
			if (shown != value)
				Engine.Print (name + ": " + value);
			shown = value;
		}
	}
}

public class UISprite : MonoBehaviour
{
	string sprite;
	float fill;

	public string spriteName {
		get { return sprite; }
		set {
			sprite = value;
			Engine.Print (name + " shows " + value);
		}
	}

	/// <summary>
	/// Kept within 0..1, as NGUI does.
	/// </summary>
	public float fillAmount {
		get { return fill; }
		set { fill = System.Math.Clamp (value, 0f, 1f); }
	}
}

public class UISlider : MonoBehaviour
{
	public float value = 1;
}

public static class UICamera
{
	/// <summary>
	/// Taps the active object of that name: it gets OnClick only when its Collider is enabled.
	/// </summary>
	public static bool Tap (string name)
	{
		GameObject button = Engine.objects.FirstOrDefault (go => go.name == name && go.activeInHierarchy && go.collider && go.collider.enabled);
		if (button == null) {
			Engine.Print ("(nothing to tap: " + name + ")");
			return false;
		}
		button.SendMessage ("OnClick", null, SendMessageOptions.DontRequireReceiver);
		return true;
	}
}
