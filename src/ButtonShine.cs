/*
 * Makes a sprite pulse by swinging its material alpha between 0.3 and 1, and makes the object
 * named ChoseCircle also grow until its width reaches 1.4. Start picks the speed from the object
 * name and sets alpha to 1, so the first frames fade out.
 */
using System;

using UnityEngine;

[Serializable]
public class ButtonShine : MonoBehaviour
{
    private bool begin1;
    private bool begin2;
    private float shineSpeed;
    private bool ifToBig;
    public virtual void Start()
    {
        // ChoseCircle pulses at 3 alpha per second, so going from 1 down to 0.3 takes about 0.23
        // s, against about 0.47 s at 1.5.
        if (this.gameObject.name == "ChoseCircle")
        {
            this.shineSpeed = 3;
            this.ifToBig = true;
        }
        else
        {
            this.shineSpeed = 1.5f;
            this.ifToBig = false;
        }
        int alpha = 1;
        Color color = this.renderer.material.color;
        color.a = alpha;
        this.renderer.material.color = color;
    }
    public virtual void Update()
    {
        // The flags flip only at the ends of the range, so between 0.3 and 1 the current direction
        // holds. One frame's step can overshoot either end slightly before the direction turns.
        if (this.renderer.material.color.a <= 0.3f)
        {
            this.begin1 = true;
            this.begin2 = false;
        }
        else
        {
            if (this.renderer.material.color.a >= 1)
            {
                this.begin1 = false;
                this.begin2 = true;
            }
        }
        if (this.begin2)
        {
            float alpha = this.renderer.material.color.a - Time.deltaTime * this.shineSpeed;
            Color color = this.renderer.material.color;
            color.a = alpha;
            this.renderer.material.color = color;
        }
        else
        {
            if (this.begin1)
            {
                float alpha = this.renderer.material.color.a + Time.deltaTime * this.shineSpeed;
                Color color = this.renderer.material.color;
                color.a = alpha;
                this.renderer.material.color = color;
            }
        }
        if (this.ifToBig)
        {
            // Only x is tested, and y grows at the same rate. From a scale of 1 at 4 per second,
            // growth stops after about 0.1 s, possibly one step past 1.4.
            if (this.transform.localScale.x < 1.4f)
            {
                float scaleX = this.transform.localScale.x + Time.deltaTime * 4;
                Vector3 scale = this.transform.localScale;
                scale.x = scaleX;
                this.transform.localScale = scale;
                float scaleY = this.transform.localScale.y + Time.deltaTime * 4;
                Vector3 scale2 = this.transform.localScale;
                scale2.y = scaleY;
                this.transform.localScale = scale2;
            }
        }
    }

}
