/*
 * Runs a timed spell sequence after SetBegin is called. Update walks through five stage flags. The
 * first four stages each spawn a copy of abMagicGameObject at 3, 5, 7 and 9 units along this
 * object's forward axis, using this object's rotation. The last stage returns this object to the
 * shared pool.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ABMagic : MonoBehaviour
{
	public GameObject abMagicGameObject;
	float beginTime;
	GamePool AllABMagicGamePool;
	Transform tr;
	bool begin1 = false;
	bool begin2 = false;
	bool begin3 = false;
	bool begin4 = false;
	bool begin5 = false;
	destroyThisTimed destroyThisTimedScript;
	public virtual void  Awake (){
		tr = transform;
		// Awake needs an object with exactly this name that carries a GamePool component already
		// in the scene.
		AllABMagicGamePool = (GamePool) GameObject.Find("PlayerOneAllABMagicGamePool").GetComponent("GamePool");
	}
	public virtual void  Update (){
		// The first stage runs on the first frame after SetBegin, with no wait. Each later stage
		// waits until Time.time passes beginTime. For example, a spawn at t=2.0 sets beginTime to
		// 2.6, so the next spawn happens on the first frame after 2.6.
		if(begin1){
			 GameObject TheObject = (GameObject) MonoBehaviour.Instantiate(abMagicGameObject,transform.position + tr.forward * 3 ,transform.rotation);
			 beginTime = Time.time + 0.6f;
			 begin1 = false;
			begin2 = true;
		}
		if(begin2){
			if(Time.time >
		beginTime){
				 GameObject TheObject = (GameObject) MonoBehaviour.Instantiate(abMagicGameObject,transform.position + tr.forward * 5 ,transform.rotation);
				 beginTime = Time.time + 0.6f;
				 
				 begin2 = false;
				begin3 = true;
			}
		}
		if(begin3){
			if(Time.time >
		beginTime){
				 GameObject TheObject = (GameObject) MonoBehaviour.Instantiate(abMagicGameObject,transform.position + tr.forward * 7 ,transform.rotation);
				 beginTime = Time.time + 0.6f;
				 
				 begin3 = false;
				begin4 = true;
			}
		}
		if(begin4){
			if(Time.time >
		beginTime){
				 GameObject TheObject = (GameObject) MonoBehaviour.Instantiate(abMagicGameObject,transform.position + tr.forward * 9 ,transform.rotation);
				 beginTime = Time.time + 0.6f;
				 
				 begin4 = false;
				begin5 = true;
			}
		}
		// This stage spawns nothing. About 0.6 s after the fourth spawn, it hands this object back
		// to the pool.
		if(begin5){
			if(Time.time >
		beginTime){
				
				begin5 = false;
				AllABMagicGamePool.KillTorpedo(gameObject);
				
				
			}
		}
	}
	/// <summary>
	/// This only arms the first stage; Update drives every step after it.
	/// </summary>
	public virtual void  SetBegin (){
		begin1 = true;
	}
	
}
