using UnityEngine;

public class controlrate : MonoBehaviour {
	public GUITexture chahao;
	public GUITexture rate;
	int touchCount;
	public GUITexture more;
	private void Awake(){
	}
	// Use this for initialization
	void Start () {
		FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", true, true);
	}
	
	// Update is called once per frame
	void Update()
	{
		touchCount = Input.touchCount;
		if(touchCount!=0)
		{
			// Only a touch that begins this frame presses a button, so a held finger acts once.
			for(int i=0;i<touchCount;i++)
			{
				Touch oneTouch =Input.GetTouch(i);
				if(oneTouch.phase!=TouchPhase.Began)
				{
					continue;
				}
				// The branches are exclusive: where buttons overlap, quit wins over rate, and rate
				// over more.
				if(chahao.HitTest(oneTouch.position))
				{
					Application.Quit();
				}
				else if(rate.HitTest(oneTouch.position))
				{
					Application.OpenURL("http://play.google.com/store/apps/details?id=com.velrivex.pocket1");
				}
				else if(more.HitTest(oneTouch.position))
				{
					PlayHavenManager.instance.ContentRequest("more_gams");
				}
			}
		}
	}

}
