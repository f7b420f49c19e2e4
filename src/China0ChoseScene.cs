/*
 * Once an object tagged Player enters the trigger, raises FadeCube's alpha by 1 per second and
 * loads level id+12 when the cube is opaque; id 1 loads level 13.
 */
using UnityEngine;

public class China0ChoseScene : MonoBehaviour 
{
	public int id=1;
	Color color; 
	bool ifFade;
	GameObject fadeCube;
	// Use this for initialization
	void Start () 
	{
		fadeCube=GameObject.Find("FadeCube");
		color=fadeCube.renderer.material.color;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(ifFade)
		{
			if(fadeCube.renderer.material.color.a<1)
			{
				// color is a copy taken in Start, so only this script's writes advance the fade.
				color.a+=Time.deltaTime;
				fadeCube.renderer.material.color=color;
			}
			else if(fadeCube.renderer.material.color.a>=1)
			{
				Application.LoadLevel(id+12);
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag=="Player")
		{
			ifFade=true;
		}
	}
}
