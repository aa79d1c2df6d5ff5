// Stand-in for NGUI: not NGUI, only the members FenneVel's scripts call. Widgets keep their values;
// TweenScale really scales its object from `from` to `to` over `duration`, frame by frame.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UI2DSprite : MonoBehaviour
{
	public Sprite sprite2D;
}

public class TweenScale : MonoBehaviour
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	public float duration = 1;
	private float factor;
	private bool playing;

	public void PlayForward()
	{
		playing = true;
	}

	public void ResetToBeginning()
	{
		factor = 0;
		transform.localScale = from;
	}

	void Update()
	{
		if (playing)
		{
			factor = Mathf.MoveTowards(factor, 1, Time.deltaTime / duration);
			transform.localScale = System.Numerics.Vector3.Lerp(from, to, factor);
			playing = factor < 1;
		}
	}
}
