/*
 * Runs the enemy waves for one level scene. On wake it turns the loaded scene name into an ID,
 * starts one of four music sources and hides a text object. Every fifth frame Update adds up the
 * per-type death counts that enemies report through the public Plus methods, works out how many
 * spawned enemies are still alive, and calls that scene's script. The scene script spawns the next
 * wave through BornNPC when the living count falls to a threshold, and calls AllControl.Win when
 * deaths reach the level total. Kills of the woman and man types also show a remaining-enemy
 * message for two seconds.
 */
using UnityEngine;

public class WelrorixEnemyControl : MonoBehaviour {
	
	/// <summary>
	/// Static handle set in Awake, so other scripts can reach the controller without holding a
	/// reference. Only the most recently woken instance is kept.
	/// </summary>
	public static WelrorixEnemyControl welrorixEnemyControl;
	
	private GameObject player;
	public AudioSource BackGroundMusic;
	public AudioSource BackblackGroundMusic;
	public AudioSource Boss1_BackGroundMusic;
	public AudioSource Boss2_BackGroundMusic;
	private AudioSource nowSource;
	
	private Transform position1;
	private Transform position2;
	private Transform position3;
	private Transform position4;
	private Transform bornPosition;
	
	public GamePool womamGamePool;
	private WomanScript womanScript;
	public GamePool man1GamePool;
	private AI_Man manScript;
	public GamePool man2GamePool;
	public GamePool man3GamePool;
	
	public GamePool policeGamePool;
	private AI_Police policeScript;
	public GamePool black1GamePool;
	public GamePool black2GamePool;
	private AI_Black blackScript;
	public GamePool boss1GamePool;
	private AmericaBoss1 AmericaBoss1Script;
	public GamePool boss2GamePool;
	private AmericaBoss2 AmericaBoss2Script;
	
	/// <summary>
	/// Each scene script assigns this on every call. haveBorn counts spawn attempts that got past
	/// BornNPC's frame gate.
	/// </summary>
	private int totalEnemy = 0;
	private int haveBorn = 0;
	
	private int totalHaveDeath = 0;
	private int totalLeft = 0;
	private int womanDeath = 0;
	private int man1Death = 0;
	private int man2Death = 0;
	private int man3Death = 0;
	private int policeDeath = 0;
	private int black1Death = 0;
	private int black2Death = 0;
	private int boss1Death = 0;
	private int boss2Death = 0;

	private int random1;
	private int random2;
	private int random3;
	
	private Vector3 spawnPosition;
	private float bornTime = 0;
	/// <summary>
	/// Wave index for the endless scene 7. It chooses the wave's make-up and adds one to every
	/// enemy level per wave.
	/// </summary>
	private int scene7wave = 0;
	
	private Vector3 eulerAngles = new Vector3(0, 0, 0);
	
	private int SceneID = -1;
	
	private GameObject showText;
	private SpriteText showTextScript;
	private bool iftext = false;
	private float textTime = 0;
	/// <summary>
	/// The level total minus deaths as of the last five-frame check. ShowText reads it.
	/// </summary>
	private int leftleft = 0;
	
	void Awake () {
		welrorixEnemyControl = GetComponent<WelrorixEnemyControl>();
		
		showText = GameObject.Find("aText");
		if(showText){
			showTextScript = showText.GetComponent<SpriteText>();
			// The text stays hidden until ShowText turns it on.
			showText.active = false;
		}
		
		// GameObject.Find returns null when no object has the name, so all four markers must exist
		// in the scene.
		position1 = GameObject.Find("Position1").transform;
		position2 = GameObject.Find("Position2").transform;
		position3 = GameObject.Find("Position3").transform;
		position4 = GameObject.Find("Position4").transform;
		
		// Any scene name not listed leaves SceneID at -1.
		if(Application.loadedLevelName == "Amerca0"){
			SceneID = 0;
		}
		else if(Application.loadedLevelName == "Amerca1"){
			SceneID = 1;
		}
		else if(Application.loadedLevelName == "Amerca2"){
			SceneID = 2;
		}
		else if(Application.loadedLevelName == "Amerca3"){
			SceneID = 3;
		}
		else if(Application.loadedLevelName == "Amerca4_boss"){
			SceneID = 4;
		}
		else if(Application.loadedLevelName == "Amerca5_money"){
			SceneID = 5;
		}
		else if(Application.loadedLevelName == "Amerca6"){
			SceneID = 6;
		}
		else if(Application.loadedLevelName == "Amerca7_wuxian"){
			SceneID = 7;
		}
		else if(Application.loadedLevelName == "Amerca8"){
			SceneID = 8;
		}
		else if(Application.loadedLevelName == "Amerca9"){
			SceneID = 9;
		}
		else if(Application.loadedLevelName == "china5"){
			SceneID = 10;
		}
		else if(Application.loadedLevelName == "china6"){
			SceneID = 11;
		}
		
		if(SceneID == 2 || SceneID == 6){
			nowSource = BackblackGroundMusic;
		}
		else if(SceneID == 4){
			nowSource = Boss1_BackGroundMusic;
		}
		else if(SceneID == 9){
			nowSource = Boss2_BackGroundMusic;
		}
		else{
			nowSource = BackGroundMusic;
		}
		// A source with playOnAwake starts itself, so Play is called only when that flag is off.
		if(!nowSource.playOnAwake){
			nowSource.Play();
		}
	}
	
	void Start () {
		// GetPosition uses the player, and only in its SceneID 1000 branch.
		player = AllControl.player;
	}
	
	public GamePool GetWomamGamePool () {
		return womamGamePool;
	}
	public GamePool GetMan1GamePool () {
		return man1GamePool;
	}
	public GamePool GetMan2GamePool () {
		return man2GamePool;
	}
	public GamePool GetMan3GamePool () {
		return man3GamePool;
	}
	public GamePool GetPoliceGamePool () {
		return policeGamePool;
	}
	public GamePool GetBlackOneGamePool () {
		return black1GamePool;
	}
	public GamePool GetBlackTwoGamePool () {
		return black2GamePool;
	}
	public GamePool GetBoss1GamePool () {
		return boss1GamePool;
	}
	public GamePool GetBoss2GamePool () {
		return boss2GamePool;
	}
	void Update () {
		// Hides the message once the two-second deadline set by ShowText has passed.
		if(iftext && textTime < Time.time){
			iftext = false;
			showText.active = false;
		}
		
		// BornNPC also requires a frame divisible by 3, so spawns only happen on frames divisible
		// by 15. Frames 15 and 30 spawn, while 20 and 25 do not. All BornNPC calls in one scene
		// call share the same frame, so a wave spawns whole or not at all, and its gate tries
		// again on later checks.
		if(Time.frameCount % 5 == 0){
			totalHaveDeath = womanDeath + man1Death + man2Death + man3Death + policeDeath + black1Death + black2Death + boss1Death + boss2Death;
			// totalLeft is the number spawned and still alive, and the wave gates below fire when
			// it drops to a threshold, or once the living count is below it (kills between checks
			// can pass it). leftleft counts against the whole level total instead.
			totalLeft = haveBorn - totalHaveDeath;
			leftleft = totalEnemy - totalHaveDeath;
			// SceneID 5, 10, 11 and -1 have no branch here, so this class spawns nothing and
			// declares no win in those scenes.
			if(SceneID == 0){
				America0();
			}
			else if(SceneID == 1){
				America1();
			}
			else if(SceneID == 2){
				America2();
			}
			else if(SceneID == 3){
				America3();
			}
			else if(SceneID == 4){
				America4();
			}
			else if(SceneID == 6){
				America6();
			}
			else if(SceneID == 7){
				America7();
			}
			else if(SceneID == 8){
				America8();
			}
			else if(SceneID == 9){
				America9();
			}
		}
	}
	
	/// <summary>
	/// Enemies call these when they die. Only woman and man kills trigger the message.
	/// </summary>
	public void PlusWomanDeath(){
		womanDeath++;
		ShowText();
	}
	public void PlusMan1Death(){
		man1Death++;
		ShowText();
	}
	public void PlusMan2Death(){
		man2Death++;
		ShowText();
	}
	public void PlusMan3Death(){
		man3Death++;
		ShowText();
	}
	/// <summary>
	/// Black, police and boss kills are counted without showing any text.
	/// </summary>
	public void PlusBlack1Death(){
		black1Death++;
	}
	public void PlusBlack2Death(){
		black2Death++;
	}
	public void PlusPoliceDeath(){
		policeDeath++;
	}
	public void PlusBoss1Death(){
		boss1Death++;
	}
	public void PlusBoss2Death(){
		boss2Death++;
	}
	
	void ShowText(){
		// leftleft comes from the last five-frame check, normally taken before this kill, so one
		// is subtracted to give the count after it. With a total of 7 and 3 dead, leftleft is 4,
		// and the fourth kill shows "3 Enemy Left!". A leftleft of 1 would show 0, so that case is
		// skipped.
		if(showText && leftleft <= 11  && leftleft != 1 ){
			showText.active = true;
			int showLeftleft = leftleft - 1;
			showTextScript.Text = showLeftleft + " Enemy Left!";
			textTime = Time.time + 2;
			iftext = true;
		}
	}
	
	public Transform GetPosition(){
		// No scene name in Awake maps to 1000, so the branch below handles the scenes listed
		// there.
		if(SceneID == 1000){
			return player.transform;
		}
		else{
			// The integer overload of Random.Range excludes its maximum, so this gives 0 to 3 and
			// each marker is equally likely.
			int random = Random.Range(0,4);
			if(random == 0){
				bornPosition = position1;
			}
			else if(random == 1){
				bornPosition = position2;
			}
			else if(random == 2){
				bornPosition = position3;
			}
			else if(random == 3){
				bornPosition = position4;
			}
			return bornPosition;			
		}
	}
	
	
	void America0(){
		// The total of 7 is the opening 2, then 2, then 3.
		totalEnemy = 7;
		if(haveBorn == 0){
			
			// spawnPosition holds a fixed position. This opening pair is spawned directly, not
			// through BornNPC, so it ignores the frame gate.
			spawnPosition = new Vector3(2.26f, 0.15f, 13);
			GameObject woman = womamGamePool.SpawnGameObject(spawnPosition, eulerAngles, 1);
			womanScript = woman.GetComponent<WomanScript>();
			womanScript.SetLevel(1);
			
			spawnPosition = new Vector3(-3.5f, 0.15f, -5.5f);
			GameObject man = man1GamePool.SpawnGameObject(spawnPosition, eulerAngles, 3);
			manScript = man.GetComponent<AI_Man>();
			manScript.SetLevel(1);
			
			haveBorn += 2;
		}
		
		// Matching haveBorn to an exact value lets each wave fire only once. Spawning this wave
		// raises haveBorn to 4, which arms the next gate.
		if((totalLeft == 1 || haveBorn - totalHaveDeath < 1) && haveBorn == 2){
			BornNPC(1,3);
			BornNPC(2,3);
		}
		if((totalLeft == 1 || haveBorn - totalHaveDeath < 1) && haveBorn == 4){
			BornNPC(2,1);
			BornNPC(1,1);
			BornNPC(4,5);
		}
		if(totalHaveDeath == totalEnemy){
			AllControl.Win();
		}
	}
	
	
	void America1(){
		// The total of 10 is 4 + 3 + 3.
		totalEnemy = 10;
		
		if(haveBorn == 0){
			
			spawnPosition = new Vector3(52.2f, 0.11f, 14.2f);
			GameObject man1 = man1GamePool.SpawnGameObject(spawnPosition, eulerAngles, 3);
			manScript = man1.GetComponent<AI_Man>();
			manScript.SetLevel(3);
			
			spawnPosition = new Vector3(1.4f, 0.11f, 14.2f);
			GameObject police1 = policeGamePool.SpawnGameObject(spawnPosition, eulerAngles, 5);
			policeScript = police1.GetComponent<AI_Police>();
			policeScript.SetLevel(5);
			
			spawnPosition = new Vector3(23.2f, 0.11f, 35.9f);
			GameObject man2 = man2GamePool.SpawnGameObject(spawnPosition, eulerAngles, 5);
			manScript = man2.GetComponent<AI_Man>();
			manScript.SetLevel(3);
			
			spawnPosition = new Vector3(23.2f, 0.11f, -7.7f);
			GameObject man3 = man3GamePool.SpawnGameObject(spawnPosition, eulerAngles, 5);
			manScript = man3.GetComponent<AI_Man>();
			manScript.SetLevel(3);
			
			haveBorn += 4;
		}
		// With 4 spawned, this wave comes once 2 or fewer of them are still alive.
		if((totalLeft == 2 || haveBorn - totalHaveDeath < 2) && haveBorn == 4){
			BornNPC(3,4);
			BornNPC(4,3);
			BornNPC(5,6);
		}
		if((totalLeft == 2 || haveBorn - totalHaveDeath < 2) && haveBorn == 7){
			BornNPC(2,4);
			BornNPC(5,3);
			BornNPC(5,7);
		}
		if(totalHaveDeath == totalEnemy){
			AllControl.Win();
		}
	}
	
	void America2(){
		// The total of 14 is 4 + 5 + 5. The opening wave goes through BornNPC, so haveBorn stays 0
		// and this branch retries until the frame gate passes.
		totalEnemy = 14;
		
		if(haveBorn == 0){
			BornNPC(1,5);
			BornNPC(3,5);
			BornNPC(2,5);
			BornNPC(5,12);
		}
		if((totalLeft == 2 || haveBorn - totalHaveDeath < 2) && haveBorn == 4){
			BornNPC(4,5);
			BornNPC(2,5);
			BornNPC(5,7);
			BornNPC(5,9);
			BornNPC(5,12);
		}
		if((totalLeft == 3 || haveBorn - totalHaveDeath < 3) && haveBorn == 9){
			BornNPC(2,5);
			BornNPC(3,5);
			BornNPC(1,5);
			BornNPC(5,12);
			BornNPC(5,13);
		}
		
		if(totalHaveDeath == totalEnemy){
			AllControl.Win();
		}
	}
	
	void America3(){
		// The total of 18 is 4 + 4 + 5 + 5.
		totalEnemy = 18;
		
		if(haveBorn == 0){
			BornNPC(1,3);
			BornNPC(4,4);
			BornNPC(5,8);
			BornNPC(5,10);
		}
		if((totalLeft == 3 || haveBorn - totalHaveDeath < 3) && haveBorn == 4){
			BornNPC(2,3);
			BornNPC(4,3);
			BornNPC(5,10);
			BornNPC(5,12);
		}
		if((totalLeft == 2 || haveBorn - totalHaveDeath < 2) && haveBorn == 8){
			BornNPC(3,5);
			BornNPC(5,9);
			BornNPC(5,13);
			BornNPC(5,14);
			BornNPC(5,16);
		}
		if((totalLeft == 2 || haveBorn - totalHaveDeath < 2) && haveBorn == 13){
			BornNPC(1,4);
			BornNPC(4,3);
			BornNPC(5,13);
			BornNPC(5,14);
			BornNPC(5,16);
		}
		
		if(totalHaveDeath == totalEnemy){
			AllControl.Win();
		}
	}
	
	void America4(){
		// The boss count is the number of earlier wins, which AllControl.Win counts in this key,
		// plus one. With no stored key this gives 1 boss.
		totalEnemy = PlayerPrefs.GetInt("SceneCont_5") + 1;
		if(haveBorn == 0){
			// Spawns every boss in one call, since all the loop's BornNPC calls share one frame.
			for (int i = 1; i <= totalEnemy; i++){
				BornNPC(8,45);
			}
		}
		
		// This cannot be true before spawning while the total is at least 1, because deaths start
		// at 0.
		if(totalHaveDeath == totalEnemy){
			AllControl.Win();
		}
	}
	
	void America6(){
		// The total of 23 is 5 + 4 + 4 + 5 + 5.
		totalEnemy = 23;
		if(haveBorn == 0){
			BornNPC(2,5);
			BornNPC(4,5);
			BornNPC(5,12);
			BornNPC(5,14);
			BornNPC(6,16);
		}
		if((totalLeft == 3 || haveBorn - totalHaveDeath < 3) && haveBorn == 5){
			BornNPC(4,5);
			BornNPC(5,15);
			BornNPC(6,20);
			BornNPC(6,22);
		}
		if((totalLeft == 3 || haveBorn - totalHaveDeath < 3) && haveBorn == 9){
			BornNPC(6,18);
			BornNPC(3,5);
			BornNPC(6,24);
			BornNPC(7,24);
		}
		if((totalLeft == 3 || haveBorn - totalHaveDeath < 3) && haveBorn == 13){
			BornNPC(4,3);
			BornNPC(5,17);
			BornNPC(6,22);
			BornNPC(6,24);
			BornNPC(1,5);
		}
		if((totalLeft == 3 || haveBorn - totalHaveDeath < 3) && haveBorn == 18){
			BornNPC(6,19);
			BornNPC(6,20);
			BornNPC(7,24);
			BornNPC(7,25);
			BornNPC(7,27);
		}
		if(totalHaveDeath == totalEnemy){
			AllControl.Win();
		}
	}
	void America7(){
		// A new wave starts once every spawned enemy is dead. This includes the first call, when
		// both counts are 0. totalEnemy is never set here, so the level has no end.
		if(totalHaveDeath == haveBorn){
			// Waves 0 to 10 spawn three rounds of police, black1 and black2, 9 enemies in all.
			// Waves 11 to 20 spawn four rounds of black1, black2 and boss1, 12 in all. Later waves
			// spawn four rounds of boss1 and boss2, 8 in all. In wave 3 the police come at level
			// 19.
			if(scene7wave <= 10){
				for(int i = 0; i <= 2; i++){
					BornNPC(5,16+scene7wave);
					BornNPC(6,17+scene7wave);
					BornNPC(7,18+scene7wave);
				}
			}
			else if(scene7wave <= 20){
				for(int i = 0; i <= 3; i++){
					BornNPC(6,16+scene7wave);
					BornNPC(7,17+scene7wave);
					BornNPC(8,18+scene7wave);
				}
			}
			else{
				for(int i = 0; i <= 3; i++){
					BornNPC(8,16+scene7wave);
					BornNPC(9,17+scene7wave);
				}
			}
			// BornNPC spawns nothing on frames not divisible by 3, and then the wave is not counted.
			if(haveBorn > totalHaveDeath){
				scene7wave++;
			}
		}
	}
	void America8(){
		// The total of 29 is 6 + 6 + 6 + 5 + 6.
		totalEnemy = 29;
		if(haveBorn == 0){
			BornNPC(5,25);
			BornNPC(5,28);
			BornNPC(5,25);
			BornNPC(6,27);
			BornNPC(6,30);
			BornNPC(7,32);
		}
		if((totalLeft == 3 || haveBorn - totalHaveDeath < 3) && haveBorn == 6){
			BornNPC(5,28);
			BornNPC(5,28);
			BornNPC(6,30);
			BornNPC(6,30);
			BornNPC(7,32);
			BornNPC(7,33);
		}
		if((totalLeft == 3 || haveBorn - totalHaveDeath < 3) && haveBorn == 12){
			BornNPC(7,33);
			BornNPC(7,34);
			BornNPC(5,26);
			BornNPC(5,26);
			BornNPC(6,30);
			BornNPC(6,31);
		}
		if((totalLeft == 3 || haveBorn - totalHaveDeath < 3) && haveBorn == 18){
			BornNPC(6,25);
			BornNPC(6,25);
			BornNPC(7,35);
			BornNPC(7,36);
			BornNPC(7,37);
		}
		if((totalLeft == 3 || haveBorn - totalHaveDeath < 3) && haveBorn == 23){
			BornNPC(6,35);
			BornNPC(6,35);
			BornNPC(6,32);
			BornNPC(7,37);
			BornNPC(7,38);
			BornNPC(7,40);
		}
		if(totalHaveDeath == totalEnemy){
			AllControl.Win();
		}
	}
	
	void America9(){
		// With no stored key this gives 1 boss.
		totalEnemy = PlayerPrefs.GetInt("SceneCont_10") + 1;
		if(haveBorn == 0){
			for (int i = 1; i <= totalEnemy; i++){
				BornNPC(9,75);
			}
		}
		if(totalHaveDeath == totalEnemy && haveBorn != 0){
			// Storing the count just beaten means the next visit reads it and adds one. The first
			// win stores 1, and the next run spawns 2 bosses.
			PlayerPrefs.SetInt("SceneCont_10" , totalEnemy);
			AllControl.Win();
		}
	}
	
	/// <summary>
	/// ID picks the pool: 1 woman, 2 to 4 the three man pools, 5 police, 6 and 7 the two black
	/// pools, 8 and 9 the two bosses.
	/// </summary>
	void BornNPC(int ID,int level){
		// On any other frame nothing happens and haveBorn is unchanged, so the caller's
		// exact-count gates simply try again.
		if(Time.frameCount % 3 == 0){
			// The count goes up before the ID is checked, so an ID outside 1 to 9 counts as born
			// but spawns nothing.
			haveBorn++;
			Transform getPosition = GetPosition();
			if(ID == 1){
				GameObject woman1 = womamGamePool.SpawnGameObject(getPosition.position, eulerAngles, level);
				womanScript = woman1.GetComponent<WomanScript>();
				// The level goes both to the pool spawn and to SetLevel. The script fields keep
				// only the latest enemy spawned of each kind.
				womanScript.SetLevel(level);
			}
			else if(ID == 2){
				GameObject man1 = man1GamePool.SpawnGameObject(getPosition.position, eulerAngles, level);
				manScript = man1.GetComponent<AI_Man>();
				manScript.SetLevel(level);
			}
			else if(ID == 3){
				GameObject man2 = man2GamePool.SpawnGameObject(getPosition.position, eulerAngles, level);
				manScript = man2.GetComponent<AI_Man>();
				manScript.SetLevel(level);
			}
			else if(ID == 4){
				GameObject man3 = man3GamePool.SpawnGameObject(getPosition.position, eulerAngles, level);
				manScript = man3.GetComponent<AI_Man>();
				manScript.SetLevel(level);
			}
			else if(ID == 5){
				GameObject police1 = policeGamePool.SpawnGameObject(getPosition.position, eulerAngles, level);
				policeScript = police1.GetComponent<AI_Police>();
				policeScript.SetLevel(level);
			}
			else if(ID == 6){
				GameObject balck1 = black1GamePool.SpawnGameObject(getPosition.position, eulerAngles, level);
				blackScript = balck1.GetComponent<AI_Black>();
				blackScript.SetLevel(level);
			}
			else if(ID == 7){
				GameObject balck2 = black2GamePool.SpawnGameObject(getPosition.position, eulerAngles, level);
				blackScript = balck2.GetComponent<AI_Black>();
				blackScript.SetLevel(level);
			}
			else if(ID == 8){
				GameObject boss1 = boss1GamePool.SpawnGameObject(getPosition.position, eulerAngles, level);
				AmericaBoss1Script = boss1.GetComponent<AmericaBoss1>();
				AmericaBoss1Script.SetLevel(level);
			}
			else if(ID == 9){
				GameObject boss2 = boss2GamePool.SpawnGameObject(getPosition.position, eulerAngles, level);
				AmericaBoss2Script = boss2.GetComponent<AmericaBoss2>();
				AmericaBoss2Script.SetLevel(level);
			}
		}
	}
}
