using UnityEngine;

public class Star_bao_1 : MonoBehaviour {

	float moveTime ;
	float nowTime = 0.3f;
	
	Vector3 plusScale = new Vector3(0.2F , 0.2F , 0);

	// Use this for initialization
	void Start () {
		transform.localScale = new Vector3(0.1f,0.1f,0);
	}
	
	// Update is called once per frame
	void Update () {
		moveTime = moveTime + Time.deltaTime;
		
		// With nowTime at 0.3, this runs for the first 0.1 s and grows the scale by 0.2 each
		// frame.
		if(moveTime < nowTime - 0.2f)
		{
			Color color = this.renderer.material.color;
			if(color.a<1.0f)
			{
				color .a += Time.deltaTime*10.0f;
			}
			
			this.renderer.material.color = color;
		
			this.transform.localScale = this.transform.localScale + plusScale;
		}
			else if(moveTime < nowTime && moveTime >= nowTime - 0.1f)
			{
				if(transform.localScale.x >= plusScale.x )
				{
					Color color = this.renderer.material.color;
					if(color.a>0.0f)
					{
						color .a -= Time.deltaTime*10.0f;
					}
					this.renderer.material.color = color;
				
					this.transform.localScale = this.transform.localScale - plusScale;
				}
				
			}
		 	else if(moveTime > nowTime)
			{
				// nowTime moves past moveTime so that a reused instance runs its first branch only
				// once moveTime falls below nowTime again. moveTime itself is never reset; the scale
				// and alpha are, since Start runs only for the first use.
				nowTime = moveTime +0.3f;
				transform.localScale = new Vector3(0.1f,0.1f,0);
				Color color = this.renderer.material.color;
				color.a = 0;
				this.renderer.material.color = color;
			 	AllControl.star_baotu_1GamePool.KillTorpedo (gameObject);
			}

		
	}
}
