/*
 * In Awake, adds up the star counts stored in PlayerPrefs under SceneStar_1 to SceneStar_20. Each
 * door whose threshold the total meets is raised 10 units on y. The thresholds run from 16 to 30
 * in steps of 2, and door18 and door19 share 28. This check runs once per Awake.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ChinaScene0door : MonoBehaviour
{
	public Transform door12;
	public Transform door13;
	public Transform door14;
	public Transform door15;
	public Transform door16;
	public Transform door17;
	public Transform door18;
	public Transform door19;
	public Transform door20;
	
	Vector3 plusVector3 = new Vector3(0,10,0);
	int totalStarNum;

	public virtual void  Awake (){
		totalStarNum = 0;
		// Keys that were never saved read as 0, so unplayed scenes add nothing.
		for(int i = 1; i <=20;i++ ){
				
				String ss = "SceneStar_" + i;
				totalStarNum = totalStarNum + PlayerPrefs.GetInt(ss);
				
				
			}
		// The checks are independent, so every door with a lower threshold also moves. For
		// example, a total of 21 raises door12, door13 and door14, but not door15.
		if(totalStarNum >=16){
			door12.position = door12.position +  plusVector3;
		}
		if(totalStarNum >=18){
			door13.position = door13.position +  plusVector3;
		}
		if(totalStarNum >=20){
			door14.position = door14.position +  plusVector3;
		}
		if(totalStarNum >=22){
			door15.position = door15.position +  plusVector3;
		}
		if(totalStarNum >=24){
			door16.position = door16.position +  plusVector3;
		}
		if(totalStarNum >=26){
			door17.position = door17.position +  plusVector3;
		}
		if(totalStarNum >=28){
			door18.position = door18.position +  plusVector3;
			door19.position = door19.position +  plusVector3;
		}
		if(totalStarNum >=30){
			door20.position = door20.position +  plusVector3;
		}
		
	}

}
