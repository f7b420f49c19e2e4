/*
 * Shows a pooled coin-count number that drifts up 1 unit per second while its alpha rises 0.5 per
 * second from 0.5. On reaching full alpha, about one second later, it resets to 0.5 and returns
 * itself to coinNumGamePool.
 */
using UnityEngine;

/// <summary>
/// 存币魔法的 代码
/// </summary>
public class ZZCoinNumMagic : MonoBehaviour 
{

	
 	public SpriteText myText;//数字
  
    GamePool coinNumGamePool;//金币对象池
	  
    
	Color color;
	SkinnedMeshRenderer skinRender;
	


 
     void Start()
    {
		coinNumGamePool = AllControl.coinNumMagicGamePool;
		
		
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
	

    // Update is called once per frame
    void Update()
    {
		

		// The live material alpha decides when to return to the pool.
		if( renderer.material.color.a >= 1)
		{
			// Alpha is reset before the return so a reused object restarts its rise from half.
			color.a = 0.5f;
			transform.renderer.material.color = color;
			
			coinNumGamePool.KillTorpedo (gameObject);
		}
			else
			{
			transform.Translate(Vector3.up * Time.deltaTime * 1.0f);
			color.a +=  Time.deltaTime/2;
			transform.renderer.material.color = color;
			}

    }


	/// <summary>
	/// 设置金币数字
	/// </summary>
	public void SetMyNum( string coinNum)
	{
		myText.Text = coinNum;
	}
 
}
