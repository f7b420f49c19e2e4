using UnityEngine;

public class equipManager
{

	// 角色种类
	public const int Baotu = 0;
	public const int Li = 1;
	public const int renzhe = 2;
	
	// 装备种类
	public const int weapon = 0; // 武器
	public const int armor = 1; // 衣服
	public const int shoes = 2;  // 鞋子
	public const int ring = 3;  //指环
	
	
	
	/// <summary>
	/// This is an instance field, so each equipManager caches its own copy.
	/// </summary>
	private equipManager g_equipManager;

	public equipManager getEquipManager(){
		if(g_equipManager == null){
			g_equipManager = new equipManager();
		}
		return g_equipManager;
	}
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
