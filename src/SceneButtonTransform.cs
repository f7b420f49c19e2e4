/*
 * Forwards a tap to ChoseSceneControl.SceneButtonTap with this button's lock flag, stage number
 * and GameObject.
 */
using UnityEngine;

public class SceneButtonTransform : MonoBehaviour
{
    public ChoseSceneControl choseSceneControlscript;

    public int myname;

    public int color;

    private void Start()
	{
	}

	private void Tap()
	{
		this.choseSceneControlscript.SceneButtonTap(this.myname, this.color, base.gameObject);
	}
}
