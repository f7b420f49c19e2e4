using UnityEngine;

public class PlayerLight : MonoBehaviour {
	
	private GameObject player;
	private Transform myTransform;
	
	private Vector3 plus=new Vector3(0,4,-1);
	// Use this for initialization
	void Start () {
		myTransform=transform;
		player=AllControl.player;
	}
	
	// Update is called once per frame
	void Update () {
		// This line is overwritten straight away by the next one, so only the offset from the
		// player's position takes effect.
		myTransform.position=player.transform.forward;
		myTransform.position=player.transform.position+plus;
	}
}
