/*
 * Runs a full-screen fade that hides camera jumps between the character choice view and the weapon
 * shop, and the load of the Begin level, while also stepping a saved tutorial. A move request sets
 * the camera target, raises nowFade and clears beginlight. Update then brings the overlay alpha up
 * to 1, hides the view being left, moves the camera and sets beginlight, which fades the overlay
 * back out. Tutorial progress is kept in the ifTeach1 preference and is advanced from 0 to 3 by
 * Jieshao1, Jieshao2 and CameraToShop.
 */
using System;

using UnityEngine;

[Serializable]
public class ShopFadeBox : MonoBehaviour
{
    private bool nowFade;
    private bool ifLoad;
    private bool beginlight = true;
    public GameObject myCamera;
    private Vector3 cameraPosition;
    public GameObject AllChoseSceneObject;
    private int hideChoseScene;
    private int hideShopIcons;
    public GameObject weaponShopIcons;
    private int tapNum;
    private int playerID;
    public GameObject tap1;
    public GameObject jieshao1;
    public GameObject jieshao2;
    public GameObject tap7;
    private int sceneID;
    private string uuid;
    private string device_type;
    private string username;
    private string uuidzenrorenMD5;
    public virtual void Awake()
    {
        this.uuid = PlayerPrefs.GetString("uuid");
        this.device_type = PlayerPrefs.GetString("device_type");
        this.username = PlayerPrefs.GetString("username", "default");
        this.uuidzenrorenMD5 = PlayerPrefs.GetString("checksum");
        // The camera starts at the choice scene position, which is the same point CameraToLoad
        // returns to.
        this.myCamera.transform.position = new Vector3(-4000, 1296.08f, -10);
        this.tapNum = PlayerPrefs.GetInt("ifTeach1");
        this.sceneID = Application.loadedLevel;
        // Tutorial panels are set only in the level with build index 1. tapNum 0 shows the first
        // panel, 1 shows the second, 2 shows the tap hint and 3 hides them all. Any other value
        // leaves the panels as they are.
        if (this.sceneID == 1)
        {
            if (this.tapNum == 0)
            {
                this.jieshao1.SetActiveRecursively(true);
                this.tap1.SetActiveRecursively(false);
            }
            else
            {
                if (this.tapNum == 1)
                {
                    this.jieshao1.SetActiveRecursively(false);
                    this.jieshao2.SetActiveRecursively(true);
                }
                else
                {
                    if (this.tapNum == 2)
                    {
                        this.jieshao1.SetActiveRecursively(false);
                        this.jieshao2.SetActiveRecursively(false);
                        this.tap1.SetActiveRecursively(true);
                    }
                    else
                    {
                        if (this.tapNum == 3)
                        {
                            this.jieshao1.SetActiveRecursively(false);
                            this.jieshao2.SetActiveRecursively(false);
                            this.tap1.SetActiveRecursively(false);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Saving 1 here means a later run opens on the second panel.
    /// </summary>
    public virtual void Jieshao1()
    {
        this.jieshao1.SetActiveRecursively(false);
        this.jieshao2.SetActiveRecursively(true);
        PlayerPrefs.SetInt("ifTeach1", 1);
        this.tapNum = 1;
    }
    public virtual void Jieshao2()
    {
        this.jieshao2.SetActiveRecursively(false);
        this.tap1.SetActiveRecursively(true);
        PlayerPrefs.SetInt("ifTeach1", 2);
        this.tapNum = 2;
    }
    public virtual void Update()
    {
        if (this.beginlight)
        {
            // Fades the overlay out at 2 alpha per second, so from 1 it clears in 0.5 s. The last
            // step can leave alpha slightly below 0, and the flag drops on the next frame.
            if (this.renderer.material.color.a > 0)
            {
                float alpha = this.renderer.material.color.a - Time.deltaTime * 2;
                Color color = this.renderer.material.color;
                color.a = alpha;
                this.renderer.material.color = color;
            }
            else
            {
                if (this.beginlight)
                {
                    if (this.renderer.material.color.a <= 0)
                    {
                        this.beginlight = false;
                    }
                }
            }
        }
        if (this.nowFade)
        {
            // Covers the screen at 5 alpha per second, so from 0 it is opaque in about 0.2 s. The
            // camera moves only once alpha reaches 1, so the jump happens behind the full overlay.
            if (this.renderer.material.color.a < 1)
            {
                float alpha = this.renderer.material.color.a + Time.deltaTime * 5;
                Color color = this.renderer.material.color;
                color.a = alpha;
                this.renderer.material.color = color;
            }
            else
            {
                if (this.nowFade)
                {
                    if (this.renderer.material.color.a >= 1)
                    {
                        // hideChoseScene and hideShopIcons are set to 1 by the move requests, so
                        // the view being left is hidden only once, and only after the screen is covered.
                        if (this.hideChoseScene == 1)
                        {
                            this.AllChoseSceneObject.SetActiveRecursively(false);
                            this.hideChoseScene = 2;
                        }
                        if (this.hideShopIcons == 1)
                        {
                            this.weaponShopIcons.SetActiveRecursively(false);
                            this.hideShopIcons = 2;
                        }
                        this.myCamera.transform.position = this.cameraPosition;
                        this.nowFade = false;
                        this.beginlight = true;
                        if (this.ifLoad)
                        {
                            // The asynchronous load starts while the overlay is opaque, and the
                            // fade-out that beginlight starts runs during the load.
                            Application.LoadLevelAsync("Begin");
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Shop icons are switched on at once, but the camera waits until the overlay is opaque, and
    /// the choice scene is marked to be hidden at that point. Clearing beginlight stops a running
    /// fade-out from fighting the fade-in.
    /// </summary>
    public virtual void CameraToShop()
    {
        this.cameraPosition = new Vector3(0, 5.48f, -10);
        this.weaponShopIcons.SetActiveRecursively(true);
        this.nowFade = true;
        this.beginlight = false;
        this.hideChoseScene = 1;
        // Reaching the shop at tutorial step 2 finishes the tutorial and saves 3, so later runs
        // hide every panel.
        if (this.tapNum == 2)
        {
            PlayerPrefs.SetInt("ifTeach1", 3);
            this.tap1.SetActiveRecursively(false);
            this.tapNum = 3;
        }
    }
    public virtual void CameraToLoad()
    {
        this.hideShopIcons = 1;
        this.cameraPosition = new Vector3(-4000, 1296.08f, -10);
        // The choice scene comes back at once, while the shop icons are hidden only after the
        // screen is covered.
        this.AllChoseSceneObject.SetActiveRecursively(true);
        this.nowFade = true;
        this.beginlight = false;
        if (this.tap7.active)
        {
            this.tap7.SetActiveRecursively(false);
        }
    }
    public virtual void LoadBegin()
    {
        // Keeping the current camera position lets the fade complete without a move and only start
        // the load of Begin.
        this.cameraPosition = this.myCamera.transform.position;
        this.nowFade = true;
        this.beginlight = false;
        this.ifLoad = true;
    }

}
