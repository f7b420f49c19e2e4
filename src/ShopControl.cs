/*
 * Runs a Unity shop and character-select screen with three playable characters, their equipment
 * rows, a weapon shop and bag, a skill list, a tutorial overlay and achievement popups. Tap
 * handlers such as TapShopWeapon fill one shared info box and store the tapped object and its
 * numeric ID in whichButton and whichButtonID. Buy, Sell, Equip and Remove then act on that stored
 * selection through ItemManager and PlayerDataManager, moving the item's GameObject between bag
 * containers, equipment rows and the shop. Update drives every timed effect: the rolling money
 * counter, camera pans, the half-second character swap, button scaling, the achievement slide and
 * the scene fade. Tutorial step, bought skills, unlocks, chosen character and earned achievements
 * live in PlayerPrefs, and Awake and Start rebuild the screen from them.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Threading;

public class ShopControl : MonoBehaviour {
    /// <summary>
    /// Filled from player.expPer() each time InitText runs.
    /// </summary>
    public UIProgressBar expbar; 
    /// <summary>
    /// Static signal written by setFlush. -1 means nothing is pending. Update treats 0 and 2 as
    /// closing the purchase overlay, and 1 as closing it and also reloading the money target, and
    /// resets the value to -1 in those cases. Any other value is left as it is.
    /// </summary>
    public static int flush = -1;
    private string uuid; 
    private string device_type;
    private string username;
    private string uuidzenrorenMD5;
	
	public AudioSource cashSuccess;
	public AudioSource cashError;
	public AudioSource equipSuccess;
	public AudioSource tapSound;
	/// <summary>
	/// Set in Awake to this component, so static code can reach the ShopControl that woke most
	/// recently.
	/// </summary>
	public static ShopControl shopControlScript;
	public GameObject playerOneIcon;
	public GameObject playerTwoIcon;
	public GameObject playerThreeIcon;
	/// <summary>
	/// Character whose model, row and stats are shown, 1 to 3. It changes as soon as a SetPlayer
	/// handler starts a swap, while lastPlayerID changes only in SelectPlayer.
	/// </summary>
	private int whichPlayerID;
	public SpriteText myMoney;
	public GameObject playerNikeIcon;
	/// <summary>
	/// Character chosen for play, saved under lastPlayerID. It sets where playerNikeIcon sits and
	/// which player type ToGame loads. A missing key reads as 0.
	/// </summary>
	private int lastPlayerID;
	public GameObject weaponChoseIcon;
	public GameObject moneyChoseIcon;
	/// <summary>
	/// During a swap fromPlayer slides out and toPlayer slides in. When the swap ends, Update makes
	/// toPlayer the new fromPlayer.
	/// </summary>
	private GameObject fromPlayer;
	private GameObject toPlayer;
	public GameObject depthMask;
	private Vector3 directionFromTo;
	/// <summary>
	/// Length of the current swap path. Update moves by distance*speed per second, so with speed 2
	/// the 0.5 s swap window covers about one full path; a 600-unit path moves at 1200 units per
	/// second.
	/// </summary>
	private float distance;
	private float speed;
	private Vector3 directionFromToNor;
	/// <summary>
	/// Local positions for playerNikeIcon when character 1, 2 or 3 is the chosen one. Start and
	/// SelectPlayer use them.
	/// </summary>
	private Vector3 nike1 = new Vector3(-90.6f,-15.1f,449.3f);
	private Vector3 nike2 = new Vector3(1.96f,-15.1f,449.3f);
	private Vector3 nike3 = new Vector3(100.0f,-15.1f,449.3f);
	
	private float diaologDepthMaskTime = -1; // -1 表示不动
	/// <summary>
	/// A swap sets this to Time.time + 0.5. Update moves the models while Time.time is below it,
	/// then runs the end-of-swap work for the following half second.
	/// </summary>
	private float nowTime = -1; // -1 表示不动
	/// <summary>
	/// Stage position for the shown character and off-stage position for the other two.
	/// InitPlayerDisapper puts each model on one or the other.
	/// </summary>
	private Vector3 fromPlayerPosition = new Vector3(-202.6f,-175.0f,782.0f);
	private Vector3 toPlayerPosition = new Vector3(-800.0f,-175.0f,850.0f);
	
	public GameObject zhuangbei1;
	public GameObject zhuangbei2;
	public GameObject zhuangbei3;
	
	/// <summary>
	/// Local positions for the equipment rows zhuangbei1 to 3. The shown character's row sits at
	/// From and the others sit at To.
	/// </summary>
	private Vector3 zhuangbeiPositionFrom = new Vector3(16.0f,390.0f,-187.0f);
	private Vector3 zhuangbeiPositionTo = new Vector3(16.0f,956.0f,-187.0f);
	
	private Vector3 directionFromTo1;
	private float distance1;
	private Vector3 directionFromToNor1;
	private GameObject fromZhuangbei;
	private GameObject toZhuangbei;
	
	
	public GameObject weaponShop1;
	public GameObject weaponShop2;
	public GameObject weaponShop3;
	
	/// <summary>
	/// Same From/To layout for the three per-character shop panels.
	/// </summary>
	private Vector3 weaponShopPositionFrom = new Vector3(24f,-57f,-165f);
	private Vector3 weaponShopPositionTo = new Vector3(10.6f,937.0f,-165.0f);
	/// <summary>
	/// Pan flags read by Update. ToHuman and ToShop each set one flag and clear the other, and each
	/// flag clears itself when the camera reaches its end position.
	/// </summary>
	private bool ifToHuman;
	private bool ifToShop;
	
	/// <summary>
	/// Set to false while the camera pans. ToHuman and ToShop return early while it is false, so a
	/// second pan cannot start partway through the first.
	/// </summary>
	private bool ifButton = true;
	
	/// <summary>
	/// Last tapped item object. Update keeps the choose icons on it, and Sell, Remove and Equip
	/// move this object.
	/// </summary>
	private GameObject whichButton;
	private UIListItemContainer myContainer;
	/// <summary>
	/// Amount shown in myMoney. Update steps it toward changeTotalMoney, which is the real target
	/// reloaded from player.getMoney() after each change, so balance changes roll instead of
	/// jumping.
	/// </summary>
	private int totalMoney;
	private int changeTotalMoney;
	
	

	/// <summary>
	/// Numeric ID parsed from the tapped button's name. NotNeedMoney overwrites it with a coin pack
	/// ID, 40001 to 40004, so a following Buy targets that pack.
	/// </summary>
	private int whichButtonID;
	public SpriteText weaponName;
	public SpriteText weaponIntroduce;
	public SpriteText weaponMoney;
	public SpriteText weaponProperty1;
	public SpriteText weaponProperty2;
	public SpriteText weaponProperty3;
	/// <summary>
	/// Set to false while a character swap is moving. The SetPlayer handlers still fill the info
	/// box, but they return before starting another swap.
	/// </summary>
	private bool ifButton2 = true;
	public GameObject cameraGameObject;
	
	public GameObject buyButton;
	public GameObject sellButton;
	public GameObject equipButton;
	public GameObject removeEquipButton;
	public GameObject selectButton;
	public GameObject unLockButton;
	
	public GameObject toHumanButton;
	public GameObject toShopButton;
	
	public GameObject introduceBox;
	
	public GameObject icon_Attack;
	public GameObject icon_Defend;
	public GameObject icon_Blood;
	public GameObject icon_Speed;
	public GameObject icon_Mana;
	public GameObject Money_Icon;
	
	public GameObject playerOneButton;
	public GameObject playerTwoButton;
	public GameObject playerThreeButton;
	
	/// <summary>
	/// Normal and enlarged scales for the three character buttons. The selected button grows toward
	/// 1.2 while the others shrink toward 1.
	/// </summary>
	private Vector3 iconScale1 = new Vector3(1.0f,1.0f,1.0f);
	private Vector3 iconScale2 = new Vector3(1.2f,1.2f,1.2f);
	
	public GameObject playerOne;
	public GameObject playerTwo;
	public GameObject playerThree;
	public SpriteText playerLevel;
    public SpriteText playerHealth;
    public SpriteText playerMana;
    public SpriteText playerAttack;
    public SpriteText playerDefend;
    public SpriteText playerSpeed; 
	
	/// <summary>
	/// At most one of these is set at a time. Update rescales the buttons every frame until the
	/// chosen button reaches 1.2.
	/// </summary>
	private bool ifChangePlayerOneIcon;
	private bool ifChangePlayerTwoIcon;
	private bool ifChangePlayerThreeIcon;
	
	/// <summary>
	/// Large item picture, named ID_d, shown in the info box. It is kept so it can be hidden when
	/// another item is tapped or the box closes.
	/// </summary>
	private GameObject lastDiaologeWeaponIcon;
	
	/// <summary>
	/// Local positions of the four cells in an equipment row, picked by the column number that
	/// Init, Equip and Remove compute from a slot index.
	/// </summary>
	private Vector3 zhuangbeiPosition1 = new Vector3(-166.0f,7.4f,-3.0f);
	private Vector3 zhuangbeiPosition2 = new Vector3(-55.7f,7.4f,-3.0f);
	private Vector3 zhuangbeiPosition3 = new Vector3(53.5f,7.4f,-3.0f);
	private Vector3 zhuangbeiPosition4 = new Vector3(163.7f,7.4f,-3.0f);
	//--------------------------------skill
	public GameObject AA;
	public GameObject AAA;
	public GameObject AAAB;
	public GameObject BB;
	public GameObject BBB;
	public GameObject AB;
	
	//------------------------------end-
	private Vector3 bagPosition1 = new Vector3(-154.0f,24.0f,-10.0f);
	/// <summary>
	/// Local positions of the four cells in one bag container (BagContain0, BagContain1 and so on),
	/// picked by slot % 4 + 1.
	/// </summary>
	private Vector3 bagPosition2 = new Vector3(-54.0f,24.0f,-10.0f);
	private Vector3 bagPosition3 = new Vector3(46.5f,24.0f,-10.0f);
	private Vector3 bagPosition4 = new Vector3(147.0f,24.0f,-10.0f);
	/// <summary>
	/// Every object tagged shopweapon, found once in Awake. A shop copy named ID_Shop is pushed
	/// along z by hideShift when its item is owned, and pulled back when the item is sold.
	/// </summary>
	private GameObject[] shopweapons;
	
	private ItemManager item_manager;
	private PlayerDataManager player;
	private Item myItem;
	
	/// <summary>
	/// Keeps the choose icons 150 units in front of the tapped item on z.
	/// </summary>
	private Vector3 choseIconOffset = new Vector3(0.0f,0.0f,-150.0f);
	/// <summary>
	/// Z offset added to hide shop copies and skill locks, and subtracted in Sell to bring a shop
	/// copy back.
	/// </summary>
	private Vector3 hideShift = new Vector3(0.0f,0.0f,4.0f);
	/// <summary>
	/// Z offset subtracted from a bought skill's buy button in InitSkill.
	/// </summary>
	private Vector3 buyButtonShift = new Vector3(0.0f,0.0f,15.0f);
	
	private bool ifInitPlayer = true;
	
	/// <summary>
	/// Positions for the not-enough-money box: position1 for item and skill purchases, position2
	/// for unlocking a character.
	/// </summary>
	private Vector3 position1 = new Vector3(465.5f,17.3f,290.0f);
	private Vector3 position2 = new Vector3(31.3f,17.3f,290.0f);
	
	//------------weapon
	public GameObject playerOneWeapon0;
	/// <summary>
	/// Character one's weapon models. InitPlayerOneWeaponAndSuit shows exactly one of
	/// playerOneWeapon0 to 20, picked from the equipped weapon ID, and never turns on the three
	/// named models after them.
	/// </summary>
	public GameObject playerOneWeapon1; // 爪镰
	public GameObject playerOneWeapon2; // 铁棍
	public GameObject playerOneWeapon3; // 老斧头
	public GameObject playerOneWeapon4; // 铁刀 
	public GameObject playerOneWeapon5; // 小刀
	
	public GameObject playerOneWeapon6; //空心刀
	public GameObject playerOneWeapon7; //手斧
	public GameObject playerOneWeapon8; //锻刀
	public GameObject playerOneWeapon9; //铁锤
	public GameObject playerOneWeapon10;//太阳剑
	public GameObject playerOneWeapon11;//圣光剑
	public GameObject playerOneWeapon12;//军斧
	public GameObject playerOneWeapon13;//灭魂斧
	public GameObject playerOneWeapon14;//战刀
	public GameObject playerOneWeapon15;//邪刀
	public GameObject playerOneWeapon16;//火神斧
	public GameObject playerOneWeapon17;//冰神斧
	public GameObject playerOneWeapon18;//灭魂刀
	public GameObject playerOneWeapon19;//灭世斧
	public GameObject playerOneWeapon20;//灭世刀
	public GameObject playerOneWeaponHaoDao;//不死剑
	public GameObject playerOneWeaponRomo;//毁魔
	public GameObject playerOneWeaponShendan;//恶魔眼
	
	//------------clothes
	public GameObject bodysuit;
	/// <summary>
	/// Character one's body mesh and four suit meshes. InitPlayerOneWeaponAndSuit applies a texture
	/// to the body and to one suit according to the equipped body item.
	/// </summary>
	public GameObject suit1;
	public GameObject suit2;
	public GameObject suit3;
	public GameObject suit4;
	public Texture2D gangsterTexture;
	public Texture2D haidaoTexture;
	public Texture2D luomaTexture;
	public Texture2D shengdanTexture;
	// ------------------ two
	public GameObject twoBodysuit;
	/// <summary>
	/// Textures for character two's body mesh, chosen in InitPlayerTwoSuit.
	/// </summary>
	public Texture2D leeTexture;
	public Texture2D yundongTexture;
	public Texture2D sunwukongTexture;
	public Texture2D doushiTexture;
	
	/// <summary>
	/// Shop panel for the shown character. ToShop turns it on, and the end of a pan back to the
	/// characters turns it off.
	/// </summary>
	private GameObject nowWeaponShop;
	
	public GameObject fadeBox;
	/// <summary>
	/// Set by ToGame. Update then fades fadeBox in and loads sceneID.
	/// </summary>
	private bool ifLoadScene = false;
	/// <summary>
	/// Camera x driven by the pans. It starts at 0 and is snapped to 0 or to x when a pan finishes.
	/// </summary>
	private float xx = 0f;
	
	private int sceneID;
	
	public GameObject loading;
	
	
	public GameObject Lock;
	public GameObject Lock2;
	public GameObject notEnoughMoney;
	public SpriteText notEnoughMoneyTxt1;
	
	public GameObject MoneyBigCoin1;
	public GameObject MoneyBigCoin2;
	public GameObject MoneyBigCoin3;
	public GameObject MoneyBigCoin4;
	// ------------------  togo
	public AudioSource battleSound;
	
	//---------------------teach game
	public GameObject halfBox;
	/// <summary>
	/// Overlay colour at half alpha, set in Awake. The overlay blocks taps while a coin pack
	/// purchase runs.
	/// </summary>
	private Color halfBoxColor;
	
	/// <summary>
	/// Loaded from ifTeach2 in Awake. Only steps up to 4 are ever written back, so steps 5 to 8
	/// last only for the current visit to this screen.
	/// </summary>
	private static int tapNum = 0; // -1 not teach   0 to teach  1 click  .....
	public GameObject jieshao3;
	public GameObject jieshao4;
	public GameObject jieshao5;
	public GameObject tap2;
	public GameObject tap3;
	public GameObject tap4;
	public GameObject tap5;
	public GameObject tap6;
	public GameObject tap7;
	public GameObject tap8;
	public GameObject tap9;
	public GameObject tap10;
	public GameObject tap11;
	public Transform zhao1;
	public Transform wuqi1;
	public Transform wuqi2;
	/// <summary>
	/// Subtracted from a target's position so the tutorial pointer sits near zhao1, wuqi1 or wuqi2
	/// while its step is active.
	/// </summary>
	private Vector3 tapPosition = new Vector3(9.0f,118.0f,1.0f);
	
	public GameObject Iap_txt;
	
	
	/// <summary>
	/// Closes the first tutorial panel, shows the shop pointer and saves step 0. ToShop later moves
	/// step 0 on to 1.
	/// </summary>
	public void Jieshao3()
	{
		jieshao3.SetActiveRecursively(false);
		tap2.SetActiveRecursively(true);
		PlayerPrefs.SetInt("ifTeach2",0);
		tapNum = 0;
	}
	
	/// <summary>
	/// Closes the second panel and saves step 2. Update then keeps tap3 on zhao1, and tapping skill
	/// 10001 moves the tutorial to step 3.
	/// </summary>
	public void Jieshao4()
	{
		jieshao4.SetActiveRecursively(false);
		tap3.SetActiveRecursively(true);
		PlayerPrefs.SetInt("ifTeach2",2);
		tapNum = 2;
	}
	
	/// <summary>
	/// The last panel appears twice. After the equip at step 8 it leads to tap6, which ToHuman
	/// swaps for tap7. Otherwise, after the skill purchase at step 4, it leads to tap8, which
	/// points at the first weapon.
	/// </summary>
	public void Jieshao5()
	{
		jieshao5.SetActiveRecursively(false);
		if(tapNum == 8)
		{
			tap6.SetActiveRecursively(true);
		}
		else
		{
			tap8.SetActiveRecursively(true);
		}
	}
	//--------------------------- teach game
    //------------------------------  Achievement
    float x;
    /// <summary>
    /// Slide flags for the achievement box. Update clears each one when its end position is
    /// reached.
    /// </summary>
    bool beginachevement = false;
    bool endachevement = false;
    public Transform achievementbox;
	public GameObject moneyAchievement;
	public GameObject skillAchievement;
	public GameObject skillAllAchievement;
	public GameObject unlockPlayerAchievement;
	public GameObject vijingAchievement;
	public GameObject marryAchievement;
	public GameObject leegongjiAchievement;
	public GameObject leesuduAchievement;
	public GameObject leejishuAchievement;
    bool shareAddMoney = false;
    public AudioSource chengjiuSound;
	public AudioSource eatCoin;
    public GameObject ShareButton;
    int ifbuydao;
    int achievementID =0;
    string achievementTxt;
    /// <summary>
    /// Per-frame slide step. Update multiplies it by 100, so the box moves 10 units each frame,
    /// regardless of frame time. Sliding in from x 1000 takes 76 frames to get at or below 245.
    /// </summary>
    private Vector3 achievementboxPlus = new Vector3(0.1f, 0, 0);
    /// <summary>
    /// Info box positions. diaologPosition is used when the camera is on the shop side (x above
    /// 400) and diaologPositionB otherwise. Awake picks the 1 variants.
    /// </summary>
    Vector3 diaologPosition = new Vector3(236.0f,-236f,778.0f);
    Vector3 diaologPosition1 = new Vector3(236.0f,-236f,778.0f);
    Vector3 diaologPosition2 = new Vector3(320.0f,-236f,778.0f);
    Vector3 diaologPositionB = new Vector3(156.0f,-236f,778.0f);
    Vector3 diaologPositionB1 = new Vector3(156.0f,-236f,778.0f);
    Vector3 diaologPositionB2 = new Vector3(135.0f,-236f,778.0f);

    /// <summary>
    /// Camera x at the shop end of a pan. Awake copies it into x, which Update and TapShopWeapon
    /// read.
    /// </summary>
    float x1 = 434.87f;

    float x2 = 404.2f;
    /// <summary>
    /// Restores saved state before Start runs: the tutorial step and its panel, the
    /// half-transparent overlay, bought skills, and player data for the last chosen character.
    /// player.setType and initPlayer must run here, because Start reads money and stats from
    /// player.
    /// </summary>
    void Awake() {
        uuid = PlayerPrefs.GetString("uuid");
        device_type = PlayerPrefs.GetString("device_type");
        username = PlayerPrefs.GetString("username","default");
        uuidzenrorenMD5 = PlayerPrefs.GetString("checksum");
        ifbuydao = PlayerPrefs.GetInt("ifbuydao");


        x = x1;
        diaologPosition = diaologPosition1;
        diaologPositionB = diaologPositionB1;
        useGUILayout = false;
		// ------- teach game
		tapNum = PlayerPrefs.GetInt("ifTeach2");
		
		// A missing ifTeach2 key reads as 0, so a first visit starts at the tap2 pointer rather
		// than the -1 intro panel.
		if(tapNum == -1)
		{
			jieshao3.SetActiveRecursively(true);
		}
		else if (tapNum == 0)
		{
			tap2.SetActiveRecursively(true);
		}
		else if (tapNum == 1)
		{
			jieshao4.SetActiveRecursively(true);
		}
		else if (tapNum == 2)
		{
			tap3.SetActiveRecursively(true);
		}
		else if (tapNum == 3)
		{
			// Step 3 points at the skill buy button inside the info box, so its pointer is shown
			// only when that box is already open.
			if(introduceBox.active)
			{
				tap4.SetActiveRecursively(true);
			}
		}
		else if (tapNum == 4)
		{
			tap5.SetActiveRecursively(true);
		}
		
		// The overlay keeps its material colour but at half alpha, and starts hidden until a coin
		// pack purchase opens it.
		halfBoxColor = halfBox.renderer.material.color;
		halfBoxColor.a = 0.5f;
		halfBox.renderer.material.color = halfBoxColor;
		halfBox.active = false;
		Iap_txt.active = false;

		InitSkill();
		Lock.active = false;
		Lock2.active = false;
		loading.active = false;
		HideDialogBox();
		// Static handle used by code that has no reference to this object.
		shopControlScript = GetComponent<ShopControl>();
		shopweapons = GameObject.FindGameObjectsWithTag("shopweapon");
        // Initial values only. Every SetPlayer swap recomputes distance from the current
        // positions.
        distance = Vector3.Distance(fromPlayerPosition, toPlayerPosition);
        speed = 2f;
		toHumanButton.active = false;
		
		// The fade box starts fully transparent. Update raises its alpha only after ToGame sets
		// ifLoadScene.
		Color colorTemp = fadeBox.renderer.material.color;
		colorTemp.a = 0.0f;
		fadeBox.renderer.material.color = colorTemp;
		// With no saved key this is 0, and InitPlayerDisapper then matches none of its three
		// branches.
		lastPlayerID = PlayerPrefs.GetInt("lastPlayerID");
		item_manager = ItemManager.getItemManager();
		player = PlayerDataManager.getPlayer();
		player.setType(lastPlayerID);
		player.initPlayer();
		whichPlayerID = lastPlayerID;
    }

	/// <summary>
	/// Starts sliding the achievement box out. Update plays chengjiuSound once the box passes x
	/// 1000.
	/// </summary>
	public void endAchievement()
	{
		endachevement = true;
	}
	
	public void share()
	{
		TapjoyAndroid.showOffers();
	}
	
	/// <summary>
	/// Builds the visible screen from the state loaded in Awake. InitText runs before money is
	/// read. Setting changeTotalMoney equal to totalMoney means the counter does not roll when the
	/// screen opens.
	/// </summary>
	void Start () {
        TapjoyAndroid.init("YOUR_TAPJOY_APP_ID",
								 "YOUR_TAPJOY_SECRET_KEY",
								 true);
		
		AdMobAndroid.hideBanner(true);


		PlayHavenManager.instance.ContentRequest("dead");
        // Places the chosen-character marker. Character two's lock state is set up here only when
        // two is the saved choice.
        if (lastPlayerID == 1) {
		   playerNikeIcon.transform.localPosition = nike1;
		} else if (lastPlayerID == 2) {
		   playerNikeIcon.transform.localPosition = nike2;
		   InitPlayerTwoLock();
		} else if (lastPlayerID == 3) {
		   playerNikeIcon.transform.localPosition = nike3;
		}
		HideDialogBox();
        InitText();
        totalMoney = player.getMoney();
        //显示chenji
        if (totalMoney >= 10000000)
        {
            // Money achievement at 10,000,000. Setting PocketFighter15 to 1 the first time means
            // it is shown only once.
            int achieved = PlayerPrefs.GetInt("PocketFighter15");
            if (achieved == 0)
            {
                PlayerPrefs.SetInt("PocketFighter15", 1);
                moneyAchievement.active = true;
                skillAchievement.active = false;
                skillAllAchievement.active = false;
                unlockPlayerAchievement.active = false;
                vijingAchievement.active = false;
                marryAchievement.active = false;
                leegongjiAchievement.active = false;
                leesuduAchievement.active = false;
                leejishuAchievement.active = false;
                achievementID = 15;
                beginachevement = true;
            }
        }
		myMoney.Text = totalMoney.ToString();
		changeTotalMoney = totalMoney;
        InitPlayerOneWeaponAndSuit();
		InitPlayerTwoSuit();
		InitPlayerDisapper();
		Init();
	}
	
	/// <summary>
	/// Snaps to the resting layout for whichPlayerID. That character's model, row and shop go to
	/// their From positions and its model and row are active; the other two go to the To positions
	/// and are hidden. All three shops start inactive. With an ID outside 1 to 3, no branch runs,
	/// and fromPlayer, fromZhuangbei and nowWeaponShop keep their previous values.
	/// </summary>
	private void InitPlayerDisapper() {
		weaponShop1.SetActiveRecursively(false);
		weaponShop2.SetActiveRecursively(false);
		weaponShop3.SetActiveRecursively(false);
		if (whichPlayerID == 1) {
			fromPlayer = playerOne;
			fromZhuangbei = zhuangbei1;
			playerOne.transform.position = fromPlayerPosition;
			playerTwo.transform.position = toPlayerPosition;
			playerThree.transform.position = toPlayerPosition;
			playerOne.active = true;
			playerTwo.active = false;
			playerThree.active = false;
			
			zhuangbei1.transform.localPosition = zhuangbeiPositionFrom;
			zhuangbei2.transform.localPosition = zhuangbeiPositionTo;
			zhuangbei3.transform.localPosition = zhuangbeiPositionTo;
			zhuangbei1.SetActiveRecursively(true);
			zhuangbei2.SetActiveRecursively(false);
			zhuangbei3.SetActiveRecursively(false);
			
			weaponShop1.transform.localPosition = weaponShopPositionFrom;
			weaponShop2.transform.localPosition = weaponShopPositionTo;
			weaponShop3.transform.localPosition = weaponShopPositionTo;
			nowWeaponShop = weaponShop1;
		}else if (whichPlayerID == 2) {
			fromPlayer = playerTwo;
			fromZhuangbei = zhuangbei2;
			playerOne.transform.position = toPlayerPosition;
			playerTwo.transform.position = fromPlayerPosition;
			playerThree.transform.position = toPlayerPosition;
			playerOne.active = false;
			playerTwo.active = true;
			playerThree.active = false;
			
			zhuangbei1.transform.localPosition = zhuangbeiPositionTo;
			zhuangbei2.transform.localPosition = zhuangbeiPositionFrom;
			zhuangbei3.transform.localPosition = zhuangbeiPositionTo;
			zhuangbei1.SetActiveRecursively(false);
			zhuangbei2.SetActiveRecursively(true);
			zhuangbei3.SetActiveRecursively(false);
			
			weaponShop1.transform.localPosition = weaponShopPositionTo;
			weaponShop2.transform.localPosition = weaponShopPositionFrom;
			weaponShop3.transform.localPosition = weaponShopPositionTo;
			nowWeaponShop = weaponShop2;
		}else if (whichPlayerID == 3) {
			fromPlayer = playerThree;
			fromZhuangbei = zhuangbei3;
			playerOne.transform.position = toPlayerPosition;
			playerTwo.transform.position = toPlayerPosition;
			playerThree.transform.position = fromPlayerPosition;
			playerOne.active = false;
			playerTwo.active = false;
			playerThree.active = true;
			
			zhuangbei1.transform.localPosition = zhuangbeiPositionTo;
			zhuangbei2.transform.localPosition = zhuangbeiPositionTo;
			zhuangbei3.transform.localPosition = zhuangbeiPositionFrom;
			zhuangbei1.SetActiveRecursively(false);
			zhuangbei2.SetActiveRecursively(false);
			zhuangbei3.SetActiveRecursively(true);
			weaponShop1.transform.localPosition = weaponShopPositionTo;
			weaponShop2.transform.localPosition = weaponShopPositionTo;
			weaponShop3.transform.localPosition = weaponShopPositionFrom;
			nowWeaponShop = weaponShop3;
		}
	}
	
	/// <summary>
	/// Equip slot 0 holds character one's weapon and slot 1 its body item. Subtracting the base
	/// gives the model index: 10105 gives 5, which shows playerOneWeapon5. An empty slot (-1) gives
	/// -10101, which, like any index outside 1 to 20, shows playerOneWeapon0.
	/// </summary>
	private void InitPlayerOneWeaponAndSuit() {
		int wId = item_manager.getEquip(0)-10100;
		int bodyId = item_manager.getEquip(1) - 10200;
		playerOneWeapon0.active = false;
		playerOneWeapon1.active = false; // 爪镰
		playerOneWeapon2.active = false; // 铁棍
		playerOneWeapon3.active = false; // 老斧头
		playerOneWeapon4.active = false; // 铁刀 
		playerOneWeapon5.active = false; // 小刀
	
		playerOneWeapon6.active = false; //空心刀
		playerOneWeapon7.active = false; //手斧
		playerOneWeapon8.active = false; //锻刀
		playerOneWeapon9.active = false; //铁锤
		playerOneWeapon10.active = false;//太阳剑
		playerOneWeapon11.active = false;//圣光剑
		playerOneWeapon12.active = false;//军斧
		playerOneWeapon13.active = false;//灭魂斧
		playerOneWeapon14.active = false;//战刀
		playerOneWeapon15.active = false;//邪刀
		playerOneWeapon16.active = false;//火神斧
		playerOneWeapon17.active = false;//冰神斧
		
		playerOneWeapon18.active = false;//灭魂刀
		playerOneWeapon19.active = false;//灭世斧
		playerOneWeapon20.active = false;//灭世刀
		playerOneWeaponHaoDao.active = false;//不死剑
		playerOneWeaponRomo.active = false;//毁魔
		playerOneWeaponShendan.active = false;//恶魔眼
		
		suit1.active = false;
		suit2.active = false;
		suit3.active = false;
		suit4.active = false;
		if (wId == 1) {
			playerOneWeapon1.active = true;
		} else if (wId == 2) {
			playerOneWeapon2.active = true;
		} else if (wId == 3) {
			playerOneWeapon3.active = true;
		} else if (wId == 4) {
			playerOneWeapon4.active = true;
		} else if (wId == 5) {
			playerOneWeapon5.active = true;
		} else if (wId == 6) {
			playerOneWeapon6.active = true;
		} else if (wId == 7) {
			playerOneWeapon7.active = true;
		} else if (wId == 8) {
			playerOneWeapon8.active = true;
		} else if (wId == 9) {
			playerOneWeapon9.active = true;
		} else if (wId == 10) {
			playerOneWeapon10.active = true;
		} else if (wId == 11) {
			playerOneWeapon11.active = true;
		} else if (wId == 12) {
			playerOneWeapon12.active = true;
		} else if (wId == 13) {
			playerOneWeapon13.active = true;
		} else if (wId == 14) {
			playerOneWeapon14.active = true;
		} else if (wId == 15) {
			playerOneWeapon15.active = true;
		} else if (wId == 16) {
			playerOneWeapon16.active = true;
		} else if (wId == 17) {
			playerOneWeapon17.active = true;
		} else if (wId == 18) {
			playerOneWeapon18.active = true;
		} else if (wId == 19) {
			playerOneWeapon19.active = true;
		} else if (wId == 20) {
			playerOneWeapon20.active = true;
		} else {
			playerOneWeapon0.active = true;
		}
		
		// Body values 13, 14 and 15 each set one texture on both the body mesh and a matching
		// suit. Every other value, including an empty slot, uses gangsterTexture with suit1.
		if (bodyId == 14) {
			bodysuit.renderer.material.SetTexture("_MainTex", haidaoTexture);
			suit3.active = true;
			suit3.renderer.material.SetTexture("_MainTex", haidaoTexture);
		} else if (bodyId == 15) {
			bodysuit.renderer.material.SetTexture("_MainTex", luomaTexture);
			suit4.active = true;
			suit4.renderer.material.SetTexture("_MainTex", luomaTexture);
		} else if (bodyId == 13) {
			bodysuit.renderer.material.SetTexture("_MainTex", shengdanTexture);
			suit2.active = true;
			suit2.renderer.material.SetTexture("_MainTex", shengdanTexture);
		} else {
			bodysuit.renderer.material.SetTexture("_MainTex", gangsterTexture);
			suit1.active = true;
			suit1.renderer.material.SetTexture("_MainTex", gangsterTexture);
		}
	}
	/// <summary>
	/// Equip slot 5 holds character two's body item. Values below 13, including an empty slot at
	/// -20201, give leeTexture, and 13 to 15 each pick their own texture. Values above 15 leave the
	/// current texture in place.
	/// </summary>
	private void InitPlayerTwoSuit() {
		int bodyId = item_manager.getEquip(5) - 20200;
		if(bodyId<13){
			twoBodysuit.renderer.material.mainTexture = leeTexture;
		}else if(bodyId==13){
			twoBodysuit.renderer.material.mainTexture = sunwukongTexture;
		}else if(bodyId==14){
			twoBodysuit.renderer.material.mainTexture = doushiTexture;
		}else if(bodyId==15){
			twoBodysuit.renderer.material.mainTexture = yundongTexture;
		}
	}
	
	/// <summary>
	/// For each skill saved as bought, shifts its buy button along z and, where a lock object
	/// exists for the next skill in its chain, shifts that lock by hideShift. The chains run 10001
	/// to 10003, 20001 to 20003 and 20004 to 20006, so the last skill of each chain has no lock
	/// after it. This runs in Awake and again after every BuySkill.
	/// </summary>
	private void InitSkill(){
		int skill10001 = PlayerPrefs.GetInt("PlayerOneSkill1");
        if (skill10001 == 1)
        {
		   // An active SkillBuy object must exist for each bought skill, because its lookup is
		   // used directly. A lock may be absent, which is why those lookups are null-checked.
		   GameObject bt10001 = GameObject.Find("SkillBuy10001");
		   bt10001.transform.position -= buyButtonShift;
		   GameObject lock10002 = GameObject.Find("lock10002");
		    if (lock10002 != null)
			{
				lock10002.transform.position += hideShift;
			}
        }
		int skill10002 = PlayerPrefs.GetInt("PlayerOneSkill2");
        if (skill10002 == 1)
        {
			GameObject bt10002 = GameObject.Find("SkillBuy10002");
			bt10002.transform.position -= buyButtonShift;
			GameObject lock10003 = GameObject.Find("lock10003");
		    if (lock10003 != null)
			{
				lock10003.transform.position += hideShift;
			}
        }
		int skill10003 = PlayerPrefs.GetInt("PlayerOneSkill3");
        if (skill10003 == 1)
        {
			GameObject bt10003 = GameObject.Find("SkillBuy10003");
			bt10003.transform.position -= buyButtonShift;
        }
		int skill20001 = PlayerPrefs.GetInt("PlayerTwoSkill1");
        if (skill20001 == 1)
        {
		   GameObject bt20001 = GameObject.Find("SkillBuy20001");
		   bt20001.transform.position -= buyButtonShift;
		   GameObject lock20002 = GameObject.Find("lock20002");
		    if (lock20002 != null)
			{
				lock20002.transform.position += hideShift;
			}
        }
		int skill20002 = PlayerPrefs.GetInt("PlayerTwoSkill2");
        if (skill20002 == 1)
        {
			GameObject bt20002 = GameObject.Find("SkillBuy20002");
			bt20002.transform.position -= buyButtonShift;
			GameObject lock20003 = GameObject.Find("lock20003");
		    if (lock20003 != null)
			{
				lock20003.transform.position += hideShift;
			}
        }
		int skill20003 = PlayerPrefs.GetInt("PlayerTwoSkill3");
        if (skill20003 == 1)
        {
			GameObject bt20003 = GameObject.Find("SkillBuy20003");
			bt20003.transform.position -= buyButtonShift;
        }
		int skill20004 = PlayerPrefs.GetInt("PlayerTwoSkill4");
        if (skill20004 == 1)
        {
			GameObject bt20004 = GameObject.Find("SkillBuy20004");
			bt20004.transform.position -= buyButtonShift;
			GameObject lock20005 = GameObject.Find("lock20005");
		    if (lock20005 != null)
			{
				lock20005.transform.position += hideShift;
			}
        }
		int skill20005 = PlayerPrefs.GetInt("PlayerTwoSkill5");
        if (skill20005 == 1)
        {
			GameObject bt20005 = GameObject.Find("SkillBuy20005");
			bt20005.transform.position -= buyButtonShift;
			GameObject lock20006 = GameObject.Find("lock20006");
		    if (lock20006 != null)
			{
				lock20006.transform.position += hideShift;
			}
        }
		int skill20006 = PlayerPrefs.GetInt("PlayerTwoSkill6");
        if (skill20006 == 1)
        {
			GameObject bt20006 = GameObject.Find("SkillBuy20006");
			bt20006.transform.position -= buyButtonShift;
        }
		//-------------skillall
        
        if (skill10001 + skill10002 + skill10003 + skill20001 + skill20002 + skill20003 + skill20004 + skill20005 + skill20006 >= 9)
        {
            // BuySkill writes each flag as 0 or 1, so the sum reaches 9 only when all nine skills
            // are bought. That earns achievement 22 once.
            if (PlayerPrefs.GetInt("PocketFighter22") != 1)
            {
                PlayerPrefs.SetInt("PocketFighter22", 1);
                moneyAchievement.active = false;
                skillAchievement.active = false;
                skillAllAchievement.active = true;
                unlockPlayerAchievement.active = false;
                vijingAchievement.active = false;
                marryAchievement.active = false;
                leegongjiAchievement.active =false;
                leesuduAchievement.active = false;
                leejishuAchievement.active =false;
                achievementID = 22;
                beginachevement = true;
            }
        }
	}
	/// <summary>
	/// Places item objects when the screen loads. It first fills the twelve equipment slots and
	/// then the twelve bag cells. Each item is found by the name ID_Bag, and its shop copy ID_Shop
	/// is hidden with hideShift. Empty slots (-1) are skipped.
	/// </summary>
	private void Init() {
		for (int z = 0; z < 12; z++) {
			int ztId = item_manager.getEquip(z);
			if (ztId == -1) {
				continue;
			}
			GameObject weapon = GameObject.Find(ztId+"_Bag");
			int x,y;
			// Four slots go to a row. Slot 5 gives Zhuangbei2, cell 2. Slot 0 gives Zhuangbei1,
			// cell 1, which is the same as the general formula.
			if (z == 0) {
				x = 1;
				y = 1;
			} else {
				x = z / 4 + 1;
				y = z % 4 + 1;
			}
			// If the row object is missing or inactive, the item keeps its current parent but
			// still gets the cell position.
			GameObject zhuangbei =  GameObject.Find("Zhuangbei"+x);

			if(zhuangbei!=null){
				weapon.transform.parent = zhuangbei.transform ;
			}
			
			if(y == 1) {
				weapon.transform.localPosition = zhuangbeiPosition1;
			}else if(y == 2) {
				weapon.transform.localPosition = zhuangbeiPosition2;
			}else if(y == 3) {
				weapon.transform.localPosition = zhuangbeiPosition3;
			}else if (y == 4) {
				weapon.transform.localPosition = zhuangbeiPosition4;
			}
			foreach(GameObject go in shopweapons) {
				if (go.name == ztId+"_Shop") {
					go.transform.localPosition = go.transform.localPosition + hideShift;
				}
			}
		}
		for (int z = 0; z < 12; z++) {
			int ztId = item_manager.getBagItemId(z);
			if (ztId == -1) {
				continue;
			}
			GameObject weapon = GameObject.Find(ztId+"_Bag");
			foreach(GameObject go in shopweapons) {
				if (go.name == ztId+"_Shop") {
					go.transform.localPosition = go.transform.localPosition + hideShift;
				}
			}
			int w,y;
			// The zero case tests the item ID, not the slot. For any other item, slot 6 gives
			// BagContain1 and cell 3 (bagPosition3).
			if (ztId == 0) {
				w = 0;
				y = 1;
			} else {
				w = z / 4;
				y = z % 4 + 1;
			}
			GameObject bag = GameObject.Find("BagContain"+w);
			// The item is registered with the bag's list container before it is reparented and
			// positioned inside it.
			myContainer = bag.GetComponent("UIListItemContainer") as UIListItemContainer;
			myContainer.AddChild(weapon);
			
			weapon.transform.parent = bag.transform ;
                
			if(y == 1) {
				weapon.transform.localPosition = bagPosition1;
			}else if(y == 2) {
				weapon.transform.localPosition = bagPosition2;
			}else if(y == 3) {
				weapon.transform.localPosition = bagPosition3;
			}else if (y == 4) {
				weapon.transform.localPosition = bagPosition4;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
        
        // Slides the achievement box in by 10 units a frame until its x is at or below 245,
        // showing the share button along the way.
        if (beginachevement)
        {
            if (achievementbox.localPosition.x > 245)
            {
                achievementbox.localPosition -= achievementboxPlus * 100;
                ShareButton.active = true;
                shareAddMoney = true;
            }
            else
            {
                beginachevement = false;
            }
        }
        // Slides the box out by 10 units a frame until x reaches 1000, then plays the achievement
        // sound once and stops.
        if (endachevement)
        {
            if (achievementbox.localPosition.x < 1000)
            {
                achievementbox.localPosition += achievementboxPlus * 100;
                shareAddMoney = false;
            }
            else
            {
                chengjiuSound.Play();
                endachevement = false;
            }
        }
		// Each pointer follows its target only while its tutorial step is current and the pointer
		// is visible.
		if (tapNum == 2 && tap3.active == true)
		{
			tap3.transform.position = zhao1.position - tapPosition;
		}
		if (tapNum == 4 && tap8.active == true)
		{
			tap8.transform.position = wuqi1.position - tapPosition;
		}
		if (tapNum == 6 && tap10.active == true)
		{
			tap10.transform.position = wuqi2.position - tapPosition;
		}
		
		// Closes the purchase overlay once setFlush has reported a result. Its collider is
		// disabled so taps reach the screen again.
		if (flush != -1)
		{
			if (flush == 0 || flush == 2)
			{
				halfBox.collider.enabled = false;
				halfBox.active =false;
				Iap_txt.active = false;
				flush = -1;
			}
			else if (flush == 1)
			{
				// Result 1 reloads the target from player data, so the counter then rolls up to
				// the new balance.
				changeTotalMoney = player.getMoney();
				halfBox.collider.enabled = false;
				halfBox.active =false;
				Iap_txt.active = false;
				flush = -1;
			}
		}
		
		// Keeps both choose icons on the tapped item, which may move inside a scrolling bag.
		if (whichButton) {
			weaponChoseIcon.transform.position = whichButton.transform.position + choseIconOffset;
			moneyChoseIcon.transform.position = whichButton.transform.position + choseIconOffset;
		}
		// Rolls the counter up by the largest step of 10000, 1000, 100, 10 or 1 that does not pass
		// the target. Going from 0 to 12345 takes 15 frames: 10000, 11000, 12000, 12100, 12200,
		// 12300, 12310 and so on, up to 12345.
		if (changeTotalMoney > totalMoney) {
			if (changeTotalMoney - totalMoney >= 10000) {
				totalMoney = totalMoney + 10000;	
			} else if (changeTotalMoney - totalMoney >= 1000){
				totalMoney = totalMoney + 1000;
			} else if (changeTotalMoney - totalMoney >= 100){
				totalMoney = totalMoney + 100;
			} else if (changeTotalMoney - totalMoney >= 10){
				totalMoney = totalMoney + 10;
			} else {
				totalMoney = totalMoney + 1;
			}
			myMoney.Text = totalMoney.ToString();
		} else if (changeTotalMoney < totalMoney) {
			// Going down, it removes 1 first and then one more step chosen from the remaining gap,
			// so it never passes the target. Going from 25 to 0 shows 14, 3, 1 and 0 over four
			// frames.
			totalMoney = totalMoney - 1;
			if (totalMoney - changeTotalMoney >= 10000) {
				totalMoney = totalMoney - 10000;	
			} else if (totalMoney - changeTotalMoney >= 1000){
				totalMoney = totalMoney - 1000;
			} else if (totalMoney - changeTotalMoney >= 100){
				totalMoney = totalMoney - 100;
			} else if (totalMoney - changeTotalMoney >= 10){
				totalMoney = totalMoney - 10;
			} else if (totalMoney - changeTotalMoney >= 1){
				totalMoney = totalMoney - 1;
			}
			myMoney.Text = totalMoney.ToString();
		}
		// While Time.time is below nowTime, the outgoing model and row move along the saved
		// direction and the incoming ones move the opposite way, so the two trade places.
		if(Time.time < nowTime)
		{
			ifButton2 = false;
			fromPlayer.transform.Translate(directionFromToNor * Time.deltaTime * distance*speed);
			toPlayer.transform.Translate(-directionFromToNor * Time.deltaTime * distance*speed);
			fromZhuangbei.transform.Translate(directionFromToNor1 * Time.deltaTime * distance1*speed);
			toZhuangbei.transform.Translate(-directionFromToNor1 * Time.deltaTime * distance1*speed);
			if(ifInitPlayer)
			{
				ifInitPlayer = false;
			}
		}
		else if(Time.time > nowTime&&Time.time<(nowTime+0.5f))
		{
			// For the half second after the move, every frame repeats the end-of-swap work. It
			// snaps the incoming model to the stage, reloads player data for whichPlayerID,
			// refreshes money and stats, restores the layout, and re-enables swaps. Because
			// nowTime starts at -1, this window is never hit before the first swap.
			fromPlayer = toPlayer;
			fromPlayer.transform.position = fromPlayerPosition;
			player.setType(whichPlayerID);
			player.initPlayer();
			player.cal();
			changeTotalMoney = player.getMoney();
			InitPlayerDisapper();
			InitText();
			ifButton2 = true;
		}
		
		// Pans left at 1000 units per second until x reaches 0, then snaps to 0, re-enables the
		// pan buttons and hides the shop panel.
		if (ifToHuman) {
			if (cameraGameObject.transform.position.x > 0) {
				xx -= Time.deltaTime * 1000.0f;
				cameraGameObject.transform.position = new Vector3(xx,5.48f,-10);
				ifButton = false;
				toHumanButton.active = false;
				toShopButton.active = true;
			}
			else if (cameraGameObject.transform.position.x <= 0) {
				ifButton = true;
				cameraGameObject.transform.position = new Vector3(0,5.48f,-10);
				xx = 0.0f;
				ifToHuman = false;
				nowWeaponShop.SetActiveRecursively(false);
			}
		} 
		// Pans right at the same speed until x reaches x (434.87 after Awake), then snaps there,
		// re-enables the buttons and hides all three character models.
		if (ifToShop) {
			if (cameraGameObject.transform.position.x < x) {
				xx += Time.deltaTime * 1000.0f;
				cameraGameObject.transform.position = new Vector3(xx,5.48f,-10);
				ifButton = false;
				toShopButton.active = false;
				toHumanButton.active = true;
			}
			else if (cameraGameObject.transform.position.x >= x) {
				ifButton = true;
				cameraGameObject.transform.position = new Vector3(x,5.48f,-10);
				xx = x;
				ifToShop = false;
				playerOne.active = false;
				playerTwo.active = false;
				playerThree.active = false;
			}
		}
		// For 5 seconds after an info box opens, the depth mask moves right at 350 units per
		// second from the start position set by the handler.
		if (Time.time < diaologDepthMaskTime) {
			if (depthMask)depthMask.transform.Translate(Time.deltaTime * 350,0,0);
		}
		// Each frame moves the scales 20% of the way toward their targets. The flag is cleared
		// once the chosen button's x scale reaches 1.2.
		if (ifChangePlayerOneIcon) {
			playerOneButton.transform.localScale = Vector3.Slerp(playerOneButton.transform.localScale, iconScale2, 0.2f);
			playerTwoButton.transform.localScale = Vector3.Slerp(playerTwoButton.transform.localScale, iconScale1, 0.2f);
			playerThreeButton.transform.localScale = Vector3.Slerp(playerThreeButton.transform.localScale, iconScale1, 0.2f);
			if (playerOneButton.transform.localScale.x >= 1.2f) {
				ifChangePlayerOneIcon = false;
			}
		}
		if (ifChangePlayerTwoIcon) {
			playerOneButton.transform.localScale = Vector3.Slerp(playerOneButton.transform.localScale, iconScale1, 0.2f);
			playerTwoButton.transform.localScale = Vector3.Slerp(playerTwoButton.transform.localScale, iconScale2, 0.2f);
			playerThreeButton.transform.localScale = Vector3.Slerp(playerThreeButton.transform.localScale, iconScale1, 0.2f);
			if (playerTwoButton.transform.localScale.x >= 1.2f) {
				ifChangePlayerTwoIcon = false;
			}
		}
		if (ifChangePlayerThreeIcon) {
			playerOneButton.transform.localScale = Vector3.Slerp(playerOneButton.transform.localScale, iconScale1, 0.2f);
			playerTwoButton.transform.localScale = Vector3.Slerp(playerTwoButton.transform.localScale, iconScale1, 0.2f);
			playerThreeButton.transform.localScale = Vector3.Slerp(playerThreeButton.transform.localScale, iconScale2, 0.2f);
			if (playerThreeButton.transform.localScale.x >= 1.2f) {
				ifChangePlayerThreeIcon = false;
			}
		}
        // Alpha rises by 10 per second, so the fade takes about a tenth of a second. Once the box
        // is opaque, the loading panel shows, and the level loads only after battleSound has
        // stopped playing.
        if (ifLoadScene)
        {
			if(fadeBox.renderer.material.color.a <=1.0f)
			{
				Color colorTemp = fadeBox.renderer.material.color;
				colorTemp.a += Time.deltaTime*10.0f;
				fadeBox.renderer.material.color = colorTemp;
			}
            else if (fadeBox.renderer.material.color.a >= 1.0f)
            {
				loading.active = true;
				if(!battleSound.isPlaying)
				{
					Application.LoadLevel(sceneID);
				}
            }
        }
    }
	
	/// <summary>
	/// Resets the info box to empty. It hides every panel, stat icon, action button, skill preview
	/// and character portrait, clears all texts, and hides the tap4 pointer. Most handlers call it
	/// first, so they only turn on what they need.
	/// </summary>
	private void HideDialogBox() {
		notEnoughMoney.SetActiveRecursively(false);
		weaponChoseIcon.active = false;
		moneyChoseIcon.active = false;
		introduceBox.active = false;
		icon_Attack.active = false;
		icon_Defend.active = false;
		icon_Blood.active = false;
		icon_Speed.active = false;
		icon_Mana.active = false;
		Money_Icon.active = false;
		
		weaponMoney.Text = string.Empty;
		weaponName.Text = string.Empty;
		weaponProperty1.Text =string.Empty;
		weaponProperty2.Text =string.Empty;
		weaponIntroduce.Text = string.Empty;
		weaponProperty3.Text = string.Empty;
		buyButton.active = false;
		sellButton.active = false;
		equipButton.active = false;
		removeEquipButton.active = false;
		unLockButton.active =false;
		selectButton.active = false;
		if (lastDiaologeWeaponIcon) {
			lastDiaologeWeaponIcon.renderer.enabled = false;
		}
		AA.SetActiveRecursively(false);
		AAA.SetActiveRecursively(false);
		AAAB.SetActiveRecursively(false);
		BB.SetActiveRecursively(false);
		BBB.SetActiveRecursively(false);
		AB.SetActiveRecursively(false);
		playerOneIcon.active = false;
		playerTwoIcon.active = false;
		playerThreeIcon.active = false;
		tap4.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Opens the info box for a tapped item. The ID is the part of the button name before the first
	/// underscore, so 10101_Shop or 10101_Bag both give 10101; a name without a number there makes
	/// Int32.Parse throw. Which action buttons appear depends on where the button and camera are on
	/// screen.
	/// </summary>
	public void TapShopWeapon(GameObject thisButton) {
		HideDialogBox();
		string s = thisButton.name;
		string [] strs = s.Split('_');
		whichButtonID = Int32.Parse(strs[0]);
		if(whichButtonID==40001){
			TapjoyAndroid.showOffers();
		}else if(whichButtonID==40002){
			TapjoyAndroid.showOffers();
		}else if(whichButtonID == 40003){
			TapjoyAndroid.showOffers();
		}else if(whichButtonID == 40004){
			TapjoyAndroid.showOffers();
		}
		// Restarts the depth mask slide for 5 seconds from a fixed start.
		diaologDepthMaskTime = Time.time + 5.0f;
		depthMask.transform.localPosition = new Vector3(80,0,-37);
		// The box goes to the shop-side position when the camera is past x 400.
		if(cameraGameObject.transform.position.x > 400)
		{
			introduceBox.transform.position = diaologPosition;
		}
		else
		{
			introduceBox.transform.position = diaologPositionB;
		}
		introduceBox.active = true;
		Money_Icon.active = true;
		whichButton = thisButton;
		weaponChoseIcon.active = true;
		moneyChoseIcon.active = false;
		
		myItem = item_manager.GetItem(whichButtonID);
		getname();
		weaponName.Text = nowname;
		weaponIntroduce.Text = nowintr;
		weaponMoney.Text = myItem.getMoney().ToString();
		// Stat lines are written in a fixed order, so an item with more than one nonzero stat
		// keeps only the last line written to weaponProperty1 or weaponProperty2. An item with
		// both attack and defence shows only the defence line, though both icons turn on.
		if (myItem.getAtk() != 0) {
			weaponProperty1.Text = "+"+myItem.getAtk().ToString();
			icon_Attack.active = true;
		} else {
			icon_Attack.active = false;
		}
		if (myItem.getAtkSpeed() != 0) {
			// Percent stats are fractions multiplied by 100, so 0.2 reads as 20.
			weaponProperty2.Text = myItem.getAtkSpeed() *100 +"% increased attack";
		}
		if (myItem.getDef() != 0) {
			weaponProperty1.Text = "+"+myItem.getDef().ToString();
			icon_Defend.active = true;
		} else {
			icon_Defend.active = false;
		}
		if (myItem.getSlowDown() != 0) {
			weaponProperty2.Text = myItem.getSlowDown() *100 +"% reduce attack";
		}
		if (myItem.getBlo() != 0) {
			weaponProperty1.Text = "+"+myItem.getBlo().ToString();
			icon_Blood.active = true;
		} else {
			icon_Blood.active = false;
		}
		if (myItem.getSpeed() != 0) {
			weaponProperty1.Text = "+"+myItem.getSpeed().ToString();
			icon_Speed.active = true;
		} else {
			icon_Speed.active = false;
		}
		if (myItem.getSpeedPer() != 0) {
			weaponProperty2.Text = myItem.getSpeedPer() *100 +"% increased speed";
		}
		// The new picture is shown before the previous one is hidden, and the previous one is
		// skipped when it is the same object, so re-tapping an item keeps its picture visible.
		GameObject icon = GameObject.Find(whichButtonID +"_d");
		if (icon != null) {
			icon.renderer.enabled = true;
		}
		if (lastDiaologeWeaponIcon && lastDiaologeWeaponIcon != icon) {
			lastDiaologeWeaponIcon.renderer.enabled = false;
		}
		lastDiaologeWeaponIcon = icon;
		
		// Screen y above 123 marks the equipment rows. There, x above 495 offers only Buy;
		// anything further left offers only Remove.
		if (thisButton.transform.position.y > 123) { // 如果已经装备了
			if (thisButton.transform.position.x > 495) { // 装备可以卖・
				buyButton.active = true;
				sellButton.active = false;
				equipButton.active = false;
				removeEquipButton.active = false;
				unLockButton.active = false;
			} else {
				buyButton.active = false;
				sellButton.active = false;
				equipButton.active = false;
				removeEquipButton.active = true;
				unLockButton.active = false;
			}
		} else { // 在店铺中或者背包中
			// Below that, with the camera on the shop side (x above 260), x above 480 is the shop
			// list and anything further left is the bag. In the bag the price shown is one fifth
			// of the cost, so an item costing 1000 shows 200.
			if (cameraGameObject.transform.position.x > 260 && thisButton.transform.position.x > 480) {// 在商店中			
				weaponMoney.Text = myItem.getMoney().ToString();
				buyButton.active = true;
				sellButton.active = false;
				equipButton.active = false;
				removeEquipButton.active = false;
				unLockButton.active = false;
			} else if (cameraGameObject.transform.position.x > 260 && thisButton.transform.position.x <= 480) { //在背包中
				weaponMoney.Text = (myItem.getMoney()/5).ToString();
				buyButton.active = false;
				sellButton.active = true;
				equipButton.active = true;
				removeEquipButton.active = false;
				unLockButton.active = false;
			} else {//在人的选择界面中
				buyButton.active = false;
				sellButton.active = false;
				equipButton.active = true;
				removeEquipButton.active = false;
				unLockButton.active = false;
			}
		}
		
        // Any item tap clears these pointers. The checks below may then show the next one.
        if (tap4.active)
        {
            tap4.SetActiveRecursively(false);
        }
		if (tap9.active)
		{
			tap9.SetActiveRecursively(false);
		}
		if (tap11.active)
		{
			tap11.SetActiveRecursively(false);
		}
		// Tapping the first weapon (10101) moves the tutorial forward: step 4→5 for buying it,
		// step 6→7 for equipping it. The saved step stays 4 until stage 1 is tapped, so once
		// ifbuydao is saved the weapon steps are not started again after a reload.
		if(tapNum == 4 && whichButtonID == 10101 && ifbuydao == 0)
		{
			tap8.SetActiveRecursively(false);
			tap9.SetActiveRecursively(true);
			tapNum = 5;
		}
		else if (tapNum == 6 && whichButtonID == 10101)
		{
			tap10.SetActiveRecursively(false);
			tap11.SetActiveRecursively(true);
			tapNum = 7;
		}

		// Skill IDs also pick a preview object, and some previews are shared between the two
		// characters. A skill saved as bought hides Buy. Tapping 10001 at tutorial step 2 or 3
		// moves to step 3 and saves it.
		if(whichButtonID == 10001){
			AA.SetActiveRecursively(true);
			int skill1 = PlayerPrefs.GetInt("PlayerOneSkill1");
			if(skill1 == 1){
				buyButton.active = false;
			}
		    if(tapNum == 2 || tapNum == 3){
			   tap3.SetActiveRecursively(false);
			   tap4.SetActiveRecursively(true);
			   PlayerPrefs.SetInt("ifTeach2",3);
			   tapNum = 3;
			}
		}else if(whichButtonID == 10002){
			AAA.SetActiveRecursively(true);
			int skill2 = PlayerPrefs.GetInt("PlayerOneSkill2");
			if(skill2 == 1){
				buyButton.active = false;
			}
		}else if(whichButtonID == 10003){
			BBB.SetActiveRecursively(true);
			int skill3 = PlayerPrefs.GetInt("PlayerOneSkill3");
			if(skill3 == 1){
				buyButton.active = false;
			}
		}
		if(whichButtonID == 20001){
			AA.SetActiveRecursively(true);
			
			int skill1 = PlayerPrefs.GetInt("PlayerTwoSkill1");
			if(skill1 == 1){
				buyButton.active = false;
			}
		}else if(whichButtonID == 20002){
			AAA.SetActiveRecursively(true);
			int skill2 = PlayerPrefs.GetInt("PlayerTwoSkill2");
			if(skill2 == 1){
				buyButton.active = false;
			}
		}else if(whichButtonID == 20003){
			AAAB.SetActiveRecursively(true);
			int skill3 = PlayerPrefs.GetInt("PlayerTwoSkill3");
			if(skill3 == 1){
				buyButton.active = false;
			}
		}else if(whichButtonID == 20004){
			BB.SetActiveRecursively(true);
			int skill1 = PlayerPrefs.GetInt("PlayerTwoSkill4");
			if(skill1 == 1){
				buyButton.active = false;
			}
		}else if(whichButtonID == 20005){
			BBB.SetActiveRecursively(true);
			int skill2 = PlayerPrefs.GetInt("PlayerTwoSkill5");
			if(skill2 == 1){
				buyButton.active = false;
			}
		}else if(whichButtonID == 20006){
			AB.SetActiveRecursively(true);
			int skill3 = PlayerPrefs.GetInt("PlayerTwoSkill6");
			if(skill3 == 1){
				buyButton.active = false;
			}
		}
	}
	
	/// <summary>
	/// Relies on myItem from the last TapShopWeapon call. The price is checked against
	/// changeTotalMoney, the target balance, so a purchase made while the counter is still rolling
	/// uses the real amount. On success it saves the skill flag, may award achievement 24 for
	/// 20006, then re-runs InitSkill and closes the box. Otherwise it shows the shortfall box at
	/// position1.
	/// </summary>
	private void BuySkill(int id){
		int money = myItem.getMoney();
		if (changeTotalMoney >= money) {	
			changeTotalMoney -= money;
			player.addMoney(-money);
			cashSuccess.Play();
			if(id==10001){
				PlayerPrefs.SetInt("PlayerOneSkill1",1);
			}else if(id==10002){
				PlayerPrefs.SetInt("PlayerOneSkill2",1);
			}else if(id==10003){
				PlayerPrefs.SetInt("PlayerOneSkill3",1);
			}else if(id==20001){
				PlayerPrefs.SetInt("PlayerTwoSkill1",1);
			}else if(id==20002){
				PlayerPrefs.SetInt("PlayerTwoSkill2",1);
			}else if(id==20003){
				PlayerPrefs.SetInt("PlayerTwoSkill3",1);
			}else if(id==20004){
				PlayerPrefs.SetInt("PlayerTwoSkill4",1);
			}else if(id==20005){
				PlayerPrefs.SetInt("PlayerTwoSkill5",1);
			}else if(id==20006){
				PlayerPrefs.SetInt("PlayerTwoSkill6",1);
                if (PlayerPrefs.GetInt("PocketFighter24") != 1)
                {
                    moneyAchievement.active = false;
                    skillAchievement.active = true;
                    skillAllAchievement.active = false;
                    unlockPlayerAchievement.active = false;
                    vijingAchievement.active = false;
                    marryAchievement.active = false;
                    leegongjiAchievement.active = false;
                    leesuduAchievement.active =false;
                    leejishuAchievement.active =false;
                    achievementID = 24;
                    beginachevement = true;
                    PlayerPrefs.SetInt("PocketFighter24", 1);
                }
			}
			InitSkill();
			HideDialogBox();
		} else {
			notEnoughMoney.transform.position = position1;
			NotNeedMoney(0);
		}
	}
	
	/// <summary>
	/// Routes Buy by whichButtonID. Coin packs 40001 to 40004 start Billing.Buy and open the
	/// blocking overlay until setFlush reports back. Skill IDs go to BuySkill, and every other ID
	/// is bought through ItemManager. After NotNeedMoney has replaced the ID, a Buy targets the
	/// suggested pack.
	/// </summary>
	private void Buy() {
		// This separate check runs before the chain below, so a pack both starts Billing.Buy and
		// then reaches its overlay branch.
		if (whichButtonID > 40000 && whichButtonID < 40005) Billing.Buy(item_manager.GetItem(whichButtonID));
		if (whichButtonID == 10001) {
			BuySkill(10001);
			// Step 4 is saved only when the skill flag shows the purchase really happened.
			if (tapNum == 3 && PlayerPrefs.GetInt("PlayerOneSkill1") == 1)
			{
				PlayerPrefs.SetInt("ifTeach2",4);
				tap4.SetActiveRecursively(false);
				tap5.SetActiveRecursively(true);
				jieshao5.SetActiveRecursively(true);
				tapNum = 4;
			}
		} else if (whichButtonID == 10002) {
			BuySkill(10002);
		} else if (whichButtonID == 10003) {
			BuySkill(10003);
		} else if (whichButtonID == 20001) {  
			BuySkill(20001);
		} else if (whichButtonID == 20002) {
			BuySkill(20002);
		} else if (whichButtonID == 20003) {
			BuySkill(20003);
		} else if (whichButtonID == 20004) {
			BuySkill(20004);
		} else if (whichButtonID == 20005) {
			BuySkill(20005);
		} else if (whichButtonID == 20006) {
			BuySkill(20006);
		} 
		else if (whichButtonID == 40001) {
			//Iap10
			tapSound.Play();
            HideDialogBox();
			// The overlay's collider catches taps while the purchase runs. Update removes the
			// overlay when flush changes.
			halfBox.active = true;
			halfBox.collider.enabled = true;
			Iap_txt.active = true;
		} else if (whichButtonID == 40002) {
			//Iap20
			tapSound.Play();
            HideDialogBox();
			halfBox.active = true;
			halfBox.collider.enabled = true;
			Iap_txt.active = true;
		} 
		else if (whichButtonID == 40003) {
			//Iap30
			tapSound.Play();
            HideDialogBox();
			halfBox.active = true;
			halfBox.collider.enabled = true;
			Iap_txt.active = true;
		}
		else if (whichButtonID == 40004) {
			//Iap40
			tapSound.Play();
            HideDialogBox();
			halfBox.active = true;
			halfBox.collider.enabled = true;
			Iap_txt.active = true;
		}
		
		
		else {
			// BuyItem returns the bag slot of the new item. A return of -1 shows the shortfall box
			// and -2 only plays the error sound.
			int pos = item_manager.BuyItem(whichButtonID);
			
			if (pos == -1) {
				notEnoughMoney.transform.position = position1;
				NotNeedMoney(0);
			} else if (pos == -2) {
				cashError.Play();
			} else {
				cashSuccess.Play();
				HideDialogBox();
				lastDiaologeWeaponIcon.renderer.enabled = false;
                //下面这个foreach只是为了让商店中购买过的东西可购买, 真正可购买是与玩家id未有就可购买的性质是无关的
				foreach(GameObject go in shopweapons) { 
					if (go.name == whichButton.name) {
						go.transform.localPosition = go.transform.localPosition + hideShift;
					}
				}
				int w;
				int y;
				// Same bag arithmetic as Init: slot 6 gives BagContain1, cell 3.
				if (pos == 0) {
					w = 0;
					y = 1;
				} else {
					w = pos / 4;
					y = pos % 4 + 1;
				}

                //成就 银行家
                if (whichButtonID == 10214)
                {
                    // Buying item 10214 or 10213 earns achievement 11 or 20, each once through its
                    // PlayerPrefs key.
                    if (PlayerPrefs.GetInt("PocketFighter11") != 1)
                    {
                        PlayerPrefs.SetInt("PocketFighter11", 1);
                        moneyAchievement.active = false;
                        skillAchievement.active = false;
                        skillAllAchievement.active = false;
                        unlockPlayerAchievement.active = false;
                        vijingAchievement.active = true;
                        marryAchievement.active = false;
                        leegongjiAchievement.active = false;
                        leesuduAchievement.active = false;
                        leejishuAchievement.active = false;
                        achievementID = 11;
                        beginachevement = true;
                    }
                }
				//成就 结婚了
                if (whichButtonID == 10213)
                {
                    if (PlayerPrefs.GetInt("PocketFighter20") != 1)
                    {
                        PlayerPrefs.SetInt("PocketFighter20", 1);
                        moneyAchievement.active = false;
                        skillAchievement.active = false;
                        skillAllAchievement.active = false;
                        unlockPlayerAchievement.active = false;
                        vijingAchievement.active = false;
                        marryAchievement.active = true;
                        leegongjiAchievement.active = false;
                        leesuduAchievement.active = false;
                        leejishuAchievement.active =false;
                        achievementID = 20;
                        beginachevement = true;
                    }
                }

				// The bought item's bag object is added to the container, placed in its cell, and
				// the money target is reloaded so the counter rolls down.
				GameObject bag = GameObject.Find("BagContain"+w);
				GameObject weapon = GameObject.Find(whichButtonID+"_Bag");
				if (bag != null) {
					myContainer = bag.GetComponent("UIListItemContainer") as UIListItemContainer;
					myContainer.AddChild(weapon);
				}
				weapon.transform.parent = bag.transform ;
				if(y == 1) {
					weapon.transform.localPosition = bagPosition1;
				}else if(y == 2) {
					weapon.transform.localPosition = bagPosition2;
				}else if(y == 3) {
					weapon.transform.localPosition = bagPosition3;
				}else if (y == 4) {
					weapon.transform.localPosition = bagPosition4;
				}
				changeTotalMoney = player.getMoney();
			}
		}
		
		// Buying the first weapon at step 5 moves on to the equip pointer and saves ifbuydao.
		if(tapNum == 5 && whichButtonID == 10101 && ifbuydao == 0)
		{
			tap9.SetActiveRecursively(false);
			tap10.SetActiveRecursively(true);
			PlayerPrefs.SetInt("ifbuydao",1);
			tapNum = 6;
			
		}

	}
	/// <summary>
	/// Shows how much money is missing and suggests a coin pack. type 0 uses myItem's price, type 1
	/// uses the fixed 5000 for unlocking character two, and any other type uses 0. The shortfall is
	/// measured against the saved balance from player.
	/// </summary>
	private void NotNeedMoney(int type) {
		int money = 0;
		weaponChoseIcon.active = false;
		if (type == 0) {
			money = myItem.getMoney();
		} else if (type == 1) {
			money = 5000;
		}
		int totalMoney = player.getMoney();
		notEnoughMoneyTxt1.Text = "you need $"+(money-totalMoney)+" more gold";
		notEnoughMoney.SetActiveRecursively(true);
		
		// Thresholds are tested in order. A shortfall of 300 (needing 500 with 200 saved) shows
		// 'you need $300 more gold' and picks pack 40001. A shortfall of 20000 picks 40003, and
		// 50000 picks 40004.
		if (money - totalMoney < 18000){
			MoneyBigCoin1.active = true;
			MoneyBigCoin2.active = false;
			MoneyBigCoin3.active = false;
			MoneyBigCoin4.active = false;	
			whichButtonID = 40001;
		}else if (money - totalMoney < 100*100) {
			MoneyBigCoin1.active = false;
			MoneyBigCoin2.active = true;
			MoneyBigCoin3.active = false;
			MoneyBigCoin4.active = false;	
			whichButtonID = 40002;
		}else if (money - totalMoney < 15*3000){
			MoneyBigCoin1.active = false;
			MoneyBigCoin2.active = false;
			MoneyBigCoin3.active = true;
			MoneyBigCoin4.active = false;
			whichButtonID = 40003;
		}else {
			MoneyBigCoin1.active = false;
			MoneyBigCoin2.active = false;
			MoneyBigCoin3.active = false;
			MoneyBigCoin4.active = true;
			whichButtonID = 40004;
		}
		cashError.Play();
	}
	
	/// <summary>
	/// Static entry for reporting a coin pack result. The next Update reads flush and closes the
	/// overlay.
	/// </summary>
	public static void setFlush(int m_flush)
	{
		flush = m_flush;
	}
	/// <summary>
	/// Sells whichButton. It leaves its bag container and is parked under Weapon_Shop1 far off
	/// screen, and ItemManager removes the item. Its shop copy is pulled back by hideShift so it
	/// can be bought again, and the money target is reloaded.
	/// </summary>
	private void Sell() {
		HideDialogBox();
		cashSuccess.Play();
		
		
		Transform parentBag = whichButton.transform.parent;
		myContainer = parentBag.gameObject.GetComponent("UIListItemContainer") as UIListItemContainer;
		myContainer.RemoveChild(whichButton);
		whichButton.transform.parent = GameObject.Find("Weapon_Shop1").transform ;
		whichButton.transform.position = new Vector3(-2400f,-555f,0f);
		
		item_manager.selItem(whichButtonID);
		string itemId = whichButtonID+"_Shop";
		foreach(GameObject go in shopweapons) {
				if (go.name == itemId) {
					go.transform.localPosition = go.transform.localPosition - hideShift;
				}
		}
		changeTotalMoney = player.getMoney();
	}
	/// <summary>
	/// unEquip returns the bag slot the item goes to; slot 7 gives BagContain1, cell 4. Models,
	/// suits and stats are refreshed afterwards because the item has left an equipment slot.
	/// </summary>
	private void Remove() {
		int w = item_manager.unEquip(whichButtonID);
		equipSuccess.Play();
		int y,x;
		if (w == 0) {
			y = 0;
			x = 1;
		} else {
			y = w / 4;
			x = w % 4 + 1;
		}
		GameObject bag = GameObject.Find("BagContain"+y);
		myContainer = bag.GetComponent("UIListItemContainer") as UIListItemContainer;
		myContainer.AddChild(whichButton);
		
		whichButton.transform.parent = bag.transform ;
		if(x == 1) {
			whichButton.transform.localPosition = bagPosition1;
		}else if(x == 2) {
			whichButton.transform.localPosition = bagPosition2;
		}else if(x == 3) {
			whichButton.transform.localPosition = bagPosition3;
		}else if (x == 4) {
			whichButton.transform.localPosition = bagPosition4;
		}
		HideDialogBox();
		InitText();
		InitPlayerOneWeaponAndSuit();
		InitPlayerTwoSuit();

	}
	/// <summary>
	/// If ItemManager allows it, moves whichButton from its bag into its equipment slot, sends any
	/// item already there back to the bag, and refreshes the models. Otherwise it only plays the
	/// error sound. Stats are refreshed either way, and equipping 10101 at step 7 shows the closing
	/// tutorial text.
	/// </summary>
	private void Equip() {
		if(item_manager.canBeEquip(whichButtonID))
		{
			HideDialogBox();
			equipSuccess.Play();
			ArrayList al = new ArrayList();
			//int[itemId yid zhb位置][i yid bag][位置 zhb bag位置 一样] 
			al = item_manager.equipItem(whichButtonID);
	
			// Position p maps to row (p-1)/4+1 and column p%4, where column 0 means the fourth
			// cell. p 4 gives Zhuangbei1, cell 4, and p 5 gives Zhuangbei2, cell 1.
			int pos = (int)al[2];
            Debug.Log(Time.time + "huan shang qu id : " + whichButtonID);
			int x = (pos-1) / 4 + 1;
			int y = pos % 4;
			GameObject zhuangbei = GameObject.Find("Zhuangbei"+x);
			Transform parentBag = whichButton.transform.parent;
			Debug.Log(parentBag.gameObject.name);
			Debug.Log (whichButton);
			if (parentBag) {
				myContainer = parentBag.gameObject.GetComponent("UIListItemContainer") as UIListItemContainer;
				myContainer.RemoveChild(whichButton);
			} 
			
			whichButton.transform.parent = zhuangbei.transform;
			if(y == 1) {
				whichButton.transform.localPosition = zhuangbeiPosition1;
			}else if(y == 2) {
				whichButton.transform.localPosition = zhuangbeiPosition2;
			}else if(y == 3) {
				whichButton.transform.localPosition = zhuangbeiPosition3;
			}else if(y == 0) {
				whichButton.transform.localPosition = zhuangbeiPosition4;
			}
			//---脱离老物品
			if ((int)al[0] != 0) {
				// A nonzero first entry means an item was replaced. It returns to the bag using
				// the Init arithmetic, so old slot 6 goes to BagContain1, bagPosition3.
				int oldItemID = (int)al[0];
				int oldPos = (int)al[1];
                Debug.Log(Time.time + "yuan lai zhuangbei id" + oldItemID);
				int w,z;
				if (oldPos == 0) {
					w = 0;
					z = 1;
				} else {
					w = oldPos / 4;
					z = oldPos % 4 + 1;
				}
				
				GameObject oldwhichbutton = GameObject.Find(oldItemID+"_Bag");
				GameObject bag = GameObject.Find("BagContain"+w);
				myContainer = bag.GetComponent("UIListItemContainer") as UIListItemContainer;
				myContainer.AddChild(oldwhichbutton);
				
				oldwhichbutton.transform.parent = bag.transform ;
					
				if(z == 1) {
					oldwhichbutton.transform.localPosition = bagPosition1;
				}else if(z == 2) {
					oldwhichbutton.transform.localPosition = bagPosition2;
				}else if(z == 3) {
					oldwhichbutton.transform.localPosition = bagPosition3;
				}else if(z == 4) {
					oldwhichbutton.transform.localPosition = bagPosition4;
				}
			}
			InitPlayerOneWeaponAndSuit();
			InitPlayerTwoSuit();
		}
		else
		{
			cashError.Play();
		}
		
		InitText();
		if (tapNum == 7 && whichButtonID == 10101)
		{
			tap11.SetActiveRecursively(false);
			jieshao5.SetActiveRecursively(true);
			diaotext1.Text = "Perfect!";
			diaotext2.Text = "Let's go back to PocketFighter";
			diaotext3.Text = "world! Enjoy!";
			diaotext4.Text = string.Empty;
			tapNum = 8;
		}
	}
	
	
	/// <summary>
	/// Shows character one's card even during a swap. Only when no swap is moving and another
	/// character is shown does it start a new swap: it takes directions from the current positions,
	/// switches whichPlayerID and sets nowTime so Update animates for 0.5 s.
	/// </summary>
	void SetPlayerOne() {
		HideDialogBox();
		Lock.active = false;
		Lock2.active = false;
		diaologDepthMaskTime = Time.time + 5.0f;
		depthMask.transform.localPosition = new Vector3(80,0,-227);
		introduceBox.transform.position = diaologPositionB;
		introduceBox.active = true;
		playerOneIcon.active = true;
		weaponName.Text ="Gangster";
		weaponProperty3.Text = "He say :You make the choice";
		weaponProperty2.Text = "and this is your price.";
        // Select stays hidden while a swap is moving, and below it stays hidden when one is
        // already the chosen character.
        if (!ifButton2)
        {
            return;
        }
		if (lastPlayerID == 1) {
			selectButton.active = false;
		} else {
			selectButton.active = true;
		}
		if (whichPlayerID != 1) {
			playerOne.active = true;
			toPlayer = playerOne;
			
			distance = Vector3.Distance(fromPlayer.transform.position, toPlayer.transform.position);
			directionFromTo = toPlayer.transform.position - fromPlayer.transform.position;
			directionFromToNor = directionFromTo.normalized;
			
			zhuangbei1.SetActiveRecursively(true);
			toZhuangbei = zhuangbei1;
			
			distance1 = Vector3.Distance(fromZhuangbei.transform.position, toZhuangbei.transform.position);
			directionFromTo1 = toZhuangbei.transform.position - fromZhuangbei.transform.position;
			directionFromToNor1 = directionFromTo1.normalized;
			
			whichPlayerID = 1;
			// Icon!!!!
			ifChangePlayerOneIcon = true;
			ifChangePlayerTwoIcon = false;
			ifChangePlayerThreeIcon = false;
			
			nowTime = Time.time +0.5f;
		}
	}
	
	/// <summary>
	/// Character two needs the ifBuyPlayerTwo flag. Until it is set, the card shows Unlock with a
	/// price of 5000 and the lock, and hides Select.
	/// </summary>
	private void InitPlayerTwoLock() {
		int lock2= PlayerPrefs.GetInt("ifBuyPlayerTwo");
		Lock2.active = false;
		if (lock2 == 0) {
			unLockButton.active = true;
			selectButton.active = false;
			Money_Icon.active = true;
			weaponMoney.Text = "5000";
			Lock.active = true;
		} else {
			unLockButton.active = false;
			selectButton.active = true;
			Lock.active = false;
		}
	}
	/// <summary>
	/// Works like SetPlayerOne, but Select appears only when Unlock is hidden, meaning character
	/// two is bought, and not when two is already chosen.
	/// </summary>
	void SetPlayerTwo() {
		HideDialogBox();

		diaologDepthMaskTime = Time.time + 5.0f;
		depthMask.transform.localPosition = new Vector3(80,0,-227);
		introduceBox.transform.position = diaologPositionB;
		introduceBox.active = true;
		playerTwoIcon.active = true;
		weaponName.Text ="Lee";
		weaponProperty3.Text = "Chinese KungFu Master";
		weaponProperty2.Text = "I never say that I am in the world";
		InitPlayerTwoLock();
		
        if (!ifButton2)
        {
            return;
        }
		
		if (lastPlayerID == 2) {
			selectButton.active = false;
		} else {
			selectButton.active = !unLockButton.active;
		}
		
		if (whichPlayerID != 2) {
			playerTwo.active = true;
			toPlayer = playerTwo;
			
			distance = Vector3.Distance(fromPlayer.transform.position, toPlayer.transform.position);
			directionFromTo = toPlayer.transform.position - fromPlayer.transform.position;
			directionFromToNor = directionFromTo.normalized;
			
			zhuangbei2.SetActiveRecursively(true);
			toZhuangbei = zhuangbei2;
			
			distance1 = Vector3.Distance(fromZhuangbei.transform.position, toZhuangbei.transform.position);
			directionFromTo1 = toZhuangbei.transform.position - fromZhuangbei.transform.position;
			directionFromToNor1 = directionFromTo1.normalized;
			
			whichPlayerID = 2;
			// Icon!!!!
			ifChangePlayerOneIcon = false;
			ifChangePlayerTwoIcon = true;
			ifChangePlayerThreeIcon = false;
			
			nowTime = Time.time +0.5f;
		}
	}
	
	/// <summary>
	/// Character three's card always shows the second lock and never turns Select on, but tapping
	/// it still swaps the shown model and row.
	/// </summary>
	void SetPlayerThree() {
		HideDialogBox();
		playerThree.active = true;
		diaologDepthMaskTime = Time.time + 5.0f;
		depthMask.transform.localPosition = new Vector3(80,0,-227);
		introduceBox.transform.position = diaologPositionB;
		introduceBox.active = true;
		playerThreeIcon.active = true;
		weaponName.Text ="????";
		weaponProperty3.Text = "??????";
		weaponProperty2.Text = "????????";
		Lock.active = false;
		Lock2.active = true;
        if (!ifButton2)
        {
            return;
        }
		if (whichPlayerID == 3) {
			return;
		}
		playerThree.active = true;
		toPlayer = playerThree;
        
		distance = Vector3.Distance(fromPlayer.transform.position, toPlayer.transform.position);
		directionFromTo = toPlayer.transform.position - fromPlayer.transform.position;
		directionFromToNor = directionFromTo.normalized;
		
		zhuangbei3.SetActiveRecursively(true);
		toZhuangbei = zhuangbei3;
		
		distance1 = Vector3.Distance(fromZhuangbei.transform.position, toZhuangbei.transform.position);
		directionFromTo1 = toZhuangbei.transform.position - fromZhuangbei.transform.position;
		directionFromToNor1 = directionFromTo1.normalized;
		
		whichPlayerID = 3;
		ifChangePlayerTwoIcon = false;
		ifChangePlayerOneIcon = false;
		ifChangePlayerThreeIcon = true;
		nowTime = Time.time +0.5f;
	}
	
	/// <summary>
	/// Saves whichPlayerID as the character for play and moves the marker. ToGame reads
	/// lastPlayerID, so this call decides the character taken into a match.
	/// </summary>
	void SelectPlayer() {
		lastPlayerID = whichPlayerID;
		PlayerPrefs.SetInt("lastPlayerID",lastPlayerID);
		if (lastPlayerID == 1) {
		   playerNikeIcon.transform.localPosition = nike1;
		} else if (lastPlayerID == 2) {
		   playerNikeIcon.transform.localPosition = nike2;
		} else if (lastPlayerID == 3) {
		   playerNikeIcon.transform.localPosition = nike3;
		} 
		HideDialogBox();
	}
	
	/// <summary>
	/// Checks the saved balance from player, not the counter target. On success it takes 5000,
	/// saves the unlock, shows the unlock achievement panel, and selects the shown character at
	/// once.
	/// </summary>
	private void UnlockPlayer() {
		int totalMoney = player.getMoney();
		if (totalMoney >= 5000) {
            //成就 亲爱的
			player.addMoney(-5000);
			changeTotalMoney = player.getMoney();
            PlayerPrefs.SetInt("ifBuyPlayerTwo", 1);
            	
            moneyAchievement.active = false;
            skillAchievement.active = false;
            skillAllAchievement.active = false;
            unlockPlayerAchievement.active = true;
            vijingAchievement.active = false;
            marryAchievement.active = false;
            leegongjiAchievement.active = false;
            leesuduAchievement.active = false;
            leejishuAchievement.active = false;
            achievementID = 15;
            beginachevement = true;
            PlayerPrefs.SetInt("PocketFighter21",1);
			Lock.active = false;
			cashSuccess.Play();
			SelectPlayer();
			HideDialogBox();
			
		} else {
			notEnoughMoney.transform.position = position2;
			NotNeedMoney(1);
		}
	}

	/// <summary>
	/// Starts the pan back to the characters and shows only the current character's model. If the
	/// tap6 pointer is up, the tutorial moves on to tap7.
	/// </summary>
	void ToHuman() {
		HideDialogBox();
		if (!ifButton) {
			return;
		}
		ifToHuman = true;
		ifToShop = false;
		if (whichPlayerID == 1) {
			playerOne.active = true;
			playerTwo.active = false;
			playerThree.active = false;
		} else if (whichPlayerID == 2) {
			playerOne.active = false;
			playerTwo.active = true;
			playerThree.active = false;
		} else if (whichPlayerID == 3) {
			playerOne.active = false;
			playerTwo.active = false;
			playerThree.active = true;
		} 
		if(tap6.active == true)
		{
			tap6.SetActiveRecursively(false);
			tap7.SetActiveRecursively(true);
		}
	}
	void ToShop() {
		
		TapjoyAndroid.getTapPoints();
		// Step 0 moves to 1 and is saved on a shop tap, even while a pan is running, because this
		// check comes before the ifButton guard.
		if(tapNum == 0)
		{
			PlayerPrefs.SetInt("ifTeach2",1);
			tap2.SetActiveRecursively(false);
			jieshao4.SetActiveRecursively(true);
			tapNum = 1;
		}
		
		HideDialogBox();
		if (!ifButton) {
			return;
		}
		ifToHuman = false;
		ifToShop = true;
		nowWeaponShop.SetActiveRecursively(true);
		
	}
	
	/// <summary>
	/// Plays battleSound and reloads player data for lastPlayerID only if the sound is not already
	/// playing. The scene number is one more than the ChoseSceneControl value, and loading starts
	/// through the fade in Update.
	/// </summary>
	void ToGame() {
		if(!battleSound.isPlaying)
		{
			battleSound.Play();
			player.setType(lastPlayerID);
			player.initPlayer();
		}
		sceneID = GetComponent<ChoseSceneControl>().GetScenenID();
		sceneID = sceneID + 1;
		// The load is skipped only when the incremented value is -1.
		if(sceneID == -1)
		{
        	return;
		}
        ifLoadScene = true;
	}
	
	/// <summary>
	/// Recalculates battle stats through battle.Init and writes the stat labels. For character two
	/// it also checks three one-time achievements: attack 500, move speed 500 and level 100. If
	/// several fire in one call, the last one's panel is the one left visible.
	/// </summary>
	void InitText() {
		battle myBattle = battle.getBattle();
		myBattle.Init();
		playerLevel.Text = player.getLevel().ToString();
		playerHealth.Text =myBattle.getHp().ToString();
			// Mana is agility plus level squared, so agility 30 at level 5 shows 55.
			playerMana.Text = (myBattle.getAgi() + player.getLevel()*player.getLevel()).ToString();
		playerAttack.Text = myBattle.getAtk().ToString();
		playerDefend.Text = myBattle.getDef().ToString();
		playerSpeed.Text = Mathf.Round(myBattle.getMoveSpeed()).ToString();
        expbar.Value = player.expPer(); 

        if (whichPlayerID == 2 && myBattle.getAtk() >= 500)
        {
            if (PlayerPrefs.GetInt("PocketFighter26") != 1)
            {
                PlayerPrefs.SetInt("PocketFighter26", 1);
                moneyAchievement.active = false;
                skillAchievement.active = false;
                skillAllAchievement.active = false;
                unlockPlayerAchievement.active = false;
                vijingAchievement.active = false;
                marryAchievement.active = false;
                leegongjiAchievement.active = true;
                leesuduAchievement.active = false;
                leejishuAchievement.active = false;
                achievementID = 26;
                beginachevement = true;
            }
        }
        if (whichPlayerID == 2 && myBattle.getMoveSpeed() >= 500f)
        {
            if (PlayerPrefs.GetInt("PocketFighter23") != 1)
            {
                PlayerPrefs.SetInt("PocketFighter23", 1);
                moneyAchievement.active = false;
                skillAchievement.active = false;
                skillAllAchievement.active = false;
                unlockPlayerAchievement.active = false;
                vijingAchievement.active = false;
                marryAchievement.active = false;
                leegongjiAchievement.active = false;
                leesuduAchievement.active = true;
                leejishuAchievement.active = false;
                achievementID = 23;
                beginachevement = true;
            }
        }
        if (whichPlayerID == 2 && player.getLevel() >= 100)
        {
            if (PlayerPrefs.GetInt("PocketFighter27") != 1)
            {
                PlayerPrefs.SetInt("PocketFighter27", 1);
                moneyAchievement.active = false;
                skillAchievement.active = false;
                skillAllAchievement.active = false;
                unlockPlayerAchievement.active = false;
                vijingAchievement.active = false;
                marryAchievement.active = false;
                leegongjiAchievement.active = false;
                leesuduAchievement.active = false;
                leejishuAchievement.active = true;
                achievementID = 27;
                beginachevement = true;
            }
        }
	}
	
	/// <summary>
	/// Adds the amount to player data only. The counter follows when changeTotalMoney is next
	/// reloaded, as it is for flush 1.
	/// </summary>
	public void suceess(int money) {
		player.addMoney(money);
	}
	
	public void failed() {
		
	}
	
	/// <summary>
	/// Name and blurb for the info box, filled by getname.
	/// </summary>
	string nowname;
	string nowintr;
	/// <summary>
	/// Maps whichButtonID to its text pair. IDs with no entry, such as the coin packs 40001 to
	/// 40004, leave the previous item's texts in place.
	/// </summary>
	void getname() {
		if(whichButtonID == 10101) {
			nowname = name10101;
			nowintr = intr10101;
		}else if(whichButtonID == 10102) {
			nowname = name10102;
			nowintr = intr10102;
		}else if(whichButtonID == 10103) {
			nowname = name10103;
			nowintr = intr10103;
		}else if(whichButtonID == 10104) {
			nowname = name10104;
			nowintr = intr10104;
		}else if(whichButtonID == 10105) {
			nowname = name10105;
			nowintr = intr10105;
		}else if(whichButtonID == 10106) {
			nowname = name10106;
			nowintr = intr10106;
		}else if(whichButtonID == 10107) {
			nowname = name10107;
			nowintr = intr10107;
		}else if(whichButtonID == 10108) {
			nowname = name10108;
			nowintr = intr10108;
		}else if(whichButtonID == 10109) {
			nowname = name10109;
			nowintr = intr10109;
		}else if(whichButtonID == 10110) {
			nowname = name10110;
			nowintr = intr10110;
		}else if(whichButtonID == 10111) {
			nowname = name10111;
			nowintr = intr10111;
		}else if(whichButtonID == 10112) {
			nowname = name10112;
			nowintr = intr10112;
		}else if(whichButtonID == 10113) {
			nowname = name10113;
			nowintr = intr10113;
		}else if(whichButtonID == 10114) {
			nowname = name10114;
			nowintr = intr10114;
		}else if(whichButtonID == 10115) {
			nowname = name10115;
			nowintr = intr10115;
		}else if(whichButtonID == 10116) {
			nowname = name10116;
			nowintr = intr10116;
		}else if(whichButtonID == 10117) {
			nowname = name10117;
			nowintr = intr10117;
		}else if(whichButtonID == 10118) {
			nowname = name10118;
			nowintr = intr10118;
		}else if(whichButtonID == 10119) {
			nowname = name10119;
			nowintr = intr10119;
		}else if(whichButtonID == 10120) {
			nowname = name10120;
			nowintr = intr10120;
		}else if(whichButtonID == 10201) {
			nowname = name10201;
			nowintr = intr10201;
		}else if(whichButtonID == 10202) {
			nowname = name10202;
			nowintr = intr10202;
		}else if(whichButtonID == 10203) {
			nowname = name10203;
			nowintr = intr10203;
		}else if(whichButtonID == 10204) {
			nowname = name10204;
			nowintr = intr10204;
		}else if(whichButtonID == 10205) {
			nowname = name10205;
			nowintr = intr10205;
		}else if(whichButtonID == 10206) {
			nowname = name10206;
			nowintr = intr10206;
		}else if(whichButtonID == 10207) {
			nowname = name10207;
			nowintr = intr10207;
		}else if(whichButtonID == 10208) {
			nowname = name10208;
			nowintr = intr10208;
		}else if(whichButtonID == 10209) {
			nowname = name10209;
			nowintr = intr10209;
		}else if(whichButtonID == 10210) {
			nowname = name10210;
			nowintr = intr10210;
		}else if(whichButtonID == 10211) {
			nowname = name10211;
			nowintr = intr10211;
		}else if(whichButtonID == 10212) {
			nowname = name10212;
			nowintr = intr10212;
		}else if(whichButtonID == 10213) {
			nowname = name10213;
			nowintr = intr10213;
		}else if(whichButtonID == 10214) {
			nowname = name10214;
			nowintr = intr10214;
		}else if(whichButtonID == 10215) {
			nowname = name10215;
			nowintr = intr10215;
		}else if(whichButtonID == 20101) {
			nowname = name20101;
			nowintr = intr20101;
		}else if(whichButtonID == 20102) {
			nowname = name20102;
			nowintr = intr20102;
		}else if(whichButtonID == 20103) {
			nowname = name20103;
			nowintr = intr20103;
		}else if(whichButtonID == 20104) {
			nowname = name20104;
			nowintr = intr20104;
		}else if(whichButtonID == 20105) {
			nowname = name20105;
			nowintr = intr20105;
		}else if(whichButtonID == 20106) {
			nowname = name20106;
			nowintr = intr20106;
		}else if(whichButtonID == 20107) {
			nowname = name20107;
			nowintr = intr20107;
		}else if(whichButtonID == 20108) {
			nowname = name20108;
			nowintr = intr20108;
		}else if(whichButtonID == 20109) {
			nowname = name20109;
			nowintr = intr20109;
		}else if(whichButtonID == 20110) {
			nowname = name20110;
			nowintr = intr20110;
		}else if(whichButtonID == 20111) {
			nowname = name20111;
			nowintr = intr20111;
		}else if(whichButtonID == 20112) {
			nowname = name20112;
			nowintr = intr20112;
		}else if(whichButtonID == 20113) {
			nowname = name20113;
			nowintr = intr20113;
		}else if(whichButtonID == 20114) {
			nowname = name20114;
			nowintr = intr20114;
		}else if(whichButtonID == 20115) {
			nowname = name20115;
			nowintr = intr20115;
		}else if(whichButtonID == 20116) {
			nowname = name20116;
			nowintr = intr20116;
		}else if(whichButtonID == 20117) {
			nowname = name20117;
			nowintr = intr20117;
		}else if(whichButtonID == 20118) {
			nowname = name20118;
			nowintr = intr20118;
		}else if(whichButtonID == 20119) {
			nowname = name20119;
			nowintr = intr20119;
		}else if(whichButtonID == 20120) {
			nowname = name20120;
			nowintr = intr20120;
		}else if(whichButtonID == 20201) {
			nowname = name20201;
			nowintr = intr20201;
		}else if(whichButtonID == 20202) {
			nowname = name20202;
			nowintr = intr20202;
		}else if(whichButtonID == 20203) {
			nowname = name20203;
			nowintr = intr20203;
		}else if(whichButtonID == 20204) {
			nowname = name20204;
			nowintr = intr20204;
		}else if(whichButtonID == 20205) {
			nowname = name20205;
			nowintr = intr20205;
		}else if(whichButtonID == 20206) {
			nowname = name20206;
			nowintr = intr20206;
		}else if(whichButtonID == 20207) {
			nowname = name20207;
			nowintr = intr20207;
		}else if(whichButtonID == 20208) {
			nowname = name20208;
			nowintr = intr20208;
		}else if(whichButtonID == 20209) {
			nowname = name20209;
			nowintr = intr20209;
		}else if(whichButtonID == 20210) {
			nowname = name20210;
			nowintr = intr20210;
		}else if(whichButtonID == 20211) {
			nowname = name20211;
			nowintr = intr20211;
		}else if(whichButtonID == 20212) {
			nowname = name20212;
			nowintr = intr20212;
		}else if(whichButtonID == 20213) {
			nowname = name20213;
			nowintr = intr20213;
		}else if(whichButtonID == 20214) {
			nowname = name20214;
			nowintr = intr20214;
		}else if(whichButtonID == 20215) {
			nowname = name20215;
			nowintr = intr20215;
		}else if(whichButtonID == 50301) {
			nowname = name50301;
			nowintr = intr50301;
		}else if(whichButtonID == 50302) {
			nowname = name50302;
			nowintr = intr50302;
		}else if(whichButtonID == 50303) {
			nowname = name50303;
			nowintr = intr50303;
		}else if(whichButtonID == 50304) {
			nowname = name50304;
			nowintr = intr50304;
		}else if(whichButtonID == 50305) {
			nowname = name50305;
			nowintr = intr50305;
		}else if(whichButtonID == 50306) {
			nowname = name50306;
			nowintr = intr50306;
		}else if(whichButtonID == 50307) {
			nowname = name50307;
			nowintr = intr50307;
		}else if(whichButtonID == 50308) {
			nowname = name50308;
			nowintr = intr50308;
		}else if(whichButtonID == 50309) {
			nowname = name50309;
			nowintr = intr50309;
		}else if(whichButtonID == 50310) {
			nowname = name50310;
			nowintr = intr50310;
		}else if(whichButtonID == 50311) {
			nowname = name50311;
			nowintr = intr50311;
		}else if(whichButtonID == 50312) {
			nowname = name50312;
			nowintr = intr50312;
		}else if(whichButtonID == 50313) {
			nowname = name50313;
			nowintr = intr50313;
		}else if(whichButtonID == 50314) {
			nowname = name50314;
			nowintr = intr50314;
		}else if(whichButtonID == 50315) {
			nowname = name50315;
			nowintr = intr50315;
		}else if(whichButtonID == 50316) {
			nowname = name50316;
			nowintr = intr50316;
		}else if(whichButtonID == 50317) {
			nowname = name50317;
			nowintr = intr50317;
		}else if(whichButtonID == 50318) {
			nowname = name50318;
			nowintr = intr50318;
		}else if(whichButtonID == 50319) {
			nowname = name50319;
			nowintr = intr50319;
		}else if(whichButtonID == 50320) {
			nowname = name50320;
			nowintr = intr50320;
		}else if(whichButtonID == 50401) {
			nowname = name50401;
			nowintr = intr50401;
		}else if(whichButtonID == 50402) {
			nowname = name50402;
			nowintr = intr50402;
		}else if(whichButtonID == 50403) {
			nowname = name50403;
			nowintr = intr50403;
		}else if(whichButtonID == 50404) {
			nowname = name50404;
			nowintr = intr50404;
		}else if(whichButtonID == 50405) {
			nowname = name50405;
			nowintr = intr50405;
		}else if(whichButtonID == 50406) {
			nowname = name50406;
			nowintr = intr50406;
		}else if(whichButtonID == 50407) {
			nowname = name50407;
			nowintr = intr50407;
		}else if(whichButtonID == 50408) {
			nowname = name50408;
			nowintr = intr50408;
		}else if(whichButtonID == 10001) {
			nowname = name10001;
			nowintr = intr10001;
		}else if(whichButtonID == 10002) {
			nowname = name10002;
			nowintr = intr10002;
		}else if(whichButtonID == 10003) {
			nowname = name10003;
			nowintr = intr10003;
		}else if(whichButtonID == 20001) {
			nowname = name20001;
			nowintr = intr20001;
		}else if(whichButtonID == 20002) {
			nowname = name20002;
			nowintr = intr20002;
		}else if(whichButtonID == 20003) {
			nowname = name20003;
			nowintr = intr20003;
		}else if(whichButtonID == 20004) {
			nowname = name20004;
			nowintr = intr20004;
		}else if(whichButtonID == 20005) {
			nowname = name20005;
			nowintr = intr20005;
		}else if(whichButtonID == 20006) {
			nowname = name20006;
			nowintr = intr20006;
		}
	}
	
	/// <summary>
	/// Display text read only through getname. The number in each field name is the item or skill
	/// ID it belongs to.
	/// </summary>
	string name10001 = "Power of the Roar";
	string intr10001 = "Hit consecutive";
	string name10002 = "Death Wish";
	string intr10002 = "Blaze a new trail";
	string name10003 = "Titan's Justice";
	string intr10003 = "Kill all the evil person";
		
	string name20001 = "Tiger Crane Paired Form Fist";
    string intr20001 = "Fist of the Shaolin style";
	string name20002 = "Dragon Fury";
    string intr20002 = "Bruce Lee's style";
	string name20003 = "Whirlwind leg";
    string intr20003 = "Like a hurricane";
	string name20004 = "Sweep the Leg";
    string intr20004 = "Your Walk ability cripples foes";
	string name20005 = "Shadowless Kick";
    string intr20005 = "A trick of Ancient China";
	string name20006 = "Quantum Shock wave";
    string intr20006 = "Huge ball of energy";
		
	string name10101 = "CrabStick";
    string intr10101 = "I do not know what to say";
	string name10102 = "Iron rod";
    string intr10102 = "It is made of iron, only!";
	string name10103 = "Old Axe";
    string intr10103 = "Only be used for cutting trees";
	string name10104 = "Rusty knife";
    string intr10104 = "You are a butcher!";
	string name10105 = "Sharp Knife";
    string intr10105 = "You can use it to attack others";
	string name10106 = "Hand Axe";
    string intr10106 = "Nice axe, is a bit heavy";
	string name10107 = "Dull Blade";
    string intr10107 = "It can cut off someone's head";
	string name10108 = "Mace";
    string intr10108 = "Ancient weapons";
	string name10109 = "Sunstrider Sword";
    string intr10109 = "Have the power of light";
	string name10110 = "Crusader's Glory";
    string intr10110 = "Are you serious?";
	string name10111 = "Axe of the Legion";
    string intr10111 = "Leader of the symbol";
	string name10112 = "Soulbreaker";
    string intr10112 = "Let his soul no longer exists";
	string name10113 = "Bloodlord's Protector";
    string intr10113 = "You can stop the offensive of God";
	string name10114 = "Primitive Scimitar";
    string intr10114 = "The ancient weapon is of magic";
	string name10115 = "Berserker Axe";
    string intr10115 = "Some people's temper is not good";
	string name10116 = "Baleful Blade";
    string intr10116 = "To accept God's will, with God's power";
	string name10117 = "Pyrium Spellward";
    string intr10117 = "Legendary weapons";
	string name10118 = "Scourgeborne Waraxe";
    string intr10118 = "Split the sky, making a disaster!";
	string name10119 = "Soul Blade";
    string intr10119 = "No one can stop you!";
	string name10120 = "Lava Spine";
    string intr10120 = "You will dominate the human!";
	
	string name10201 = "Vest";
    string intr10201 = "The same as naked";
	string name10202 = "Nice Vest";
    string intr10202 = "Seems of little use";
	string name10203 = "Spider Vest";
    string intr10203 = "Structure of spider silk";
	string name10204 = "Jacket";
    string intr10204 = "You are a street punks";
	string name10205 = "Bat loose jacket";
    string intr10205 = "I heard that you can manage a block";
	string name10206 = "Eisenhower jacket";
    string intr10206 = "You look very handsome";
	string name10207 = "Hunting jacket";
    string intr10207 = "Dressed in this way ";
	string name10208 = "Suit";
    string intr10208 = "Wow! A suit!cool!";
	string name10209 = "Morning dress";
    string intr10209 = "Is rich,if it is true?";
	string name10210 = "Dress suit";
    string intr10210 = "You look like a godfather";
	string name10211 = "Magic Tail coat";
    string intr10211 = "You have incredible power";
	string name10212 = "Santa Claus";
    string intr10212 = "Merry Christmas!";
	string name10213 = "Pirates of the Caribbean";
    string intr10213 = "Find your treasure????Captain!";
	string name10214 = "Roman God of War";
    string intr10214 = "Revival of the Roman Empire";
	string name10215 = "Parkour";
    string intr10215 = "Come on!Baby!";
		
	string name20101 = "Bandage";
    string intr20101 = "Afraid of the pain";
	string name20102 = "Worn gloves";
    string intr20102 = "Not worth buying such a golve";
	string name20103 = "Leather gloves";
    string intr20103 = "Better than gloves";
	string name20104 = "Iron Glove";
    string intr20104 = "A bit slow";
	string name20105 = "Iron Fist";
    string intr20105 = "Who will be hit a bit of pain";
	string name20106 = "Alloy Fist";
    string intr20106 = "Material is very special";
	string name20107 = "Blood Fist";
    string intr20107 = "Fairy blood stained fist";
	string name20108 = "Fighter Fist";
    string intr20108 = "Leave the relics of ancient warriors";
	string name20109 = "Fist of the Black Drake";
    string intr20109 = "Footprints left by Black Dragon";
	string name20110 = "Fury of Fist";
    string intr20110 = "You will always be the devil's mood";
	string name20111 = "Rage of Fist";
    string intr20111 = "You are full of God's anger";
	string name20112 = "Jagged Icefist";
    string intr20112 = "Gathered three thousand years of ice cold";
	string name20113 = "Razor Claw";
    string intr20113 = "Beast King of the claws, split mountains";
	string name20114 = "Shadow Claw";
    string intr20114 = "Can you see it?";
	string name20115 = "Wight's Claws";
    string intr20115 = "Devil's claw, terrible!";
	string name20116 = "Boneshredder Claws";
    string intr20116 = "You can not see even the bones";
	string name20117 = "Gutrippers";
    string intr20117 = "Live or die,make your choice!";
	string name20118 = "Dread Fangs";
    string intr20118 = "Fear of the devil's teeth";
	string name20119 = "Claw of the Frost Wyrm";
    string intr20119 = "Dragon's ancestors";
	string name20120 = "Eskhandar's Right Claw";
    string intr20120 = "?????????????????????????";
		
	string name50301 = "Broken ring";
    string intr50301 = "It is made of wood";
	string name50302 = "Heavy Copper Ring";
    string intr50302 = "Not worth the money";
	string name50303 = "Pitted Gold Band";
    string intr50303 = "You cheated";
	string name50304 = "Light-Burning Ring";
    string intr50304 = "It can burn your enemies";
	string name50305 = "Pyrium Band";
    string intr50305 = "All-conquering";
	string name50306 = "Jasper Ring";
    string intr50306 = "Keepsake";
	string name50307 = "Skullcracker Ring";
    string intr50307 = "Many people will pay for his life";
	string name50308 = "Blackwolf Ring";
    string intr50308 = "No one dared to touch";
	string name50309 = "Ring of Frozen Rain";
    string intr50309 = "Chill your heart";
	string name50310 = "Phosphorescent Ring";
    string intr50310 = "It is very beautiful";
	string name50311 = "Sorrowmurk Ring";
    string intr50311 = "You falling out of love";
	string name50312 = "Starscraper Signet";
    string intr50312 = "You are the God of War night";
	string name50313 = "Signet of the Fifth Circle";
    string intr50313 = "Ring seal of the animal";
	string name50314 = "Cloudburst Ring";
    string intr50314 = "You do not like clouds";
	string name50315 = "Crystal Prison Band";
    string intr50315 = "No one can touch you";
	string name50316 = "Widow's Kiss";
    string intr50316 = "A bit sick";
	string name50317 = "Infernal Signet";
    string intr50317 = "You are the devil's son";
	string name50318 = "Obsidian Signet";
    string intr50318 = "Everyone will love you";
	string name50319 = "Quicksilver Signet";
    string intr50319 = "Burst their heads";
	string name50320 = "Adamantine Signet";
    string intr50320 = "You'll never die";
		
	string name50401 = "Short Boots";
    string intr50401 = "If I were you, I do not buy it";
	string name50402 = "Skin Boots";
    string intr50402 = "Just a boot";
	string name50403 = "Sports Shoes";
    string intr50403 = "You can jump higher,really?";
	string name50404 = "Tiger Boots";
    string intr50404 = "Very nice shoes";
	string name50405 = "Boots of Speed";
    string intr50405 = "Be fast!Be fast!";
	string name50406 = "Boots of Curse";
    string intr50406 = "The curse is not so easy to unlock";
	string name50407 = "Boots of Light";
    string intr50407 = "You receive God's love";
	string name50408 = "Boots of Seal Soul";
    string intr50408 = "Ghost at your feet,are you scared?";
	
	string name20201 = "Broken Pants";
    string intr20201 = "Shabby people";
	string name20202 = "nice Pants";
    string intr20202 = "Like a general";
	string name20203 = "Tabard of Battle";
    string intr20203 = "You are War maniacs";
	string name20204 = "Tabard of Nature";
    string intr20204 = "Awesome!";
	string name20205 = "Tabard of Flame";
    string intr20205 = "Been met you will be burned";
	string name20206 = "Tabard of Frost";
    string intr20206 = "Frost condensed";
	string name20207 = "Tabard of Gold";
    string intr20207 = "It is worth";
	string name20208 = "Tabard of the Argent Dawn";
    string intr20208 = "You are the angel of justice";
	string name20209 = "Blood Knight Tabard";
    string intr20209 = "Filled with the blood of the enemy";
	string name20210 = "Relentless Gladiator's Tabard";
    string intr20210 = "You are God's believers";
	string name20211 = "Furious Gladiator's Tabard";
    string intr20211 = "Do not be anger!Do not be anger!";
	string name20212 = "Dragon Skin";
    string intr20212 = "Wow!You are the descendants of the dragon";
	string name20213 = "Monkey King";
    string intr20213 = "Do you know it?";
	string name20214 = "Master";
    string intr20214 = "Kung Fu Master!";
	string name20215 = "Parkour";
    string intr20215 = "Come on!Baby!";
    
	/// <summary>
	/// Text lines of the tutorial dialog, rewritten by Equip for the closing step.
	/// </summary>
	public SpriteText diaotext1;
	public SpriteText diaotext2;
	public SpriteText diaotext3;
	public SpriteText diaotext4;
}
