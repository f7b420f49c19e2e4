/*
 * Holds one shared player record: base stats and growth rates, level and experience, money, and a
 * skill flag string. initPlayer fills it from three encrypted database reads, decrypting each
 * value through key, and ends by calling cal. cal derives hit points, attack, defence, agility and
 * speeds from the level and base rates. Level and experience changes recompute the next-level
 * threshold and, once a type is set, the derived stats. Money changes are written back at once,
 * while level and experience are written only by setAll.
 */
using System;
using System.Data;
using System.Collections;
using UnityEngine;

public class PlayerDataManager
{
    key myKey = new key();

    /// <summary>
    /// Shared database handle for the money and save writes; other writes create their own
    /// dbAccess.
    /// </summary>
    dbAccess testdb = dbAccess.getBD();

    //等级，用于计算属性
    int level = 1;
    //所获得的经验值
    int expNow;
    //当前等级为最初等级
    int expNowLevel;
    //下级所需经验值
    int expNextLevel = 120;
    //战士-剑客
    int type;
    //最大生命值
    int MaxHp;
    //当前生命值
    int nowHp;
    //生命值增加系数
    int HpAdd;
    //攻击力
    int atk;
    //攻击力成长系数
    int AtkAdd;
    //防御力
    int def;
    //防御力成长系数
    int DefAdd;
    //敏捷
    int agi;
    //敏捷成长系数
    int AgiAdd;
    //攻速
    int AtkSpeed;
    //移速
    int MoveSpeed;

    int money = 10000;
    //承受伤害回血
    int bHurt;
    //姓名
    string name;

    //任务
    int task;
    //成就
    int achievement;
    //人物技能
    string skill;

    const int HPLINE = 0;
    const int HPADD = 1;
    const int ATKLINE = 2;
    const int ATKADD = 3;
    const int DEFLINE = 4;
    const int DEFADD = 5;
    const int AGILINE = 6;
    const int AGIADD = 7;

    /// <summary>
    /// Base values and per-level growth rates read as floats from the pr row; cal truncates each
    /// one to int before use.
    /// </summary>
    float mhp;
    float mAddHp;
    float m_atk;
    float m_atkAdd;
    float m_def;
    float m_defAdd;
    float m_agi;
    float m_agiAdd;
    float atkspeed1;
    float atkspeed2;
    float movespeed1;
    float movespeed2;


    ArrayList Skill;

    /// <summary>
    /// Reused for each of the three reads in initPlayer.
    /// </summary>
    System.Data.IDataReader reader;

    private PlayerDataManager() { }

    private static PlayerDataManager WorldPlayer = null;

	void Start ()
	{
	}
	
	void Update ()
	{
	}

    /// <summary>
    /// Created on the first call and shared afterwards; initPlayer reads WorldPlayer directly, so
    /// the instance must be obtained through this method.
    /// </summary>
    public static PlayerDataManager getPlayer()
    {
        if (WorldPlayer == null)
            WorldPlayer = new PlayerDataManager();
        return WorldPlayer;
    }

    //从数据库读取玩家属性， 根据需要重写
    public void initPlayer()
    {
        string typeFlag = string.Empty;

        string TableType = myKey.Encrypto("1");        

        string sqlType = "SELECT p FROM  pn Where l = " + TableType;
      
        dbAccess.getBD().OpenDB();

        // First read: the pn row whose l column is 1 supplies the player type in column 0.
        reader = dbAccess.getBD().ReadAll_two("pn", "p", "l", "1");
		
        if (reader.Read())
        {
            object yType = reader.GetValue(0);
            // The shared connection is closed before setType, which writes through its own
            // dbAccess instance.
            dbAccess.getBD().CloseDB();
            typeFlag = yType.ToString();
            setType(KeyToInt(yType));

        }
        else
        {
            dbAccess.getBD().CloseDB();
        }
        String sql = "SELECT * FROM  pn Where p = " + myKey.Encrypto(typeFlag);

        dbAccess.getBD().OpenDB();
		
    
        // Second read: the pn row for this type gives, in columns 0 to 6, the name, level, money,
        // task, achievement, skill string and current experience.
        reader = dbAccess.getBD().ReadAll_two("pn", "*", "p", WorldPlayer.getType().ToString());
      


        // A row that fails to load still closes the reader and connection, so the save is not
        // left locked.
        try
        {
        if (reader.Read())
        {
            name = KeyToString(reader.GetValue(0));
            level = KeyToInt(reader.GetValue(1));
			// A stored level of 0 is treated as level 1.
			if(level==0)
			{
				level=1;
			}
            money = KeyToInt(reader.GetValue(2));
            task = KeyToInt(reader.GetValue(3));
            achievement = KeyToInt(reader.GetValue(4));
            skill = KeyToString(reader.GetValue(5));
            expNow = KeyToInt(reader.GetValue(6));
			// Threshold for the next level is 100 at level 1, 240 at level 2, and otherwise
			// ((L+2)(L+3)(L+1)L + 80) * 4, so level 3 needs (360 + 80) * 4 = 1760. setLevel uses
			// the same rule, and the two must stay in step.
			if(level==1)
			{
				
				expNextLevel=100;
				
			}else if(level==2)
			{
				
				expNextLevel=240;
				
			}else
			{
				
				expNextLevel=((level+2)*(level+3) * (level+1) * level+80)*4;				
				
				
			}


        }
        }
        finally
        {
        dbAccess.getBD().CloseDB();
        }
		
		

        sql = "SELECT * FROM  player Where PLAYERTYPE = " + myKey.Encrypto(getType().ToString());
		
        dbAccess.getBD().OpenDB();
		
        // Third read: the pr row for this type supplies the base and growth floats in columns 1 to
        // 12; column 0 is skipped.
        reader = dbAccess.getBD().ReadAll_two("pr", "*", "a", WorldPlayer.getType().ToString());

        try
        {
        if (reader.Read())
        {
            mhp = KeyToFloat(reader.GetValue(1));

            mAddHp = KeyToFloat(reader.GetValue(2));

            m_atk = KeyToFloat(reader.GetValue(3));

            m_atkAdd = KeyToFloat(reader.GetValue(4));

            m_def = KeyToFloat(reader.GetValue(5));

            m_defAdd = KeyToFloat(reader.GetValue(6));

            m_agi = KeyToFloat(reader.GetValue(7));

            m_agiAdd = KeyToFloat(reader.GetValue(8));

            atkspeed1 = KeyToFloat(reader.GetValue(9));

            atkspeed2 = KeyToFloat(reader.GetValue(10));

            movespeed1 = KeyToFloat(reader.GetValue(11));

            movespeed2 = KeyToFloat(reader.GetValue(12));
        }
        }
        finally
        {
        dbAccess.getBD().CloseDB();
        }
        // Derived stats are computed only after all three reads, because cal needs both the level
        // and the base values.
        cal();


    }

    /// <summary>
    /// Reads the first six characters, so a shorter string throws IndexOutOfRangeException. '1'
    /// becomes false and anything else true; entries are appended, so a second call grows the list
    /// to twelve.
    /// </summary>
    public void InitSkill(string Skillflag)
    {

        char[] skill = Skillflag.ToCharArray();

        if (Skill == null)
            Skill = new ArrayList();

        for (int i = 0; i < 6; ++i)
        {

            if (skill[i] == '1')
            {

                Skill.Add(false);

            }
            else
            {

                Skill.Add(true);

            }

        }

    }

    //cal设置数据后 重新生成玩家属性 

    public void cal()
    {

        // Levels outside 0 to 99 leave every derived stat as it was.
        if (level < 0 || level > 99)
            return;

        // Base and growth are truncated separately, so base 100.9 with growth 10.5 at level 3
        // gives 100 + 30 = 130; current hit points are then refilled to the maximum.
        MaxHp = (int)mhp + (int)mAddHp * level;
        nowHp = MaxHp;
        // Attack ignores the growth rate: a truncated base of exactly 40 selects level² * 2 + 50,
        // and any other base selects level² * 6 + 50, so level 5 gives 100 or 200.
        if ((int)m_atk == 40)
        {

            atk = level * level * 2 + 50;

        }
        else
        {

            atk = level * level * 6 + 50;
        }
        def = (int)m_def + (int)m_defAdd * level;
        agi = (int)m_agi + (int)m_agiAdd * level;

        // atkspeed2 is used only at level 0.
        if (level > 0)
        {

            AtkSpeed = (int)atkspeed1;

        }
        else
        {

            AtkSpeed = (int)atkspeed2;

        }

        // Level 1 gives 1, level 4 gives (int)5.5 = 5, and level 0 gives (int)-0.5 = 0.
        MoveSpeed = (int)(1 + (level - 1) * 1.5);

    }
    




    //获取最大生命值
    public int getHp()
    {
        return MaxHp;
    }
    public int getHpNow()
    {
        return nowHp;
    }

    //扣血
    public void plusNowHp(int hp)
    {
        // Subtracts without a floor, so hit points can go below zero.
        nowHp -= hp;
    }

    //获取防御值
    public int getDef()
    {
        return def;
    }

    //获取攻击力
    public int getAtk()
    {
        return atk;
    }

    //获取敏捷
    public int getAgi()
    {
        return agi;
    }
    //获取当前等级
    public int getLevel()
    {
        return level;
    }

    //获取当前职业类型
    public int getType()
    {
        return type;
    }

    //获取姓名
    public string getName()
    {
        return name;
    }
    public int getAtkSpeed()
    {
        return AtkSpeed;
    }
    public int getMoveSpeed()
    {
        return MoveSpeed;
    }

    /// <summary>
    /// Both database writes run before type is updated; the money and save writes later use type as
    /// their row key.
    /// </summary>
    public void setType(int m_type)
    {
        dbAccess mydb = new dbAccess();

        mydb.setSql_two("pn", "l", "0", "l", "1");

        mydb.setSql_two("pn", "l", "1", "p", m_type.ToString());

        type = m_type;

        string writeKey = myKey.Encrypto("10000000");

    }




    public void setLevel(int m_level)
    {



        level = m_level;

        // Derived stats and the battle reset run only once a type is set and the level is nonzero;
        // the threshold below is recomputed in every case.
        if (type != 0 && level != 0)
        {

            cal();

            battle.getBattle().Init();

        }

        

        if(level==1)
        {
            
            expNextLevel=100;
            
        }else if(level==2)
        {
            
            expNextLevel=240;
                       
            
            
        }else
        {
        	
        	expNextLevel=((level+2)*(level+3) * (level+1) * level+80)*4;            
            
        }

    }

    /// <summary>
    /// Replaces the experience value, then levels up while it meets the threshold, carrying the
    /// remainder over.
    /// </summary>
    public void setExp(int m_exp)
    {

        expNow=m_exp;
         
        // setLevel raises expNextLevel on each pass. Starting at level 1 with 350: 350 - 100 = 250
        // at level 2, then 250 - 240 = 10 at level 3, where the 1760 threshold stops the loop.
        while (expNow >= expNextLevel)
        {
            expNow -= expNextLevel;

            setLevel(level + 1);

        }

    }



    //获取金钱
    public int getMoney()
    {
        return money;
    }

    /// <summary>
    /// Saved immediately to the pn row keyed by the current type.
    /// </summary>
    public void setMoney(int m_money)
    {

        int legacy = getMoney();

        money = m_money;

        testdb.setSql_two("pn", "m", money.ToString(), "p", type.ToString());

    }

    //加钱 参数为需要添加的数值
    public void addMoney(int _money)
    {

        int legacy = money;

  
        // Negative amounts subtract, as BuyItem uses it; no bound is checked before the result is
        // saved.
        money += _money;

        testdb.setSql_two("pn", "m", money.ToString(), "p", type.ToString());


    }

    /// <summary>
    /// index is 1-based; a '1' at that position means false and any other character means true.
    /// </summary>
    public bool getSkill(int index)
    {

        char[] to = skill.ToCharArray();

        char ch = to[index - 1];

        if (ch == '1')
        {

            Debug.Log("no");

            return false;

        }

        Debug.Log("yes");

        return true;

    }
    /// <summary>
    /// Builds a flag string of the same length, with '2' at index and at every position getSkill
    /// reports true, and '1' elsewhere. Int32.Parse requires skill to be all digits or it throws.
    /// </summary>
    public void setSkill(int index)
    {

        int oldSkillFlag = Int32.Parse(skill);

        string s = string.Empty;

        for (int i = 0; i < skill.Length; i++)
        {



            if (index == i + 1)
            {

                s = s + "2";

            }
            else
            {

                if (getSkill(i + 1))
                {

                    s = s + "2";

                }
                else
                {

                    s = s + "1";

                }

            }



        }



        string writeKey = this.GetType().ToString();

        Debug.Log(s);
		


    }

    //string 解密
    private string KeyToString(System.Object obj)
    {

        string Flag = obj.ToString();

        return myKey.Decrypto(Flag);

    }

    //int 解密
    private int KeyToInt(System.Object obj)
    {

        string Flag = obj.ToString();

        Flag = myKey.Decrypto(Flag);

        return int.Parse(Flag);

    }

    //float 解密
    private float KeyToFloat(System.Object obj)
    {

        String Flag = obj.ToString();

        Flag = myKey.Decrypto(Flag);

        // The invariant culture makes '.' the decimal separator whatever the device locale.
        return float.Parse(Flag, System.Globalization.CultureInfo.InvariantCulture);

    }

    /// <summary>
    /// Fraction of the way to the next level, below 1 once any level-up loop has run.
    /// </summary>
    public float ExpPer()
    {

        return ((float)expNow) / ((float)expNextLevel);

    }
   

    public void addExp(int m_exp)
    {

        int legacy = expNow;

        expNow += m_exp;

        // Same level-up loop as setExp, but it adds to the current experience instead of replacing
        // it.
        while (expNow >= expNextLevel)
        {
            expNow -= expNextLevel;

            setLevel(level + 1);

        }

    }
	
	public float expPer()
	{
		
		return ((float)expNow/(float)expNextLevel); 
		
		
	}

    /// <summary>
    /// Writes money, level and experience to the pn row for the current type; level and experience
    /// are saved only here.
    /// </summary>
    public void setAll()
    {
        testdb.setSql_two("pn", "m", this.money.ToString(), "p", type.ToString());

        testdb.setSql_two("pn", "le", this.level.ToString(), "p", type.ToString());

        testdb.setSql_two("pn", "e", this.expNow.ToString(), "p", type.ToString());

    }

}
