/*
 * Keeps the camera distance units along -x from the "Player"-tagged target that Start finds,
 * looking at it every frame. The height is eased toward the target's y plus height.
 */
using UnityEngine;
using System;

[System.Serializable]
public class camera2 : MonoBehaviour {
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
		// Only height is eased, by a fraction heightDamping * deltaTime of the gap each frame; x
		// and z snap to the target.
		currentHeight=Mathf.Lerp(currentHeight , wantedHeight , heightDamping * Time.deltaTime);
		transform.position = target.position;
			Vector3 temp = transform.position;
			// The offset is on x, so the camera sits on the target's -x side and views along +x.
			temp.x = transform.position.x - distance;
			transform.position = temp;
		 	nowZ = transform.position.z;
		 	
		 	Vector3 aa = transform.position;
		 	aa.y = currentHeight;
		 	transform.position = aa;
			transform.LookAt(target);
 	}   
}
