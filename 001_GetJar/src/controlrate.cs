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
			// Every touch is tested every frame, so a held finger repeats its button's action each
			// frame until lifted.
			for(int i=0;i<touchCount;i++)
			{
				Touch oneTouch =Input.GetTouch(i);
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
