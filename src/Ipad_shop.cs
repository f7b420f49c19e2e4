/*
 * Holds inspector references to shop and map transforms alongside fixed target positions and
 * scales for them. Its Awake has an empty body, so the shown code moves or scales none of these
 * transforms.
 */
using UnityEngine;

public class Ipad_shop : MonoBehaviour
{
    public Transform xingText;

    public Transform humanBar;

    public UnityEngine.GUITexture loading;

    public Transform tou;

    public Transform shop_back;

    public Transform shop_shop;

    public Transform shop_tohuman;

    public Transform map;

    public Transform zhuangbedian2;

    public Transform zhuangbedian;

    private UnityEngine.Vector3 xingTextPosition = new UnityEngine.Vector3(-4339.3f, 1119f, 314.6f);

    private UnityEngine.Vector3 humanBarPosition2 = new UnityEngine.Vector3(-333.5f, 59.2f, 621f);

    private UnityEngine.Vector3 touPosition2 = new UnityEngine.Vector3(-281.6f, -213f, 117f);

    private UnityEngine.Vector3 shop_backPosition2 = new UnityEngine.Vector3(-50f, -17.4f, 459f);

    private UnityEngine.Vector3 shop_shopPosition2 = new UnityEngine.Vector3(561f, -13.8f, 725f);

    private UnityEngine.Vector3 shop_tohumanPosition2 = new UnityEngine.Vector3(561f, -16.5f, 735.8f);

    /// <summary>
    /// Each scale vector here shrinks x and y and leaves z at 1.
    /// </summary>
    private UnityEngine.Vector3 mapscale = new UnityEngine.Vector3(0.9f, 0.9f, 1f);

    private UnityEngine.Vector3 mapPosition2 = new UnityEngine.Vector3(-4187.4f, 1500f, 537f);

    private UnityEngine.Vector3 zhuangbedian2scale = new UnityEngine.Vector3(0.6f, 0.6f, 1f);

    private UnityEngine.Vector3 zhuangbedian2Position2 = new UnityEngine.Vector3(194f, -88.3f, 1075f);

    private UnityEngine.Vector3 zhuangbedianscale = new UnityEngine.Vector3(0.7f, 0.7f, 1f);

    private UnityEngine.Vector3 zhuangbedianPosition2 = new UnityEngine.Vector3(621f, 33f, 1056f);

	/// <summary>
	/// Unity calls this on load, but it performs no steps.
	/// </summary>
	private void Awake()
	{
	}
}
