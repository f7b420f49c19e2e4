/*
 * Fades the round2 texture in when the screen is not touched, and fades it out while a touch is on
 * the left pad.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class LeftTapRound : MonoBehaviour
{
	public GUITexture leftPad;

	public GUITexture round2;

	private int touchCount;

	public virtual void Update()
	{
		touchCount = Input.touchCount;
		// With no touches and alpha already at 0.5 or above, the loop below runs zero times and
		// nothing changes.
		if (touchCount == 0 && !(round2.color.a >= 0.5f))
		{
			Color color = round2.color;
			color.a = round2.color.a + Time.deltaTime * 6;
			round2.color = color;
		}
		else
		{
			int count = Input.touchCount;
			for (int i = 0; i < count; i++)
			{
				Touch touch = Input.GetTouch(i);
				// Each touch is handled separately, so two touches on the pad lower alpha twice in
				// the same frame.
				if (leftPad.HitTest(touch.position))
				{
					Color color = round2.color;
					color.a = round2.color.a - Time.deltaTime;
					round2.color = color;
				}
				else if (!(round2.color.a >= 0.5f))
				{
					Color color = round2.color;
					color.a = round2.color.a + Time.deltaTime * 6;
					round2.color = color;
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
