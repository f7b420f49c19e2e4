/*
 * Shows an ad banner and handles touches on it. A link handed in sets ifad, and while ifad2 is
 * also set, Update activates the banner object, puts adpic on adTexture and scans touches each
 * frame. A touch that starts on the ad opens the link. A touch on the close button hides the
 * banner and clears both flags, so Update does nothing more until both flags are set again.
 */
using System;

using UnityEngine;

[Serializable]
public class AdBanner : MonoBehaviour
{
    private WWW www2;
    public GameObject adGameObejct;
    private bool ifad;
    private bool ifad2;
    public GUITexture adTexture;
    public GUITexture closeButton;
    private Texture adpic;
    private string adLink;
    private int touchCount;
    public virtual void Start()
    {
    }
    /// <summary>
    /// Arms the banner with the address to open, but it stays hidden until ifad2 is also true.
    /// </summary>
    public virtual void FuckYou(string link)
    {
        this.ifad = true;
        this.adLink = link;
    }
    public virtual void Update()
    {
        if (this.ifad)
        {
            if (this.ifad2)
            {
                if (!this.adGameObejct.active)
                {
                    this.adGameObejct.SetActiveRecursively(true);
                }
                this.adTexture.texture = this.adpic;
                this.TouchNow();
            }
        }
    }
    public virtual void TouchNow()
    {
        this.touchCount = Input.touchCount;
        if (this.touchCount != 0)
        {
            for (int index = 0; index < this.touchCount; index++)
            {
                Touch touch = Input.GetTouch(index);
                // Only a touch that begins on the banner opens the link, so a held finger opens it
                // once.
                if (touch.phase == TouchPhase.Began && this.adTexture.HitTest(touch.position))
                {
                    Application.OpenURL(this.adLink);
                }
                // This check ignores the touch phase, so any touch on the button closes the
                // banner, whether it is held or moving.
                if (this.closeButton.HitTest(touch.position))
                {
                    this.adGameObejct.SetActiveRecursively(false);
                    this.ifad = false;
                    this.ifad2 = false;
                }
            }
        }
    }

}
