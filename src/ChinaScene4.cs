/*
 * Caches the positions of C_CHINA_floor1 to 4 once in Awake and passes them with wave 1 to
 * ChinaEnemyControl.Begin on every fifth frame while the script runs.
 */
using UnityEngine;

public class ChinaScene4 : MonoBehaviour 
{
	GameObject floor1;
	GameObject floor2;
	GameObject floor3;
	GameObject floor4;
	Vector3[] floorArray=new Vector3[4];
	void Awake () 
	{
		floor1=GameObject.Find("C_CHINA_floor"+1);
		floor2=GameObject.Find("C_CHINA_floor"+2);
		floor3=GameObject.Find("C_CHINA_floor"+3);
		floor4=GameObject.Find("C_CHINA_floor"+4);
		floorArray[0]=floor1.transform.position;
		floorArray[1]=floor2.transform.position;
		floorArray[2]=floor3.transform.position;
		floorArray[3]=floor4.transform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// At 60 fps this calls Begin about 12 times a second.
		if(Time.frameCount%5==0)
		{
			ChinaEnemyControl.chinaEnemyControlScript.Begin(1,floorArray);
		}
	}
}
