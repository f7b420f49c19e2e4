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
		// With no touches the highlight climbs back at six times the fade rate, stopping once
		// alpha reaches 0.5.
		if (touchCount == 0 && !(round2.color.a >= 0.5f))
		{
			float num = round2.color.a + Time.deltaTime * 6;
			Color color2 = round2.color;
			float num3 = (color2.a = num);
			Color color4 = (round2.color = color2);
		}
		else
		{
			int num5 = Input.touchCount;
			for (int i = 0; i < num5; i++)
			{
				Touch touch2 = Input.GetTouch(i);
				// Every touch on the pad lowers alpha by one frame's worth, so two fingers on the
				// pad fade it twice as fast.
				if (leftPad.HitTest((Vector3)touch2.position))
				{
					float num7 = round2.color.a - Time.deltaTime;
					Color color6 = round2.color;
					float num9 = (color6.a = num7);
					Color color8 = (round2.color = color6);
				}
				else if (!(round2.color.a >= 0.5f))
				{
					float num11 = round2.color.a + Time.deltaTime * 6;
					Color color10 = round2.color;
					float num13 = (color10.a = num11);
					Color color12 = (round2.color = color10);
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
