/*
 * Runs enemy waves for the "china" levels. Awake maps the loaded level name to a scene ID and a
 * light colour, and Start attaches that light to the player. Enemy scripts report kills through
 * the Plus*Death methods, and Update sums those counts into totalHaveDeath. An outside caller
 * passes a wave number and spawn points to Begin, which hands them to the handler for the current
 * scene. Each handler spawns the next group through BornNPC only when the number spawned and the
 * number killed both equal a fixed total, and the last wave calls AllControl.Win when the final
 * total is reached.
 */
using UnityEngine;

public class ChinaEnemyControl : MonoBehaviour {
	public GameObject mylight;
	private GameObject player;
	/// <summary>
	/// Static handle to this component, assigned in Start, so other scripts can reach it without a
	/// lookup.
	/// </summary>
	public static ChinaEnemyControl chinaEnemyControlScript;
	public AudioSource chinaMusic0;
	public AudioSource chinaMusic1;
	public AudioSource chinaMusic2;

	/// <summary>
	/// One pool per enemy kind; BornNPC picks the pool by numeric ID: 1 wood man, 2 heshang, 3
	/// qiutu, 4 and 5 the two china bosses, 6 and 7 the two america bosses.
	/// </summary>
	public GamePool woodManGamePool;
	/// <summary>
	/// Holds only the component of the most recently spawned enemy of this kind, overwritten on
	/// each spawn.
	/// </summary>
	private WoodManScript woodManScript;
	public GamePool heshangGamePool;
	private HeShangScript heShangScript;
	public GamePool qiutuGamePool;
	private QiuTuScript qiutuScript;

	public GamePool chinaBoss1GamePool;
	private ChinaBoss1 chinaBoss1Script;
	public GamePool chinaBoss2GamePool;
	private ChinaBigBoss chinaBoss2Script;

	public GamePool americaBoss1GamePool;
	private AmericaBoss1 americaBoss1Script;
	public GamePool americaBoss2GamePool;
	private AmericaBoss2 americaBoss2Script;

	/// <summary>
	/// haveBorn counts every BornNPC call in the scene, and the wave gates compare it with
	/// totalHaveDeath as running totals, not per-wave counts.
	/// </summary>
	private int totalEnemy = 0;
	private int haveBorn = 0;
	private int totalHaveDeath = 0;
	private int woodManDeath = 0;
	private int heshangDeath = 0;
	private int qiutuDeath = 0;
	private int chinaBoss1Death = 0;
	private int chinaBoss2Death = 0;
	private int americaBoss1Death = 0;
	private int americaBoss2Death = 0;
	
	/// <summary>
	/// Spawn rotation is always zero, so pooled enemies start unrotated.
	/// </summary>
	private Vector3 eulerAngles = new Vector3(0, 0, 0);
	/// <summary>
	/// Added to every spawn point so enemies appear half a unit above the given position.
	/// </summary>
	private Vector3 plusPosition = new Vector3(0, 0.5f, 0);
	/// <summary>
	/// Stays -1 when the level name matches none of the cases in Awake, and Begin then spawns
	/// nothing.
	/// </summary>
	private int SceneID = -1;
	/// <summary>
	/// Light tints used by Awake, which cycles them across levels: china1 gets color1, china2
	/// color2, and so on, restarting after color4.
	/// </summary>
	private Color color1 = new Color(160f/255f,62f/255f,215f/255f);
	private Color color2 = new Color(76f/255f,215f/255f,62f/255f);
	private Color color3 = new Color(215f/255f,62f/255f,71f/255f);
	private Color color4 = new Color(202f/255f,184f/255f,33f/255f);

	private int random1;
	private int random2;
	private int random3;
	
	private Vector3 size;
	
	/// <summary>
	/// Round counter used only by Scene17; it starts at 0 and grows by one each time a round is
	/// spawned.
	/// </summary>
	private int scene7wave;
	
	/// <summary>
	/// Runs before Start and before any Begin call, so SceneID is set by the time waves are
	/// requested; china0 gets ID 100, which no branch in Begin handles, so that level has no waves
	/// here.
	/// </summary>
	void Awake(){
		if(Application.loadedLevelName == "china0"){
			SceneID = 100;
			mylight.light.color = color4;
		}else if(Application.loadedLevelName =="china1"){
			SceneID = 11;
			mylight.light.color = color1;
		}else if(Application.loadedLevelName =="china2"){
			SceneID = 12;
			mylight.light.color = color2;
		}else if(Application.loadedLevelName =="china3"){
			SceneID = 13;
			mylight.light.color = color3;
		}else if(Application.loadedLevelName =="china4"){
			SceneID = 14;
			mylight.light.color = color4;
		}else if(Application.loadedLevelName =="china5"){
			SceneID = 15;
			mylight.light.color = color1;
		}else if(Application.loadedLevelName =="china6"){
			SceneID = 16;
			mylight.light.color = color2;
		}else if(Application.loadedLevelName =="china7"){
			SceneID = 17;
			mylight.light.color = color3;
		}else if(Application.loadedLevelName =="china8"){
			SceneID = 18;
			mylight.light.color = color4;
		}else if(Application.loadedLevelName =="china9"){
			SceneID = 19;
			mylight.light.color = color1;
		}else if(Application.loadedLevelName =="china10"){
			SceneID = 20;
			mylight.light.color = color2;
		}
	}
	
	/// <summary>
	/// AllControl.player must already be set when Start runs, because the light is parented to it
	/// straight away.
	/// </summary>
	void Start () {
		chinaEnemyControlScript = gameObject.GetComponent<ChinaEnemyControl>();
	
		player = AllControl.player;
		// Parenting makes the light follow the player, 1.5 units above its origin.
		mylight.transform.parent = player.transform;
		mylight.transform.localPosition = new Vector3(0,1.5f,0);

		// Only the china0 scene swaps to the first track here; the other scenes leave the music as
		// the scene set it.
		if(SceneID == 100){
			chinaMusic1.Stop();
			chinaMusic0.Play();
		}
	}
	
	/// <summary>
	/// Recomputed every frame, so a kill reported this frame is only seen by Begin after the next
	/// Update.
	/// </summary>
	void Update () {
		totalHaveDeath = woodManDeath + heshangDeath + qiutuDeath
						+chinaBoss1Death + chinaBoss2Death
						+americaBoss1Death +americaBoss2Death;
	}
	
	/// <summary>
	/// Each play method stops the other track first, so at most one of tracks 1 and 2 is started by
	/// these calls.
	/// </summary>
	public void PlayMusic1(){
		chinaMusic2.Stop();
		chinaMusic1.Play();
	}
	
	public void PlayMusic2(){
		chinaMusic1.Stop();
		chinaMusic2.Play();
	}
	
	/// <summary>
	/// Enemy scripts call one of these per death; the new total is only seen after the next Update
	/// recomputes totalHaveDeath.
	/// </summary>
	public void PlusWoodManDeath(){
		woodManDeath ++;
	}
	
	public void PlusHeshangDeath(){
		heshangDeath ++;
	}
	
	public void PlusQiutuDeath(){
		qiutuDeath ++;
	}
	
	public void PlusChinaBoss1Death(){
		chinaBoss1Death ++;
	}
	
	public void PlusChinaBoss2Death(){
		chinaBoss2Death ++ ;
	}
	
	public void PlusAmerica1Boss1Death(){
		americaBoss1Death ++;
	}
	
	public void PlusAmerica2Boss1Death(){
		americaBoss2Death ++;
	}
	
	public GamePool GetWoodManGamePool(){
		return woodManGamePool;
	}
	
	public GamePool GetHeshangGamePool(){
		return heshangGamePool;
	}

	public GamePool GetQiutuGamePool(){
		return qiutuGamePool;
	}
	
	public GamePool GetChinaBoss1GamePool(){
		return chinaBoss1GamePool;
	}
	
	public GamePool GetChinaBoss2GamePool(){
		return chinaBoss2GamePool;
	}
	
	public GamePool GetAmericaBoss1GamePool(){
		return americaBoss1GamePool;
	}
	
	public GamePool GetAmericaBoss2GamePool(){
		return americaBoss2GamePool;
	}
	
	/// <summary>
	/// True only when at least one enemy has spawned and every spawned enemy has been counted dead;
	/// at the start both are 0, so it returns false.
	/// </summary>
	public bool ifEqual(){
		if(haveBorn == totalHaveDeath && haveBorn != 0){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Calling this repeatedly with the same wave number is harmless for most scenes, since each
	/// handler checks the spawn and death counts before it spawns; the positions array must be long
	/// enough for the highest index the scene uses, which is 0 in some scenes and up to 4 in
	/// others.
	/// </summary>
	public void Begin(int waveNum,Vector3[] positions){
		if(SceneID == 11){
			Scene11(waveNum,positions);
		}else if(SceneID == 12){
			Scene12(waveNum,positions);
		}else if(SceneID == 13){
			Scene13(waveNum,positions);
		}else if(SceneID == 14){
			Scene14(waveNum,positions);
		}else if(SceneID == 15){
			Scene15(waveNum,positions);
		}else if(SceneID == 16){
			Scene16(waveNum,positions);
		}else if(SceneID == 17){
			Scene17(waveNum,positions);
		}else if(SceneID == 18){
			Scene18(waveNum,positions);
		}else if(SceneID == 19){
			Debug.Log("FUCK2");
			Scene19(waveNum,positions);
		}else if(SceneID == 20){
			Scene20(waveNum,positions);
		}
	}
	
	/// <summary>
	/// Each gate equals the sum of all earlier spawns: waves 1 and 2 spawn one each and wave 3
	/// spawns two, so wave 4 opens at 4 spawned and 4 dead.
	/// </summary>
	private void Scene11(int waveNum,Vector3[] positions){
		if(waveNum == 1){
			if(haveBorn == 0){
				BornNPC(1,30,positions[1]);
			}
		}else if(waveNum == 2){
			// Requires the wave 1 enemy to have spawned and died; a second call while it is still
			// alive does nothing.
			if(haveBorn == 1 && totalHaveDeath == 1){
				BornNPC(1,35,positions[1]);
			}
		}else if(waveNum == 3){
			if(haveBorn == 2 && totalHaveDeath == 2){
				BornNPC(1,30,positions[1]);
				BornNPC(1,30,positions[2]);
			}
		}else if(waveNum == 4){
			if(haveBorn == 4 && totalHaveDeath == 4){
				BornNPC(1,30,positions[1]);
				BornNPC(1,35,positions[2]);
			}
		}else if(waveNum == 5){
			if(haveBorn == 6 && totalHaveDeath == 6){
				BornNPC(1,35,positions[1]);
				BornNPC(1,35,positions[2]);
			}
		}else if(waveNum == 6){
			if(haveBorn == 8 && totalHaveDeath == 8){
				BornNPC(1,30,positions[1]);
				BornNPC(1,30,positions[2]);
				BornNPC(1,35,positions[3]);
			}
		}else if(waveNum == 7){
			if(haveBorn == 11 && totalHaveDeath == 11){
				BornNPC(1,30,positions[1]);
				BornNPC(1,35,positions[2]);
				BornNPC(1,35,positions[3]);
			}
		}else if(waveNum == 8){
			if(haveBorn == 14 && totalHaveDeath == 14){
				BornNPC(1,35,positions[1]);
				BornNPC(1,35,positions[2]);
				BornNPC(1,35,positions[3]);
			}
		}else if(waveNum == 9){
			if(haveBorn == 17 && totalHaveDeath == 17){
				BornNPC(1,30,positions[1]);
				BornNPC(1,30,positions[2]);
				BornNPC(1,30,positions[3]);
				BornNPC(1,30,positions[4]);
			}
		}else if(waveNum == 10){
			if(haveBorn == 21 && totalHaveDeath == 21){
				BornNPC(1,35,positions[1]);
				BornNPC(1,35,positions[2]);
				BornNPC(1,35,positions[3]);
				BornNPC(1,35,positions[4]);
			}
		}else if(waveNum == 11){
			// From wave 11 the scene switches from kind 1 to kind 2 at level 40.
			if(haveBorn == 25 && totalHaveDeath == 25){
				BornNPC(2,40,positions[1]);
			}
		}else if(waveNum == 12){
			if(haveBorn == 26 && totalHaveDeath == 26){
				BornNPC(2,40,positions[1]);
				BornNPC(2,40,positions[2]);
			}
		}else if(waveNum == 13){
			if(haveBorn == 28 && totalHaveDeath == 28){
				BornNPC(2,40,positions[1]);
				BornNPC(2,40,positions[2]);
				BornNPC(1,35,positions[3]);
				BornNPC(1,35,positions[4]);
			}
			// Checked in the same call as the wave 13 spawn, so the win comes on a later call:
			// wave 13 spawns four to reach 32, and the win fires once all 32 are dead.
			if(haveBorn == 32 && totalHaveDeath == 32){
				AllControl.Win();
			}
		}
	}
	
	/// <summary>
	/// Mostly kind 2 enemies with levels rising from 40 to 50, ending at 36 spawns.
	/// </summary>
	private void Scene12(int waveNum,Vector3[] positions){
		if(waveNum == 1){
			if(haveBorn == 0){
				BornNPC(2,40,positions[1]);
			}
		}else if(waveNum == 2){
			if(haveBorn == 1 && totalHaveDeath == 1){
				BornNPC(2,40,positions[1]);
				BornNPC(2,40,positions[2]);
			}
		}else if(waveNum == 3){
			if(haveBorn == 3 && totalHaveDeath == 3){
				BornNPC(2,40,positions[1]);
				BornNPC(2,45,positions[2]);
			}
		}else if(waveNum == 4){
			if(haveBorn == 5 && totalHaveDeath == 5){
				BornNPC(2,45,positions[1]);
				BornNPC(2,45,positions[2]);
			}
		}else if(waveNum == 5){
			if(haveBorn == 7 && totalHaveDeath == 7){
				BornNPC(2,45,positions[1]);
				BornNPC(2,45,positions[2]);
				BornNPC(2,40,positions[3]);
			}
		}else if(waveNum == 6){
			if(haveBorn == 10 && totalHaveDeath == 10){
				BornNPC(2,45,positions[1]);
				BornNPC(2,45,positions[2]);
				BornNPC(2,45,positions[3]);
			}
		}else if(waveNum == 7){
			if(haveBorn == 13 && totalHaveDeath == 13){
				BornNPC(2,40,positions[1]);
				BornNPC(2,40,positions[2]);
				BornNPC(2,40,positions[3]);
				BornNPC(2,40,positions[4]);
			}
		}else if(waveNum == 8){
			if(haveBorn == 17 && totalHaveDeath == 17){
				BornNPC(2,43,positions[1]);
				BornNPC(2,43,positions[2]);
				BornNPC(2,43,positions[3]);
				BornNPC(2,43,positions[4]);
			}
		}else if(waveNum == 9){
			if(haveBorn == 21 && totalHaveDeath == 21){
				BornNPC(2,45,positions[1]);
				BornNPC(2,45,positions[2]);
				BornNPC(2,45,positions[3]);
				BornNPC(2,45,positions[4]);
			}
		}else if(waveNum == 10){
			if(haveBorn == 25 && totalHaveDeath == 25){
				BornNPC(2,50,positions[1]);
				BornNPC(2,50,positions[2]);
			}
		}else if(waveNum == 11){
			if(haveBorn == 27 && totalHaveDeath == 27){
				BornNPC(2,50,positions[1]);
				BornNPC(2,50,positions[2]);
				BornNPC(2,50,positions[3]);
				BornNPC(2,50,positions[4]);
			}
		}else if(waveNum == 12){
			// The first kind 3 enemy appears here at level 60, after 31 kills.
			if(haveBorn == 31 && totalHaveDeath == 31){
				BornNPC(3,60,positions[1]);
			}
		}else if(waveNum == 13){
			if(haveBorn == 32 && totalHaveDeath == 32){
				BornNPC(3,55,positions[1]);
				BornNPC(3,55,positions[2]);
				BornNPC(2,50,positions[3]);
				BornNPC(2,50,positions[4]);
			}
			if(haveBorn == 36 && totalHaveDeath == 36){
				AllControl.Win();
			}
		}
	}
	
	/// <summary>
	/// Mixes kinds 1, 2 and 3 at fixed levels 50, 55 and 60, spawning up to four a wave, for a win
	/// at 42.
	/// </summary>
	private void Scene13(int waveNum,Vector3[] positions){
		if(waveNum == 1){
			if(haveBorn == 0){
				BornNPC(1,50,positions[1]);
				BornNPC(1,50,positions[2]);
				BornNPC(1,50,positions[3]);
			}
		}else if(waveNum == 2){
			if(haveBorn == 3 && totalHaveDeath == 3){
				BornNPC(1,50,positions[1]);
				BornNPC(2,55,positions[2]);
				BornNPC(1,50,positions[3]);
			}
		}else if(waveNum == 3){
			if(haveBorn == 6 && totalHaveDeath == 6){
				BornNPC(1,50,positions[1]);
				BornNPC(2,55,positions[2]);
				BornNPC(2,55,positions[3]);
			}
		}else if(waveNum == 4){
			if(haveBorn == 9 && totalHaveDeath == 9){
				BornNPC(1,50,positions[1]);
				BornNPC(3,60,positions[2]);
			}
		}else if(waveNum == 5){
			if(haveBorn == 11 && totalHaveDeath == 11){
				BornNPC(1,50,positions[1]);
				BornNPC(3,60,positions[2]);
				BornNPC(3,60,positions[3]);
			}
		}else if(waveNum == 6){
			if(haveBorn == 14 && totalHaveDeath == 14){
				BornNPC(2,55,positions[1]);
				BornNPC(3,60,positions[2]);
			}
		}else if(waveNum == 7){
			if(haveBorn == 16 && totalHaveDeath == 16){
				BornNPC(2,55,positions[1]);
				BornNPC(3,60,positions[2]);
				BornNPC(3,60,positions[3]);
			}
		}else if(waveNum == 8){
			if(haveBorn == 19 && totalHaveDeath == 19){
				BornNPC(3,60,positions[1]);
				BornNPC(3,60,positions[2]);
				BornNPC(3,60,positions[3]);
			}
		}else if(waveNum == 9){
			if(haveBorn == 22 && totalHaveDeath == 22){
				BornNPC(1,50,positions[1]);
				BornNPC(2,55,positions[2]);
				BornNPC(2,55,positions[3]);
				BornNPC(3,60,positions[4]);
			}
		}else if(waveNum == 10){
			if(haveBorn == 26 && totalHaveDeath == 26){
				BornNPC(1,50,positions[1]);
				BornNPC(1,50,positions[2]);
				BornNPC(2,55,positions[3]);
				BornNPC(3,60,positions[4]);
			}
		}else if(waveNum == 11){
			if(haveBorn == 30 && totalHaveDeath == 30){
				BornNPC(1,50,positions[1]);
				BornNPC(1,50,positions[2]);
				BornNPC(2,55,positions[3]);
				BornNPC(3,60,positions[4]);
			}
		}else if(waveNum == 12){
			if(haveBorn == 34 && totalHaveDeath == 34){
				BornNPC(2,55,positions[1]);
				BornNPC(3,60,positions[2]);
				BornNPC(3,60,positions[3]);
				BornNPC(3,60,positions[4]);
			}
		}else if(waveNum == 13){
			if(haveBorn == 38 && totalHaveDeath == 38){
				BornNPC(3,60,positions[1]);
				BornNPC(3,60,positions[2]);
				BornNPC(3,60,positions[3]);
				BornNPC(3,60,positions[4]);
			}
			if(haveBorn == 42 && totalHaveDeath == 42){
				AllControl.Win();
			}
		}
	}
	
	/// <summary>
	/// Ignores the wave number for the win: once both level 70 kind 4 bosses have spawned and died,
	/// any call to Begin wins.
	/// </summary>
	private void Scene14(int waveNum,Vector3[] positions){
		if(waveNum == 1 && haveBorn == 0){
			BornNPC(4,70,positions[1]);
			BornNPC(4,70,positions[2]);
		}
		if(haveBorn == 2 && totalHaveDeath == 2){
			AllControl.Win();
		}
	}
	
	/// <summary>
	/// Spawns a single enemy per wave at positions[0], raising the level by 2 for the kind 3 waves;
	/// kind 6 starts at wave 7 and kind 7 at wave 13, sixteen enemies in all.
	/// </summary>
	private void Scene15(int waveNum,Vector3[] positions){
		if(waveNum == 1){
			if(haveBorn == 0){
				BornNPC(3,50,positions[0]);
			}
		}else if(waveNum == 2){
			if(haveBorn == 1 && totalHaveDeath == 1){
				BornNPC(3,52,positions[0]);
			}
		}else if(waveNum == 3){
			if(haveBorn == 2 && totalHaveDeath == 2){
				BornNPC(3,54,positions[0]);
			}
		}else if(waveNum == 4){
			if(haveBorn == 3 && totalHaveDeath == 3){
				BornNPC(3,56,positions[0]);
			}
		}else if(waveNum == 5){
			if(haveBorn == 4 && totalHaveDeath == 4){
				BornNPC(3,58,positions[0]);
			}
		}else if(waveNum == 6){
			if(haveBorn == 5 && totalHaveDeath == 5){
				BornNPC(3,60,positions[0]);
			}
		}else if(waveNum == 7){
			if(haveBorn == 6 && totalHaveDeath == 6){
				// The switch to kind 6 keeps the level sequence going: wave 6 spawned at 60 and
				// wave 7 at 62.
				BornNPC(6,62,positions[0]);
			}
		}else if(waveNum == 8){
			if(haveBorn == 7 && totalHaveDeath == 7){
				BornNPC(6,64,positions[0]);
			}
		}else if(waveNum == 9){
			if(haveBorn == 8 && totalHaveDeath == 8){
				BornNPC(6,66,positions[0]);
			}
		}else if(waveNum == 10){
			if(haveBorn == 9 && totalHaveDeath == 9){
				BornNPC(6,68,positions[0]);
			}
		}else if(waveNum == 11){
			if(haveBorn == 10 && totalHaveDeath == 10){
				BornNPC(6,70,positions[0]);
			}
		}else if(waveNum == 12){
			if(haveBorn == 11 && totalHaveDeath == 11){
				BornNPC(6,70,positions[0]);
			}
		}else if(waveNum == 13){
			if(haveBorn == 12 && totalHaveDeath == 12){
				BornNPC(7,70,positions[0]);
			}
		}else if(waveNum == 14){
			if(haveBorn == 13 && totalHaveDeath == 13){
				BornNPC(7,70,positions[0]);
			}
		}else if(waveNum == 15){
			if(haveBorn == 14 && totalHaveDeath == 14){
				BornNPC(7,70,positions[0]);
			}
		}else if(waveNum == 16){
			if(haveBorn == 15 && totalHaveDeath == 15){
				BornNPC(7,70,positions[0]);
			}
			if(haveBorn == 16 && totalHaveDeath == 16){
				AllControl.Win();
			}
		}
	}
	
	/// <summary>
	/// Same one-per-wave pattern as Scene15, but the level climbs by three each wave, from 50 up to
	/// a cap of 90.
	/// </summary>
	private void Scene16(int waveNum,Vector3[] positions){
		if(waveNum == 1){
			if(haveBorn == 0){
				BornNPC(6,50,positions[0]);
			}
		}else if(waveNum == 2){
			if(haveBorn == 1 && totalHaveDeath == 1){
				BornNPC(6,53,positions[0]);
			}
		}else if(waveNum == 3){
			if(haveBorn == 2 && totalHaveDeath == 2){
				BornNPC(6,56,positions[0]);
			}
		}else if(waveNum == 4){
			if(haveBorn == 3 && totalHaveDeath == 3){
				BornNPC(6,59,positions[0]);
			}
		}else if(waveNum == 5){
			if(haveBorn == 4 && totalHaveDeath == 4){
				BornNPC(6,62,positions[0]);
			}
		}else if(waveNum == 6){
			if(haveBorn == 5 && totalHaveDeath == 5){
				BornNPC(6,65,positions[0]);
			}
		}else if(waveNum == 7){
			if(haveBorn == 6 && totalHaveDeath == 6){
				BornNPC(6,69,positions[0]);
			}
		}else if(waveNum == 8){
			if(haveBorn == 7 && totalHaveDeath == 7){
				BornNPC(6,72,positions[0]);
			}
		}else if(waveNum == 9){
			if(haveBorn == 8 && totalHaveDeath == 8){
				BornNPC(7,75,positions[0]);
			}
		}else if(waveNum == 10){
			if(haveBorn == 9 && totalHaveDeath == 9){
				BornNPC(7,78,positions[0]);
			}
		}else if(waveNum == 11){
			if(haveBorn == 10 && totalHaveDeath == 10){
				BornNPC(7,81,positions[0]);
			}
		}else if(waveNum == 12){
			if(haveBorn == 11 && totalHaveDeath == 11){
				BornNPC(7,84,positions[0]);
			}
		}else if(waveNum == 13){
			if(haveBorn == 12 && totalHaveDeath == 12){
				BornNPC(7,87,positions[0]);
			}
		}else if(waveNum == 14){
			if(haveBorn == 13 && totalHaveDeath == 13){
				BornNPC(7,90,positions[0]);
			}
		}else if(waveNum == 15){
			if(haveBorn == 14 && totalHaveDeath == 14){
				BornNPC(7,90,positions[0]);
			}
		}else if(waveNum == 16){
			if(haveBorn == 15 && totalHaveDeath == 15){
				BornNPC(7,90,positions[0]);
			}
			if(haveBorn == 16 && totalHaveDeath == 16){
				AllControl.Win();
			}
		}
	}
	
	/// <summary>
	/// Ignores waveNum and spawns a new round whenever every spawned enemy is dead, which is also
	/// true on the first call when both counts are 0; this scene has no call to AllControl.Win.
	/// </summary>
	private void Scene17(int waveNum,Vector3[] positions){
		if(totalHaveDeath == haveBorn){
			if(scene7wave <= 10){
				// Three passes of three spawns give nine enemies per round; in round 0 their
				// levels are 50, 51 and 52, and each later round adds its round number.
				for( int i = 0; i <= 2;i ++){
					BornNPC(1,50 + scene7wave,positions[1]);
				    BornNPC(1,51 + scene7wave,positions[2]);
					BornNPC(2,52 + scene7wave,positions[3]);
				}
			}else if(scene7wave <= 20){
				// Rounds 11 to 20 run four passes of three, twelve enemies a round, using heavier
				// kinds 3, 4 and 6.
				for( int i = 0; i <= 3;i ++){
					BornNPC(3,57 + scene7wave,positions[2]);
				    BornNPC(4,58 + scene7wave,positions[3]);
					BornNPC(6,59 + scene7wave,positions[4]);
				}
			}else {
				// Round 21 onward runs four passes of two, eight enemies at level 60 plus the
				// round number, for example 81 in round 21.
				for( int i = 0; i <= 3;i ++){
					BornNPC(4,60 + scene7wave,positions[1]);
					BornNPC(7,60 + scene7wave,positions[4]);
				}
			}
			// The increment happens only inside the all-dead branch, so calls made while enemies
			// are alive do not advance the round.
			scene7wave ++;
		}
	}
	
	/// <summary>
	/// Wave 1 spawns one kind 7 enemy on every call, without checking haveBorn, so the number
	/// spawned depends on how often Begin is called with wave 1.
	/// </summary>
	private void Scene18(int waveNum,Vector3[] positions){
		if(waveNum == 1){
			BornNPC(7,65,positions[0]);
			Debug.Log("cao nimen ma");
		}else if(waveNum == 2 && haveBorn == 5 && totalHaveDeath == 5){
			AllControl.Win();
		}
	}
	
	/// <summary>
	/// Same structure as Scene18 but with a level 70 kind 4 boss, and the same five-spawn win
	/// condition.
	/// </summary>
	private void Scene19(int waveNum,Vector3[] positions){
		Debug.Log("FUCK3");
		if(waveNum == 1){
			Debug.Log("FUCK4");
			BornNPC(4,70,positions[0]);
		}else if(waveNum == 2 && haveBorn == 5 && totalHaveDeath == 5){
			AllControl.Win();
		}
	}
	
	/// <summary>
	/// One enemy per wave with the level rising by one each wave; the last spawn is a kind 5 at
	/// level 100, which makes thirteen, and the win fires when all thirteen are dead.
	/// </summary>
	private void Scene20(int waveNum,Vector3[] positions){
		if(waveNum == 1){
			if(haveBorn == 0){
				BornNPC(6,70,positions[0]);
			}
		}else if(waveNum == 2){
			if(haveBorn == 1 && totalHaveDeath == 1){
				BornNPC(6,71,positions[0]);
			}
		}else if(waveNum == 3){
			if(haveBorn == 2 && totalHaveDeath == 2){
				BornNPC(6,72,positions[0]);
			}
		}else if(waveNum == 4){
			if(haveBorn == 3 && totalHaveDeath == 3){
				BornNPC(6,73,positions[0]);
			}
		}else if(waveNum == 5){
			if(haveBorn == 4 && totalHaveDeath == 4){
				BornNPC(6,74,positions[0]);
			}
		}else if(waveNum == 6){
			if(haveBorn == 5 && totalHaveDeath == 5){
				BornNPC(7,75,positions[0]);
			}
		}else if(waveNum == 7){
			if(haveBorn == 6 && totalHaveDeath == 6){
				BornNPC(7,76,positions[0]);
			}
		}else if(waveNum == 8){
			if(haveBorn == 7 && totalHaveDeath == 7){
				BornNPC(7,77,positions[0]);
			}
		}else if(waveNum == 9){
			if(haveBorn == 8 && totalHaveDeath == 8){
				BornNPC(4,78,positions[0]);
			}
		}else if(waveNum == 10){
			if(haveBorn == 9 && totalHaveDeath == 9){
				BornNPC(4,79,positions[0]);
			}
		}else if(waveNum == 11){
			if(haveBorn == 10 && totalHaveDeath == 10){
				BornNPC(4,80,positions[0]);
			}
		}else if(waveNum == 12){
			if(haveBorn == 11 && totalHaveDeath == 11){
				BornNPC(4,81,positions[0]);
			}
		}else if(waveNum == 13){
			if(haveBorn == 12 && totalHaveDeath == 12){
				BornNPC(5,100,positions[0]);
			}
			if(haveBorn == 13 && totalHaveDeath == 13){
				AllControl.Win();
			}
		}
	}
	
	/// <summary>
	/// Returns the sum from the last Update, so it can trail a death reported in the current frame.
	/// </summary>
	public int GetTotalHaveDeath(){
		return totalHaveDeath;
	}
	
	/// <summary>
	/// ID selects the pool and component type, and level is passed both to the pool's spawn call
	/// and to the spawned enemy's SetLevel.
	/// </summary>
	private void BornNPC(int ID,int level,Vector3 myBornPosition){
		// The offset is added to the parameter copy, so the caller's positions array is not
		// changed.
		myBornPosition += plusPosition;
		// Incremented before the ID check, so an ID outside 1 to 7 still counts as spawned even
		// though nothing is created, and the count then stays above the deaths.
		haveBorn ++;
		if(ID == 1){
			GameObject newSoldier = woodManGamePool.SpawnGameObject(myBornPosition,eulerAngles,level);
			woodManScript = newSoldier.GetComponent<WoodManScript>();
			woodManScript.SetLevel(level);
		}else if(ID == 2){
			GameObject newSoldier = heshangGamePool.SpawnGameObject(myBornPosition,eulerAngles,level);
			heShangScript = newSoldier.GetComponent<HeShangScript>();
			heShangScript.SetLevel(level);
		}else if(ID == 3){
			GameObject newSoldier = qiutuGamePool.SpawnGameObject(myBornPosition,eulerAngles,level);
			qiutuScript = newSoldier.GetComponent<QiuTuScript>();
			qiutuScript.SetLevel(level);
		}else if(ID == 4){
			GameObject newSoldier = chinaBoss1GamePool.SpawnGameObject(myBornPosition,eulerAngles,level);
			chinaBoss1Script = newSoldier.GetComponent<ChinaBoss1>();
			chinaBoss1Script.SetLevel(level);
		}else if(ID == 5){
			GameObject newSoldier = chinaBoss2GamePool.SpawnGameObject(myBornPosition,eulerAngles,level);
			chinaBoss2Script = newSoldier.GetComponent<ChinaBigBoss>();
			chinaBoss2Script.SetLevel(level);
		}else if(ID == 6){
			GameObject newSoldier = americaBoss1GamePool.SpawnGameObject(myBornPosition,eulerAngles,level);
			americaBoss1Script = newSoldier.GetComponent<AmericaBoss1>();
			americaBoss1Script.SetLevel(level);
		}else if(ID == 7){
			GameObject newSoldier = americaBoss2GamePool.SpawnGameObject(myBornPosition,eulerAngles,level);
			americaBoss2Script = newSoldier.GetComponent<AmericaBoss2>();
			americaBoss2Script.SetLevel(level);
		}
	}
}
