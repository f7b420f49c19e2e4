/*
 * Door sequence for a wave parsed from the object name, with four floor positions sent to
 * ChinaEnemyControl.Begin. The player's first touch lowers door1 to y 7, and Begin runs every
 * frame while it stays down. After the two-second delay, once ifEqual is true, door2 rises to y
 * 13, music 1 plays and the script disables itself.
 */
using UnityEngine;

public class ChinaOpenDoor : MonoBehaviour 
{
	string myName;
	int waveNum=1;
	GameObject door1;
	GameObject door2;
	GameObject floor1;
	GameObject floor2;
	GameObject floor3;
	GameObject floor4;
	Vector3[] floorArray=new Vector3[5];
	Vector3 nimabi=new Vector3(0,0.2f,0);
	bool downDoor1;
	bool downDoor2;
	bool ifMusicPlay=true;
	bool ifPeng=true;
	float myTime;
	void Awake () 
	{
		myName=this.name;
		// The name after its first four characters must parse as an integer; wave 2 gives
		// China_door3 and China_door4 and floors 5 to 8 (4N-3 to 4N).
		string temp=myName.Substring(4);
		waveNum=int.Parse(temp);
		door1=GameObject.Find("China_door"+(waveNum*2-1));
		door2=GameObject.Find("China_door"+waveNum*2);
		floor1=GameObject.Find("C_CHINA_floor"+(waveNum*4-3));
		floor2=GameObject.Find("C_CHINA_floor"+(waveNum*4-2));
		floor3=GameObject.Find("C_CHINA_floor"+(waveNum*4-1));
		floor4=GameObject.Find("C_CHINA_floor"+waveNum*4);
		// floorArray has five slots: floor1 goes to index 4, floors 2 to 4 to indices 1 to 3, and
		// index 0 keeps Vector3.zero.
		floorArray[4]=floor1.transform.position;
		floorArray[1]=floor2.transform.position;
		floorArray[2]=floor3.transform.position;
		floorArray[3]=floor4.transform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(downDoor1)
		{
			if(door1.transform.position.y>7)
			{
				// Moves 0.2 units per frame, so travel time depends on frame rate.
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
				ChinaEnemyControl.chinaEnemyControlScript.Begin(waveNum,floorArray);
				if(Time.frameCount%5==0)
				{
					// myTime delays the clear check by 2 seconds after the door closes.
					// The check runs only on every fifth frame.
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
