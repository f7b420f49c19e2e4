/*
 * Loads the wp table's rows into ItemManager on Awake and sorts each into the shop, an equipment
 * slot or the bag by the number in column 16. Awake resets ItemManager's arrays and calls Init,
 * which resets them again before reading. Numeric columns pass through myKey.Decrypto before
 * parsing. When copy is set, Init instead passes the weapon table to the database helper's copy
 * routines.
 */
using UnityEngine;
using System.Data;
using Mono.Data.Sqlite;

public class InitFile : MonoBehaviour {
	private IDataReader reader;
	private ItemManager item_manager;
	private bool copy =  false;

	private int equipkey = 118;
	private int equipkeyvalue = 98;
	private int equipkeyvalueshoebao = 99;
	private int equipkeyvalueshoeli = 100;
	private int equipkeyvaluejiezhibao = 101;
	private int equipkeyvaluejiezhili = 102;
	key myKey = new key();

	void Init()
	{
		string sql=string.Empty;
		ItemManager im = ItemManager.getItemManager();
		im.InitAllArray();
		
		if(!copy )
		{
			sql = "SELECT * FROM  wp";
			dbAccess.getBD().OpenDB();
			reader = dbAccess.getBD().ReadAll(sql);
			// A row that fails to load still closes the reader and connection, so the save is not
			// left locked.
			try{
			while(reader.Read()){
				
				// A null column 16 ends the loop, so no later rows are loaded.
				if(!reader.IsDBNull(16))
				{
					Item item_info = new Item();
					item_info.ItemCal(reader);
					int item_key = KeyToInt(reader.GetValue(16));
					// Keys -500 to -1 go to the shop, and positive keys with a remainder of 98 to
					// 102 mod 118 go to equipment. All others, including 0, go to the bag. For
					// example 216 % 118 = 98, so that item is equipped at the type and belonging
					// from columns 15 and 14, each made 0-based.
					if(item_key < 0 && item_key >= -500)
					{
						im.AddShop(item_info);
					}else if(item_key > 0 && item_key%equipkey >= equipkeyvalue && item_key%equipkey <= equipkeyvaluejiezhili)
					{
						if(item_key%equipkey == equipkeyvalue)
						{
							im.AddEquip(KeyToInt(reader.GetValue(15)) - 1,KeyToInt(reader.GetValue(14)) - 1, item_info);
						}else if(item_key%equipkey == equipkeyvalueshoebao)
						{
							im.AddEquip(equipManager.shoes,equipManager.Baotu, item_info);
						}else if(item_key%equipkey == equipkeyvalueshoeli)
						{
							im.AddEquip(equipManager.shoes,equipManager.Li, item_info);
						}else if(item_key%equipkey == equipkeyvaluejiezhibao)
						{
							im.AddEquip(equipManager.ring,equipManager.Baotu, item_info);
						}else if(item_key%equipkey == equipkeyvaluejiezhili)
						{
							im.AddEquip(equipManager.ring,equipManager.Li, item_info);
						}
					}else{
						im.AddBag(item_info, item_key);
					}
				}else{
					break;
				}
				
				
			}
			}finally{
			dbAccess.getBD().CloseDB();
			}
		}else{
			sql = "SELECT * FROM  weapon";
			dbAccess.getBD().testcopy(sql);
			dbAccess.getBD().docopy();
		}
	}

	void Awake(){
		item_manager = ItemManager.getItemManager();
		item_manager.InitAllArray();
		Init();
	}

	void Update () {
	}
	
	private string KeyToString(System.Object obj)
	{
		string temp = obj.ToString();
		return myKey.Decrypto(temp);
	}

	private int KeyToInt(System.Object obj)
	{
		string temp = obj.ToString();
		temp = myKey.Decrypto(temp);
		// int.Parse throws if the text is not a whole number, which ends Init after the finally
		// closes the database.
		return int.Parse(temp);
	}

	private float KeyToFloat(System.Object obj)
	{
		string temp = obj.ToString();
		temp = myKey.Decrypto(temp);
		return float.Parse(temp, System.Globalization.CultureInfo.InvariantCulture);
	}
}
