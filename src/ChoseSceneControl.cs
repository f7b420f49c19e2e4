/*
 * Drives the stage-select map. At Start it adds up the saved stars of twenty stages, shows that
 * total out of 60, and opens each stage whose star threshold is met. Opening a stage swaps the
 * depth of its Lock and Fight objects and reveals one medal per earned star. Stage buttons call
 * SceneButtonTap, which plays a sound, records the selection, moves the ring onto the button, and
 * shows either the unlock requirement or the stage name with the fighter button. Update keeps the
 * ring on the last tapped button and pins the tap5 hint to scene1zhen, and GetScenenID hands the
 * selection to other code.
 */
using UnityEngine;

public class ChoseSceneControl : MonoBehaviour
{
    public UnityEngine.AudioSource Notice;

    /// <summary>
    /// Selected stage as returned by GetScenenID: 0 until the first tap, then the tapped stage
    /// number capped at 11.
    /// </summary>
    private int nowSenenID;

    /// <summary>
    /// Ring object moved onto whichever stage button was tapped last.
    /// </summary>
    public GameObject buttonSceneCrile;

    /// <summary>
    /// Last tapped button; it stays null until a tap, and while it is null Update leaves the ring
    /// where it is.
    /// </summary>
    private GameObject nowbutton;

    /// <summary>
    /// Hidden in Awake and whenever a locked stage is tapped; shown only when an unlocked stage is
    /// tapped.
    /// </summary>
    public GameObject fighterButton;

    /// <summary>
    /// Shows either the stage name or its star requirement after a tap.
    /// </summary>
    public SpriteText cityName;

    /// <summary>
    /// Sum of SceneStar_1 to SceneStar_20, computed once in Start; every unlock threshold is
    /// compared against it.
    /// </summary>
    private int totalStarNum;

    public SpriteText starText;

    /// <summary>
    /// Cached ifTeach2 step; once it reaches 5 the hint step in SceneButtonTap no longer runs.
    /// </summary>
    private int tapNum;

    /// <summary>
    /// Hint object that Update pins to scene1zhen while active; it is switched off when stage 1 is
    /// tapped at step 4.
    /// </summary>
    public GameObject tap5;

    public Transform scene1zhen;

    /// <summary>
    /// A 20-unit z offset applied relatively: Lock objects get +20 and Fight and medal objects get
    /// −20. Each object's authored position must therefore be its locked-state position, and the
    /// shifts must not be applied twice to the same layout.
    /// </summary>
    private UnityEngine.Vector3 hideShift = new UnityEngine.Vector3(0f, 0f, 20f);

    /// <summary>
    /// Scale given to the ring on every tap: 0.1 on x and y, with z left at 1.
    /// </summary>
    private UnityEngine.Vector3 myScale = new UnityEngine.Vector3(0.1f, 0.1f, 1f);

    /// <summary>
    /// Offset of tap5 from scene1zhen, reapplied each frame by Update.
    /// </summary>
    private UnityEngine.Vector3 tapPosition = new UnityEngine.Vector3(-20f, -135f, -43f);

	private void Awake()
	{
		// Reads the tutorial step once; PlayerPrefs.GetInt returns 0 for a key that was never
		// saved.
		this.tapNum = UnityEngine.PlayerPrefs.GetInt("ifTeach2");
		// Nothing is selected yet, so the fighter button starts hidden.
		this.fighterButton.active = false;
	}

	private void Start()
	{
		this.totalStarNum = 0;
		// Twenty stages of 0 to 3 stars each give the 60 shown as the maximum; a stage with no
		// saved value counts as 0.
		for (int i = 1; i <= 20; i++)
		{
			string key = "SceneStar_" + i;
			this.totalStarNum += UnityEngine.PlayerPrefs.GetInt(key);
		}
		// Example: stage 1 with 3 stars and stage 2 with 2 stars give "5/60".
		this.starText.Text = this.totalStarNum + "/60";
		// Stage 1 has no Lock or Fight pair here, so only its medals depend on saved data.
		int stars1 = UnityEngine.PlayerPrefs.GetInt("SceneStar_1");
		// Medals reveal as a ladder: 1 star shows medal _1, 2 stars add _2, and exactly 3 adds _3.
		// A value of 0 or less shows none, and a value above 3 shows only the first two.
		if (stars1 >= 1)
		{
			UnityEngine.GameObject medal1_1 = UnityEngine.GameObject.Find("xunzhang1_1");
			// Each stage-1 medal moves only if Find returned an object; GameObject.Find does not
			// return inactive objects.
			if (medal1_1)
			{
				medal1_1.transform.position -= this.hideShift;
			}
			if (stars1 >= 2)
			{
				UnityEngine.GameObject medal1_2 = UnityEngine.GameObject.Find("xunzhang1_2");
				if (medal1_2)
				{
					medal1_2.transform.position -= this.hideShift;
				}
				if (stars1 == 3)
				{
					UnityEngine.GameObject medal1_3 = UnityEngine.GameObject.Find("xunzhang1_3");
					if (medal1_3)
					{
						medal1_3.transform.position -= this.hideShift;
					}
				}
			}
		}
		// Stage 2 opens at 2 total stars. This and every later block uses the Find result
		// directly, so each named Lock, Fight and medal object must exist and be active when Start
		// runs.
		if (this.totalStarNum >= 2)
		{
			// Opening a stage pushes its Lock object by +hideShift and pulls its Fight object by
			// −hideShift.
			string lockName2 = "Lock" + 2;
			UnityEngine.GameObject lockObject2 = UnityEngine.GameObject.Find(lockName2);
			lockObject2.transform.position += this.hideShift;
			string fightName2 = "Fight" + 2;
			UnityEngine.GameObject fightObject2 = UnityEngine.GameObject.Find(fightName2);
			fightObject2.transform.position -= this.hideShift;
			// Same medal ladder as stage 1.
			int stars2 = UnityEngine.PlayerPrefs.GetInt("SceneStar_2");
			if (stars2 >= 1)
			{
				UnityEngine.GameObject medal2_1 = UnityEngine.GameObject.Find("xunzhang2_1");
				medal2_1.transform.position -= this.hideShift;
				if (stars2 >= 2)
				{
					UnityEngine.GameObject medal2_2 = UnityEngine.GameObject.Find("xunzhang2_2");
					medal2_2.transform.position -= this.hideShift;
					if (stars2 == 3)
					{
						UnityEngine.GameObject medal2_3 = UnityEngine.GameObject.Find("xunzhang2_3");
						medal2_3.transform.position -= this.hideShift;
					}
				}
			}
		}
		// Stage 3 opens at 4 stars and stage 4 at 6, two more per stage.
		if (this.totalStarNum >= 4)
		{
			string lockName3 = "Lock" + 3;
			UnityEngine.GameObject lockObject3 = UnityEngine.GameObject.Find(lockName3);
			lockObject3.transform.position += this.hideShift;
			string fightName3 = "Fight" + 3;
			UnityEngine.GameObject fightObject3 = UnityEngine.GameObject.Find(fightName3);
			fightObject3.transform.position -= this.hideShift;
			int stars3 = UnityEngine.PlayerPrefs.GetInt("SceneStar_3");
			if (stars3 >= 1)
			{
				UnityEngine.GameObject medal3_1 = UnityEngine.GameObject.Find("xunzhang3_1");
				medal3_1.transform.position -= this.hideShift;
				if (stars3 >= 2)
				{
					UnityEngine.GameObject medal3_2 = UnityEngine.GameObject.Find("xunzhang3_2");
					medal3_2.transform.position -= this.hideShift;
					if (stars3 == 3)
					{
						UnityEngine.GameObject medal3_3 = UnityEngine.GameObject.Find("xunzhang3_3");
						medal3_3.transform.position -= this.hideShift;
					}
				}
			}
		}
		if (this.totalStarNum >= 6)
		{
			string lockName4 = "Lock" + 4;
			UnityEngine.GameObject lockObject4 = UnityEngine.GameObject.Find(lockName4);
			lockObject4.transform.position += this.hideShift;
			string fightName4 = "Fight" + 4;
			UnityEngine.GameObject fightObject4 = UnityEngine.GameObject.Find(fightName4);
			fightObject4.transform.position -= this.hideShift;
			int stars4 = UnityEngine.PlayerPrefs.GetInt("SceneStar_4");
			if (stars4 >= 1)
			{
				UnityEngine.GameObject medal4_1 = UnityEngine.GameObject.Find("xunzhang4_1");
				medal4_1.transform.position -= this.hideShift;
				if (stars4 >= 2)
				{
					UnityEngine.GameObject medal4_2 = UnityEngine.GameObject.Find("xunzhang4_2");
					medal4_2.transform.position -= this.hideShift;
					if (stars4 == 3)
					{
						UnityEngine.GameObject medal4_3 = UnityEngine.GameObject.Find("xunzhang4_3");
						medal4_3.transform.position -= this.hideShift;
					}
				}
			}
		}
		// Stage 5 and stage 7 both open at 8 stars and are handled in this one block. Example:
		// with 9 stars, stages 2 to 5 and 7 are open while 6, 8 and 9 stay locked.
		if (this.totalStarNum >= 8)
		{
			string lockName5 = "Lock" + 5;
			UnityEngine.GameObject lockObject5 = UnityEngine.GameObject.Find(lockName5);
			lockObject5.transform.position += this.hideShift;
			string fightName5 = "Fight" + 5;
			UnityEngine.GameObject fightObject5 = UnityEngine.GameObject.Find(fightName5);
			fightObject5.transform.position -= this.hideShift;
			int stars5 = UnityEngine.PlayerPrefs.GetInt("SceneStar_5");
			if (stars5 >= 1)
			{
				UnityEngine.GameObject medal5_1 = UnityEngine.GameObject.Find("xunzhang5_1");
				medal5_1.transform.position -= this.hideShift;
				if (stars5 >= 2)
				{
					UnityEngine.GameObject medal5_2 = UnityEngine.GameObject.Find("xunzhang5_2");
					medal5_2.transform.position -= this.hideShift;
					if (stars5 == 3)
					{
						UnityEngine.GameObject medal5_3 = UnityEngine.GameObject.Find("xunzhang5_3");
						medal5_3.transform.position -= this.hideShift;
					}
				}
			}
			// Stage 7 goes through the same lock, fight and medal steps as stage 5.
			string lockName7 = "Lock" + 7;
			UnityEngine.GameObject lockObject7 = UnityEngine.GameObject.Find(lockName7);
			lockObject7.transform.position += this.hideShift;
			string fightName7 = "Fight" + 7;
			UnityEngine.GameObject fightObject7 = UnityEngine.GameObject.Find(fightName7);
			fightObject7.transform.position -= this.hideShift;
			int stars7 = UnityEngine.PlayerPrefs.GetInt("SceneStar_7");
			if (stars7 >= 1)
			{
				UnityEngine.GameObject medal7_1 = UnityEngine.GameObject.Find("xunzhang7_1");
				medal7_1.transform.position -= this.hideShift;
				if (stars7 >= 2)
				{
					UnityEngine.GameObject medal7_2 = UnityEngine.GameObject.Find("xunzhang7_2");
					medal7_2.transform.position -= this.hideShift;
					if (stars7 == 3)
					{
						UnityEngine.GameObject medal7_3 = UnityEngine.GameObject.Find("xunzhang7_3");
						medal7_3.transform.position -= this.hideShift;
					}
				}
			}
		}
		// Stages 6, 8 and 9 share the 10-star threshold. Stage 6 additionally needs the stage-5 boss
		// beaten, which SceneCont_5 counts; 0 keeps it locked even with 10 stars.
		if (this.totalStarNum >= 10)
		{
			if (UnityEngine.PlayerPrefs.GetInt("SceneCont_5") >= 1)
			{
				string lockName6 = "Lock" + 6;
				UnityEngine.GameObject lockObject6 = UnityEngine.GameObject.Find(lockName6);
				lockObject6.transform.position += this.hideShift;
				string fightName6 = "Fight" + 6;
				UnityEngine.GameObject fightObject6 = UnityEngine.GameObject.Find(fightName6);
				fightObject6.transform.position -= this.hideShift;
				// Stage 6 medals are revealed only after the stage itself has been opened by the
				// check above.
				int stars6 = UnityEngine.PlayerPrefs.GetInt("SceneStar_6");
				if (stars6 >= 1)
				{
					UnityEngine.GameObject medal6_1 = UnityEngine.GameObject.Find("xunzhang6_1");
					medal6_1.transform.position -= this.hideShift;
					if (stars6 >= 2)
					{
						UnityEngine.GameObject medal6_2 = UnityEngine.GameObject.Find("xunzhang6_2");
						medal6_2.transform.position -= this.hideShift;
						if (stars6 == 3)
						{
							UnityEngine.GameObject medal6_3 = UnityEngine.GameObject.Find("xunzhang6_3");
							medal6_3.transform.position -= this.hideShift;
						}
					}
				}
			}
			// Stages 8 and 9 open at 10 stars whatever SceneCont_5 holds.
			string lockName8 = "Lock" + 8;
			UnityEngine.GameObject lockObject8 = UnityEngine.GameObject.Find(lockName8);
			lockObject8.transform.position += this.hideShift;
			string fightName8 = "Fight" + 8;
			UnityEngine.GameObject fightObject8 = UnityEngine.GameObject.Find(fightName8);
			fightObject8.transform.position -= this.hideShift;
			int stars8 = UnityEngine.PlayerPrefs.GetInt("SceneStar_8");
			if (stars8 >= 1)
			{
				UnityEngine.GameObject medal8_1 = UnityEngine.GameObject.Find("xunzhang8_1");
				medal8_1.transform.position -= this.hideShift;
				if (stars8 >= 2)
				{
					UnityEngine.GameObject medal8_2 = UnityEngine.GameObject.Find("xunzhang8_2");
					medal8_2.transform.position -= this.hideShift;
					if (stars8 == 3)
					{
						UnityEngine.GameObject medal8_3 = UnityEngine.GameObject.Find("xunzhang8_3");
						medal8_3.transform.position -= this.hideShift;
					}
				}
			}
			string lockName9 = "Lock" + 9;
			UnityEngine.GameObject lockObject9 = UnityEngine.GameObject.Find(lockName9);
			lockObject9.transform.position += this.hideShift;
			string fightName9 = "Fight" + 9;
			UnityEngine.GameObject fightObject9 = UnityEngine.GameObject.Find(fightName9);
			fightObject9.transform.position -= this.hideShift;
			int stars9 = UnityEngine.PlayerPrefs.GetInt("SceneStar_9");
			if (stars9 >= 1)
			{
				UnityEngine.GameObject medal9_1 = UnityEngine.GameObject.Find("xunzhang9_1");
				medal9_1.transform.position -= this.hideShift;
				if (stars9 >= 2)
				{
					UnityEngine.GameObject medal9_2 = UnityEngine.GameObject.Find("xunzhang9_2");
					medal9_2.transform.position -= this.hideShift;
					if (stars9 == 3)
					{
						UnityEngine.GameObject medal9_3 = UnityEngine.GameObject.Find("xunzhang9_3");
						medal9_3.transform.position -= this.hideShift;
					}
				}
			}
		}
		// For stages 10 to 18 the threshold is 2 × stage − 8; for example, stage 10 needs 12 stars
		// and stage 17 needs 26.
		if (this.totalStarNum >= 12)
		{
			string lockName10 = "Lock" + 10;
			UnityEngine.GameObject lockObject10 = UnityEngine.GameObject.Find(lockName10);
			lockObject10.transform.position += this.hideShift;
			string fightName10 = "Fight" + 10;
			UnityEngine.GameObject fightObject10 = UnityEngine.GameObject.Find(fightName10);
			fightObject10.transform.position -= this.hideShift;
			int stars10 = UnityEngine.PlayerPrefs.GetInt("SceneStar_10");
			if (stars10 >= 1)
			{
				UnityEngine.GameObject medal10_1 = UnityEngine.GameObject.Find("xunzhang10_1");
				medal10_1.transform.position -= this.hideShift;
				if (stars10 >= 2)
				{
					UnityEngine.GameObject medal10_2 = UnityEngine.GameObject.Find("xunzhang10_2");
					medal10_2.transform.position -= this.hideShift;
					if (stars10 == 3)
					{
						UnityEngine.GameObject medal10_3 = UnityEngine.GameObject.Find("xunzhang10_3");
						medal10_3.transform.position -= this.hideShift;
					}
				}
			}
		}
		if (this.totalStarNum >= 14)
		{
			string lockName11 = "Lock" + 11;
			UnityEngine.GameObject lockObject11 = UnityEngine.GameObject.Find(lockName11);
			lockObject11.transform.position += this.hideShift;
			string fightName11 = "Fight" + 11;
			UnityEngine.GameObject fightObject11 = UnityEngine.GameObject.Find(fightName11);
			fightObject11.transform.position -= this.hideShift;
			int stars11 = UnityEngine.PlayerPrefs.GetInt("SceneStar_11");
			if (stars11 >= 1)
			{
				UnityEngine.GameObject medal11_1 = UnityEngine.GameObject.Find("xunzhang11_1");
				medal11_1.transform.position -= this.hideShift;
				if (stars11 >= 2)
				{
					UnityEngine.GameObject medal11_2 = UnityEngine.GameObject.Find("xunzhang11_2");
					medal11_2.transform.position -= this.hideShift;
					if (stars11 == 3)
					{
						UnityEngine.GameObject medal11_3 = UnityEngine.GameObject.Find("xunzhang11_3");
						medal11_3.transform.position -= this.hideShift;
					}
				}
			}
		}
		if (this.totalStarNum >= 16)
		{
			string lockName12 = "Lock" + 12;
			UnityEngine.GameObject lockObject12 = UnityEngine.GameObject.Find(lockName12);
			lockObject12.transform.position += this.hideShift;
			string fightName12 = "Fight" + 12;
			UnityEngine.GameObject fightObject12 = UnityEngine.GameObject.Find(fightName12);
			fightObject12.transform.position -= this.hideShift;
			int stars12 = UnityEngine.PlayerPrefs.GetInt("SceneStar_12");
			if (stars12 >= 1)
			{
				UnityEngine.GameObject medal12_1 = UnityEngine.GameObject.Find("xunzhang12_1");
				medal12_1.transform.position -= this.hideShift;
				if (stars12 >= 2)
				{
					UnityEngine.GameObject medal12_2 = UnityEngine.GameObject.Find("xunzhang12_2");
					medal12_2.transform.position -= this.hideShift;
					if (stars12 == 3)
					{
						UnityEngine.GameObject medal12_3 = UnityEngine.GameObject.Find("xunzhang12_3");
						medal12_3.transform.position -= this.hideShift;
					}
				}
			}
		}
		if (this.totalStarNum >= 18)
		{
			string lockName13 = "Lock" + 13;
			UnityEngine.GameObject lockObject13 = UnityEngine.GameObject.Find(lockName13);
			lockObject13.transform.position += this.hideShift;
			string fightName13 = "Fight" + 13;
			UnityEngine.GameObject fightObject13 = UnityEngine.GameObject.Find(fightName13);
			fightObject13.transform.position -= this.hideShift;
			int stars13 = UnityEngine.PlayerPrefs.GetInt("SceneStar_13");
			if (stars13 >= 1)
			{
				UnityEngine.GameObject medal13_1 = UnityEngine.GameObject.Find("xunzhang13_1");
				medal13_1.transform.position -= this.hideShift;
				if (stars13 >= 2)
				{
					UnityEngine.GameObject medal13_2 = UnityEngine.GameObject.Find("xunzhang13_2");
					medal13_2.transform.position -= this.hideShift;
					if (stars13 == 3)
					{
						UnityEngine.GameObject medal13_3 = UnityEngine.GameObject.Find("xunzhang13_3");
						medal13_3.transform.position -= this.hideShift;
					}
				}
			}
		}
		if (this.totalStarNum >= 20)
		{
			string lockName14 = "Lock" + 14;
			UnityEngine.GameObject lockObject14 = UnityEngine.GameObject.Find(lockName14);
			lockObject14.transform.position += this.hideShift;
			string fightName14 = "Fight" + 14;
			UnityEngine.GameObject fightObject14 = UnityEngine.GameObject.Find(fightName14);
			fightObject14.transform.position -= this.hideShift;
			int stars14 = UnityEngine.PlayerPrefs.GetInt("SceneStar_14");
			if (stars14 >= 1)
			{
				UnityEngine.GameObject medal14_1 = UnityEngine.GameObject.Find("xunzhang14_1");
				medal14_1.transform.position -= this.hideShift;
				if (stars14 >= 2)
				{
					UnityEngine.GameObject medal14_2 = UnityEngine.GameObject.Find("xunzhang14_2");
					medal14_2.transform.position -= this.hideShift;
					if (stars14 == 3)
					{
						UnityEngine.GameObject medal14_3 = UnityEngine.GameObject.Find("xunzhang14_3");
						medal14_3.transform.position -= this.hideShift;
					}
				}
			}
		}
		if (this.totalStarNum >= 22)
		{
			string lockName15 = "Lock" + 15;
			UnityEngine.GameObject lockObject15 = UnityEngine.GameObject.Find(lockName15);
			lockObject15.transform.position += this.hideShift;
			string fightName15 = "Fight" + 15;
			UnityEngine.GameObject fightObject15 = UnityEngine.GameObject.Find(fightName15);
			fightObject15.transform.position -= this.hideShift;
			int stars15 = UnityEngine.PlayerPrefs.GetInt("SceneStar_15");
			if (stars15 >= 1)
			{
				UnityEngine.GameObject medal15_1 = UnityEngine.GameObject.Find("xunzhang15_1");
				medal15_1.transform.position -= this.hideShift;
				if (stars15 >= 2)
				{
					UnityEngine.GameObject medal15_2 = UnityEngine.GameObject.Find("xunzhang15_2");
					medal15_2.transform.position -= this.hideShift;
					if (stars15 == 3)
					{
						UnityEngine.GameObject medal15_3 = UnityEngine.GameObject.Find("xunzhang15_3");
						medal15_3.transform.position -= this.hideShift;
					}
				}
			}
		}
		if (this.totalStarNum >= 24)
		{
			string lockName16 = "Lock" + 16;
			UnityEngine.GameObject lockObject16 = UnityEngine.GameObject.Find(lockName16);
			lockObject16.transform.position += this.hideShift;
			string fightName16 = "Fight" + 16;
			UnityEngine.GameObject fightObject16 = UnityEngine.GameObject.Find(fightName16);
			fightObject16.transform.position -= this.hideShift;
			int stars16 = UnityEngine.PlayerPrefs.GetInt("SceneStar_16");
			if (stars16 >= 1)
			{
				UnityEngine.GameObject medal16_1 = UnityEngine.GameObject.Find("xunzhang16_1");
				medal16_1.transform.position -= this.hideShift;
				if (stars16 >= 2)
				{
					UnityEngine.GameObject medal16_2 = UnityEngine.GameObject.Find("xunzhang16_2");
					medal16_2.transform.position -= this.hideShift;
					if (stars16 == 3)
					{
						UnityEngine.GameObject medal16_3 = UnityEngine.GameObject.Find("xunzhang16_3");
						medal16_3.transform.position -= this.hideShift;
					}
				}
			}
		}
		if (this.totalStarNum >= 26)
		{
			string lockName17 = "Lock" + 17;
			UnityEngine.GameObject lockObject17 = UnityEngine.GameObject.Find(lockName17);
			lockObject17.transform.position += this.hideShift;
			string fightName17 = "Fight" + 17;
			UnityEngine.GameObject fightObject17 = UnityEngine.GameObject.Find(fightName17);
			fightObject17.transform.position -= this.hideShift;
			int stars17 = UnityEngine.PlayerPrefs.GetInt("SceneStar_17");
			if (stars17 >= 1)
			{
				UnityEngine.GameObject medal17_1 = UnityEngine.GameObject.Find("xunzhang17_1");
				medal17_1.transform.position -= this.hideShift;
				if (stars17 >= 2)
				{
					UnityEngine.GameObject medal17_2 = UnityEngine.GameObject.Find("xunzhang17_2");
					medal17_2.transform.position -= this.hideShift;
					if (stars17 == 3)
					{
						UnityEngine.GameObject medal17_3 = UnityEngine.GameObject.Find("xunzhang17_3");
						medal17_3.transform.position -= this.hideShift;
					}
				}
			}
		}
		if (this.totalStarNum >= 28)
		{
			string lockName18 = "Lock" + 18;
			UnityEngine.GameObject lockObject18 = UnityEngine.GameObject.Find(lockName18);
			lockObject18.transform.position += this.hideShift;
			string fightName18 = "Fight" + 18;
			UnityEngine.GameObject fightObject18 = UnityEngine.GameObject.Find(fightName18);
			fightObject18.transform.position -= this.hideShift;
			int stars18 = UnityEngine.PlayerPrefs.GetInt("SceneStar_18");
			if (stars18 >= 1)
			{
				UnityEngine.GameObject medal18_1 = UnityEngine.GameObject.Find("xunzhang18_1");
				medal18_1.transform.position -= this.hideShift;
				if (stars18 >= 2)
				{
					UnityEngine.GameObject medal18_2 = UnityEngine.GameObject.Find("xunzhang18_2");
					medal18_2.transform.position -= this.hideShift;
					if (stars18 == 3)
					{
						UnityEngine.GameObject medal18_3 = UnityEngine.GameObject.Find("xunzhang18_3");
						medal18_3.transform.position -= this.hideShift;
					}
				}
			}
		}
		// Stage 19 uses the same 28-star threshold as stage 18, so both open together;
		// SceneButtonTap's locked text also says 28 for it.
		if (this.totalStarNum >= 28)
		{
			string lockName19 = "Lock" + 19;
			UnityEngine.GameObject lockObject19 = UnityEngine.GameObject.Find(lockName19);
			lockObject19.transform.position += this.hideShift;
			string fightName19 = "Fight" + 19;
			UnityEngine.GameObject fightObject19 = UnityEngine.GameObject.Find(fightName19);
			fightObject19.transform.position -= this.hideShift;
			int stars19 = UnityEngine.PlayerPrefs.GetInt("SceneStar_19");
			if (stars19 >= 1)
			{
				UnityEngine.GameObject medal19_1 = UnityEngine.GameObject.Find("xunzhang19_1");
				medal19_1.transform.position -= this.hideShift;
				if (stars19 >= 2)
				{
					UnityEngine.GameObject medal19_2 = UnityEngine.GameObject.Find("xunzhang19_2");
					medal19_2.transform.position -= this.hideShift;
					if (stars19 == 3)
					{
						UnityEngine.GameObject medal19_3 = UnityEngine.GameObject.Find("xunzhang19_3");
						medal19_3.transform.position -= this.hideShift;
					}
				}
			}
		}
		// Stage 20 needs 30 stars, half of the 60 shown as the maximum.
		if (this.totalStarNum >= 30)
		{
			string lockName20 = "Lock" + 20;
			UnityEngine.GameObject lockObject20 = UnityEngine.GameObject.Find(lockName20);
			lockObject20.transform.position += this.hideShift;
			string fightName20 = "Fight" + 20;
			UnityEngine.GameObject fightObject20 = UnityEngine.GameObject.Find(fightName20);
			fightObject20.transform.position -= this.hideShift;
			int stars20 = UnityEngine.PlayerPrefs.GetInt("SceneStar_20");
			if (stars20 >= 1)
			{
				UnityEngine.GameObject medal20_1 = UnityEngine.GameObject.Find("xunzhang20_1");
				medal20_1.transform.position -= this.hideShift;
				if (stars20 >= 2)
				{
					UnityEngine.GameObject medal20_2 = UnityEngine.GameObject.Find("xunzhang20_2");
					medal20_2.transform.position -= this.hideShift;
					if (stars20 == 3)
					{
						UnityEngine.GameObject medal20_3 = UnityEngine.GameObject.Find("xunzhang20_3");
						medal20_3.transform.position -= this.hideShift;
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs every frame, so the ring and the hint keep following their targets if those move.
	/// </summary>
	private void Update()
	{
		// Unity's bool conversion is false for null and for destroyed objects, so the ring stays
		// put until a button has been tapped.
		if (this.nowbutton)
		{
			this.buttonSceneCrile.transform.position = this.nowbutton.transform.position;
		}
		// Once SceneButtonTap switches tap5 off, this check fails and the hint stops being
		// repositioned.
		if (this.tap5.active)
		{
			// Example: with scene1zhen at (0, 0, 0), the hint sits at (−20, −135, −43).
			this.tap5.transform.position = this.scene1zhen.position + this.tapPosition;
		}
	}

	/// <summary>
	/// Called by each stage button with its lock flag (name, where 0 means locked) and its stage
	/// number (color). The sound plays first on every tap, locked or not.
	/// </summary>
	public void SceneButtonTap(int name, int color, GameObject button)
	{
        this.Notice.Play();
		// The stored selection is capped at 11, so stages 12 to 20 all record 11; for example,
		// color 15 gives nowSenenID 11, while color 5 gives 5.
		if (color >= 11)
		{
			this.nowSenenID = 11;
		}
		else
		{
			this.nowSenenID = color;
		}
		// Stored so Update keeps the ring on this button every frame.
		this.nowbutton = button;
		// A name of 0 marks a locked button: the fighter button is hidden and the star requirement
		// is shown.
		if (name == 0)
		{
			this.fighterButton.active = false;
			// Each requirement text mirrors the threshold Start uses for that stage, so the two
			// must change together. Color 1, or any number outside 2 to 20, leaves the previous
			// text in place.
			if (color == 2)
			{
				this.cityName.Text = "2 star to unlock";
			}
			else if (color == 3)
			{
				this.cityName.Text = "4 star to unlock";
			}
			else if (color == 4)
			{
				this.cityName.Text = "6 star to unlock";
			}
			else if (color == 5 || color == 7)
			{
				this.cityName.Text = "8 star to unlock";
			}
			else if (color == 6 || color == 8 || color == 9)
			{
				this.cityName.Text = "10 star to unlock";
			}
			else if (color == 10)
			{
				this.cityName.Text = "12 star to unlock";
			}
			else if (color == 11)
			{
				this.cityName.Text = "14 star to unlock";
			}
			else if (color == 12)
			{
				this.cityName.Text = "16 star to unlock";
			}
			else if (color == 13)
			{
				this.cityName.Text = "18 star to unlock";
			}
			else if (color == 14)
			{
				this.cityName.Text = "20 star to unlock";
			}
			else if (color == 15)
			{
				this.cityName.Text = "22 star to unlock";
			}
			else if (color == 16)
			{
				this.cityName.Text = "24 star to unlock";
			}
			else if (color == 17)
			{
				this.cityName.Text = "26 star to unlock";
			}
			else if (color == 18)
			{
				this.cityName.Text = "28 star to unlock";
			}
			else if (color == 19)
			{
				this.cityName.Text = "28 star to unlock";
			}
			else if (color == 20)
			{
				this.cityName.Text = "30 star to unlock";
			}
		}
		else
		{
			// An unlocked tap shows the stage name; any stage number outside 1 to 20 shows "????".
			if (color == 1)
			{
				this.cityName.Text = "Tutorials";
				// The hint step runs only while the cached step is at most 4.
				if (this.tapNum <= 4)
				{
					// Re-read so that any value saved since Awake is seen.
					this.tapNum = UnityEngine.PlayerPrefs.GetInt("ifTeach2");
					// At step 4 the hint and its children are switched off and step 5 is saved, so
					// this happens once. Afterwards tapNum is 5 and the outer check fails on every
					// later tap.
					if (this.tapNum == 4)
					{
						this.tap5.SetActiveRecursively(false);
						UnityEngine.PlayerPrefs.SetInt("ifTeach2", 5);
						this.tapNum = 5;
					}
				}
			}
			else if (color == 2)
			{
				this.cityName.Text = "National Park";
			}
			else if (color == 3)
			{
				this.cityName.Text = "Dark City";
			}
			else if (color == 4)
			{
				this.cityName.Text = "Nome";
			}
			else if (color == 5)
			{
				this.cityName.Text = "Harrison Station";
			}
			else if (color == 6)
			{
				this.cityName.Text = "Collection of coins";
			}
			else if (color == 7)
			{
				this.cityName.Text = "Fifth Ave";
			}
			else if (color == 8)
			{
				this.cityName.Text = "Malad";
			}
			else if (color == 9)
			{
				this.cityName.Text = "Tensleep";
			}
			else if (color == 10)
			{
				this.cityName.Text = "Stone Square";
			}
			else if (color == 11)
			{
				this.cityName.Text = "Hell";
			}
			else if (color == 12)
			{
				this.cityName.Text = "AByss";
			}
			else if (color == 13)
			{
				this.cityName.Text = "Mystery";
			}
			else if (color == 14)
			{
				this.cityName.Text = "Lost";
			}
			else if (color == 15)
			{
				this.cityName.Text = "Prison";
			}
			else if (color == 16)
			{
				this.cityName.Text = "Cave";
			}
			else if (color == 17)
			{
				this.cityName.Text = "Death";
			}
			else if (color == 18)
			{
				this.cityName.Text = "Sentence";
			}
			else if (color == 19)
			{
				this.cityName.Text = "Live";
			}
			else if (color == 20)
			{
				this.cityName.Text = "Bright Summit";
			}
			else
			{
				this.cityName.Text = "????";
			}
			// The fighter button appears for every unlocked tap, including the "????" fallback.
			this.fighterButton.active = true;
		}
		// The ring is placed here at once as well as in Update, and its scale is reset on every
		// tap.
		this.buttonSceneCrile.transform.position = button.transform.position;
		this.buttonSceneCrile.transform.localScale = this.myScale;
	}

	/// <summary>
	/// Returns 0 before any tap; otherwise it returns 1 to 11 for stage buttons numbered 1 to 20.
	/// </summary>
	public int GetScenenID()
	{
		return this.nowSenenID;
	}
}
