/*
 * Same door sequence as the named-wave variant, but door and floor are assigned in the inspector
 * and one door serves both ways. Wave 1 is started once when the door is down, and wave 2 is sent
 * every frame while it rises back.
 */
using UnityEngine;

public class China8OpenDoor : MonoBehaviour 
{
	public GameObject door1;
	public GameObject floor1;
	Vector3[] floorArray=new Vector3[1];
	Vector3 nimabi=new Vector3(0,0.2f,0);
	bool downDoor1;
	bool downDoor2;
	bool ifMusicPlay=true;
	bool ifPeng=true;
	float myTime;
	void Awake () 
	{
		// Runs in Awake, so floor1 must be assigned in the inspector before the scene loads.
		floorArray[0]=floor1.transform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		if(downDoor1)
		{
			if(door1.transform.position.y>7)
			{
				door1.transform.position-=nimabi;
			}
			else
			{
				if(ifMusicPlay)
				{
					print("FUCK");
					ChinaEnemyControl.chinaEnemyControlScript.PlayMusic2();
					myTime=Time.time+2;
					ChinaEnemyControl.chinaEnemyControlScript.Begin(1,floorArray);
					ifMusicPlay=false;
				}
				if(Time.frameCount%5==0)
				{
					if(Time.time>myTime)
					{
						if(ChinaEnemyControl.chinaEnemyControlScript.ifEqual())
						{
							downDoor2=true;
							downDoor1=false;
						}
					}
				}
			}
		}
		if(downDoor2)
		{
			// Rising from 7 to 13 at 0.2 per frame takes 30 frames, each sending Begin for wave 2.
			if(door1.transform.position.y<13)
			{
				door1.transform.position+=nimabi;
				ChinaEnemyControl.chinaEnemyControlScript.Begin(2,floorArray);
			}
			else
			{
				ChinaEnemyControl.chinaEnemyControlScript.PlayMusic1();
				this.enabled=false;
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag=="Player")
		{
			if(ifPeng)
			{
				downDoor1=true;
				ifPeng=false;
			}
		}
	}
}
