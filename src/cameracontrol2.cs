/*
 * Follows the "Player"-tagged target from one of four fixed sides, chosen by ddd % 4. While no
 * turn is running, it casts a ray from the camera toward the target. A hit tagged "wall" starts a
 * 90-degree orbit, and the dot product of the camera's right with the target's forward decides its
 * direction. During the orbit the yaw is eased toward the goal and the camera is placed distance
 * behind along it. Once the yaw is within 0.01 degrees, the camera goes back to the fixed side
 * that matches the new ddd and the wall checks resume.
 */
using UnityEngine;
using System;
using Boo.Lang;

[System.Serializable]
public class cameracontrol2 : MonoBehaviour {
	GameObject  myTarget;
	Transform  target;
 	public float distance = 13.0f;
 	public float height = 13.0f;
 	public float heightDamping = 2.0f;
 	public float rotationDamping = 3.0f;
	float nowZ;
	Transform tr;
	bool ifRound = false;
	bool ifChangeWant = true;
	bool ifRound2 = true;
	float wantedRotationAngle;
	float angleNum;
	float plusTime;
	/// <summary>
	/// ddd % 4 picks the fixed side. The start value 2 puts the camera on the +z side, which
	/// matches a yaw of 180.
	/// </summary>
	int ddd = 2;
	float wantedHeight;
	float currentRotationAngle;
	float currentHeight;
	Quaternion currentRotation;
	float wantedHeight1;
	float currentHeight1;
	Vector3 direction;
	object sceneNum;
 	//	Use this for initialization
	public virtual void  Awake (){
		tr = transform;
		sceneNum =  Application.loadedLevel - 2;
	}
 	public virtual void  Start (){
 		myTarget = GameObject.FindGameObjectWithTag("Player");
		target = myTarget.transform;
 	}
 	public virtual void  Update (){
	 	if (!target)
		 	return;
		if (ifRound){
			if (ifChangeWant){
				// The goal yaw is set once per turn: the current yaw plus or minus 90, wrapped
				// into [0, 360). For example, 300 + 90 = 390 becomes 30.
				wantedRotationAngle = tr.eulerAngles.y + angleNum;
				if (wantedRotationAngle < 0)
					wantedRotationAngle = wantedRotationAngle + 360;
				if (wantedRotationAngle >= 360)
					wantedRotationAngle = wantedRotationAngle - 360;
				ifChangeWant = false;
			}
			// Calculate the current rotation angles
			wantedHeight = target.position.y + height;
	 		currentRotationAngle = tr.eulerAngles.y;
	 		currentHeight = tr.position.y;
	 		// LerpAngle moves a fraction rotationDamping * deltaTime of the remaining angle each
	 		// frame, so the yaw only approaches the goal. The 0.01 window below is what ends the
	 		// turn.
	 		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle , wantedRotationAngle , rotationDamping * Time.deltaTime);
			currentHeight = Mathf.Lerp(currentHeight , wantedHeight , heightDamping * Time.deltaTime);
			// Convert the angle into a rotation
			currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
			// Set the position of the camera on the x-z plane to:
			// distance meters behind the target
			tr.position = target.position;
			// The rotation applied to forward gives the horizontal direction of the yaw.
			// Subtracting it puts the camera distance behind the target along that direction. For
			// example, yaw 90 places it at target x minus distance.
			tr.position -= currentRotation * Vector3.forward * distance;
			
			// Set the height of the camera
			Vector3 temp = tr.position;
			temp.y = currentHeight;
			tr.position = temp;
			
			// Always look at the target
			tr.LookAt (target);
			// LerpAngle can go below 0 on the short way past 0, e.g. from 10 toward 280, or climb
			// toward 360, e.g. from 270 toward 0. Shifting it by 360 lets the check below match.
			if (wantedRotationAngle > 270 && currentRotationAngle < 0)
				currentRotationAngle = currentRotationAngle + 360;
			if (wantedRotationAngle < 90 && currentRotationAngle > 270)
				currentRotationAngle = currentRotationAngle - 360;
			// The turn ends here. Fixed-side mode then snaps to the side for the new ddd,
			// ifChangeWant lets the next turn compute a fresh goal, and ifRound2 turns the wall
			// checks back on.
			if (ifRound && wantedRotationAngle < (currentRotationAngle + 0.01f) && wantedRotationAngle > (currentRotationAngle - 0.01f)){
				ifRound = false;
				ifChangeWant = true;
				ifRound2 = true;
			}
		}else{
	 		
			wantedHeight1 = target.position.y + height;
			currentHeight1 = transform.position.y;
			// Fixed mode stores its eased height in the shared currentHeight that is applied
			// further down.
			currentHeight=Mathf.Lerp(currentHeight1 , wantedHeight1 , heightDamping * Time.deltaTime);
			tr.position = target.position;
			// The sides are: 0 is -z (yaw 0), 1 is -x (yaw 90), 2 is +z (yaw 180), 3 is +x (yaw
			// 270). These match the yaw the orbit ends on.
			int a = ddd%4;
			if(a == 0){
				Vector3 temp = tr.position;
				temp.z = tr.position.z - distance;
				tr.position = temp;
			}else if (a == 1){
				Vector3 temp = tr.position;
				temp.x = tr.position.x - distance;
				tr.position = temp;
			}else if (a == 2){
				Vector3 temp = tr.position;
				temp.z = tr.position.z + distance;
				tr.position = temp;
			}else if (a == 3){
				Vector3 temp = tr.position;
				temp.x = tr.position.x + distance;
				tr.position = temp;
			}
		 	Vector3 aa = tr.position;
		 	aa.y = currentHeight;
		 	tr.position = aa;
			tr.LookAt(target);
		}
		// The wall check is off during a turn, so a turn cannot start again until the current one
		// finishes.
		if(ifRound2){ 
			RaycastHit[] hits = new RaycastHit[0];
			Vector3 direction = target.position - tr.position;
			// The ray reaches 15 units, which is longer than the default distance of 13, so walls
			// a little beyond the target also count.
			hits = Physics.RaycastAll(tr.position, direction, 15);
			for (int i = 0; i < hits.Length; i++) {
		        RaycastHit hit = hits[i];
				if (hit.collider.tag == "wall") {
					Vector3 toown = transform.right;
					Vector3 todir = target.forward;
					// A positive dot product turns by +90 and adds 1 to ddd. Otherwise it turns by
					// -90 and adds 3, which is the same as -1 mod 4. For example, ddd 2 turning
					// -90 becomes 5, which is side 1 (-x).
					float result = Vector3.Dot(toown,todir);
					if (result > 0){
						angleNum = 90;
						ddd = ddd + 1;
						ifRound = true;
						ifRound2 = false;
					}else{
						angleNum = -90;
						ddd = ddd + 3;
						ifRound = true;
						ifRound2 = false;
					}
					// Only the first wall in the hit array starts a turn.
					break;
				}
			}
		}

 	}   
}
