using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Data;
using Mono.Data.Sqlite;

/// <summary>
/// Holds one item's stats, filled from a database row by ItemCal and read through getters. Until
/// ItemCal runs, the numbers are 0, item_type is -1 and item_state is -10. Columns 1 and 2 are
/// stored as raw text. Every other column goes through myKey.Decrypto and is parsed as an int or a
/// float. The bag position is not part of the row and changes only through setPosition.
/// </summary>
public class Item {
	private enum ItemType
	{
		weapon = 0,
		Armor,
		shoes,
		accessories,
	}
	
	//装备类型
	private int item_type = -1;
	//ID
	private int item_value;
	//等级
	private int item_level;
	//攻击
	private int item_atk;
	//防御
	private int item_def;
	//血(血量上限)
	private int item_blo;
	//购买价格
	private int money_buy;
	//速度增加1
	private int item_moveSpeedAdd;
	//减速
	private float item_moveSpeedPlus;
	//攻速
	private float item_atkSpeed;
	//装备类型（普通，稀有）
	private int item_flag;
	//所属（浩气，力士，诡心，通用）
	private int item_belong;
	//名字
	private string item_name;
	//出售价格
	private string item_intr;
	//暴击
	private float item_baoji;
	//回血
	private float item_returnBlood;
	//速度增加2
	private float item_moveSpeedAddPer;
	//背包位置
	private int bag_postion = -1;

	private int item_length;
	//状态装备的时候，是否在背包，1 是，0 否，-1其他，-10初始
	private int item_state = -10;

	key myKey = new key();

	void Start () {
	
	}
	
	void Update () {
	
	}

	public int getItemValue()
	{
		return item_value;
	}

	public int getItemLevel(){
		return item_level;
	}

	public int getAtk(){
		return item_atk;
	}

	public int getDef(){
		return item_def;
	}

	public int getBlo(){
		return item_blo;
	}

	public int getMoney(){
		return money_buy;
	}

	public int getSpeed(){
		return item_moveSpeedAdd;
	}

	public float getSlowDown(){
		return item_moveSpeedPlus;
	}

	public float getAtkSpeed(){
		return item_atkSpeed;
	}
	
	public int getFlag()
	{
		return item_flag;
	}
	
	/// <summary>
	/// Returns the stored belonging minus one, so a stored 1 reads as 0 and an item never loaded
	/// gives -1.
	/// </summary>
	public int getBelong(){
		return item_belong - 1;
	}
	
	public string getName()
	{
		return item_name;
	}
	
	public string getIntr()
	{
		return item_intr;
	}
	
	public float getBaoji(){
		return item_baoji;
	}
	
	public float getReturnBlood(){
		return item_returnBlood;
	}
	
	public float getSpeedPer(){
		return item_moveSpeedAddPer;
	}

	public int getItemType(){
		return item_type;
	}

	/// <summary>
	/// Stays -1 until setPosition is called.
	/// </summary>
	public int getBagPosition(){
		return bag_postion;
	}

	public void setPosition(int m_position){
		bag_postion =  m_position;
	}

	public int getLength()
	{
		return item_length;
	}

	public int getItemState()
	{
		return item_state;
	}

	/// <summary>
	/// Reads columns 0 to 16 by fixed position, so the table's column order must match. Column 16
	/// is the same value InitFile uses to place the item. A column that does not parse throws and
	/// leaves the earlier fields already set.
	/// </summary>
	public void ItemCal(IDataReader reader)
	{
		item_flag = KeyToInt(reader.GetValue(0));
		item_name = reader.GetValue(1).ToString();
		item_intr = reader.GetValue(2).ToString();
		money_buy = KeyToInt(reader.GetValue(3));
		item_atk = KeyToInt(reader.GetValue(4));
		item_atkSpeed = KeyToFloat(reader.GetValue(5));
		item_length = KeyToInt(reader.GetValue(6));
		item_def = KeyToInt(reader.GetValue(7));
		item_blo = KeyToInt(reader.GetValue(8));
		item_moveSpeedPlus = KeyToFloat(reader.GetValue(9));
		item_baoji = KeyToFloat(reader.GetValue(10));
		item_returnBlood = KeyToFloat(reader.GetValue(11));
		item_moveSpeedAdd = KeyToInt(reader.GetValue(12));
		item_moveSpeedAddPer = KeyToFloat(reader.GetValue(13));
		item_belong = KeyToInt(reader.GetValue(14));
		item_type = KeyToInt(reader.GetValue(15));
		item_state = KeyToInt(reader.GetValue(16));

	}

	private string KeyToString(System.Object obj)
	{
		string temp = obj.ToString();
		return myKey.Decrypto(temp);
	}

	private int KeyToInt(System.Object obj)
	{
		string temp = obj.ToString();
		string plain = myKey.Decrypto(temp);
		return int.Parse(plain);
	}

	private float KeyToFloat(System.Object obj)
	{
		string temp = obj.ToString();
		temp = myKey.Decrypto(temp);
		// The save writes decimals with a dot, so they are read the same on every device culture.
		return float.Parse(temp, System.Globalization.CultureInfo.InvariantCulture);
	}
}
