using UnityEngine;

/// <summary>
/// Drops one coin every second, with a level drawn from 5 to 9 (the upper bound of Random.Range for
/// ints is exclusive).
/// </summary>
public class AmercaMoneySceneDrop : MonoBehaviour {

	float nowTime;
	Transform tr;
	int myLevel;
	// Use this for initialization
	void Start () 
	{
		nowTime=Time.time+1;
		tr=transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Time.time>nowTime)
		{
			myLevel=Random.Range (5,10);
			AllControl.DropCoin(myLevel,tr.position);
			nowTime=Time.time+1;
		}
	}
}
