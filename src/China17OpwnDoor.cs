/*
 * On the player's first touch, lowers door1 by 0.2 per frame to y 7, then feeds one floor position
 * and the wave number to ChinaEnemyControl.Begin every frame. Two seconds after that, every fifth
 * frame it asks ifEqual; once that is true it raises door2 to y 13, plays music 1 and disables
 * itself.
 */
using UnityEngine;

public class China17OpwnDoor : MonoBehaviour 
{
	string myName;
	int waveNum=1;
	GameObject door1;
	GameObject door2;
	GameObject floor1;
	Vector3[] floorArray=new Vector3[1];
	/// <summary>
	/// The step is per frame, not per second, so door speed follows frame rate: 12 units per second
	/// at 60 fps.
	/// </summary>
	Vector3 nimabi=new Vector3(0,0.2f,0);
	bool downDoor1;
	bool downDoor2;
	bool ifMusicPlay=true;
	bool ifPeng=true;
	float myTime;
	void Awake () 
	{
		myName=this.name;
		// The object name after its first four characters must be an integer, or int.Parse throws;
		// a wave of 2 finds China_door3, China_door4 and C_CHINA_floor2.
		string temp=myName.Substring(4);
		waveNum=int.Parse(temp);
		door1=GameObject.Find("China_door"+(waveNum*2-1));
		door2=GameObject.Find("China_door"+waveNum*2);
		floor1=GameObject.Find("C_CHINA_floor"+waveNum);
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
					ChinaEnemyControl.chinaEnemyControlScript.PlayMusic2();
					myTime=Time.time+2;
					ifMusicPlay=false;
				}
				// Begin is called every frame while the door is down.
				ChinaEnemyControl.chinaEnemyControlScript.Begin(waveNum,floorArray);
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
			if(door2.transform.position.y<13)
			{
				door2.transform.position+=nimabi;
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
