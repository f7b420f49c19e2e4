using System.Collections;
using UnityEngine;

/// <summary>
/// The fight's numbers for the selected fighter: its stats from PlayerDataManager with the bonuses
/// of the items it has equipped, its blood during a stage, and the damage of each blow both ways.
/// </summary>
public class battle {
	private static battle g_battle = null;

	int hp;
	int hpNow;
	int atk;
	int def;
	int agi;
	float moveSpeed;
	// The equipped items' share of the defence, which emptyManager.getHurt does not know.
	int itemDef;
	// The chance of a critical blow, 0 to 1, from the items.
	float baoji;
	// The multiplier of the fighter's next blows, set by each combo.
	float hurtTimes = 1;

	public static battle getBattle() {
		if (g_battle == null) {
			g_battle = new battle();
		}
		return g_battle;
	}

	/// <summary>
	/// Sums the fighter's stats and its equipped items, and fills its blood.
	/// </summary>
	public void Init() {
		PlayerDataManager player = PlayerDataManager.getPlayer();
		hp = player.getHp();
		atk = player.getAtk();
		def = player.getDef();
		agi = player.getAgi();
		int speed = player.getMoveSpeed();
		float speedPer = 0;
		itemDef = 0;
		baoji = 0;
		if (player.getType() > 0) {
			ItemManager items = ItemManager.getItemManager();
			items.InitAllArray();
			foreach (Item item in items.getPersonEquip(player.getType())) {
				if (item == null) {
					continue;
				}
				hp += item.getBlo();
				atk += item.getAtk();
				itemDef += item.getDef();
				speed += item.getSpeed();
				speedPer += item.getSpeedPer();
				baoji += item.getBaoji();
			}
		}
		def += itemDef;
		moveSpeed = speed * (1 + speedPer);
		hpNow = hp;
	}

	public int getHp() {
		return hp;
	}

	public int getAtk() {
		return atk;
	}

	public int getDef() {
		return def;
	}

	public int getAgi() {
		return agi;
	}

	public float getMoveSpeed() {
		return moveSpeed;
	}

	public float getHpPer() {
		return hp > 0 ? (float)hpNow / hp : 0;
	}

	public void setHurtTimes(float times) {
		hurtTimes = times;
	}

	/// <summary>
	/// A blow of the fighter on an enemy: attack times the combo's multiplier, give or take 5% as
	/// the enemies' blows, doubled when critical. The damage is taken off the enemy, and the blow
	/// that kills it gives its experience. Returns {1 normal or 2 critical, damage}.
	/// </summary>
	public int[] getHurtByPerson(emptyManager empty) {
		int kind = 1;
		int damage = (int)(atk * hurtTimes * (100 + Random.Range(-5, 5)) / 100);
		if (Random.Range(0f, 1f) < baoji) {
			kind = 2;
			damage *= 2;
		}
		bool alive = empty.getEmptyBloodNow() > 0;
		empty.plusEmptyBloodNow(damage);
		if (alive && empty.getEmptyBloodNow() <= 0) {
			PlayerDataManager.getPlayer().addExp(empty.getEmptyExp());
		}
		return new int[] { kind, damage };
	}

	/// <summary>
	/// A blow of an enemy of this level on the fighter, by emptyManager's rule, less what the
	/// fighter's items add to its defence, and at least 1. Returns {1, damage}.
	/// </summary>
	public int[] getHuetByEmpty(int level) {
		emptyManager empty = new emptyManager();
		empty.setLevel(level);
		int damage = System.Math.Max(1, empty.getHurt() - itemDef * 2);
		hpNow -= damage;
		return new int[] { 1, damage };
	}
}
