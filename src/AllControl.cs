/*
 * Runs one battle stage from scene load to exit. Awake reads the stage from the loaded scene
 * index, then sets its time limit, bonus ceilings, share text and achievement marker, scales the
 * on-screen buttons, finds the shared object pools and spawns the chosen character. Update then
 * drives, frame by frame, the intro banner, the clock, the arena bounds, level-up and defeat
 * effects and the touch buttons, and after a win it runs the staged bonus tally, stars and
 * achievements. Other scripts reach it through static members: PlusMoney queues income, DropCoin
 * queues a coin burst and Win raises the win flag, and Update acts on each of them in later
 * frames.
 */
using UnityEngine;

public class AllControl : MonoBehaviour
{
	public  AudioSource Sound_win;
	public  AudioSource Sound_moneyJump;
    public  AudioSource LevelUp;
	/// <summary>
	/// Static so that PlayEatCoin and PlayDropCoin can play these without an instance; Awake fills
	/// both by looking up scene objects by name, so those calls need Awake to have run first.
	/// </summary>
	public static AudioSource sound_coinPlay = null;
	public static AudioSource sound_DropcoinPlay;
    public GameObject Achievement;
    /// <summary>
    /// Achievement marker object for this stage, found by name in Awake or at an endless-stage win;
    /// it stays null on stages without one, and then the end screen skips the slide-in.
    /// </summary>
    private GameObject x1;
    private string shareText;
    private string achievementText;
    private bool beginAchievement;
    /// <summary>
    /// Start position of the achievement panel; Update moves it left by xPlus (0.2) each frame
    /// until its x is 2.3 or less, which takes about 14 frames from 5.
    /// </summary>
    private Vector3 AchievementPositionFrom = new Vector3(5f, 0, 3.4f);
    private bool endAchievement = false;
    private bool ifbeginAchievement = true;
    private Vector3 x1Position = new Vector3(-1.25f, 0, -0.1f);
    private Vector3 xPlus = new Vector3(0.2f, 0, 0);
    public 	 GameObject playerOne;
    public 	 GameObject playerTwo;
    public 	 GameObject playerThree;
    public GameObject button_resume;
    public GameObject button_quit;
    public GameObject fadeHalf;
    public 	 GameObject fadeCube;
    public 	 GameObject TapSoundGameObject;
    public 	 AudioSource TapSound;
    public GameObject continus;
    public GUITexture continusTexture;
    public GameObject share;
    public GUITexture shareTexture;

    /// <summary>
    /// Stays true until the end screen first shows the continue and share buttons, so that step and
    /// its ad request run only once.
    /// </summary>
    private bool ifContione=true;
    /// <summary>
    /// Set by the quit or continue buttons; Update then raises the cover cube's alpha and, once it
    /// passes 1, loads scene 1.
    /// </summary>
    private bool nowFade;
    public GameObject timeBar;
    public GUITexture TimeBarTexture;
    public GUITexture button_resumeTexture;
    public GUITexture button_quitTexture;

    private int touchCount = 0;
    /// <summary>
    /// Static so other code can reach the pools through the class; Awake looks them up again on
    /// every stage load, all by object name except the hit-magic pool, which is found by tag.
    /// </summary>
    public  static GamePool redbottleGamePool;
    public  static GamePool bluebottleGamePool;
    public static GamePool star_baotu_1GamePool;
	public static GamePool magic_ByHitGamePool;
	public static GamePool coinGamePool;
	public static GamePool coinNumMagicGamePool;
	public static GamePool coinDisapperGamePool;
    public static GamePool playerHitBoxGamePool;
    public static GamePool NPChitBoxGamePool;
    public static GamePool TanadoGamePool;
	public static GamePool npcHurtBloodGamePool;
    public static GamePool oneABMagicGamePool;

    public Transform bornPoint;
    public static GameObject myCamera;
    public int totalDeathNum = 0;

    /// <summary>
    /// Set from the equipped weapon id by InitPlayerOne or InitPlayerTwo; always 0 to 3.
    /// </summary>
    public static int MagicNum_byHitEnemy =0;

    public static GameObject player;
    private int playerID = 0;
    private battle g_battle;
	
	public SpriteText myMoney;
	/// <summary>
	/// totalMoney is the figure shown on screen, and changeTotalMoney is the target it walks toward
	/// by one per frame; PlusMoney raises the target.
	/// </summary>
	private int totalMoney = 0;
	private static int changeTotalMoney =0;
	
	public SpriteText myTimeText;
	/// <summary>
	/// Clock in seconds: time left on timed stages and seconds survived on the endless stages.
	/// totalTime keeps the starting limit for the time-bonus ratio, and nowTime is the Time.time at
	/// which the next one-second tick is due.
	/// </summary>
	private int myTime = 0;
	private int totalTime = 0;
	private float nowTime = 0f;
	public Transform begin;
	private bool beginlight = true;
	/// <summary>
	/// Reused: first the moment the intro starts (1.5 s after Start), later the moment the win
	/// sequence continues (2 s after the win).
	/// </summary>
	private float letBeginTime = 0f;
    public GameObject beginBack1;
    public GameObject beginBack2;
    public GameObject beginBack3;

	public bool waitBegin = false;
	public float waitTime = 0f;
	public bool beginWaitTime = true;
	public GameObject joystick;
    public GameObject A;
    public GameObject B;
	public GameObject win;
    public GameObject quanquan;
    public GameObject Badge1;
    public GameObject Badge2;
    public GameObject Badge3;
	/// <summary>
	/// Static and set through Win(); Awake clears it, because a static would otherwise carry a win
	/// into the next stage.
	/// </summary>
	public static bool winNow=false;
	private bool ifFirstWinFrame = true;

    public SpriteText MoneyBonusText;
    public SpriteText TimeBonusText;
    public SpriteText LifeBonusText;

    public UIProgressBar blood;

    /// <summary>
    /// Each tally has a target (the Int field), a bonus before rounding (the Plus or Float field)
    /// and a running counter (the Now field) that climbs toward the target on the end screen.
    /// </summary>
    private int timeBonusInt = 0;
    public float timeBonusPlus = 0;
    private int timeNow=0;

    private int lifeBonuesInt = 0;
    public float lifeBonuesPlus = 0;
    private int lifeNow = 0;

    private float MoneyBonusFloat = 0;
    private int MoneyBounesInt = 0;
    private int MoneyNow = 0;

	private bool beginTimeText=false;
    private bool ifbegin=false;
    /// <summary>
    /// World points where tally coins drop for the time and life counters; DropCoin adds 2.5 to y.
    /// </summary>
    private Vector3 TimeBonusPosition = new Vector3(8.8f, 1220, 65);
    private Vector3 LifeBonusPosition = new Vector3(8.8f, 1218, 65);

    /// <summary>
    /// sceneNum2 is the stage index (loaded scene index minus 2) and selects every stage-specific
    /// branch; sceneNum is a remapped copy used only in the time and bonus formulas and in the
    /// survival-stage check.
    /// </summary>
    private int sceneNum;
    private int sceneNum2;

    private float beginTime = 0;

    private static Coin coinScript;
    private PlayerDataManager playerMoney;
    /// <summary>
    /// Win-sequence gates: kai1 arms a 1.5 s delay once, kai2 clears when the player object is
    /// hidden after that delay, and the banner and tally run only after that.
    /// </summary>
    private bool kai1 = true;
    private bool kai2 = true;

    /// <summary>
    /// Largest bonus the stage can pay, time plus life, used as the scale for the star thresholds.
    /// </summary>
    private float totalBounes;
    private Color fadeCubeColor;

    private Color color;

    /// <summary>
    /// Static buffer for PlusMoney: the sum of amounts since the last Update, with a flag telling
    /// Update to credit it.
    /// </summary>
    private static int addMoney=0;
    private static bool ifAddMoney=false;

    public GameObject missFall;


    /// <summary>
    /// fallTime is when the defeat banner starts growing. ifFall is false while that grow step
    /// runs, and ifFall2 limits the continue button and ad request to one time.
    /// </summary>
    private float fallTime = 0;
    private bool ifFall = true;
    private bool ifFall2 = true;

	/// <summary>
	/// Levels are polled every fifth frame; when nowLevel passes lastLevel, ifLevel refills the
	/// health bar.
	/// </summary>
	private int nowLevel;
	private int lastLevel = 0;
	private bool ifLevel = false;
	public  GameObject TeXiao;
	private GameObject nowGameObejct;

	 /// <summary>
	 /// Offset above the player where the level-up text pops up.
	 /// </summary>
	 private Vector3 myCoinPosition = new Vector3 (0, 5.5f, -2);

    public UIProgressBar magic;

    private bool ifLevel2 = false;
	private GameObject coinNumMagic;
	private ZZCoinNumMagic zZCoinNumMagicScript;

	private bool ifWinSound=true;
    /// <summary>
    /// nowstar is the stored best star count for this stage; BadgeNum is this run's count, set at
    /// the win and shown as badges once the money tally finishes.
    /// </summary>
    private int nowstar;
    private int BadgeNum = 3;

    private string sceneID;
	//////////////////////

	private GameObject Magic_ByHit;
	private MagicByHitDisapper magicByHitDisapperScript;
	/////////////////////

	///////////////打点///////////
	private GameObject jiantouO;
	private jiantou jiatouScript;

    /// <summary>
    /// 1 on the endless stages 7 and 17, 0 otherwise; read by other code through GetIfWuXianID.
    /// </summary>
    private static int ifWuXianID = 0;
	//////决斗说话//////////
    private GameObject say1;
    private GUITexture say1GUI;
    private bool beginSay1;
    private bool beginSay2;
    private float sayTime=0;

	/////加载界面//////
	public	GameObject loading;
	public  GUITexture loadingtexture;

	public	Transform xue;
	public	Transform mo;
	public	Transform cion;
	public	Transform qianbar;
	public	Transform qian;
	private Vector3 xuePosition = new Vector3(-21.6f, 20.8f, 38f);
	private Vector3 moPosition = new Vector3(-21.7f, 18.5f, 38f);
	private Vector3 cionPosition = new Vector3(-22.9f, 15.6f, 30.3f);
	private Vector3 qianbarPosition = new Vector3(20f, 18.1f, 34f);
	private Vector3 qianposition = new Vector3(22.2f, 17.8f, 30.5f);
	public  GUITexture Abutton;
	public  GUITexture Bbutton;
	public  GUITexture Pad;
	public  GUITexture quan;
	public  GUITexture timeba;
    //共享//
    public GUITexture shareMonry;
    public GameObject shareMonryGB;
    public Texture money1;
    public Texture money2;
    public Texture money3;
    public Texture money4;
    public Texture money5;
    public Texture money7;
    public Texture money9;
    public Texture money10;
    public Texture money12;
    public Texture money13;
    public Texture money14;
    public Texture money15;
    public Texture money16;
    public Texture money17;
    private int shareMoneyNum = 0;
    //////////////////////////////
    private string uuid = null;
    private string device_type=null;
    private string username = null;
    private string uuidzenrorenMD5 = null;

    /// <summary>
    /// Coin value that Update still has to spawn, set by DropCoin; the two fields below hold the
    /// spawn point and rotation for those coins.
    /// </summary>
    private static int nowMoney = 0;

    private static Vector3 myRotation;
    private static Vector3 coinPosition;
    private Vector3 size;
    // Use this for initialization
    void Awake()
    {
        // The arrow object is optional; its script is fetched and later toggled only when an
        // object with this name exists in the scene.
        jiantouO = GameObject.Find("jiantou");
        if (jiantouO)
        {
            jiatouScript = jiantouO.GetComponent<jiantou>();
        }
       


		AdMobAndroid.init ("YOUR_ADMOB_PUBLISHER_ID");

        //额外加的，获取uuid
        uuid = PlayerPrefs.GetString("uuid");
        device_type = PlayerPrefs.GetString("device_type");
        username = PlayerPrefs.GetString("username", "default"); //键为“username”的变量不存在，初始为default
        uuidzenrorenMD5 = PlayerPrefs.GetString("checksum");

        // Layout is authored for a 960-pixel-wide screen and scaled by width; on a 1920-wide
        // screen ps is 2, so the resume button becomes 512 by 132 pixels with its corner at (-240,
        // 44).
        float ps = Screen.width * 1f / 960;
        continusTexture.pixelInset = new Rect(-300 * ps, -282 * ps, 256 * ps, 72 * ps);
        shareTexture.pixelInset = new Rect(91 * ps, -280 * ps, 256 * ps, 72 * ps);
        button_resumeTexture.pixelInset = new Rect(-120 * ps, 22 * ps, 256 * ps, 66 * ps);
        button_quitTexture.pixelInset = new Rect(-120 * ps, -144 * ps, 256 * ps, 72 * ps);
        Abutton.pixelInset = new Rect(140 * ps, -300 * ps, 200 * ps, 200 * ps);
        Bbutton.pixelInset = new Rect(300 * ps, -200 * ps, 200 * ps, 200 * ps);
        quan.pixelInset=new Rect (-480 *ps, -340*ps, 320*ps, 320*ps);
        Pad.pixelInset=new Rect (-410*ps, -280*ps, 200*ps, 200*ps);
        timeba.pixelInset=new Rect (-180*ps, 120*ps, 300*ps, 150*ps);
      
		// The panel starts off to the side; the win screen slides it in.
		Achievement.transform.localPosition = AchievementPositionFrom;
		loading.active = false;
        missFall.active = false;
        // These are static, so they are reset here; otherwise a pending payout or the endless
        // flag from the previous stage would carry over.
        addMoney = 0;
        nowMoney = 0;
        ifAddMoney = false;
        ifWuXianID = 0;

        // Turns off the GUILayout pass for this behaviour's OnGUI calls.
        useGUILayout = false;
        // The cover cube starts fully opaque; Update's beginlight step fades it out over about one
        // second.
        fadeCubeColor = fadeCube.renderer.material.color;
        fadeCubeColor.a = 1.0f;
        fadeCube.renderer.material.color = fadeCubeColor;

		// Gets the shared battle object and initialises it before the player and pools are set up.
		g_battle = battle.getBattle();
		g_battle.Init();
		
		
		// Loads the saved player; its type picks which character is spawned below, and the saved
		// money seeds both the shown figure and its target, so the counter starts settled.
		playerMoney = PlayerDataManager.getPlayer();
        playerMoney.initPlayer();
        playerID = playerMoney.getType();
		totalMoney = playerMoney.getMoney();
		myMoney.Text = totalMoney.ToString();
		changeTotalMoney = totalMoney;
		
        // Pause and end-screen widgets start hidden; StopGame, the intro and the win sequence turn
        // them on.
        button_resume.active = false;
        button_quit.active = false;
        timeBar.active = false;
        continus.active = false;
        share.active = false;
        shareMonryGB.active = false;

        // Scene index 2 is stage 0, so for example scene index 5 is stage 3.
        sceneNum = Application.loadedLevel - 2;
        sceneNum2 = sceneNum;
        // Per stage this sets the share message, the share reward picture and amount and, on
        // stages with an achievement, its text and marker object. Stages 5, 7, 17, 19 and 20 set
        // no reward picture, and shareMoneyNum stays 0 on them.
        if (sceneNum2 == 0)
        {
			shareText=" I occupied the Brooklyn in Pocket Fighter.";
            shareMonry.texture = money1;
            shareMoneyNum = 30;
        }
        else if (sceneNum2 == 1)
        {
			shareText="I occupied the NationPark in Pocket Fighter.";
			achievementText="Unlock 'Man at work' achievements.";
			x1 = GameObject.Find("x1");
            shareMonry.texture = money2;
            shareMoneyNum = 60;
        }
        else if (sceneNum2 == 2)
        {
			shareText="I occupied the Dark City in Pocket Fighter.";
            shareMonry.texture = money3;
            shareMoneyNum = 100;
        }
        else if (sceneNum2 == 3)
        {

			shareText="I occupied the Nome in Pocket Fighter.";
			achievementText="Unlock 'You are the ringleader' achievements.";
		    x1 = GameObject.Find("x2");
            shareMonry.texture = money4;
            shareMoneyNum = 180;
        }
        else if (sceneNum2 == 4)
        {
			shareText="I beat a boss in Pocket Fighter.";
			achievementText="Unlock 'Underboss' achievements.";
			x1 = GameObject.Find("x3");
            shareMonry.texture = money5;
            shareMoneyNum = 280;
        }
        else if (sceneNum2 == 5)
        {
			shareText="I collected lots of coins in Pocket Fighter.";
        }
        else if (sceneNum2 == 6)
        { 
			shareText="I collected lots of coins in Pocket Fighter.";
            shareMonry.texture = money7;
            shareMoneyNum = 280;
        }
        else if (sceneNum2 == 7)
        {
			shareText="I Challenge my own in Pocket Fighter.";
        }
        else if (sceneNum2 == 8)
        {
			shareText="I occupied the Malad in Pocket Fighter.";
            shareMonry.texture = money9;
            shareMoneyNum = 400;
			achievementText="Unlock 'Boss' achievements.";
	        x1 = GameObject.Find("x4");

        }
        else if (sceneNum2 == 9)
        {
			shareText="I beat the big boss in Pocket Fighter.";
            shareMonry.texture = money10;

            shareMoneyNum = 600;
			achievementText="Unlock 'God Father' achievements.";
			x1 = GameObject.Find("x5");
        }
        else if (sceneNum2 == 11)
        { 
			shareText="I occupied the Stone Square in Pocket Fighter.";
            shareMonry.texture = money10;

            shareMoneyNum = 600;
        }
        else if (sceneNum2 == 12)
        {
			shareText="Occupied the Hell in Pocket Fighter.";
            shareMonry.texture = money12;

            shareMoneyNum = 700;
			achievementText="Unlock 'Wandering Warrior' achievements.";
			x1 = GameObject.Find("x6");
        }
        else if (sceneNum2 == 13)
        {
			shareText="I occupied the AByss in Pocket Fighter.";
            shareMonry.texture = money13;

            shareMoneyNum = 750;
        }
        else if (sceneNum2 == 14)
        {
			shareText="I killed two dragons in Pocket Fighter.";
            shareMonry.texture = money14;

            shareMoneyNum = 800;
			achievementText="Unlock 'Renowned Warrior' achievements.";
			x1 = GameObject.Find("x7");
        }
        else if (sceneNum2 == 15)
        {
			shareText="I occupied the Lost in Pocket Fighter.";
            shareMonry.texture = money15;
            shareMoneyNum = 850;
        }
        else if (sceneNum2 == 16)
        {
			shareText="I occupied the Prison in Pocket Fighter.";
            shareMonry.texture = money16;

            shareMoneyNum = 900;
			achievementText="Unlock 'Legend??of the brave' achievements.";
			x1 = GameObject.Find("x8");
        }
        else if (sceneNum2 == 17)
        {
			shareText="I occupied the Cave in Pocket Fighter.";
        }
        else if (sceneNum2 == 18)
        {
			shareText="I occupied the Death in Pocket Fighter.";
            shareMonry.texture = money17;

            shareMoneyNum = 950;
			achievementText="Unlock 'God of war' achievements.";
			x1 = GameObject.Find("x9");
        }
        else if (sceneNum2 == 19)
        {
			shareText="I occupied the Sentence in Pocket Fighter.";
        }
        else if (sceneNum2 == 20)
        {
			shareText="I killed the legendary dragon in Pocket Fighter.";
			achievementText="Unlock 'Chasing the dragon' achievements.";
			x1 = GameObject.Find("x10");
        }


    // Remap for the formulas: 6, 8, 9 and every value from 10 up except 18 drop by 2, so stage 12
    // uses 10, while 5, 7 and 18 keep their own values.
    if (sceneNum == 6)
    {
        sceneNum -= 2;
    }
    else if (sceneNum == 8)
    {
        sceneNum -= 2;
    }
    else if (sceneNum == 9)
    {
        sceneNum -= 2;
    }
    else if (sceneNum >= 10 && sceneNum != 18)
    {
        sceneNum -= 2;
    }


    // Stage 0 uses a flat life bonus: 2 + 0 = 2, with a 240 s limit.
    if (sceneNum2 == 0)
    {
        lifeBonuesPlus = 2 + sceneNum;
        myTime = 240 + sceneNum * 30;
    }


    else if (sceneNum2 == 1)
    {
        // Stage 1 has an intro dialogue found by the name "say2"; it stays hidden until the intro
        // banner finishes.
        say1 = GameObject.Find("say2");
        say1GUI = say1.GetComponent<GUITexture>();
        say1.active = false;
        myTime = 240 + sceneNum * 60;
        lifeBonuesPlus = (2 + sceneNum) * (2 + sceneNum) * (1 + sceneNum);

    }
    else if (sceneNum2 == 5)
    {
        // Stage 5 gives 120 s and no life bonus; when its clock runs out the player wins (see the
        // timer branch at the end of Update).
        myTime = 120;
        lifeBonuesPlus = 0;
    }
    else if (sceneNum2 == 7||sceneNum2==17)
    {
        // Endless stages count up from zero; Awake leaves lifeBonuesPlus unchanged here, and the
        // time bonus is worked out again at the win.
        myTime = 0;

        ifWuXianID = 1;
    }
    else
    {
        // Example: stage 12 remaps to 10, giving 240 + 600 = 840 s and a life bonus of 12 * 12 *
        // 11 = 1584.
        myTime = 240 + sceneNum * 60;
        lifeBonuesPlus = (2 + sceneNum) * (2 + sceneNum) * (1 + sceneNum);
    }
    // Kept so the win can scale the time bonus by the share of time left.
    totalTime = myTime;
    // Stage 1 (sceneNum 1) gives 3 * 3 * 2 = 18; stage 0 gives 2 * 2 * 1 = 4.
    timeBonusPlus = (2 + sceneNum) * (2 + sceneNum) * (1 + sceneNum);

    // Stage 1 gives 18 + 18 = 36, stage 0 gives 4 + 2 = 6.
    totalBounes = timeBonusPlus + lifeBonuesPlus;

    // Writes mm:ss with a leading zero on any part under 10, so 300 s shows "05:00" and 65 s shows
    // "01:05".
    int myminut = myTime / 60;
    int mysecond = myTime % 60;
    if (mysecond >= 10 && myminut >= 10)
    {
        myTimeText.Text = myminut + ":" + mysecond;
    }
    else if (mysecond >= 10 && myminut < 10)
    {
        myTimeText.Text = "0" + myminut + ":" + mysecond;
    }
    else if (mysecond < 10 && myminut >= 10)
    {
        myTimeText.Text = myminut + ":0" + mysecond;
    }
    else if (mysecond < 10 && myminut < 10)
    {
        myTimeText.Text = "0" + myminut + ":0" + mysecond;
    }

     // Static, so it is cleared here; a win from the previous stage would otherwise start the win
     // sequence at once.
     winNow = false;

    Badge1.active = false;
    Badge2.active = false;
    Badge3.active = false;
    // Each lookup uses a fixed object name, so every stage scene must contain these objects.
    coinGamePool = GameObject.Find("CoinGamePool").GetComponent<GamePool>();
	coinNumMagicGamePool = GameObject.Find ("CoinNumMagicGamePool").GetComponent<GamePool> ();
	coinDisapperGamePool = GameObject.Find ("CoinDisapperGamePool").GetComponent<GamePool> ();
	sound_DropcoinPlay = GameObject.Find ("Sound_dropCoin").GetComponent<AudioSource> ();
	sound_coinPlay = GameObject.Find ("Sound_eatCoin").GetComponent<AudioSource> ();
    playerHitBoxGamePool = GameObject.Find("PlayerHitBoxGamePool").GetComponent<GamePool>();
    NPChitBoxGamePool = GameObject.Find("NPChitBoxGamePool").GetComponent<GamePool>();
    TanadoGamePool = GameObject.Find("PlayerABButtonGamePool").GetComponent<GamePool>();
	star_baotu_1GamePool = GameObject.Find("star_bao1GamePool").GetComponent<GamePool>();
	magic_ByHitGamePool = GameObject.FindWithTag ("Magic_byhit").GetComponent<GamePool> ();
	npcHurtBloodGamePool = GameObject.Find("NpcHurtBloodGamePool").GetComponent<GamePool>();
	oneABMagicGamePool=GameObject.Find("PlayerOneAllABMagicGamePool").GetComponent<GamePool>();
	/////////////

    if (playerID==1)
    {

        // Type 1 and type 2 each spawn their own character at the birth point and set the
        // weapon-based magic count.
        player = Instantiate(playerOne, bornPoint.position, Quaternion.identity) as GameObject;
		InitPlayerOne();
    }
    else if (playerID == 2)
    {
        player = Instantiate(playerTwo, bornPoint.position, Quaternion.identity) as GameObject;
		InitPlayerTwo();
    }
    // The spawned character faces the same way as the birth point.
    player.transform.forward = bornPoint.forward;
    myCamera = GameObject.Find("Main Camera");
    // The half-dark overlay is set to 50% alpha and stays hidden until a pause or the end screen
    // shows it.
    color = fadeHalf.renderer.material.color;
    color.a = 0.5f;
    fadeHalf.renderer.material.color = color;
    fadeHalf.active = false;
    // Parents the tap-sound object to the player at its origin, so the sound plays from the
    // character's position.
    TapSoundGameObject.transform.parent = player.transform;
    TapSoundGameObject.transform.localPosition = new Vector3(0, 0, 0);
}
	
	/// <summary>
	/// Maps the first equipment slot's id, taken relative to 10100, into four bands: up to 4 gives
	/// 0, 5 to 8 gives 1, 9 to 12 gives 2, anything higher gives 3. For example, id 10107 gives 7
	/// and so 1.
	/// </summary>
	private void InitPlayerOne(){
        ItemManager itemManager = ItemManager.getItemManager();
		int id = itemManager.getEquip (0) - 10100;
		if (id <= 4) {
			MagicNum_byHitEnemy = 0;
		}else if(id <=8){
			MagicNum_byHitEnemy=1;
		}else if (id <= 12) {
			MagicNum_byHitEnemy = 2;
		} else {
			MagicNum_byHitEnemy = 3;
		}
	}

    /// <summary>
    /// Returns 1 on the endless stages and 0 otherwise, as set in Awake.
    /// </summary>
    public static int GetIfWuXianID()
    {
        return ifWuXianID;
    }
	
	/// <summary>
	/// Called from Awake when the saved character type is 2.
	/// </summary>
	private void InitPlayerTwo(){
        ItemManager itemManager = ItemManager.getItemManager();
		// Same banding as InitPlayerOne, using the second character's weapon slot and base id.
		int id = itemManager.getEquip (4) - 20100;
		if (id <= 4) {
			MagicNum_byHitEnemy = 0;
		}else if(id <=8){
			MagicNum_byHitEnemy=1;
		}else if (id <= 12) {
			MagicNum_byHitEnemy = 2;
		} else {
			MagicNum_byHitEnemy = 3;
		}
	}
	
	// Use this for initialization
	void Start () {
		// Hides the ad banner for the stage through the AdMob plugin.
		AdMobAndroid.hideBanner (false);
        // The intro banner starts 1.5 s after the first frame.
        letBeginTime = Time.time + 1.5f;
        // Controls stay hidden until the intro banner has crossed the screen.
        joystick.active = false;
        A.active = false;
        B.active = false;
        quanquan.active=false;
        // The three intro backdrops start transparent and fade in once the intro starts.
        Color back1Color = beginBack1.renderer.material.color;
        back1Color.a = 0;
        beginBack1.renderer.material.color = back1Color;
        Color back2Color = beginBack2.renderer.material.color;
        back2Color.a = 0;
        beginBack2.renderer.material.color = back2Color;
        Color back3Color = beginBack3.renderer.material.color;
        back3Color.a = 0;
        beginBack3.renderer.material.color = back3Color;

		// Both levels start equal, so no level-up effect fires at load.
		lastLevel = playerMoney.getLevel();
		nowLevel = lastLevel;

		////////////////initfirst////

        ShowMagicByHit();
        ShowMagicByHit();
        
		////////////////////

		System.GC.Collect ();
  


        // Asks the PlayHaven manager for the "dead" content placement; the same request is made on
        // defeat and on the end screen.
        PlayHavenManager.instance.ContentRequest("dead");
	}
	
	/// <summary>
	/// Only sets the static flag; Update runs the whole win sequence from it, and Awake clears it
	/// on the next stage load.
	/// </summary>
	public static void Win(){
        winNow = true;
	}
	

	public void endA(){

	}



    /////
	void ShowMagicByHit(){
		// Far off-screen point used for both spawned objects.
		Vector3 myPosition =new Vector3(0,30000,100);
		Vector3 myDirection = new Vector3(0,0,0);
		Magic_ByHit = magic_ByHitGamePool.MagicByHitGameObject(myPosition,myDirection);
		magicByHitDisapperScript = Magic_ByHit.GetComponent<MagicByHitDisapper>();
		magicByHitDisapperScript.setMagicByHit();
        npcHurtBloodGamePool.MagicByHitGameObject(myPosition, myDirection);
	}
	/////////////////////////////
    	

    void Update()
    {
        
	
		// Every third frame one coin is spawned from the pending value, largest denomination
		// first. For example, 250 becomes one 100-coin, fourteen 10-coins down to 10, three
		// 2-coins down to 4, then four 1-coins.
		if (nowMoney > 0&&Time.frameCount%3==0) {
			if(nowMoney >=200){

				nowMoney-=100;
				size = new Vector3(1.1f, 0.11f, 1.1f);
				GameObject coinGameObject = coinGamePool.CoinSpawnGameObject  (coinPosition,myRotation,size);
				coinScript = coinGameObject.GetComponent<Coin>();
				coinScript.SetMyMoney(100);
				
			}else if(nowMoney >=20&&nowMoney <200){
				
				nowMoney-=10;
				size = new Vector3(0.8f, 0.08f, 0.8f);
				GameObject coinGameObject = coinGamePool.CoinSpawnGameObject  (coinPosition,myRotation,size);
				coinScript = coinGameObject.GetComponent<Coin>();
				coinScript.SetMyMoney(10);
				
			}else if(nowMoney >=6&&nowMoney <20){
				
				nowMoney-=2;
				size = new Vector3(0.6f, 0.06f, 0.6f);
				GameObject coinGameObject = coinGamePool.CoinSpawnGameObject  (coinPosition,myRotation,size);
				coinScript = coinGameObject.GetComponent<Coin>();
				coinScript.SetMyMoney(2);
				
			}else if(nowMoney >0&&nowMoney <6){
				
				nowMoney-=1;
				size = new Vector3(0.5f, 0.05f, 0.5f);
				GameObject coinGameObject = coinGamePool.CoinSpawnGameObject  (coinPosition,myRotation,size);
				coinScript = coinGameObject.GetComponent<Coin>();
				coinScript.SetMyMoney(1);
			}

		}


        // Slides the achievement panel in from the side, one xPlus step per frame.
        if (beginAchievement)
        {
            if (Achievement.transform.localPosition.x > 2.3f)
            {
                Achievement.transform.localPosition = Achievement.transform.localPosition - xPlus;
            }
            else
            {
                beginAchievement = false;
            }
            
        }

        // Reverse slide: moves the panel right by xPlus per frame while its x is under 4.5.
        if (endAchievement)
        {
            if (Achievement.transform.localPosition.x < 4.5f)
            {
                Achievement.transform.localPosition = Achievement.transform.localPosition + xPlus;
            }
            else
            {
                endAchievement = true;
            }
        }
		// Polls the saved level every fifth frame; a rise spawns the "Level Up!" text above the
		// player, plays the sound and attaches the effect object to the player so it follows them.
		if (Time.frameCount % 5 == 0) {

			nowLevel = playerMoney.getLevel();
			
			if(nowLevel > lastLevel){

                coinNumMagic = coinNumMagicGamePool.MagicByHitGameObject(player.transform.position + myCoinPosition, myCamera.transform.forward);
				zZCoinNumMagicScript = coinNumMagic.GetComponent<ZZCoinNumMagic>();
				zZCoinNumMagicScript.SetMyNum("Level Up!");
                LevelUp.Play();
				nowGameObejct = Instantiate (TeXiao, player.transform.position, player.transform.rotation) as GameObject; 
				if(nowGameObejct) {
					nowGameObejct.transform.parent = player.transform;
				}
				
				// Updated at once so that one level gain fires the effect only once.
				lastLevel = nowLevel;
				ifLevel = true;
			}
			
		}
		
		// After a level-up the health bar climbs by 0.01 per frame until it is full, which takes
		// up to 100 frames.
		if (ifLevel) {
			if(blood.GetValue()<1){
				blood.Value +=0.01f;
			}else{
				ifLevel = false;
			}
		}
		if (ifLevel2) {
			if (magic.GetValue () <= 1) {
				magic.Value += 0.02f;
			}else{
				ifLevel2=false;
			}
		}

		////////////////////
		if (!winNow&&Time.frameCount%5==0&&blood.GetValue () <= 0) {
            // Checked every fifth frame while health is empty and no win is set. On the endless
            // stages running out of health ends the run as a win, so survival time is scored;
            // elsewhere the controls are hidden and the defeat banner is shown.
            if (sceneNum2 == 7||sceneNum2==17)
            {
                Win();
            }
            else
            {
                
                joystick.active = false;
                A.active = false;
                B.active = false;
                quanquan.active = false;
			    missFall.active=true;
                // Arms the 2.5 s delay only on the first check, so later checks do not push it
                // back.
                if (ifFall)
                {
                    fallTime = Time.time + 2.5f;
                    ifFall = false;
                }

            }
		}
        // After the delay the defeat banner grows by 0.03 per frame until its x scale reaches 1,
        // then the continue button appears.
        if (!ifFall)
        {
            if (fallTime < Time.time)
            {
                if (missFall.transform.localScale.x < 1)
                {
                    missFall.transform.localScale += new Vector3(0.03f, 0.03f, 0);
                }
                else 
                {
                    // ifFall goes back to true here, so the next death check re-arms the timer;
                    // ifFall2 stays false, so the button and ad request are not repeated.
                    if (ifFall2)
                    {
                        continus.active = true;
                        ifFall = true;
                        ifFall2 = false;

                        PlayHavenManager.instance.ContentRequest("dead");
                    }
                    
                  
                }
                
            }

        }

		// Fades the opaque cover cube out at one alpha unit per second. The loop ends once the
		// material's alpha drops below zero.
		if (beginlight) {
			if (fadeCube.renderer.material.color.a >= 0) {
				
				fadeCubeColor.a-=Time.deltaTime*1;
				fadeCube.renderer.material.color = fadeCubeColor;
			}
            else
            {
                beginlight = false;
            }
		}
        // Fades the cover cube in at three alpha units per second; once it is opaque, scene 1 is
        // loaded, the player data is saved through setAll and the loading picture is shown.
        if (nowFade)
        {
            if (fadeCube.renderer.material.color.a <= 1)
            {
                             
                      fadeCubeColor.a+=Time.deltaTime*3;
                fadeCube.renderer.material.color = fadeCubeColor;

            }
            else
            {
                
                Application.LoadLevel(1);
                PlayerDataManager.getPlayer().setAll(); 

				loading.active = true;
				
				nowFade = false;
                
            }
        }

        // Each touch is tested against the visible buttons in a fixed order, and only the first
        // match acts. The tap sound is not restarted while it is already playing.
        touchCount = Input.touchCount;
        if (touchCount != 0)
        {
            for (int i = 0; i < touchCount; ++i)
            {
                Touch t = Input.GetTouch(i);
                if (button_resume.active && button_resumeTexture.HitTest(t.position))
                {
					if(!TapSound.isPlaying)
						TapSound.Play();
                    ResumeGame();
                }
                else if (button_quit.active && button_quitTexture.HitTest(t.position))
                {

					if(!TapSound.isPlaying)
						TapSound.Play();
					
					// ExitGame puts timeScale back to 1 first; the fade it starts is driven by
					// Time.deltaTime, which is 0 while paused.
					ExitGame();
					
					nowFade = true;
                }
                else if (timeBar.active && TimeBarTexture.HitTest(t.position))
                {
					if(!TapSound.isPlaying)
					TapSound.Play();
                    StopGame();
                }
                else if (continus.active && continusTexture.HitTest(t.position))
                {
					if(!TapSound.isPlaying)
						TapSound.Play();
                    continus.active = false;
                    share.active = false;
                    shareMonryGB.active = false;

                    nowFade = true;

                }
                else if (share.active && shareTexture.HitTest(t.position) && t.phase == TouchPhase.Began)
                {
					if(!TapSound.isPlaying)
						TapSound.Play();
                    // A stored preference chooses between opening an external link and showing the
                    // Tapjoy offer wall.
                    string show_tapjoy = PlayerPrefs.GetString("lemeng");
                    if (show_tapjoy == "1")
                    {
                        Application.OpenURL("http://list.example/android?language=en&tag=apps");
                    }
                    else
                    {
                        TapjoyAndroid.showOffers();
                    }
                    
                }
            }
            
        }
        // The intro starts once the time set in Start has passed.
        if (!ifbegin && letBeginTime < Time.time)
        {
            ifbegin = true;
        }
        if(ifbegin)
        {
            // The first backdrop slides right at 100 units per second while all three fade in at
            // 10 alpha units per second.
            beginBack1.transform.Translate(Time.deltaTime * 100, 0, 0, Space.World);
            if (beginBack1.renderer.material.color.a <= 1)
            {
                Color back1Color = beginBack1.renderer.material.color;
                back1Color.a += Time.deltaTime * 10;
                beginBack1.renderer.material.color = back1Color;


                Color back2Color = beginBack2.renderer.material.color;
                back2Color.a += Time.deltaTime * 10;
                beginBack2.renderer.material.color = back2Color;

                Color back3Color = beginBack3.renderer.material.color;
                back3Color.a += Time.deltaTime *10;
                beginBack3.renderer.material.color = back3Color;
            }
            // The banner moves right at 120 units per second until its x reaches 10, and the
            // controls are kept hidden every frame until then.
            if (begin.position.x < 10)
            {
                joystick.active = false;
                A.active = false;
                B.active = false;
                quanquan.active = false;
                begin.Translate(Time.deltaTime * 120, 0, 0);

            }
            else if (begin.position.x >= 10&&beginWaitTime)
            {
                // On reaching x 10, a 0.7 s pause is armed once.
                waitTime = Time.time + 0.7f;
                waitBegin = true;
                beginWaitTime = false;

            }
            // During the pause the banner creeps at 8 units per second; after it the banner moves
            // at 200 per second while the backdrops fade out, until x reaches 100.
            if (waitBegin)
            {
                if (Time.time > waitTime&&begin.position.x<100)
                {
                    
                    begin.Translate(Time.deltaTime * 200, 0, 0);
                    Color back1Color = beginBack1.renderer.material.color;
                    back1Color.a -= Time.deltaTime * 10;
                    beginBack1.renderer.material.color = back1Color;


                    Color back2Color = beginBack2.renderer.material.color;
                    back2Color.a -= Time.deltaTime * 10;
                    beginBack2.renderer.material.color = back2Color;

                    Color back3Color = beginBack3.renderer.material.color;
                    back3Color.a -= Time.deltaTime * 10;
                    beginBack3.renderer.material.color = back3Color;
               

                }
                else if (Time.time < waitTime && begin.position.x < 100)
                {
                    begin.Translate(Time.deltaTime *8, 0, 0);
                }
                else if(begin.position.x>=100)
                {
                    // Intro done: controls and the pause bar appear, the first backdrop and its
                    // children are deactivated, the clock starts and stage 1's dialogue is shown.
                    joystick.active = true;
                    A.active = true;
                    B.active = true;
                    quanquan.active = true;
                    timeBar.active = true;
                    waitBegin = false;
                    beginBack1.SetActiveRecursively(false);
                    beginTimeText = true;
                    ifbegin = false;
                    //对话
                    if (sceneNum2 == 1&&say1)
                    {
                        say1.active = true;
                        beginSay1 = true;
                    }
                    
                }
            }
        }

        // Stage 1 dialogue: it fades in at one alpha unit per second, and sayTime keeps moving to
        // now plus 4 while it fades, so it stays fully shown for 4 s and then fades out at two
        // units per second.
        if (beginSay1&&sceneNum2==1)
        {
            
                if (say1GUI.color.a < 1)
                {
                    Color sayColor = say1GUI.color;
                    sayColor.a += Time.deltaTime;
                    say1GUI.color = sayColor;
                    sayTime = Time.time + 4;
                }
            
            if (sayTime < Time.time)
            {
                beginSay2 = true;
            }

            if (beginSay2)
            {
                if (say1GUI.color.a >=0)
                {
                    Color sayColor = say1GUI.color;
                    sayColor.a -= Time.deltaTime * 2;
                    say1GUI.color = sayColor;
             

                }
                else
                {
                    beginSay1 = false;
                }
            }
        }
        // Arena bounds per stage: each axis is clamped back to its edge after movement. Stage 0
        // limits only z (-18 to 35); stages 4, 5 and 9 upward have no bounds here.
        if (sceneNum2 == 0)
        {
            
            if (player.transform.position.z > 35)
            {
                float x = player.transform.position.x;
                float y = player.transform.position.y;
                Vector3 clamped = new Vector3(x, y, 35);
                player.transform.position = clamped;
            }
            else if (player.transform.position.z < -18)
            {
                float x = player.transform.position.x;
                float y = player.transform.position.y;
                Vector3 clamped = new Vector3(x, y, -18);
                player.transform.position = clamped;
            }
        }
        else if (sceneNum2 == 1)
        {
            // Stage 1 keeps x within -25 to 70 and z within -31 to 68.
            if (player.transform.position.x >= 70)
            {
                float y = player.transform.position.y;
                float z = player.transform.position.z;
                Vector3 clamped = new Vector3(70, y, z);
                player.transform.position = clamped;
            }
            else if (player.transform.position.x <= -25)
            {
                float y = player.transform.position.y;
                float z = player.transform.position.z;
                Vector3 clamped = new Vector3(-25, y, z);
                player.transform.position = clamped;
            }
            if (player.transform.position.z >=68)
            {
                float x = player.transform.position.x;
                float y = player.transform.position.y;
                Vector3 clamped = new Vector3(x, y, 68);
                player.transform.position = clamped;
            }
            else if (player.transform.position.z <= -31)
            {
                float x = player.transform.position.x;
                float y = player.transform.position.y;
                Vector3 clamped = new Vector3(x, y, -31);
                player.transform.position = clamped;
            }
        }
        else if (sceneNum2 == 2)
        {
            // Stage 2 keeps x within -83 to 27 and z within -57 to 7.
            if (player.transform.position.x >= 27)
            {
                float y = player.transform.position.y;
                float z = player.transform.position.z;
                Vector3 clamped = new Vector3(27, y, z);
                player.transform.position = clamped;
            }
            else if (player.transform.position.x <= -83)
            {
                float y = player.transform.position.y;
                float z = player.transform.position.z;
                Vector3 clamped = new Vector3(-83, y, z);
                player.transform.position = clamped;
            }
            if (player.transform.position.z >= 7)
            {
                float x = player.transform.position.x;
                float y = player.transform.position.y;
                Vector3 clamped = new Vector3(x, y, 7);
                player.transform.position = clamped;
            }
            else if (player.transform.position.z <= -57)
            {
                float x = player.transform.position.x;
                float y = player.transform.position.y;
                Vector3 clamped = new Vector3(x, y, -57);
                player.transform.position = clamped;
            }
        }
        else if (sceneNum2 == 3)
        {
            // Stage 3 has only a lower x edge at -23, plus z within -46 to 11.
            if (player.transform.position.x < -23)
            {
                float y = player.transform.position.y;
                float z = player.transform.position.z;
                Vector3 clamped = new Vector3(-23, y, z);
                player.transform.position = clamped;
            }
            
            if (player.transform.position.z >= 11)
            {
                float x = player.transform.position.x;
                float y = player.transform.position.y;
                Vector3 clamped = new Vector3(x, y, 11);
                player.transform.position = clamped;
            }
            else if (player.transform.position.z <= -46)
            {
                float x = player.transform.position.x;
                float y = player.transform.position.y;
                Vector3 clamped = new Vector3(x, y, -46);
                player.transform.position = clamped;
            }
        }
        else if (sceneNum2 == 6)
        {
          
            // Stage 6 has only a lower x edge at 0, plus z within -49 to 48.
            if (player.transform.position.x <= 0)
            {
                float y = player.transform.position.y;
                float z = player.transform.position.z;
                Vector3 clamped = new Vector3(0, y, z);
                player.transform.position = clamped;
            }

            if (player.transform.position.z >= 48)
            {
                float x = player.transform.position.x;
                float y = player.transform.position.y;
                Vector3 clamped = new Vector3(x, y, 48);
                player.transform.position = clamped;
            }
            else if (player.transform.position.z <= -49)
            {
                float x = player.transform.position.x;
                float y = player.transform.position.y;
                Vector3 clamped = new Vector3(x, y, -49);
                player.transform.position = clamped;
            }
        }
        else if (sceneNum2 == 7)
        {
            // Stage 7 keeps x within -61 to -9 and has only an upper z edge at 6.
            if (player.transform.position.x >= -9)
            {
                float y = player.transform.position.y;
                float z = player.transform.position.z;
                Vector3 clamped = new Vector3(-9, y, z);
                player.transform.position = clamped;
            }
            else if (player.transform.position.x <= -61)
            {
                float y = player.transform.position.y;
                float z = player.transform.position.z;
                Vector3 clamped = new Vector3(-61, y, z);
                player.transform.position = clamped;
            }
            if (player.transform.position.z >= 6)
            {
                float x = player.transform.position.x;
                float y = player.transform.position.y;
                Vector3 clamped = new Vector3(x, y, 6);
                player.transform.position = clamped;
            }
        }
        else if (sceneNum2 == 8)
        {
            // Stage 8 has only a lower x edge at -24, plus z within -46 to 12.
            if (player.transform.position.x <= -24)
            {
                float y = player.transform.position.y;
                float z = player.transform.position.z;
                Vector3 clamped = new Vector3(-24, y, z);
                player.transform.position = clamped;
            }
            
            if (player.transform.position.z >= 12)
            {
                float x = player.transform.position.x;
                float y = player.transform.position.y;
                Vector3 clamped = new Vector3(x, y, 12);
                player.transform.position = clamped;
            }
            else if (player.transform.position.z <= -46)
            {
                float x = player.transform.position.x;
                float y = player.transform.position.y;
                Vector3 clamped = new Vector3(x, y, -46);
                player.transform.position = clamped;
            }
        }
        // The amounts of the PlusMoney calls since the last Update are credited to the player
        // record here rather than inside the static call.
        if (ifAddMoney)
        {
            // Several PlusMoney calls in one frame add up, so they reach the saved player data as
            // a single addMoney call.
            playerMoney.addMoney(addMoney);
            addMoney = 0;
            ifAddMoney = false;
        }

		// The shown money steps one unit per frame toward the target, so PlusMoney(30) rolls the
		// counter up over 30 frames. The win bonus is paid straight to the player data and does
		// not move this counter.
		if(changeTotalMoney>totalMoney){

			totalMoney = totalMoney+1;
			myMoney.Text = totalMoney.ToString();
		}else if(changeTotalMoney<totalMoney){
			totalMoney = totalMoney-1;
			myMoney.Text = totalMoney.ToString();
		}
    // The win sequence runs in stages across frames: a 2 s wait, hiding the player, growing the
    // banner, then the time, life and money tallies.
    if (winNow)
    {

		// First win frame: arms the 2 s wait and records the stage's achievement flag in
		// PlayerPrefs, set once from 0 to 1.
		if (ifFirstWinFrame) {
			letBeginTime = Time.time + 2f;
			ifFirstWinFrame = false;
            if (sceneNum2 == 1)
            {
                int i = PlayerPrefs.GetInt("PocketFighter01");
                if (i == 0)
                {
                    PlayerPrefs.SetInt("PocketFighter01", 1);
                }
            }
            else if (sceneNum2 == 3)
            {
                int i = PlayerPrefs.GetInt("PocketFighter02");
                if (i == 0)
                {
                    PlayerPrefs.SetInt("PocketFighter02", 1);
                }
            }
            else if (sceneNum2 == 4)
            {
                // Stage 4 counts its wins instead of setting a one-time flag.
                int i = PlayerPrefs.GetInt("SceneCont_5");
                i++;
                PlayerPrefs.SetInt("SceneCont_5", i);
            }
            else if (sceneNum2 == 5)
            {
                int i = PlayerPrefs.GetInt("PocketFighter03");
                if (i == 0)
                {
                    PlayerPrefs.SetInt("PocketFighter03", 1);
                }
            }
            else if (sceneNum2 == 8)
            {
                int i = PlayerPrefs.GetInt("PocketFighter04");
                if (i == 0)
                {
                    PlayerPrefs.SetInt("PocketFighter04", 1);
                }
            }
            else if (sceneNum2 == 9)
            {
                int i = PlayerPrefs.GetInt("PocketFighter05");
                if (i == 0)
                {
                    PlayerPrefs.SetInt("PocketFighter05", 1);
                }
            }
            else if (sceneNum2 == 12)
            {
                int i = PlayerPrefs.GetInt("PocketFighter06");
                if (i == 0)
                {
                    PlayerPrefs.SetInt("PocketFighter06", 1);
                }
            }
            else if (sceneNum2 == 14)
            {
                int i = PlayerPrefs.GetInt("PocketFighter07");
                if (i == 0)
                {
                    PlayerPrefs.SetInt("PocketFighter07", 1);
                }
            }
            else if (sceneNum2 == 16)
            {
                int i = PlayerPrefs.GetInt("PocketFighter08");
                if (i == 0)
                {
                    PlayerPrefs.SetInt("PocketFighter08", 1);
                }
            }
            else if (sceneNum2 == 18)
            {
                int i = PlayerPrefs.GetInt("PocketFighter09");
                if (i == 0)
                {
                    PlayerPrefs.SetInt("PocketFighter09", 1);
                }
            }
            else if (sceneNum2 == 20)
            {
                int i = PlayerPrefs.GetInt("PocketFighter10");
                if (i == 0)
                {
                    PlayerPrefs.SetInt("PocketFighter10", 1);
                }

            }
            
		}else if(!ifFirstWinFrame && letBeginTime <Time.time){
            // After the wait the controls are hidden; 1.5 s later the player object is
            // deactivated.
            joystick.active = false;
            A.active = false;
            B.active = false;
            quanquan.active = false;

			if(kai1){
				beginTime = Time.time+1.5f;
				kai1 = false;
			}
			if(kai2){
				if(Time.time>beginTime){
					player.active =false;
					kai2=false;
				}	
			}

			// Runs only once the player is hidden. The win banner grows by 0.01 per frame up to
			// 0.09 scale, and the bonuses are worked out once, on the first such frame where the
			// win sound is not playing.
			if (!kai2) {
                if (win.transform.localScale.x < 0.09f)
                {

                    //////
                    if (!Sound_win.isPlaying &&ifWinSound)
                    {
				        Sound_win.Play();

                        if (sceneNum2 == 7||sceneNum2==17)
                        {
                            // Endless stages pay 3 per second survived, so 700 s gives 2100.
                            timeBonusPlus = myTime * 3;
                        }
                        else
                        {
                            
                            // Timed stages scale the ceiling by the share of time left: stage 1
                            // with 150 of 300 s left gives 18 * 150 / 300 = 9.
                            timeBonusPlus = (float)myTime / (float)totalTime * timeBonusPlus;
                        }
                        
                        
                        // Life bonus scales by the health fraction, so half health on stage 1
                        // gives 0.5 * 18 = 9.
                        lifeBonuesPlus = blood.GetValue() * lifeBonuesPlus;
                        MoneyBonusFloat = timeBonusPlus+lifeBonuesPlus;
                        // Each part is truncated and then raised by one, so 9 and 9 become 10 and
                        // 10 and the player is credited 20.
                        timeBonusInt = (int)timeBonusPlus+1;
                        lifeBonuesInt = (int)lifeBonuesPlus+1;
                        MoneyBounesInt = timeBonusInt + lifeBonuesInt;
                        
                        
                        playerMoney.addMoney(MoneyBounesInt);

                        //////
                        int Temp = sceneNum2 + 1;
                        // Stars are stored per stage under a key numbered from 1, so stage 1 uses
                        // "SceneStar_2".
                        sceneID = "SceneStar_" + Temp;
                        nowstar = PlayerPrefs.GetInt(sceneID);
                        if (sceneNum2 != 7 && sceneNum2 != 17)
                        {
                            // Stars compare the unrounded bonus with quarters of the ceiling.
                            // Stage 1 with 18 of 36: not below 9 and not below 18, but at most 27,
                            // so 2 stars. A stored count is only ever raised, never lowered.
                            if (MoneyBonusFloat < totalBounes / 4)
                            {
                                BadgeNum = 0;
                            }
                            else if (MoneyBonusFloat < totalBounes * 2 / 4)
                            {

                                BadgeNum = 1;
                                if (BadgeNum > nowstar)
                                {
                                    PlayerPrefs.SetInt(sceneID, BadgeNum);
                                }
                            }
                            else if (MoneyBonusFloat <= totalBounes * 3 / 4)
                            {
                                BadgeNum = 2;
                                if (BadgeNum > nowstar)
                                {
                                    PlayerPrefs.SetInt(sceneID, BadgeNum);
                                }
                            }
                            else
                            {

                                BadgeNum = 3;
                                if (BadgeNum > nowstar)
                                {
                                    PlayerPrefs.SetInt(sceneID, BadgeNum);
                                }
                            }
                        }
                        else
                        {
                            // Endless stages rate by seconds survived: up to 600 gives 0, up to
                            // 1800 gives 1, up to 3600 gives 2, beyond that 3. Each tier above 0
                            // also unlocks its own achievement once and sets the marker shown on
                            // the end screen.
                            if (myTime <= 600)
                            {
                                BadgeNum = 0;
                            }
                            else if (myTime <= 1800)
                            {
                                BadgeNum = 1;
                                if ((PlayerPrefs.GetInt("PocketFighter12")) != 1)
                                {
                                    PlayerPrefs.SetInt("PocketFighter12", 1);
                                    achievementText = "Unlock 'Hard to kill' achievements.";
                                    x1 = GameObject.Find("x12");
                                }
                                if (BadgeNum > nowstar)
                                {
                                    PlayerPrefs.SetInt(sceneID, BadgeNum);
                                }
                            }
                            else if (myTime <= 3600)
                            {
                                BadgeNum = 2;
                                if ((PlayerPrefs.GetInt("PocketFighter13")) != 1)
                                {
                                    PlayerPrefs.SetInt("PocketFighter13", 1);
                                    achievementText = "Unlock 'Tough nut' achievements.";
                                    x1 = GameObject.Find("x13");
                                }
                                if (BadgeNum > nowstar)
                                {
                                    PlayerPrefs.SetInt(sceneID, BadgeNum);
                                }
                            }
                            else
                            {
                                BadgeNum = 3;
                                if ((PlayerPrefs.GetInt("PocketFighter14")) != 1)
                                {
                                    PlayerPrefs.SetInt("PocketFighter14", 1);
                                    achievementText = "Unlock 'Last Respects' achievements.";
                                    x1 = GameObject.Find("x14");
                                }
                                if (BadgeNum > nowstar)
                                {
                                    PlayerPrefs.SetInt(sceneID, BadgeNum);
                                }
                            }
                        }

                        //////
						ifWinSound=false;
					}

                    // One banner growth step per frame until the scale check above fails.
                    win.transform.localScale += new Vector3(0.01f, 0.01f, 0);
                }
                else
                {
					
                    if (timeBonusInt == 0)
                    {
                        TimeBonusText.Text = "0";
                    }
                    // Time tally: while the clock or the counter still has some left, the counter
                    // climbs by 100, 50, 10 or 1 per frame toward timeBonusInt and drops a coin at
                    // the time label on each step.
                    if (myTime > 0 || timeBonusInt - timeNow > 0)
                    {

						if(!Sound_moneyJump.isPlaying)
							Sound_moneyJump.Play();
                        if (timeBonusInt - timeNow >= 100)
                        {
                            timeNow = timeNow + 100;
                            TimeBonusText.Text = timeNow.ToString();
							DropCoin(2,TimeBonusPosition);
                        }
                        else if (timeBonusInt - timeNow >= 50)
                        {
                            timeNow = timeNow + 50;
                            TimeBonusText.Text = timeNow.ToString();
							DropCoin(2,TimeBonusPosition);
                        }
                        else if (timeBonusInt - timeNow >= 10)
                        {
                            timeNow = timeNow + 10;
                            TimeBonusText.Text = timeNow.ToString();
							DropCoin(2,TimeBonusPosition);
                        }
                        else if (timeBonusInt - timeNow >= 1)
                        {
                            
                            timeNow = timeNow + 1;
                            TimeBonusText.Text = timeNow.ToString();
							DropCoin(2,TimeBonusPosition);
                        }

                        if (myTime > 0)
                        {
							// The clock drains three seconds per frame and stops at zero.
							if(myTime>=2){
								
								myTime = myTime - 2;
							}else{
								myTime = myTime-1;
							}
							if(myTime>0)
								myTime = myTime-1;
							
                            // Same mm:ss formatting as in Awake.
                            int Tminut = myTime / 60;
                            int Tsecond = myTime % 60;
                            if (Tsecond >= 10 && Tminut >= 10)
                            {
                                myTimeText.Text = Tminut + ":" + Tsecond;
                            }
                            else if (Tsecond >= 10 && Tminut < 10)
                            {
                                myTimeText.Text = "0" + Tminut + ":" + Tsecond;
                            }
                            else if (Tsecond < 10 && Tminut >= 10)
                            {
                                myTimeText.Text = Tminut + ":0" + Tsecond;
                            }
                            else if (Tsecond < 10 && Tminut < 10)
                            {
                                myTimeText.Text = "0" + Tminut + ":0" + Tsecond;
                            }
                        }


                    }
                    else
                    {

                        if (lifeBonuesInt == 0)
                        {
                            LifeBonusText.Text = "0";
                        }
                        // After the time tally, health drains by 0.1 per frame while the life
                        // counter climbs in steps of 100, 10 or 1.
                        if (blood.GetValue() > 0 || lifeBonuesInt - lifeNow > 0)
                        {

							if(!Sound_moneyJump.isPlaying)
								Sound_moneyJump.Play();
                            // About ten frames drain full health.
                            if (blood.GetValue() > 0)
                            {
                                blood.SetValue(blood.GetValue() - 0.1f);
                            }
                            if (lifeBonuesInt - lifeNow > 0)
                            {
                                if (lifeBonuesInt - lifeNow >= 100)
                                {
                                    lifeNow = lifeNow + 100;
                                    LifeBonusText.Text = lifeNow.ToString();
									DropCoin(2,LifeBonusPosition);
                                }
                                else if (lifeBonuesInt - lifeNow >= 10)
                                {
                                    lifeNow = lifeNow + 10;
                                    LifeBonusText.Text = lifeNow.ToString();
									DropCoin(2,LifeBonusPosition);
                                }
                                else if (lifeBonuesInt - lifeNow >= 1)
                                {
                                    lifeNow = lifeNow + 1;
                                    LifeBonusText.Text = lifeNow.ToString();
									DropCoin(2,LifeBonusPosition);
                                }
                            }
                        }
                        else
                        {


                            // Final stage, once the life tally is done: the stage's achievement
                            // marker is attached to the panel once and the panel slides in.
                            if (x1 && ifbeginAchievement)
                            {
                                x1.transform.parent = Achievement.transform;
                                x1.transform.localPosition = x1Position;
                                beginAchievement = true;
                                ifbeginAchievement = false;
                                
                            }
                            
                            if (ifContione)
                            {
                                // Continue, share and the half-dark overlay appear together once,
                                // along with the ad request.
                                if ((!continus.active))
                                {
                                    continus.active = true;
                                }
                                
                                fadeHalf.active = true;
                                share.active = true;
                                shareMonryGB.active = true;
                                
                                ifContione = false;

                                PlayHavenManager.instance.ContentRequest("dead");
                               
                            }
                            if (MoneyBounesInt == 0)
                            {
                                MoneyBonusText.Text = "0";
                            }
                            if (!Sound_moneyJump.isPlaying)
                                Sound_moneyJump.Play();
                            // Money counter climbs by 1000, 100, 10 or 1 per frame. The badge
                            // branches sit at the end of the same chain, so they only show once
                            // the counter has reached MoneyBounesInt, and with 0 stars none show.
                            if (MoneyBounesInt - MoneyNow >= 1000)
                            {
                                MoneyNow = MoneyNow + 1000;
                                MoneyBonusText.Text = MoneyNow.ToString();

                            }
                            else if (MoneyBounesInt - MoneyNow >= 100)
                            {
                                MoneyNow = MoneyNow + 100;
                                MoneyBonusText.Text = MoneyNow.ToString();

                            }
                            else if (MoneyBounesInt - MoneyNow >= 10)
                            {
                                MoneyNow = MoneyNow + 10;
                                MoneyBonusText.Text = MoneyNow.ToString();

                            }
                            else if (MoneyBounesInt - MoneyNow >= 1)
                            {
                                MoneyNow = MoneyNow + 1;
                                MoneyBonusText.Text = MoneyNow.ToString();

                            }
                            else if (BadgeNum == 1)
                            {

                                Badge1.active = true;

                                
                            }
                            else if (BadgeNum == 2)
                            {
                                Badge1.active = true;
                                Badge2.active = true;

                            }
                            else if (BadgeNum == 3)
                            {

                                Badge1.active = true;
                                Badge2.active = true;
                                Badge3.active = true;

                            }
                        }
                    }
                }
			}
		
			// Stops the tally sound once the money total has finished climbing; the branches above
			// keep it playing until then.
			if (MoneyNow >= MoneyBounesInt)
				Sound_moneyJump.Stop();
		}
        
    }
    else if (beginTimeText)
        {
			
			// sceneNum is 5 only on stage 5; its clock counts down one per second, and reaching
			// zero wins the stage.
			if (sceneNum == 5){
				if(myTime>0){

					if(Time.time>nowTime){
						myTime = myTime-1;
						int Tminut = myTime/60;
						int Tsecond = myTime%60;
						if(Tsecond>=10&&Tminut >=10){
							myTimeText.Text = Tminut+":"+Tsecond;
						}else if(Tsecond>=10&&Tminut<10){
							myTimeText.Text = "0"+Tminut+":"+Tsecond;
						}else if(Tsecond<10&&Tminut>=10){
							myTimeText.Text = Tminut+":0"+Tsecond;
						}else if(Tsecond<10&&Tminut<10){
							myTimeText.Text ="0"+Tminut+":0"+Tsecond;
						}
						
						// Time.time stops while timeScale is 0, so the clock does not tick during
						// a pause.
						nowTime = Time.time+1;
					}
					
				}else{
					Win();
				}
			}    else if(sceneNum2 == 7||sceneNum2==17){
                // Endless stages count up one per second with no upper limit.
                if (Time.time > nowTime)
                {
                    myTime = myTime + 1;
                    int Tminut = myTime / 60;
                    int Tsecond = myTime % 60;
                    if (Tsecond >= 10)
                    {

                        if (Tminut >= 10)
                        {
                            myTimeText.Text = Tminut + ":" + Tsecond;
                        }
                        else
                        {
                            myTimeText.Text = "0" + Tminut + ":" + Tsecond;
                        }
                    }
                    else
                    {
                        if (Tminut >= 10)
                        {
                            myTimeText.Text = Tminut + ":0" + Tsecond;
                        }
                        else
                        {
                            myTimeText.Text = "0" + Tminut + ":0" + Tsecond;
                        }
                    }
                    
                    nowTime = Time.time + 1;
                }
            }
            else{
				
				// Other stages count down and stop at zero; reaching zero triggers nothing here.
				if(myTime>0){
					
					if(Time.time>nowTime){
						myTime = myTime-1;
						int Tminut = myTime/60;
						int Tsecond = myTime%60;
						if(Tsecond>=10&&Tminut >=10){
							myTimeText.Text = Tminut+":"+Tsecond;
						}else if(Tsecond>=10&&Tminut<10){
							myTimeText.Text = "0"+Tminut+":"+Tsecond;
						}else if(Tsecond<10&&Tminut>=10){
							myTimeText.Text = Tminut+":0"+Tsecond;
						}else if(Tsecond<10&&Tminut<10){
							myTimeText.Text ="0"+Tminut+":0"+Tsecond;
						}
						
						nowTime = Time.time+1;
					}
					
				}
			}
        }

    }
	
	/// <summary>
	/// Safe to call any number of times per frame: the on-screen target moves at once, and the
	/// saved total is credited in bulk on the next Update.
	/// </summary>
	public static void PlusMoney(int money){
		changeTotalMoney += money;
		addMoney += money;
		ifAddMoney = true;
	}

	/// <summary>
	/// Sets up a coin burst for Update to spawn. The value is drawn from level² / 4 + 1 plus or
	/// minus (level - 1) / 2, in integer maths, with the upper end exclusive: level 2 always gives
	/// 2, and level 4 gives 4 or 5. A new call replaces any value, position and rotation still
	/// pending.
	/// </summary>
	public static void DropCoin(int level,Vector3 myPosition){
		Vector3 rotationPlus = new Vector3 (0, 2.5f, 0);
		int minsSize = level * level/4+1-(level-1)/2;
		int maxSize = level*level/4+1+(level-1)/2;
		nowMoney = UnityEngine.Random.Range(minsSize,maxSize);
		coinPosition = rotationPlus+myPosition;
		int rotationy = UnityEngine.Random.Range (0, 360);
		int rotationx = UnityEngine.Random.Range (0, 360);
		int rotationz = UnityEngine.Random.Range (0, 360);
		myRotation = new Vector3 (rotationy, rotationx, rotationz);
		
	}
    /// <summary>
    /// Pauses by setting timeScale to 0. Update keeps running, so touches still reach the resume
    /// and quit buttons, while the clock and every deltaTime-driven fade stop.
    /// </summary>
    private void StopGame()
    {
        button_resume.active = true;
        button_quit.active = true;
        timeBar.active = false;
        fadeHalf.active = true;
        joystick.active = false;
		A.active = false;
		B.active = false;
		quanquan.active=false;
        Time.timeScale = 0;

        if(jiantouO)
        {
            jiatouScript.SetFalse();
        }
        if (sceneNum2 == 1)
        {
            say1.active = false;
            
        }
    }

    /// <summary>
    /// Undoes StopGame: the controls and pause bar come back, and time runs again.
    /// </summary>
    private void ResumeGame()
    {
        button_resume.active = false;
        button_quit.active = false;
        timeBar.active = true;
        fadeHalf.active = false;
        joystick.active = true;
		A.active = true;
		B.active = true;
		quanquan.active =true;
        Time.timeScale = 1;

        if (jiantouO)
        {
            jiatouScript.SetTrue();
        }
    }

    /// <summary>
    /// Clears the pause overlay and controls, and restores the time scale so the quit fade can
    /// advance.
    /// </summary>
    private void ExitGame()
    {
        Time.timeScale = 1;
        button_resume.active = false;
        button_quit.active = false;
        fadeHalf.active = false;
        joystick.active = false;
		A.active = false;
		B.active = false;
		quanquan.active=false;
        if(jiantouO)
        {
            jiatouScript.SetFalse();
        }
        if (sceneNum2 == 1)
        {
            say1.active = false;
            
        }
    }
	
	/// <summary>
	/// Plays the coin pickup sound from the source found in Awake.
	/// </summary>
	public static void PlayEatCoin(){
		sound_coinPlay.Play ();
	}
	
	/// <summary>
	/// Plays the coin drop sound from the source found in Awake.
	/// </summary>
	public static void PlayDropCoin(){
		sound_DropcoinPlay.Play ();
	}
	
}
