/*
 * Floating number that shows MyBloodNumTransform's value every active frame. It rises at 5 units
 * per second while its alpha climbs from 0.5 at 3 per second, then fades out at the same rate and
 * returns itself to the pool once alpha drops below 0.
 */
using UnityEngine;

public class MyBloodNum : MonoBehaviour 
{
	public SpriteText myText;
	int num;
	GamePool bodyBloodNumGamePool;
	Color color;
	SkinnedMeshRenderer skinRender;
	MyBloodNumTransform bloodTransform;
	Vector3 startScale=new Vector3(2,2,0);
	Vector3 endScale=new Vector3(3.5f,3.5f,0);
	bool ifBegin=true;
	void Start () 
	{
		bloodTransform=this.gameObject.GetComponent<MyBloodNumTransform>();
		num=bloodTransform.GetMyNum();
		myText.Text=num.ToString();
		bodyBloodNumGamePool=NAll.bodyBloodNumGamePool;
		myText.Text=num.ToString();
		// color is copied once from the material, and later alpha changes are made on this copy
		// and written back.
		color=this.renderer.material.color;
		color.a=0.5f;
		this.renderer.material.color=color;
		skinRender=this.gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
		if(skinRender!=null)
		{
			skinRender.updateWhenOffscreen=false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(this.gameObject.active)
		{
			num=bloodTransform.GetMyNum();
			myText.Text=num.ToString();
		}
		if(ifBegin)
		{
			if(color.a<1)
			{
				transform.Translate(Vector3.up*Time.deltaTime*5);
				// The Lerp factor is just this frame's deltaTime times 2, so scale stays near
				// startScale: at deltaTime 0.016 the factor is 0.032 and the scale about 2.05.
				transform.localScale=Vector3.Lerp(startScale,endScale,Time.deltaTime*2);
				color.a+=Time.deltaTime*3;
				this.renderer.material.color=color;
			}
			else if(this.renderer.material.color.a>=1)
			{
				ifBegin=false;
			}
		}
		if(!ifBegin)
		{
			// Fading from 1 to below 0 at 3 per second takes about a third of a second.
			if(color.a>=0)
			{
				color.a-=Time.deltaTime*3;
				this.renderer.material.color=color;
				transform.localScale=Vector3.Lerp(endScale,startScale,Time.deltaTime*2);
			}
			else if(color.a<0)
			{
				// ifBegin is set back so a reused instance starts with the fade-in branch.
				ifBegin=true;
				bodyBloodNumGamePool.KillTorpedo(this.gameObject);
			}
		}
	}
}
