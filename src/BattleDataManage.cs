/*
 * Turns the equipment ItemManager reports for slots 0, 1 and 4 into small battle codes: player
 * one's weapon hit number and armor suit, and player two's weapon hit number. InitKindID must run
 * on the shared instance first, or the getters return 0.
 */
using UnityEngine;

public class BattleDataManage : MonoBehaviour{
	//用于保存玩家一和玩家二的装备信息的变量
	private int playerOneWeaponKindNum;
	private int playerOneWeaponHitNum;
	private int playerOneSuitKindID=0; //防具类型 0无 1浩气 2力士 3诡心
	private int playerTwoWeaponHitNum;
	private static BattleDataManage battleDataManage = null;
	private ItemManager item_manager;
	
	/// <summary>
	/// Creates the shared instance on the first call and returns that same one afterward.
	/// </summary>
	public static BattleDataManage getBattleDataManage(){
		// A MonoBehaviour made with new compares equal to null, so the reference itself is tested.
		if((object)battleDataManage == null){
			battleDataManage = new BattleDataManage();
		}
		return battleDataManage;
	}

	public int GetPlayerOneWeaponKindNum()
	{
		return playerOneWeaponKindNum;
	}

	public int GetPlayerOneWeaponHitNum()
	{
		return playerOneWeaponHitNum;
	}

	public int GetPlayerOneSuitKindID()
	{
		return playerOneSuitKindID;
	}

	public int GetPlayerTwoWeaponHitNum()
	{
		return playerTwoWeaponHitNum;
	}
	

	public void InitKindID()
	{
		item_manager = ItemManager.getItemManager();
		playerOneWeaponKindNum = item_manager.getEquip(0);
		// Weapon IDs from 10110 up give 1, lower IDs give 2; for example 10109 gives 2.
		if (playerOneWeaponKindNum >= 10110) {
			playerOneWeaponHitNum = 1;
		} else {
			playerOneWeaponHitNum = 2;
		}

		int suit_kind = item_manager.getEquip(1);
		if(suit_kind == 10213){
			playerOneSuitKindID = 1;
		}else if(suit_kind == 10214){
			playerOneSuitKindID = 2;
		}else if(suit_kind == 10215){
			playerOneSuitKindID = 3;
		}else{
			playerOneSuitKindID = 0;
		}

		// Slot 4 maps by ranges: up to 20108 gives 0, 20109 to 20114 gives 1, higher gives 2; for
		// example 20110 gives 1.
		int two_weapon_kind = item_manager.getEquip(4);
		if (two_weapon_kind <= 20108) {
			playerTwoWeaponHitNum = 0;
		} else if (two_weapon_kind <= 20114) {
			playerTwoWeaponHitNum = 1;
		} else {
			playerTwoWeaponHitNum = 2;
		}
	}
}
