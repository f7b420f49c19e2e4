using UnityEngine;

public class GuiLayoutDisabler : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		// Skips the GUILayout pass for this component's OnGUI, so GUILayout calls cannot be used
		// in it.
		this.useGUILayout = false;
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
