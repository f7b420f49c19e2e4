/*
 * Plays a spinning effect that fades in for half a second, fades out, and then goes back to the
 * PlayerABButtonGamePool.
 */
using System;
using UnityEngine;

[Serializable]
public class Tanado : MonoBehaviour
{
	private GamePool playerTwoABButtonGamePool;

	private float nowTime;

	private int speed;

	public virtual void Start()
	{
		playerTwoABButtonGamePool = (GamePool)GameObject.Find("PlayerABButtonGamePool").GetComponent("GamePool");
		transform.localScale = new Vector3(1, 1, 1);
		nowTime = Time.time + 0.5f;
	}

	public virtual void Update()
	{
		// Speed grows by 25 every frame, so the spin keeps getting faster.
		speed += 25;
		transform.Rotate(0, 0, Time.deltaTime * speed);
		// Scale comes from this frame's deltaTime alone, so it does not grow over time.
		transform.localScale = new Vector3(Time.deltaTime * 50 + 1, Time.deltaTime * 50 + 1, 1);
		// Before nowTime, alpha rises by 2 per second while it is at most 1.
		if (nowTime > Time.time)
		{
			if (!(renderer.material.color.a > 1))
			{
				Color color = renderer.material.color;
				color.a = renderer.material.color.a + Time.deltaTime * 2;
				renderer.material.color = color;
			}
		}
		else if (nowTime < Time.time && !(renderer.material.color.a < 0))
		{
			// Alpha drops by 2 per second; once it is below zero the effect goes back to its pool.
			if (!(renderer.material.color.a < 0))
			{
				Color color = renderer.material.color;
				color.a = renderer.material.color.a - Time.deltaTime * 2;
				renderer.material.color = color;
			}
		}
		else if (!(renderer.material.color.a >= 0))
		{
			// The object is handed back only after fading out, when alpha has dropped below zero.
			playerTwoABButtonGamePool.KillTorpedo(gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
