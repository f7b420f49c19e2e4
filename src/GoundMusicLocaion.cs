using UnityEngine;
[System.Serializable]
public class GoundMusicLocaion : MonoBehaviour {
	GameObject player;
	Transform myTransform;
	// Use this for initialization
	public virtual void  Start (){
		player = GameObject.FindGameObjectWithTag("Player");
		myTransform = transform;
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		// Copies the player's position every frame, so sound attached here plays from where the
		// player is.
		myTransform.position = player.transform.position;
	}
}
