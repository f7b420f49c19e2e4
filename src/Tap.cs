/*
 * Blinks between two hint objects, switching every timexia seconds while this object is active.
 */
using System;

using UnityEngine;

[Serializable]
public class Tap : MonoBehaviour
{
    public GameObject tap1;
    public GameObject tap2;
    public float timexia;
    private int num;
    private float nextTime;
    public Tap()
    {
        this.timexia = 0.5f;
        this.num = 1;
        this.nextTime = 0.5f;
    }
    public virtual void Awake()
    {
        this.tap1.active = false;
        this.tap2.active = false;
    }
    public virtual void Update()
    {
        if (this.gameObject.active)
        {
            if (!(Time.time <= this.nextTime))
            {
                // num starts at 1, so tap1 shows once time passes 0.5 and tap2 once it passes 1.0.
                // Each later switch is timed from the previous one.
                int phase = this.num % 2;
                if (phase == 0)
                {
                    this.tap1.active = false;
                    this.tap2.active = true;
                }
                else
                {
                    this.tap2.active = false;
                    this.tap1.active = true;
                }
                this.num++;
                this.nextTime = Time.time + this.timexia;
            }
        }
    }

}
