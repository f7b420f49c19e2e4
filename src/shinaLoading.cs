/*
 * Makes the attached GUITexture blink by moving its alpha between 0 and 1.1, starting at 1.1 so
 * the first move is a fade down. An object named "ChoseCircle" blinks at 3 per second and also
 * grows on x and y. Every other object blinks at 2 per second.
 */
using UnityEngine;
using System;

[System.Serializable]
public class shinaLoading : MonoBehaviour
{
	bool begin1=false;
	bool begin2=false;
	float shineSpeed;
	bool ifToBig = false;

	public virtual void  Start (){
		// The faster blink and the growth apply only to an object with exactly this name.
		if(gameObject.name=="ChoseCircle"){
			shineSpeed = 3;
			ifToBig = true;
		}else{
			shineSpeed = 2;
			ifToBig = false;
		}
		float a = 1.1f;
				Color tempcolor = guiTexture.color;
				tempcolor.a = a;
				guiTexture.color = tempcolor;
		
	}
	public virtual void  Update (){
		
	
			// The direction flags change only at the two ends, so in between the last direction
			// holds. At speed 2, going from 1.1 down to 0 takes about 0.55 s.
			if(guiTexture.color.a <= 0){
				begin1 = true;
				begin2 = false;
			}else if(guiTexture.color.a >=1.1f ){
				
				begin1 = false;
				begin2 = true;
			}
		if(begin2){
			float a = guiTexture.color.a - Time.deltaTime * shineSpeed;
				Color tempcolor = guiTexture.color;
				tempcolor.a = a;
			guiTexture.color = tempcolor;
		}else if(begin1){
			float x = guiTexture.color.a + Time.deltaTime * shineSpeed;
				Color tempcolor = guiTexture.color;
				tempcolor.a = x;
			guiTexture.color = tempcolor;
		}
		if(ifToBig)
			if(transform.localScale.x < 1.4f){
				float z = transform.localScale.x + Time.deltaTime * 4;
				Vector3 temp = transform.localScale;
				temp.x = z;
				transform.localScale = temp;
				float w = transform.localScale.y + Time.deltaTime * 4;
				Vector3 aa = transform.localScale;
				aa.y = w;
				transform.localScale = aa;
			}
	
	}

}
