/*
 * Drives a scene-transition fade by changing the alpha of this object's material. At first the
 * alpha falls to 0. LoadShop then reverses it up to 1. At full alpha the loading and pic objects
 * are shown and the "shop" scene starts loading in the background. After a further second the
 * alpha falls again while the background sound is turned down each frame.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class BeginSceneLoad : MonoBehaviour
{
	bool nowFade = false;
	bool beginlight = true;
	public GameObject loading;
	public AudioSource backSound;
	
	string uuid;
	string device_type;
	string username;
	string uuidzenrorenMD5;
	string urlstring;
	string url;
	
	bool nowManhua =false;
	public GameObject pic;
	float mytime;
	public GameObject chaohao;


	/// <summary>
	/// Both objects stay hidden until the fade-in reaches full alpha.
	/// </summary>
	public virtual void  Awake (){
	
		loading.active = false;
		pic.active = false;
		
	}
	public virtual void  Update (){
		if(beginlight){
			if(GetComponent<Renderer>().material.color.a>0){
				// Alpha falls at 2 per second, so an alpha of 1 reaches 0 in about 0.5 s. Nothing
				// clamps the value, so the last step can go below 0; the <= 0 check then ends this
				// phase.
				float a = GetComponent<Renderer>().material.color.a - Time.deltaTime * 2;
				Color tempcolor = GetComponent<Renderer>().material.color;
				tempcolor.a = a;
				GetComponent<Renderer>().material.color = tempcolor;
				
			}else if(beginlight){
				if(GetComponent<Renderer>().material.color.a <= 0){
					beginlight = false;
					
				}

			}
		}
		if(nowFade){
			// This rises at 2 per second from whatever alpha LoadShop left. The else branch then
			// runs once and starts the load.
			if(GetComponent<Renderer>().material.color.a < 1){
				float x = GetComponent<Renderer>().material.color.a + Time.deltaTime * 2 ;
				Color tempcolor = GetComponent<Renderer>().material.color;
				tempcolor.a = x;
				GetComponent<Renderer>().material.color = tempcolor;
			}else if(nowFade){
				if(GetComponent<Renderer>().material.color.a >= 1){
					loading.active = true;

					
					nowFade = false;
					nowManhua = true;
					pic.active = true;
					// The second fade-out is held back for 1 s after the load starts.
					mytime = Time.time+1;
					StartCoroutine(loadmyscene());
				}

			}
		}
		if(nowManhua){
			// This fade-out runs at 1 per second, half the speed of the other two fades.
			if(GetComponent<Renderer>().material.color.a > 0 && (mytime < Time.time)){
				float z = GetComponent<Renderer>().material.color.a - Time.deltaTime;
				Color tempcolor = GetComponent<Renderer>().material.color;
				tempcolor.a = z;
				GetComponent<Renderer>().material.color = tempcolor;
				// Volume drops by a fixed 0.001 per frame, so the real rate depends on frame rate.
				// At 60 fps that is about 0.06 per second.
				backSound.volume = backSound.volume - 0.001f;
			}else if(nowManhua){
				if(GetComponent<Renderer>().material.color.a <= 0){
					// Once alpha reaches 0, the volume keeps falling every frame for as long as
					// this component updates.
					backSound.volume = backSound.volume - 0.001f;
				}

			}
		}
	}
	/// <summary>
	/// Hides chaohao, then waits on the asynchronous load of "shop".
	/// </summary>
	public virtual IEnumerator loadmyscene (){
		chaohao.active = false;
		AsyncOperation async =  Application.LoadLevelAsync("shop");
		yield return async;
		
	}
	/// <summary>
	/// This cuts the opening fade short even if it has not finished; the fade-in starts from the
	/// current alpha.
	/// </summary>
	public virtual void  LoadShop (){
			nowFade = true;
			beginlight = false;
	}
	
}
