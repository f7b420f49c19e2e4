/*
 * Shows a pooled floating damage number: it rises and fades in from half opacity, then fades out,
 * shrinks back and returns to npcHurtBloodGamePool. SetMyNum sets the text when it is spawned.
 */
using UnityEngine;


/// <summary>
/// npc 出现掉血图片
/// </summary>
public class NpcBloodNum : MonoBehaviour
{
	
 	public SpriteText myText;//数字

	 GamePool npcHurtBloodGamePool;//对象池
 
    
	Color color;
	SkinnedMeshRenderer skinRender;


	Vector3 startScale = new Vector3 (2, 2 , 0);
	Vector3 endScale = new Vector3 (3.5f,3.5f , 0);

	bool ifBegin = true;
 
     void Start()
    {
		npcHurtBloodGamePool = AllControl.npcHurtBloodGamePool;


		color = transform.renderer.material.color;
		color.a = 0.5f;
		transform.renderer.material.color = color;
		
		skinRender = transform.gameObject.GetComponentInChildren<SkinnedMeshRenderer>() ;
        if (skinRender != null)
        {
            skinRender.updateWhenOffscreen = false;
			if (skinRender.sharedMaterial.mainTexture != null)
            {
            }
      
		}

		
    }
	
    void Update()
    {
		
		if(ifBegin && color.a < 1)
		{
			transform.Translate(Vector3.up * Time.deltaTime * 5.0f); // 向上飘动
			// Time.deltaTime*2 is the Lerp factor, about 0.033 at 60 fps, so the scale stays near
			// startScale.
			transform.localScale = Vector3.Lerp(startScale,endScale ,Time.deltaTime*2.0f);
			// Alpha climbs 3 per second, about a sixth of a second from 0.5 to 1.
			color.a += Time.deltaTime * 3.0f;
			transform.renderer.material.color = color;
		}
			else if(ifBegin)
			{
				if(renderer.material.color.a >= 1)
				{
					ifBegin = false;
				}
			}
			
		if(!ifBegin && color.a >= 0)
		{
			color.a -= Time.deltaTime * 2.0f;
			transform.renderer.material.color = color;
			transform.localScale = Vector3.Lerp(endScale ,startScale, Time.deltaTime*2.0f);
		}
			else if(!ifBegin && color.a < 0)
			{
				// ifBegin is set again before the return so the next use starts with the fade-in.
				ifBegin = true;
				
				npcHurtBloodGamePool.KillTorpedo (gameObject);
				
			}
			
    }

	public void SetMyNum( string coinNum)
	{
		myText.Text = coinNum;
	}
 
}
