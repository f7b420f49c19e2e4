/*
 * Runs a tutorial as a chain of flags, beginSay1 to beginSay10, where each stage fades one hint
 * GUITexture in or out and then arms the next. The first two hints wait for a touch, first on the
 * left pad and then on A or B, before fading out; the later hints are timed. jiantouID tracks
 * which of the four JianTou arrows is showing, so that SetTrue can bring it back after SetFalse
 * hides everything.
 */
using UnityEngine;

public class jiantou : MonoBehaviour 
{
	GameObject jiantou1;
	GameObject jiantou2;
	GameObject jiantou3;
	GameObject jiantou4;
	int jiantouNum;
	public GUITexture hitButton_A;
	public GUITexture hitButton_B;
	public GUITexture hitButton_left;
	public GUITexture say1GUI;
	public GUITexture say2GUI;
	public GUITexture say3GUI;
	public GUITexture say4GUI;
	public GUITexture say5GUI;
	/// <summary>
	/// Only beginSay1 starts true; every later stage is set by the stage before it or by TouchNow.
	/// </summary>
	bool beginSay1=true,beginSay2,beginSay3,beginSay4,beginSay5,beginSay6,beginSay7,beginSay8,beginSay9,beginSay10;
	float time2;
	int touchCount;
	/// <summary>
	/// -1 means no arrow, and 0 to 3 select JianTou1 to JianTou4.
	/// </summary>
	int jiantouID=-1;
	bool ifTouchPad;
	bool ifTouchPad2;
	int jiaocheng;
	bool ifcontinuesPad;
	bool ifcontinuesA;
	// Use this for initialization
	void Start () 
	{
		jiantou1=GameObject.Find("JianTou1");
		jiantou2=GameObject.Find("JianTou2");
		jiantou3=GameObject.Find("JianTou3");
		jiantou4=GameObject.Find("JianTou4");
		// Creates the "jiaocheng" key with 0 on first run; otherwise loads its stored value into
		// jiaocheng.
		if(!PlayerPrefs.HasKey("jiaocheng"))
		{
			PlayerPrefs.SetInt("jiaocheng",0);
		}
		else
		{
			jiaocheng=PlayerPrefs.GetInt ("jiaocheng");
		}
		jiantou1.SetActiveRecursively (false);
		jiantou2.SetActiveRecursively (false);
		jiantou3.SetActiveRecursively (false);
		jiantou4.SetActiveRecursively (false);
		// The first hint starts fading in 3 seconds after Start.
		time2=Time.time+3;
		// Scales the insets from a 960-pixel-wide layout: at a width of 1920 the factor is 2,
		// giving a rect of (-596, -312, 1200, 1200).
		float tempNum=Screen.width*1.0f/960;
		say1GUI.pixelInset=new Rect(-298*tempNum,-156*tempNum,600*tempNum,600*tempNum);
		say2GUI.pixelInset=new Rect(-298*tempNum,-156*tempNum,600*tempNum,600*tempNum);
		say3GUI.pixelInset=new Rect(-298*tempNum,-156*tempNum,600*tempNum,600*tempNum);
		say4GUI.pixelInset=new Rect(-298*tempNum,-156*tempNum,600*tempNum,600*tempNum);
		say5GUI.pixelInset=new Rect(-298*tempNum,-156*tempNum,600*tempNum,600*tempNum);
	}
	
	/// <summary>
	/// Hides the arrows and hints without touching the stage flags, so Update keeps changing their
	/// alpha while they are hidden.
	/// </summary>
	public void SetFalse()
	{
		jiantou1.SetActiveRecursively (false);
		jiantou2.SetActiveRecursively (false);
		jiantou3.SetActiveRecursively (false);
		jiantou4.SetActiveRecursively (false);
		say1GUI.gameObject.active=false;
		say2GUI.gameObject.active=false;
		say3GUI.gameObject.active=false;
		say4GUI.gameObject.active=false;
		say5GUI.gameObject.active=false;
	}

	/// <summary>
	/// Reactivates only the arrow matching jiantouID, none when it is -1, and all five hints; hints
	/// keep their current alpha.
	/// </summary>
	public void SetTrue()
	{
		if(jiantouID==0)
		{
			jiantou1.active=true;
		}
		else if(jiantouID==1)
		{
			jiantou2.active=true;
		}
		else if(jiantouID==2)
		{
			jiantou3.active=true;
		}
		else if(jiantouID==3)
		{
			jiantou4.active=true;	
		}
		say1GUI.gameObject.active=true;
		say2GUI.gameObject.active=true;
		say3GUI.gameObject.active=true;
		say4GUI.gameObject.active=true;
		say5GUI.gameObject.active=true;
	}
	// Update is called once per frame
	void Update () 
	{
		// Fades hint 1 in at 1 per second, shows arrow 1 and arms the left-pad touch; touch is
		// accepted once the hint is fully opaque.
		if(beginSay1)
		{
			if(Time.time>time2)
			{
				if(say1GUI.color.a<1)
				{
					Color tempColor=say1GUI.color;
					tempColor.a+=Time.deltaTime;
					say1GUI.color=tempColor;
					jiantouID=0;
					jiantou1.active=true;
					ifcontinuesPad=true;
				}
				else if(say1GUI.color.a>=1)
				{
					beginSay1=false;
					ifTouchPad=true;
				}
			}
		}
		// Started by a left-pad tap in TouchNow. Fades at 2 per second; the exit branch runs only
		// after alpha goes below zero, then schedules hint 2 for 1.5 seconds later.
		if(beginSay2)
		{
			if(say1GUI.color.a>=0)
			{
				jiantouID=-1;
				Color tempColor=say1GUI.color;
				tempColor.a-=Time.deltaTime*2;
				say1GUI.color=tempColor;
			}
			else if(say1GUI.color.a<=0)
			{
				beginSay2=false;
				beginSay3=true;
				time2=Time.time+1.5f;
				jiantouNum=2;
				ifcontinuesPad=false;
			}
		}
		//second
		if(beginSay3)
		{
			// Hint 2 waits for an A or B tap, armed through ifTouchPad2 and ifcontinuesA once it
			// is fully opaque.
			if(Time.time>time2)
			{
				if(say2GUI.color.a<1)
				{
					jiantouID=1;
					Color tempColor=say2GUI.color;
					tempColor.a+=Time.deltaTime;
					say2GUI.color=tempColor;
					jiantou2.active=true;
				}
				else if(say2GUI.color.a>=1)
				{
					beginSay3=false;
					ifTouchPad2=true;
					ifcontinuesA=true;
				}
			}	
		}
		// Started by an A or B tap; clearing ifTouchPad2 at the end stops further taps from
		// re-triggering this stage.
		if(beginSay4)
		{
			if(say2GUI.color.a>=0)
			{
				jiantouID=-1;
				Color tempColor=say2GUI.color;
				tempColor.a-=Time.deltaTime*2;
				say2GUI.color=tempColor;
				ifcontinuesA=true;
			}
			else if(say2GUI.color.a<=0)
			{
				beginSay4=false;
				beginSay5=true;
				time2=Time.time+1.5f;
				ifTouchPad2=false;
			}			
		}
		//third
		if(beginSay5)
		{
			// From here on the stages are timed: hint 3 holds for 2 seconds, then fades out and
			// hides arrow 3.
			if(Time.time>time2)
			{
				jiantouID=2;
				if(say3GUI.color.a<1)
				{
					Color tempColor=say3GUI.color;
					tempColor.a+=Time.deltaTime;
					say3GUI.color=tempColor;
					jiantou3.active=true;
				}
				else if(say3GUI.color.a>=1)
				{
					beginSay5=false;
					beginSay6=true;
					time2=Time.time+2;
				}
			}	
		}
		if(beginSay6)
		{
			if(Time.time>time2)
			{
				jiantouID=-1;
				if(say3GUI.color.a>=0)
				{
					Color tempColor=say3GUI.color;
					tempColor.a-=Time.deltaTime*2;
					say3GUI.color=tempColor;
				}
				else if(say2GUI.color.a<=0)
				{
					beginSay6=false;
					jiantou3.SetActiveRecursively(false);
					time2=Time.time+2;
					beginSay7=true;
				}
			}
		}
		//fourth
		if(beginSay7)
		{
			// Hint 4 fades in with arrow 4, holds 1.5 seconds, fades out, and hint 5 follows 1
			// second later.
			if(Time.time>time2)
			{
				jiantouID=3;
				if(say4GUI.color.a<1)
				{
					Color tempColor=say4GUI.color;
					tempColor.a+=Time.deltaTime;
					say4GUI.color=tempColor;
					jiantou4.active=true;
				}
				else if(say4GUI.color.a>=1)
				{
					beginSay7=false;
					beginSay8=true;
					time2=Time.time+1.5f;
				}
			}	
		}
		if(beginSay8)
		{
			if(Time.time>time2)
			{
				jiantouID=-1;
				if(say4GUI.color.a>=0)
				{
					Color tempColor=say4GUI.color;
					tempColor.a-=Time.deltaTime*2;
					say4GUI.color=tempColor;
				}
				else if(say4GUI.color.a<=0)
				{
					beginSay8=false;
					beginSay9=true;
					jiantou4.SetActiveRecursively(false);
					time2=Time.time+1;
				}
			}
		}
		
		// Hint 5 has no arrow; it fades in, holds 1.5 seconds and fades out, ending the chain.
		if(beginSay9)
		{
			if(Time.time>time2)
			{
				if(say5GUI.color.a<1)
				{
					Color tempColor=say5GUI.color;
					tempColor.a+=Time.deltaTime;
					say5GUI.color=tempColor;
				}
				else if(say5GUI.color.a>=1)
				{
					beginSay9=false;
					beginSay10=true;
					time2=Time.time+1.5f;
				}
			}	
		}
		if(beginSay10)
		{
			if(Time.time>time2)
			{
				if(say5GUI.color.a>=0)
				{
					Color tempColor=say5GUI.color;
					tempColor.a-=Time.deltaTime*2;
					say5GUI.color=tempColor;
				}
				else if(say5GUI.color.a<=0)
				{
					beginSay10=false;
				}
			}
		}
		// Input is polled after the stage updates, so a tap takes effect on the next frame's
		// stages.
		TouchNow();
	}
	/// <summary>
	/// Only touches in the Began phase count. The ifcontinuesPad and ifcontinuesA flags are cleared
	/// on a hit, so holding or repeating a tap cannot re-trigger a stage until the flag is set
	/// again.
	/// </summary>
	void TouchNow()
	{
		if(jiantouNum!=4)
		{
			touchCount=Input.touchCount;
			if(touchCount!=0)
			{
				for(int i=0;i<touchCount;i++)
				{
					Touch touch=Input.GetTouch(i);
					TouchPhase touchPhase=touch.phase;
					if(touchPhase==TouchPhase.Began)
					{
						if(ifTouchPad)
						{
							if(ifcontinuesPad)
							{
								if(hitButton_left.HitTest (touch.position))
								{
									jiantou1.SetActiveRecursively(false);
									beginSay2=true;
									ifcontinuesPad=false;
								}
							}
						}
						if(ifTouchPad2)
						{
							if(ifcontinuesA)
							{
								if((hitButton_A.HitTest (touch.position))||(hitButton_B.HitTest (touch.position)))
								{
									jiantou2.SetActiveRecursively(false);
									beginSay4=true;
									ifcontinuesA=false;
								}
							}
						}
					}
				}
			}
		}
	}
}
