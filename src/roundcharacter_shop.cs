/*
 * Plays animations on a shop character, with the behaviour chosen by personNum. Visibility
 * callbacks toggle enabled, so Update runs only while a camera sees the object.
 */
using System;

using UnityEngine;

[Serializable]
public class roundcharacter_shop : MonoBehaviour
{
    private int time1;
    private int rate;
    public int personNum;
    public roundcharacter_shop()
    {
        this.rate = 5;
        this.personNum = 1;
    }
    public virtual void Update()
    {
        if (this.personNum == 1)
        {
            if (!this.animation.isPlaying)
            {
                this.animation.Play("stand");
            }
        }
        else
        {
            // Type 2 replays stand when nothing is playing and time has passed time1, then moves
            // time1 on by 5 seconds. While a clip other than stand plays, idle is requested.
            // Because time1 starts at 0, a late start makes stand repeat each time it ends until
            // time1 catches up.
            if (this.personNum == 2)
            {
                if (!this.animation.isPlaying)
                {
                    if (!(Time.time <= this.time1))
                    {
                        this.animation.Play("stand");
                        this.time1 += this.rate;
                    }
                }
                else
                {
                    if (!this.animation.IsPlaying("stand"))
                    {
                        this.animation.Play("idle");
                    }
                }
            }
        }
    }
    public virtual void OnBecameVisible()
    {
        this.enabled = true;
    }
    public virtual void OnBecameInvisible()
    {
        this.enabled = false;
    }

}
