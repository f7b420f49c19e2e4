/*
 * Declares an empty MonoBehaviour with no fields or behavior.
 */
using UnityEngine;
using System.Collections;

public class web : MonoBehaviour {
	
	public static web  self;
	string adUrl;
	string[] stringArray;///get from webpage
	string lemeng;
	string chartandanmob2;
	string ifcrossover;
	string ad1;
	string ad2;
	void Awake()
	{
		self = this;
	}
	IEnumerator Start()
	{
		WWW mywww = new WWW ("http://203.0.113.10/gameserver/pocketfighterandroid_1.php");
		yield return mywww;
		if (mywww.error!=null){
		} else {
			initData(mywww.text);		// store the text to the ad array 
		}
	}
	
	void initData(string  text)
	{
		if (string.IsNullOrEmpty (text)) {
			return;
		}
		try {
			// Split always returns at least one element for non-empty text, so for "1,0,1" lemeng
			// becomes "1".
			stringArray=text.Split(',');
			lemeng=stringArray[0];
			PlayerPrefs.SetString("lemeng",lemeng);
		} catch (System.Exception ex) {
			Debug.Log (string.Empty + ex.Message);
		}
	}
	
	public void AlertTwoButton(){
	}
	public void getfree(){
		if(chartandanmob2=="1")
		{
		}
	}
	public void moregame(){
	}
	public void chart(){
	}
	public void TapjoyAd(){
	}
	public string getstring(){
		return lemeng;
	}
}
