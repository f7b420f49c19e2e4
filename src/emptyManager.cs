/*
 * Holds one enemy's stats derived from its level: setLevel computes attack, maximum and current
 * health, experience and a money range, the getters expose them, and getHurt turns attack into
 * damage against the player's defence.
 */
using UnityEngine;

public class emptyManager : MonoBehaviour {




    int empty_level;
    int empty_attack;
    int empty_bloodMax;
    int empty_bloodNow;
    int empty_exp;


    int money_min;
    int money_max;

    int bHurt;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void setLevel(int level)
    {
        empty_level = level;
        // Integer arithmetic throughout; level 4 gives attack 16/3+20=25, health 16*25+80=480,
        // experience 3*4+10=22 and money 1 to 3.
        empty_attack = level * level / 3 + 20;
        empty_bloodMax = level * level * 25 + 80;
        empty_bloodNow = empty_bloodMax;
        empty_exp = (level - 1) * level + 10;
        money_min = level * level / 14 + 1 - (level - 1) / 2;
        money_max = level * level / 14 + 1 + (level - 1) / 2;
    }

    public int getEmptyAttack()
    {
        return empty_attack;
    }
    public int getEmptyBloodMax()
    {
        return empty_bloodMax;
    }

    public int getEmptyBloodNow()
    {
        return empty_bloodNow;
    }

    public void plusEmptyBloodNow(int hp)
    {
        // Subtracts hp from current health with no lower bound, so the value can fall below zero.
        empty_bloodNow -= hp;
    }
    public int getEmptyExp()
    {
        return empty_exp;
    }
    public int getEmptyMoneyMin()
    {
        return money_min;
    }

    public int getEmptyMoneyMax()
    {
        return money_max;
    }

    public int getHurt()
    {
        // Range with integers excludes the upper bound, so ab runs from -5 to 4; attack 25, ab -5
        // and defence 10 give (25*95/100-10)*2=26, and defence above the scaled attack gives a
        // negative result.
        int ab = Random.Range(-5,5);
        PlayerDataManager p = PlayerDataManager.getPlayer();
        bHurt = (empty_attack * (100 + ab) / 100 - p.getDef()) * 2;
        return bHurt;
    }

    public void fullBlood()
    {
         empty_bloodNow = empty_bloodMax;
    }
}
