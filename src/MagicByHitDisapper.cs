/*
 * Returns this hit effect to its pool about one second after it starts or after setMagicByHit
 * re-arms it.
 */
using UnityEngine;

public class MagicByHitDisapper : MonoBehaviour {
	private GamePool Magic_ByHitGamePool;
	
	private float nowTime;
	private float myTime = 1.0f;
	
	private bool ifdelete = true;
	
	void Start () {
		Magic_ByHitGamePool = AllControl.magic_ByHitGamePool;
		
		nowTime = myTime + Time.time;
	}
	
	void Update () {
		// The flag makes the return happen once per arming.
		if(ifdelete && nowTime < Time.time){
			Magic_ByHitGamePool.KillTorpedo(this.gameObject);
			ifdelete = false;
		}
	}
	
	public void setMagicByHit(){
		nowTime = myTime + Time.time;
		ifdelete = true;
	}
}
