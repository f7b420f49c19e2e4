/*
 * Returns its own object to the GamePool tagged "Magic_byhit" one second after Start, or one
 * second after the last setMagicByHit call. The ifdelete flag makes each arming return the object
 * only once.
 */
using UnityEngine;
[System.Serializable]
public class MagicByHitDisapper2 : MonoBehaviour {
	GamePool Magic_ByHitGamePool;
	float myTime = 1;
	float nowTime;
	bool ifdelete = true;
	// Use this for initialization
	public virtual void  Start (){
		Magic_ByHitGamePool = (GamePool) GameObject.FindWithTag("Magic_byhit").GetComponent("GamePool");
		nowTime = myTime + Time.time; 
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		if(ifdelete){
			if(nowTime < Time.time){
				Magic_ByHitGamePool.KillTorpedo(gameObject);
				ifdelete = false;
			}
		}
	}
	/// <summary>
	/// Re-arms both the one-second timer and the flag, so Update will hand the object to the pool
	/// again.
	/// </summary>
	public virtual void  setMagicByHit (){
		nowTime = myTime + Time.time; 
		ifdelete = true;
	}
}
