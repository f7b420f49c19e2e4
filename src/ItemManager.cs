/*
 * Keeps the player's inventory in three shared lists: a 40-slot bag, a 12-slot equipment grid with
 * four slots per player type, and an open-ended shop list, all reached through one lazily created
 * instance. InitAllArray must run before any other method, because every other method indexes or
 * iterates these lists. Selling, buying, equipping and unequipping move the same Item objects
 * between the lists. Each move updates the item's stored position and writes a database row
 * through dbAccess whose key encodes the destination. Items are matched by the id returned from
 * getFlag.
 */
using System.Collections;
using UnityEngine;

public class ItemManager
{

	/// <summary>
	/// Fixed-size slots; an empty slot holds null rather than being removed, so slot indexes stay
	/// stable.
	/// </summary>
	ArrayList bag;
	
	ArrayList shop;
	
	/// <summary>
	/// Flat grid indexed by (playerType - 1) * 4 + itemType - 1; its 12 slots cover player types 1
	/// to 3 with four item types each.
	/// </summary>
	ArrayList equip;

    private ItemManager(){
		
	
	}
		
	/// <summary>
	/// Created on the first call to getItemManager and shared by every caller afterwards; the
	/// private constructor prevents any other instance.
	/// </summary>
	private static ItemManager itemManager = null; 
	public static ItemManager getItemManager()
	{
		
		if(itemManager == null)
		{
			itemManager = new ItemManager(); 		
		}
		
		return itemManager;

	}
	
	/// <summary>
	/// Multipliers and offsets for the random database keys below: a bag key is -(r * bagkey +
	/// slot), and an equipment key is r * equipkey plus one of the offsets.
	/// </summary>
	int bagkey = 218;
	
	int equipkey = 118;

	int equipkeyvalue = 98;

	int equipkeyvalueshoebao = 99;

	int equipkeyvalueshoeli = 100;

	int equipkeyvaluejiezhibao = 101;

	int equipkeyvaluejiezhili = 102;
	
	/// <summary>
	/// Each list is created only if it is still null, so repeated calls keep the existing contents.
	/// </summary>
	public void InitAllArray()
	{
		
		if(bag == null)
		{
			
			bag = new ArrayList();
			
			for(int i = 0 ; i<40; i++)
			{
				
				
				bag.Add(null);
				
				
			}			
			
		}
		
		
		if(equip == null)
		{
			
			equip = new ArrayList();
			
			for(int i = 0; i < 12; i++)
			{
				
				equip.Add(null);
				
			}			
			
		}
		
		if(shop == null)
		{
			
			shop = new ArrayList();			
			
		}
		
		
	}
	
	/// <summary>
	/// Buying searches only the first bagCount slots, although the bag holds 40.
	/// </summary>
	int bagCount = 20;

	/// <summary>
	/// Recovers the slot from a stored bag key: for key -(37 * 218 + 5) = -8071, 8071 % 218 gives
	/// 5, so the item lands in slot 5 with its position set to match.
	/// </summary>
	public void AddBag(Item m_item, int position)
	{
		int index =	-position%bagkey;
		
		bag[index] = m_item;		
		
		m_item.setPosition(index);

	}
	
	/// <summary>
	/// Indexes the grid as person * 4 + type with no offset, whereas equipItem subtracts 1 from
	/// both the player type and the item type.
	/// </summary>
	public void AddEquip(int type, int person, Item m_item)
	{		
		equip[person*4+type] = m_item;

	}
	
	public void AddShop( Item m_item)
	{
		
		shop.Add(m_item);
		
	}
	
	/// <summary>
	/// Linear scan by id that returns at the first match.
	/// </summary>
	public bool BelongShop(int Id)
	{
		
		
		for(int i = 0; i<shop.Count;i++)
		{
			Item item = (Item)shop[i];
			
			if(item.getFlag() == Id)
			{
				return true;				
				
			}			
			
			
		}
		
		return false;
		
	}
	
	/// <summary>
	/// Returns the id of the item in the given grid slot, or -1 when the slot is empty.
	/// </summary>
	public int getEquip(int index)
	{
		
		Item item = (Item)equip[index];
		
		if (item == null)
			
			return -1;
			
		else
			
			return item.getFlag();
		
	}
	
	public int getBagItemId(int index)
	{
		
		Item item = (Item)bag[index];
		
		if (item == null)
			
			return -1;
			
		else
			
			return item.getFlag();
		
	}
	
	/// <summary>
	/// Searches the bag, then the shop, then the equipment grid and returns the first item whose id
	/// matches, or null if none does; an id present in several lists therefore resolves to the bag
	/// copy.
	/// </summary>
	public Item GetItem(int Id)
	{
		
	
		for(int i = 0; i<bag.Count;i++)
		{
			
			Item item = (Item)bag[i];
			
			if(item==null)
			
			{
				
				continue;
				
			}
			
			
			if(item.getFlag() == Id)
			{
				
				
				
				return (Item)bag[i]; 			
				
			}			
			
			
		}
		
		
		for(int i = 0; i<shop.Count;i++)
		{
			Item item = (Item)shop[i];
			
			if(item==null)
			
			{
				
				continue;
				
			}
			
			
			if(item.getFlag() == Id)
			{
					
				return (Item)shop[i]; 
			
				
			}			
			
			
		}
		
		
		for(int i = 0; i<equip.Count;i++)
		{
			
			Item item = (Item)equip[i];
			
			
			if(item==null)
			
			{
				
				continue;
				
			}
			
			
			if(item.getFlag() == Id)
			{
				
				return (Item)equip[i];
			}			
			
			
		}
		
		
		return null;
		
			
	}
	
	
	/// <summary>
	/// Sells from the bag. The player's derived stats are recomputed first; then each matching item
	/// leaves its slot (position -1), joins the shop and pays out a fifth of its price, rounded
	/// down by integer division, so price 99 gives 19.
	/// </summary>
	public void selItem(int id)
	{
		PlayerDataManager player = PlayerDataManager.getPlayer();
		
		//刷新玩家属性、金钱
		player.cal();
				
		for(int i = 0; i<bag.Count;i++)
		{
			
			Item item = (Item)bag[i];
			
			if(item==null)
			
			{
				
				continue;
				
			}
			
			
			// The loop does not stop at a match, so every bag slot holding this id is sold in the
			// same call.
			if(item.getFlag() == id)
			{
				
				
				Item m_item = (Item)bag[i];				
				
				bag[i] = null;
				
				m_item.setPosition(-1);
				
				shop.Add(m_item);
				
				//加钱
				int	money = m_item.getMoney()/5;
				
				player.addMoney(money);	
				
				dbAccess mydb = new dbAccess();
				
				// The sold item's row gets a negative key from -500 to -2, because the int
				// overload of Random.Range excludes the upper bound.
				int key = Random.Range(-500,-1);
				
				mydb.setSql_two("wp","q",key.ToString(),"a",m_item.getFlag().ToString());			
			}			
			
			
		}
		
		
		
	}
	
	/// <summary>
	/// Item types above 2 fit any player; types 1 and 2 fit only when getBelong equals the player
	/// type minus 1, so player type 2 needs belong 1.
	/// </summary>
	public bool canBeEquip(int id)
	{
		
		Item item = this.GetItem(id);
		
		PlayerDataManager player = PlayerDataManager.getPlayer();
		
		Debug.Log("item.getBelong()" + item.getBelong());
		
		Debug.Log("getItemType()" + item.getItemType());
		
		Debug.Log("player.getType()" + player.getType());
		
		if(item.getItemType() > 2)
		{
			
			return true;
			
		}
		
		if(item.getBelong() == player.getType()-1)
		{
			
			return true;
			
		}
		
		return false;
		
	}
	
	/// <summary>
	/// Moves an item from the bag into its grid slot and returns three values: the id of the item
	/// pushed back into the bag (0 if none), the bag slot it went to (-1 if none), and the grid
	/// slot numbered from 1. For example, player type 2 with item type 3 fills index 6 and reports
	/// 7.
	/// </summary>
	public ArrayList equipItem(int id)
	{
		
		Item item = this.GetItem(id);
		
		dbAccess mydb = new dbAccess();
		
		ArrayList back = new ArrayList();
		
		//饰品无装备位置
		Debug.Log("equip type"+ item.getItemType());
		
		// Types above 2 use a key offset chosen from both player type and item type; types 1 and 2
		// use the single equipkeyvalue offset further down.
		if(item.getItemType() > 2)
		{
										
			Item falseitem = (Item)equip[(PlayerDataManager.getPlayer().getType()-1)*4+item.getItemType()-1];
			
			if(falseitem == null)
			{
				
				
				
				back.Add(0);
				
				back.Add(-1);
				
				back.Add((PlayerDataManager.getPlayer().getType()-1)*4+item.getItemType());
				
				
				equip[(PlayerDataManager.getPlayer().getType()-1)*4+item.getItemType()-1] = item;
				
				
				//刷新数据库位置信息
				int key = Random.Range(10,90);
				
				key *= equipkey;
				
				if(PlayerDataManager.getPlayer().getType() == 1)
				{
					
					if(item.getItemType() == 3)
					{
						
						key += equipkeyvalueshoebao;
						
					}else
					{
						
						key +=  equipkeyvaluejiezhibao;
						
					}
					
					
				}else if(PlayerDataManager.getPlayer().getType() == 2)
				{
					
					
					
					if(item.getItemType() == 3)
					{
						
						key += equipkeyvalueshoeli;
						
					}else
					{
						
						key +=  equipkeyvaluejiezhili;
						
					}
					
				}
				

				mydb.setSql_two("wp","q",key.ToString(),"a",item.getFlag().ToString());
				
				// The bag slot is cleared after the database write, using the position the item
				// recorded when it entered the bag.
				bag[item.getBagPosition()] =null;
				
				Debug.Log("1");
				
				return back;	
				
			}else
			{
				
				//改变背包数据
				
				bag[item.getBagPosition()] = null;
				
				// Because the new item's bag slot was cleared just above, the search below finds
				// at least that freed slot for the displaced item.
				equip[(PlayerDataManager.getPlayer().getType()-1)*4+item.getItemType()-1] = item;
				
				
				//刷新数据库位置信息
				int key = Random.Range(10,90);
				
				key *= equipkey;
				
				if(PlayerDataManager.getPlayer().getType() == 1)
				{
					
					if(item.getItemType() == 3)
					{
						
						key += equipkeyvalueshoebao;
						
					}else
					{
						
						key +=  equipkeyvaluejiezhibao;
						
					}
					
					
				}else if(PlayerDataManager.getPlayer().getType() == 2)
				{
					
					
					
					if(item.getItemType() == 3)
					{
						
						key += equipkeyvalueshoeli;
						
					}else
					{
						
						key +=  equipkeyvaluejiezhili;
						
					}
					
				}
				
				mydb.setSql_two("wp","q",key.ToString(),"a",item.getFlag().ToString());
				
				
				// The displaced item takes the first empty bag slot and gets a bag key of the form
				// -(r * bagkey + i), the form AddBag decodes.
				for(int i = 0 ; i< bag.Count; i++)
				{
					
					if(bag[i] == null)
					{
						
						
						bag[i] = falseitem;
						
						falseitem.setPosition(i);
						
						key = Random.Range(10,90);
				
						key *= bagkey;
				
						key += i;
						
						key *= -1;

						mydb.setSql_two("wp","q",key.ToString(),"a",falseitem.getFlag().ToString());
						
						back.Add(falseitem.getFlag());
						
						back.Add(i);
						
						back.Add((PlayerDataManager.getPlayer().getType()-1)*4+item.getItemType());
						
						item.setPosition(i);
						
						Debug.Log("2");
						
						return back;
						
						
					}
										
				
				}
				
				
								
			}
			
			
		}
		
		
		// Item types 1 and 2 reach this point and run the same swap logic with the plain
		// equipkeyvalue offset.
		Item deleteItem =(Item)equip[(PlayerDataManager.getPlayer().getType()-1)*4+item.getItemType()-1];
		
		//背包改变数据
		
		if(deleteItem == null)
		{
		
			back.Add(0);
			
			back.Add(-1);
			
			back.Add((PlayerDataManager.getPlayer().getType()-1)*4+item.getItemType());
		
			equip[(PlayerDataManager.getPlayer().getType()-1)*4+item.getItemType()-1] = item;
			
			Debug.Log("equip position"+ ((PlayerDataManager.getPlayer().getType()-1)*4+item.getItemType()-1));
			
			int	key = Random.Range(10,90);
			
			key *= equipkey;

			key += equipkeyvalue;

			mydb.setSql_two("wp","q",key.ToString(),"a",item.getFlag().ToString());
			
			bag[item.getBagPosition()] = null;
			
			Debug.Log("3");
			
			return back;			
		
		}else
		{
			
			//改变背包数据
			
			bag[item.getBagPosition()] = null;
			
			equip[(PlayerDataManager.getPlayer().getType()-1)*4+item.getItemType()-1] = item;
			
			Debug.Log("equip position"+ ((PlayerDataManager.getPlayer().getType()-1)*4+item.getItemType()-1));
			
			int key = Random.Range(10,90);
			
			key *= equipkey;
			
			key += equipkeyvalue;

			mydb.setSql_two("wp","q",key.ToString(),"a",item.getFlag().ToString());
			
			
			for(int i = 0 ; i< bag.Count; i++)
			{
				
				if(bag[i] == null)
				{
					
					
					bag[i] = deleteItem;
					
					deleteItem.setPosition(i);
					
					key = Random.Range(10,90);
				
					key *= bagkey;
			
					key += i;
					
					key *= -1; 

					mydb.setSql_two("wp","q",key.ToString(),"a",deleteItem.getFlag().ToString());
					
					back.Add(deleteItem.getFlag());
					
					back.Add(i);
					
					back.Add((PlayerDataManager.getPlayer().getType()-1)*4+item.getItemType());
					
					item.setPosition(i);
					
					Debug.Log("4");
					
					return back;
					
					
				}
				
				
			}



		}
		
				
		// Reached only when no empty bag slot is found for the displaced item.
		return null;
		
	}

	/// <summary>
	/// Moves the item with this id from the grid into the first empty bag slot and returns that
	/// slot; when the bag is full it returns -1 and changes nothing.
	/// </summary>
	public int unEquip(int id)
	{

		for(int i=0; i<bag.Count; i++)
		{
			
			if(bag[i] == null)
			{
				
				Item item = this.GetItem(id);
				
				// The grid slot cleared is derived from the current player type and the item's
				// type, not from where GetItem found the item.
				equip[(PlayerDataManager.getPlayer().getType()-1)*4+item.getItemType()-1] = null;
				
				bag[i] = item;
									
				item.setPosition(i);
				
				dbAccess mydb = new dbAccess();
				
				int key = Random.Range(10,90);
				
				key *= bagkey;
				
				key += i;
				
				key *= -1;
				
				mydb.setSql_two("wp","q",key.ToString(),"a",item.getFlag().ToString());

				return i;

				
			}


		}
		
		return -1;

	}
	
	/// <summary>
	/// Returns the bag slot of the purchase, -1 if the player has too little money, or -2 if the
	/// first bagCount slots are full. Money is deducted only once a free slot is found.
	/// </summary>
	public int BuyItem(int id)
	{


		Item item = this.GetItem(id);
		
		PlayerDataManager player = PlayerDataManager.getPlayer();
		
		int currentMoney = player.getMoney();
		
		int needMoney = item.getMoney();
		
		if(currentMoney < needMoney)
		{
			
			return -1;
			
		}

		for(int i = 0; i < bagCount; i++)
		{

			if(bag[i] == null)
			{				
				
				player.addMoney(-needMoney);
					
				// Every shop entry with this id is removed, and TrimToSize shrinks the list's
				// capacity to its new count.
				for(int j = 0 ; j<shop.Count; j++)
				{
					
					Item shopItem = (Item)shop[j];
					
					if(shopItem.getFlag() == id)
					{
						
						shop.RemoveAt(j);
						
						shop.TrimToSize();
						
					}
					
				}
				
				bag[i] = item;
				
				item.setPosition(i);
				
				dbAccess mydb = new dbAccess();
				
				int key = Random.Range(10,90);
				
				key *= bagkey;

				key += i;
				
				key *= -1;

				mydb.setSql_two("wp","q",key.ToString(),"a",item.getFlag().ToString());
				
				
				
				
				return i;
				
				
				
				
				
			}



		}
		
		return -2;

	}
	
	/// <summary>
	/// person is 1-based: person 1 yields grid slots 0 to 3 and person 3 yields 8 to 11; empty
	/// slots come back as null entries.
	/// </summary>
	public ArrayList getPersonEquip(int person)
	{
		
		ArrayList back = new ArrayList();
		
		int index  =(person-1) * 4;
		
		for(int i = 0; i<4; i ++)
		{
			
			Item item =(Item)equip[index+i];
			
			back.Add(item);

		}		
		
		return back;
		
	}
	
	
	
}
