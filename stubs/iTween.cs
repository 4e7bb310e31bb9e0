// Stand-in for the iTween plug-in: MoveTo moves the target's position there over the given time.
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float duration, elapsed;

	public static void MoveTo (GameObject target, Vector3 position, float time)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.from = target.transform.position;
		tween.to = position;
		tween.duration = time;
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		transform.position = from + (to - from) * System.Math.Min (1f, elapsed / duration);
		if (elapsed >= duration) {
			Engine.Print (name + " moved to " + transform.position);
			Destroy (this);
		}
	}
}
