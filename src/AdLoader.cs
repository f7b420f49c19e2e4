/*
 * Holds fields for an ad address and an AdBanner reference, and its Start method is empty.
 */
using System;

using UnityEngine;

[Serializable]
public class AdLoader : MonoBehaviour
{
    private WWW www;
    private string adUrl;
    private bool ifad;
    private string[] stringArray;
    private string stringArray0;
    private string stringArray1;
    public AdBanner otherweb;
    public virtual void Start()
    {
    }

}
