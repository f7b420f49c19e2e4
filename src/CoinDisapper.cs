/*
 * Pooled vanish effect that plays sprite animation 0 every frame and returns itself to the pool
 * 0.6 seconds after its first active frame; resetting ifdo re-arms the timer for reuse.
 */
using UnityEngine;

public class CoinDisapper : MonoBehaviour 
{
	float myTime;
	bool ifdo=true;
	public SuperSprite myself;
	void Start()
	{
		coinDisapperGamePoolScript=AllControl.coinDisapperGamePool;
	}
	void Update()
	{
		myself.DoAnim(0);
		if(ifdo)
		{
			myTime=Time.time+0.6f;
			ifdo=false;
		}
		if(Time.time>myTime)
		{
			ifdo=true;
			coinDisapperGamePoolScript.KillTorpedo(this.gameObject);
		}
	}
	
	GamePool coinDisapperGamePoolScript;
}
