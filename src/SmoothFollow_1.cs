/*
 * Follows the "Player"-tagged object that Start finds. Each Update snaps the camera onto the
 * target, then sets its z offset and an eased height. How the z offset is chosen depends on the
 * target's z. Near the start the camera trails by distance and looks at the target. Further along,
 * the trail shrinks with z until it would drop to 10, after which z freezes. Behind z = -8, z also
 * freezes at the last recorded value.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SmoothFollow_1 : MonoBehaviour {
	GameObject  myTarget;
	Transform  target;
 	public float distance = 14.0f;
 	public float height = 14.0f;
 	public float heightDamping = 2.0f;
 	public float rotationDamping = 3.0f;
	float nowZ;
 	//	Use this for initialization
	public virtual void  Awake (){

	}
 	public virtual void  Start (){
 		myTarget = GameObject.FindGameObjectWithTag("Player");
		target = myTarget.transform;
 	}
 	public virtual void  Update (){
	 	if (!target)
		 	return;
 		float wantedHeight = target.position.y + height;
 		float currentHeight = transform.position.y;
		// Only height is eased; x and z snap. With t = heightDamping * deltaTime, about 0.033 at
		// 60 fps, each frame closes roughly 3% of the height gap.
		currentHeight=Mathf.Lerp(currentHeight , wantedHeight , heightDamping * Time.deltaTime);
		// This copies the target's position; the steps below overwrite z and y.
		transform.position = target.position;
		//分段
		if(target.position.z >= 10){
			// The trail shortens by 1 for every 3 units past z = 10. For example, z = 16 gives 14
			// - 2 = 12, and z = 22 gives exactly 10.
			distance = 14.0f - (target.position.z - 10)/3.0f;
			if(distance > 10){
				Vector3 temp = transform.position;
				temp.z = transform.position.z - distance;
				transform.position = temp;
			 	nowZ = transform.position.z;
			 	
			 	Vector3 aa = transform.position;
			 	aa.y = currentHeight;
			 	transform.position = aa;
				transform.LookAt(target);
			}else{
				Vector3 temp = transform.position;
				temp.z = nowZ;
				transform.position = temp;
				Vector3 aa = transform.position;
				aa.y = currentHeight;
				transform.position = aa;
			}	
		}else if(target.position.z > -8 && target.position.z < 15){
			Vector3 temp = transform.position;
			temp.z = transform.position.z - distance;
			transform.position = temp;
		 	nowZ = transform.position.z;
		 	
		 	Vector3 aa = transform.position;
		 	aa.y = currentHeight;
		 	transform.position = aa;
			transform.LookAt(target);
		}else{
			Vector3 temp = transform.position;
			temp.z = nowZ;
			transform.position = temp;
			Vector3 aa = transform.position;
			aa.y = currentHeight;
			transform.position = aa;
		}
	
 	}   
}
