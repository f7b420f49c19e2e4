/*
 * Drives a touch-controlled fighter with legacy Animation: taps on two on-screen buttons become
 * attacks, and the component also plays hit reactions, movement and idle clips. Awake reads battle
 * and player stats to set move speeds and per-attack magic costs, shows one weapon and one suit,
 * and caches scene objects found by name. Each Update calls TouchNow, which appends 1 (A) or 2 (B)
 * to buttonList, then decideAction, which maps the list to a skill method that starts a clip or
 * sets combo flags, then AnimationControl. AnimationControl advances the playing clip, spawns
 * pooled hitboxes and effects at set points of its normalized time, charges magic and returns to
 * idle through reset. A trigger tagged NPChitbox cancels the combo and plays a front or back hit
 * reaction that shows damage and refreshes the HP bar.
 */
using System;
using UnityScript.Lang;
using System.Collections;
using UnityEngine;

[Serializable]
public class PlayerOneScript : MonoBehaviour
{
    public AudioSource lightHitManSound;
    public AudioSource heaveHitManSound;
    public AudioSource playerByHit;
    public AudioSource walkSound;
    public AudioSource SomersaultSound;
    public SuperSprite Magic;
    /// <summary>
    /// Cleared once a swing passes its effect point, and set true again when A or AA ends or a hit
    /// reaction ends.
    /// </summary>
    private bool ifMagicHit = true;
    private GamePool playerHitBoxGamePoolScript;
    /// <summary>
    /// Base speeds in units per second. Awake adds a tenth of the battle move speed, so a move
    /// speed of 20 gives 8 forward, 5 backward and 6 sideways. AnimationControl also divides by
    /// them to scale run clip playback.
    /// </summary>
    public float maxForwardSpeed = 6;
    public float maxBackwardSpeed = 3;
    public float maxSidestepSpeed = 4;
    private GUITexture hitButton_A;
    private GameObject hitButtonObject_A;
    private GUITexture hitButton_B;
    private GameObject hitButtonObject_B;
    private CharacterController character;
    private Transform thisTransform;
    /// <summary>
    /// One-shot guard for the current swing. The attack branch that spawns a hitbox and charges
    /// magic clears it, and the end-of-clip, hit-reaction and idle paths set it again, so one swing
    /// spawns one hitbox.
    /// </summary>
    private bool ifbox1 = true;
    private int touchCount;
    /// <summary>
    /// Filled by GetNearNPC with the nearest collider tagged "enemy". AimAtEnemy turns toward it
    /// only while aimEnery is true.
    /// </summary>
    private Vector3 nearNPCPosition;
    private bool aimEnery = true;
    /// <summary>
    /// Weapon tier from InitPlayerOneWeaponAndSuit: 0, 1 or 2, or -1 with no weapon. It offsets the
    /// effect frame by 4 per tier, so A's effect is 1, 5 or 9, and -1 plays none.
    /// </summary>
    private int hitNum;
    private int myBlood;
    private GamePool smallWhiteMagic;
    private GamePool Magic_ByHitGamePool;
    private GameObject Magic_ByHit;
    private SuperSprite MagicScript;
    private MagicByHitDisapper magicByHitDisapperScript;
    /// <summary>
    /// Awake sets this to 2, and the hit-reaction branches map 1, 2 and 3 to ShowMagicByHit(0), (1)
    /// and (2).
    /// </summary>
    private int MagicNum_byHit;
    private Vector3 zeroPosition = new Vector3(0, 0, 0);
    private GameObject myCameraObject;
    private Transform myCamera;
    /// <summary>
    /// Once-per-hit guard. The first pushed frame of a hit reaction shows the damage number and
    /// effect and then clears it. Reaction end and the idle branch set it again.
    /// </summary>
    private bool ifStarFront = true;
    /// <summary>
    /// Disabled during attacks and hit reactions so the joystick cannot move the player
    /// mid-animation, and re-enabled when those clips finish.
    /// </summary>
    private CameraAndJoystick joystickScript;
    private GameObject progressBar_blood;
    private GameObject progressBar_magic;
    private UIProgressBar profressBarScript;
    private UIProgressBar profressBarMagicScript;
    /// <summary>
    /// skill1 unlocks AA, skill2 unlocks AAA and skill3 unlocks AB. Awake turns a flag off when its
    /// PlayerPrefs key reads 0, which is also what GetInt returns for a missing key.
    /// </summary>
    private bool skill1 = true;
    private bool skill2 = true;
    private bool skill3 = true;
    /// <summary>
    /// True while taps are still being collected, so decideAction re-evaluates buttonList every
    /// frame. False once a combo is committed or input is closed. reset sets it back to true.
    /// </summary>
    private bool actionOver = true;
    private bool aAction = false;
    private bool aaAction = false;
    private bool bAction = false;
    /// <summary>
    /// Chaining flags read when a clip ends. aEndAction makes A follow with Aend and aaAction makes
    /// it follow with AA. aaEndAction makes AA follow with AAend and aaaAction makes it follow with
    /// AAA.
    /// </summary>
    private bool aEndAction = false;
    private bool aaEndAction = false;
    private bool aaaAction = false;
    private bool abAction = false;
    /// <summary>
    /// Time of the last accepted tap. Taps less than 0.25 s apart extend the current sequence.
    /// </summary>
    private float time_pre = 0;
    /// <summary>
    /// Tap sequence in order: 1 for the A button, 2 for B. decideAction reads at most the first
    /// three entries.
    /// </summary>
    private ArrayList buttonList = new ArrayList();
    private Vector3 characterVelocity;
    private Vector3 horizontalVelocity;
    private float speed;
    /// <summary>
    /// Magic cost per attack as a fraction of the bar, indexed A=0, AA=1, B=2, AAA=3, AB=4. Awake
    /// replaces these values with (1.5 + i) / muna, so muna 10 gives 0.15, 0.25, 0.35, 0.45 and
    /// 0.55.
    /// </summary>
    private float[] skillSp2 = new float[] { 0.1f, 0.2f, 0.3f, 0.4f, 0.5f };
    public GameObject ABMagic;
    public GameObject playerOneWeapon0;
    public GameObject playerOneWeapon1;
    public GameObject playerOneWeapon2;
    public GameObject playerOneWeapon3;
    public GameObject playerOneWeapon4;
    public GameObject playerOneWeapon5;
    public GameObject playerOneWeapon6;
    public GameObject playerOneWeapon7;
    public GameObject playerOneWeapon8;
    public GameObject playerOneWeapon9;
    public GameObject playerOneWeapon10;
    public GameObject playerOneWeapon11;
    public GameObject playerOneWeapon12;
    public GameObject playerOneWeapon13;
    public GameObject playerOneWeapon14;
    public GameObject playerOneWeapon15;
    public GameObject playerOneWeapon16;
    public GameObject playerOneWeapon17;
    public GameObject playerOneWeapon18;
    public GameObject playerOneWeapon19;
    public GameObject playerOneWeapon20;
    public GameObject bodysuit;
    public GameObject suit1;
    public GameObject suit2;
    public GameObject suit4;
    public GameObject suit3;
    public Texture2D gangsterTexture;
    public Texture2D haidaoTexture;
    public Texture2D luomaTexture;
    public Texture2D shengdanTexture;
    private bool nowWin = false;
    private int byHitLevel;
    private PlayerHitBox playerHitBoxScript;
    private battle g_battle;
    private GamePool bodyBloodNum;
    /// <summary>
    /// Offset added to the player position to place the floating damage number.
    /// </summary>
    private Vector3 myBloodNumPosition = new Vector3(0, 3.5F, 1);
    private MyBloodNumTransform myBloodNumTransformScript;
    private int battleSpeed = 0;
    private int skillID;
    /// <summary>
    /// Hitbox length along its local z for A, AA and AB, and 1.5 times that for B. It is set from
    /// the weapon tier.
    /// </summary>
    private int longbox = 2;
    /// <summary>
    /// muna divides both the attack costs and the regeneration rate. An A therefore takes 1.5 / 0.4
    /// = 3.75 s of regeneration whatever muna is, while larger values make each attack cost a
    /// smaller share of the bar.
    /// </summary>
    private float muna;
    private Item myItem;
    private Animation myAnimation;
    public virtual void Awake()
    {
        // Must be cached before InitPlayerOneWeaponAndSuit, which sets clip speeds through it.
        myAnimation = GetComponent<Animation>();
        g_battle = battle.getBattle();
        PlayerDataManager pd = PlayerDataManager.getPlayer();
        // For example, agility 5 and level 4 give 5 + 16 / 2 = 13.
        muna = g_battle.getAgi() + pd.getLevel() * pd.getLevel() / 2;
        skillSp2 = new float[] { 1.5f / muna, 2.5f / muna, 3.5f / muna, 4.5f / muna, 5.5f / muna };
        MagicNum_byHit = 2;
        int magfirea = 0;
        // The AB effect starts fully transparent and inactive, so the AB branch can fade it in
        // from zero.
        var colora1 = ABMagic.GetComponent<Renderer>().material.color;
        colora1.a = magfirea;
        ABMagic.GetComponent<Renderer>().material.color = colora1;
        ABMagic.SetActive(false);
        // Move speed is truncated to an int, then converted back to float and scaled by a tenth.
        battleSpeed = (int) (g_battle.getMoveSpeed());
        maxForwardSpeed = maxForwardSpeed + UnityBuiltins.parseFloat(battleSpeed) / 10;
        maxBackwardSpeed = maxBackwardSpeed + UnityBuiltins.parseFloat(battleSpeed) / 10;
        maxSidestepSpeed = maxSidestepSpeed + UnityBuiltins.parseFloat(battleSpeed) / 10;
        // Scene objects are looked up by exact name or tag. If any is absent, the following
        // GetComponent call throws a NullReferenceException.
        var bodyBloodNumGameObject = GameObject.Find("MyBloodNumGamePool");
        bodyBloodNum = (GamePool)(bodyBloodNumGameObject.GetComponent("GamePool"));
        InitPlayerOneWeaponAndSuit();
        character = (CharacterController)GetComponent(typeof(CharacterController));
        thisTransform = this.transform;
        myCameraObject = GameObject.Find("Main Camera");
        myCamera = (Transform)(myCameraObject.GetComponent("Transform"));
        progressBar_blood = GameObject.Find("ProgressBar_blood");
        profressBarScript = (UIProgressBar)(progressBar_blood.GetComponent("UIProgressBar"));
        profressBarScript.Value = 1;
        progressBar_magic = GameObject.Find("ProgressBar_magic");
        profressBarMagicScript = (UIProgressBar)(progressBar_magic.GetComponent("UIProgressBar"));
        profressBarMagicScript.Value = 1;
        hitButtonObject_A = GameObject.Find("Right_A");
        hitButton_A = (GUITexture)(hitButtonObject_A.GetComponent("GUITexture"));
        hitButtonObject_B = GameObject.Find("Right_B");
        hitButton_B = (GUITexture)(hitButtonObject_B.GetComponent("GUITexture"));
        joystickScript = (CameraAndJoystick)(gameObject.GetComponent("CameraAndJoystick"));
        playerHitBoxGamePoolScript = (GamePool)(GameObject.Find("PlayerHitBoxGamePool").GetComponent("GamePool"));
        Magic_ByHitGamePool = (GamePool)(GameObject.FindWithTag("Magic_byhit").GetComponent("GamePool"));
        // A key value of 0 disables the matching combo, and decideAction then falls back to a
        // shorter attack.
        skillID = PlayerPrefs.GetInt("PlayerOneSkill1");
        if (skillID == 0)
        {
            skill1 = false;
        }
        skillID = PlayerPrefs.GetInt("PlayerOneSkill2");
        if (skillID == 0)
        {
            skill2 = false;
        }
        skillID = PlayerPrefs.GetInt("PlayerOneSkill3");
        if (skillID == 0)
        {
            skill3 = false;
        }
    }

    public virtual void Start()
    {
        // ClampForever makes non-looping clips hold their last frame and keep playing with
        // normalizedTime past 1. AnimationControl's ">= 1" branches depend on this to detect a
        // finished attack or reaction.
        myAnimation.wrapMode = WrapMode.ClampForever;
        myAnimation["run"].wrapMode = WrapMode.Loop;
        myAnimation["stand"].wrapMode = WrapMode.Loop;
        myAnimation["idle"].wrapMode = WrapMode.Loop;
        myAnimation["run"].speed = 1.0f;
        myAnimation["leftrun"].speed = 1.0f;
        myAnimation["rightrun"].speed = 1.0f;
        myAnimation["backrun"].speed = 1.0f;
        // Hit reactions play at double speed, so their push windows are short.
        myAnimation["frontByHit"].speed = 2;
        myAnimation["backByHit"].speed = 2;
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(buttonList, null))
        {
            buttonList = new ArrayList();
        }
        // Seeds the tap timer so the first tap's gap is measured from Start.
        time_pre = Time.time;
    }

    /// <summary>
    /// Disabling the component stops Update, so no further input, regeneration or animation control
    /// runs.
    /// </summary>
    public virtual void OnEndGame()
    {
        enabled = false;
    }

    /// <summary>
    /// Called once per hit reaction from AnimationControl. It asks battle for hurt data for the
    /// byHitLevel that OnTriggerEnter read from the hitbox, spawns a pooled number above the player
    /// facing along the camera's forward, shows the second element of that data, and refreshes the
    /// HP bar from getHpPer.
    /// </summary>
    public virtual void HurtNum()
    {
        var byHitLevel_Hurt = g_battle.getHuetByEmpty(byHitLevel);
        var myBloodNum = bodyBloodNum.MagicByHitGameObject(thisTransform.position + myBloodNumPosition, myCamera.forward);
        myBloodNumTransformScript = (MyBloodNumTransform)(myBloodNum.GetComponent("MyBloodNumTransform"));
        myBloodNumTransformScript.SetMyNum(byHitLevel_Hurt[1]);
        profressBarScript.Value = g_battle.getHpPer();
    }

    /// <summary>
    /// Returns combo state to "collecting input": clears every chaining flag, reopens input, hides
    /// the AB effect's alpha and empties the tap list.
    /// </summary>
    public virtual void reset()
    {
        aAction = false;
        aaAction = false;
        bAction = false;
        aEndAction = false;
        aaEndAction = false;
        aaaAction = false;
        abAction = false;
        actionOver = true;
        int magfirea = 0;
        var colora1 = ABMagic.GetComponent<Renderer>().material.color;
        colora1.a = magfirea;
        ABMagic.GetComponent<Renderer>().material.color = colora1;
        buttonList.Clear();
        // Restores the multiplier of 1 that each attack raises before spawning its hitbox.
        g_battle.setHurtTimes(1f);
    }

    /// <summary>
    /// The order matters: taps recorded this frame are mapped to a skill and then acted on by
    /// AnimationControl in the same frame.
    /// </summary>
    public virtual void Update()
    {
        // Replays fall every frame while HP is at or below zero. AnimationControl ends the game
        // once the fall clip reaches its end.
        if (profressBarScript.Value <= 0)
        {
            myAnimation.Play("fall");
        }
        if (nowWin)
            myAnimation.Play("win");
        // Regenerates magic at 0.4 / muna per second. With muna 10 that is 0.04 per second, so an
        // empty bar fills in about 25 s.
        if (!(profressBarMagicScript.Value >= 1))
            profressBarMagicScript.Value = profressBarMagicScript.Value + Time.deltaTime * 0.4f / muna;
        // Only horizontal speed counts, so falling or vertical motion alone does not trigger run
        // clips.
        characterVelocity = character.velocity;
        horizontalVelocity = characterVelocity;
        horizontalVelocity.y = 0;
        speed = horizontalVelocity.magnitude;
        TouchNow();
        decideAction();
        AnimationControl();
    }

    /// <summary>
    /// Reads touches that began this frame and records A or B presses into buttonList. Input is
    /// ignored during hit reactions, and each branch that records or closes input leaves the touch
    /// loop.
    /// </summary>
    public virtual void TouchNow()
    {
        if (!myAnimation.IsPlaying("frontByHit") && !myAnimation.IsPlaying("backByHit"))
        {
            touchCount = Input.touchCount;
            if (touchCount != 0)
            {
                for (var i = 0; i < touchCount; i++)
                {
                    var touchs = Input.GetTouch(i);
                    var phase = touchs.phase;
                    if (phase == TouchPhase.Began)
                    {
                        // Refreshes the nearest enemy on every new touch, including touches that
                        // miss both buttons.
                        GetNearNPC(thisTransform.position, 5f);
                        if (hitButton_A.HitTest(touchs.position) || hitButton_B.HitTest(touchs.position))
                        {
                            // A tap while a combo is committed empties the list and is otherwise
                            // dropped.
                            if (!actionOver)
                            {
                                buttonList.Clear();
                                break;
                            }
                            var time_now = Time.time;
                            if (time_pre == 0)
                                time_pre = time_now;
                            // The gap is 0.25 s or more. If a sequence is already started, this
                            // tap closes input instead of being recorded. For example, A at 1.0 s,
                            // A at 1.2 s and a tap at 1.6 s leave [1,1] with actionOver false.
                            if (!((time_now - time_pre) < 0.25))
                            {
                                if (buttonList.Count != 0)
                                {
                                    actionOver = false;
                                    time_pre = time_now;
                                    break;
                                }
                                else
                                {
                                    // This starts a new sequence with the pressed button.
                                    if (hitButton_A.HitTest(touchs.position))
                                    {
                                        time_pre = time_now;
                                        buttonList.Add(1);
                                        break;
                                    }
                                    else
                                    {
                                        time_pre = time_now;
                                        buttonList.Add(2);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // The tap is within the window, so the joystick is turned off and
                                // the press is appended.
                                joystickScript.enabled = false;
                                if (hitButton_A.HitTest(touchs.position) && (time_now - time_pre) <= 0.25)
                                {
                                    time_pre = time_now;
                                    buttonList.Add(1);
                                    break;
                                }
                                else if (hitButton_B.HitTest(touchs.position) && (time_now - time_pre) < 0.25)
                                {
                                    time_pre = time_now;
                                    buttonList.Add(2);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Starts a hit reaction when an NPC hitbox touches the player, unless the fall clip is playing
    /// or HP is already zero.
    /// </summary>
    public virtual void OnTriggerEnter(Collider other)
    {
        if (!myAnimation.IsPlaying("fall"))
        {
            if (other.CompareTag("NPChitbox") && g_battle.getHpPer() > 0)
            {
                joystickScript.enabled = false;
                // Cancels any combo in progress so a half-played attack does not chain after the
                // reaction.
                reset();
                var fwd = thisTransform.TransformDirection(Vector3.forward);
                var tovictor = other.transform.position - thisTransform.position;
                playerHitBoxScript = (PlayerHitBox)(other.GetComponent("PlayerHitBox"));
                byHitLevel = playerHitBoxScript.GetMyLevel();
                // The dot product must exceed 1, so the hitbox must lie more than one unit along
                // the player's forward axis to count as a front hit. A hitbox 0.5 units straight
                // ahead gives 0.5 and plays backByHit.
                if (Vector3.Dot(fwd, tovictor) > 1)
                {
                    myAnimation.Play("frontByHit");
                    playerByHit.Play();
                }
                else
                {
                    myAnimation.Play("backByHit");
                    playerByHit.Play();
                }
            }
        }
    }

    /// <summary>
    /// Finds colliders within radius of location, sorts them nearest first and records the first
    /// one tagged "enemy". With none found, aimEnery is false and attacks do not turn the player.
    /// </summary>
    public virtual void GetNearNPC(Vector3 location, float radius)
    {
        Collider[] hitColliders = null;
        hitColliders = Physics.OverlapSphere(location, radius);
        if ((hitColliders).Length != 0)
        {
            // Bubble sort by distance from the player, in n - 1 passes for n colliders.
            for (var i = 1; i < (hitColliders).Length; i++)
            {
                for (var j = 0; j < (hitColliders).Length - 1; j++)
                {
                    var d1 = hitColliders[j];
                    var dis1 = Vector3.Distance(thisTransform.position, d1.transform.position);
                    var d2 = hitColliders[j + 1];
                    var dis2 = Vector3.Distance(thisTransform.position, d2.transform.position);
                    if (dis1 > dis2)
                    {
                        var temp1 = d1;
                        hitColliders[j] = hitColliders[j + 1];
                        hitColliders[j + 1] = temp1;
                    }
                }
            }
            var checkEnemy = 0;
            // The list is sorted, so the first "enemy" found is the nearest one.
            foreach (Collider enemy in hitColliders)
            {
                if (enemy.tag == "enemy")
                {
                    nearNPCPosition = enemy.transform.position;
                    aimEnery = true;
                    checkEnemy = 1;
                    break;
                }
            }
            if (checkEnemy == 0)
            {
                aimEnery = false;
            }
        }
        else
        {
            aimEnery = false;
        }
    }

    /// <summary>
    /// Maps the tap list to a skill while input is still open. It runs every frame, so [1] first
    /// calls skillA, and a second A tap turns it into [1,1] and calls skillAA, which chains AA
    /// after the running A.
    /// </summary>
    public virtual void decideAction()
    {
        var buttonCount = buttonList.Count;
        if (!actionOver)
            return;
        if (buttonCount == 1)
        {
            if (buttonList[0].Equals(1))
                skillA();
            else
                skillB();
        }
        else if (buttonCount == 2)
        {
            // A then B plays AB when unlocked. Otherwise the B is dropped, A plays and input
            // closes.
            if (buttonList[0].Equals(1) && buttonList[1].Equals(2))
            {
                if (skill3)
                    skillAB();
                else
                {
                    buttonList.RemoveAt(buttonCount - 1);
                    skillA();
                    actionOver = false;
                }
            }
            else if (buttonList[0].Equals(1) && buttonList[1].Equals(1))
            {
                // If AA is locked, the second A is dropped and a single A plays with input closed.
                if (skill1)
                    skillAA();
                else
                {
                    buttonList.RemoveAt(buttonCount - 1);
                    skillA();
                    actionOver = false;
                }
            }
            else
            {
                // Any pair starting with B plays B alone.
                buttonList.RemoveAt(buttonCount - 1);
                skillB();
                actionOver = false;
            }
        }
        else if (buttonCount == 3)
        {
            // If AAA is locked, the third tap is dropped and AA chaining is requested instead.
            if (buttonList[0].Equals(1) && buttonList[1].Equals(1) && buttonList[2].Equals(1))
            {
                if (skill2)
                    skillAAA();
                else
                {
                    buttonList.RemoveAt(buttonCount - 1);
                    skillAA();
                    actionOver = false;
                }
            }
            else
            {
                // Any other three-tap list is trimmed to two with input closed.
                buttonList.RemoveAt(buttonCount - 1);
                actionOver = false;
                decideAction();
            }
        }
    }

    /// <summary>
    /// Costs skillSp2[0]. With enough magic, A starts and Aend is queued. Otherwise the list is
    /// emptied so nothing plays.
    /// </summary>
    public virtual void skillA()
    {
        if (profressBarMagicScript.Value >= skillSp2[0])
        {
            myAnimation.Play("A");
            aEndAction = true;
        }
        else
        {
            buttonList.Clear();
        }
    }

    /// <summary>
    /// Costs skillSp2[2]. The B branch of AnimationControl closes input itself while B plays.
    /// </summary>
    public virtual void skillB()
    {
        if (profressBarMagicScript.Value >= skillSp2[2])
            myAnimation.Play("B");
        else
        {
            buttonList.Clear();
        }
    }

    /// <summary>
    /// Starts no clip. It sets flags that AnimationControl reads when A ends, replacing Aend with
    /// AA. Without magic, the second tap is dropped and input closes, so A ends with the Aend
    /// queued earlier.
    /// </summary>
    public virtual void skillAA()
    {
        if (profressBarMagicScript.Value >= skillSp2[1])
        {
            aaAction = true;
            aEndAction = false;
            aaEndAction = true;
        }
        else
        {
            buttonList.RemoveAt(1);
            actionOver = false;
        }
    }

    /// <summary>
    /// Queues AAA to follow AA instead of AAend. Without magic, the third tap is dropped and input
    /// closes.
    /// </summary>
    public virtual void skillAAA()
    {
        if (profressBarMagicScript.Value >= skillSp2[3])
        {
            aaaAction = true;
            aaEndAction = false;
        }
        else
        {
            buttonList.RemoveAt(2);
            actionOver = false;
        }
    }

    /// <summary>
    /// Plays AB immediately, replacing a running A, and closes input. Without magic, the B tap is
    /// dropped.
    /// </summary>
    public virtual void skillAB()
    {
        if (profressBarMagicScript.Value >= skillSp2[4])
        {
            myAnimation.Play("AB");
            abAction = true;
            actionOver = false;
        }
        else
        {
            buttonList.RemoveAt(1);
            actionOver = false;
        }
    }

    /// <summary>
    /// Checks states in priority order: win, fall, hit reactions, then each attack clip in progress
    /// or finished, then movement, and idle last. Attack effects fire when normalizedTime crosses
    /// fixed fractions of the clip.
    /// </summary>
    public virtual void AnimationControl()
    {
        if (myAnimation.IsPlaying("win"))
        {
            joystickScript.enabled = false;
            if (myAnimation["win"].normalizedTime >= 1.0f)
            {
                nowWin = false;
                myAnimation.Play("idle");
            }
        }
        else if (myAnimation.IsPlaying("fall"))
        {
            if (myAnimation["fall"].normalizedTime >= 1.0f)
            {
                OnEndGame();
                hitButtonObject_A.SetActive(false);
                hitButtonObject_B.SetActive(false);
            }
        }
        else if (GetComponent<Animation>().IsPlaying("frontByHit") && myAnimation["frontByHit"].normalizedTime < 1.0f)
        {
            if (myAnimation["frontByHit"].normalizedTime < 0.3f)
            {
                // Pushes the player backward at 8 units per second during the first 30% of a front
                // hit.
                character.Move(-thisTransform.forward * Time.deltaTime * 8);
                if (ifStarFront)
                {
                    HurtNum();
                    // Awake sets MagicNum_byHit to 2, which selects effect animation 1.
                    if (MagicNum_byHit == 1)
                        ShowMagicByHit(0);
                    else if (MagicNum_byHit == 2)
                        ShowMagicByHit(1);
                    else if (MagicNum_byHit == 3)
                        ShowMagicByHit(2);
                    ifStarFront = false;
                }
            }
        }
        else if (myAnimation.IsPlaying("frontByHit") && myAnimation["frontByHit"].normalizedTime >= 1.0f)
        {
            // The reaction is over: combo state resets, the one-shot guards reopen and control
            // returns to the joystick.
            reset();
            ifMagicHit = true;
            joystickScript.enabled = true;
            ifbox1 = true;
            ifStarFront = true;
            myAnimation.Play("idle");
        }
        else if (myAnimation.IsPlaying("backByHit") && myAnimation["backByHit"].normalizedTime < 1.0f)
        {
            // ifbox1 is kept set on each frame of the back reaction.
            ifbox1 = true;
            if (myAnimation["backByHit"].normalizedTime < 0.4f)
            {
                // Pushes the player forward during the first 40% of a back hit.
                character.Move(thisTransform.forward * Time.deltaTime * 8);
                if (ifStarFront)
                {
                    HurtNum();
                    if (MagicNum_byHit == 1)
                        ShowMagicByHit(0);
                    else if (MagicNum_byHit == 2)
                        ShowMagicByHit(1);
                    else if (MagicNum_byHit == 3)
                        ShowMagicByHit(2);
                    ifStarFront = false;
                }
            }
        }
        else if (myAnimation.IsPlaying("backByHit") && myAnimation["backByHit"].normalizedTime >= 1.0f)
        {
            ifMagicHit = true;
            joystickScript.enabled = true;
            ifbox1 = true;
            ifStarFront = true;
            reset();
            myAnimation.Play("idle");
        }
        else
        {
            // During A the player lunges forward at 6 units per second between 0.7 and 0.9 of the
            // clip. Past 0.8, one hitbox spawns to the front right.
            if (myAnimation.IsPlaying("A") && myAnimation["A"].normalizedTime < 1)
            {
                joystickScript.enabled = false;
                if (ifMagicHit)
                {
                    if (myAnimation["A"].normalizedTime > 0.7f)
                        ifMagicHit = false;
                }
                if (myAnimation["A"].normalizedTime > 0.7f && myAnimation["A"].normalizedTime < 0.9f)
                    character.Move(thisTransform.forward * Time.deltaTime * 6);
                if (myAnimation["A"].normalizedTime > 0.8f && ifbox1)
                {
                    // Sets the attack multiplier before the hitbox spawns.
                    g_battle.setHurtTimes(1.0f);
                    lightHitManSound.Play();
                    // Charges the A cost. For example, 0.8 minus 0.15 leaves 0.65.
                    profressBarMagicScript.Value = profressBarMagicScript.Value - skillSp2[0];
                    var boxPos1 = new Vector3(thisTransform.position.x + 0.1f, thisTransform.position.y + 1.5f, thisTransform.position.z);
                    var boxPos1Dir = thisTransform.forward + thisTransform.right;
                    var playerHitBox1 = playerHitBoxGamePoolScript.SpawnGameObject(boxPos1, boxPos1Dir, 11, new Vector3(0.1f, 2, longbox), new Vector3(0, 0, 0.65f), 0);
                    playerHitBoxScript = (PlayerHitBox)(playerHitBox1.GetComponent("PlayerHitBox"));
                    playerHitBoxScript.SetID(11);
                    if (hitNum == 0)
                        Magic.DoAnim(1);
                    else if (hitNum == 1)
                        Magic.DoAnim(5);
                    else if (hitNum == 2)
                        Magic.DoAnim(9);
                    ifbox1 = false;
                }
                // Turns toward the nearest enemy on every frame of the swing.
                if (aimEnery)
                    AimAtEnemy();
            }
            else if (myAnimation.IsPlaying("A") && myAnimation["A"].normalizedTime >= 1)
            {
                ifMagicHit = true;
                ifbox1 = true;
                joystickScript.enabled = true;
                if (aEndAction)
                {
                    myAnimation.Play("Aend");
                    actionOver = false;
                    aEndAction = false;
                }
                if (aaAction)
                {
                    myAnimation.Play("AA");
                    aaAction = false;
                }
            }
            else if (myAnimation.IsPlaying("Aend") && myAnimation["Aend"].normalizedTime >= 1)
            {
                reset();
                ifbox1 = true;
                joystickScript.enabled = true;
                buttonList.Clear();
                myAnimation.Play("idle");
            }
            else if (myAnimation.IsPlaying("AA") && myAnimation["AA"].normalizedTime < 1)
            {
                joystickScript.enabled = false;
                if (myAnimation["AA"].normalizedTime > 0.6f && myAnimation["AA"].normalizedTime < 0.9f)
                    character.Move(thisTransform.forward * Time.deltaTime * 6);
                if (ifMagicHit)
                {
                    if (myAnimation["AA"].normalizedTime > 0.7f)
                    {
                        if (hitNum == 0)
                            Magic.DoAnim(0);
                        else if (hitNum == 1)
                            Magic.DoAnim(4);
                        else if (hitNum == 2)
                            Magic.DoAnim(8);
                        ifMagicHit = false;
                    }
                }
                if (myAnimation["AA"].normalizedTime > 0.8f && ifbox1)
                {
                    g_battle.setHurtTimes(1.2f);
                    lightHitManSound.Play();
                    profressBarMagicScript.Value = profressBarMagicScript.Value - skillSp2[1];
                    var boxPos2 = new Vector3(thisTransform.position.x - 0.1f, thisTransform.position.y + 1.5f, thisTransform.position.z);
                    var boxPos2Dir = thisTransform.forward - thisTransform.right;
                    var playerHitBox2 = playerHitBoxGamePoolScript.SpawnGameObject(boxPos2, boxPos2Dir, 12, new Vector3(0.1f, 2, longbox), new Vector3(0, 0, 0.65f), 0);
                    playerHitBoxScript = (PlayerHitBox)(playerHitBox2.GetComponent("PlayerHitBox"));
                    playerHitBoxScript.SetID(12);
                    ifbox1 = false;
                }
                if (aimEnery)
                    AimAtEnemy();
            }
            else if (myAnimation.IsPlaying("AA") && myAnimation["AA"].normalizedTime >= 1)
            {
                ifMagicHit = true;
                ifbox1 = true;
                joystickScript.enabled = true;
                if (aaEndAction)
                {
                    myAnimation.Play("AAend");
                    actionOver = false;
                    aaEndAction = false;
                }
                if (aaaAction)
                {
                    myAnimation.Play("AAA");
                    aaaAction = false;
                }
            }
            else if (myAnimation["AAend"].normalizedTime >= 1)
            {
                myAnimation.Play("idle");
                ifbox1 = true;
                joystickScript.enabled = true;
                buttonList.Clear();
                myAnimation.Play("idle");
                reset();
            }
            else if (myAnimation.IsPlaying("AAA") && myAnimation["AAA"].normalizedTime < 1)
            {
                actionOver = false;
                joystickScript.enabled = false;
                if (myAnimation["AAA"].normalizedTime > 0.6f && myAnimation["AAA"].normalizedTime < 0.9f)
                    character.Move(thisTransform.forward * Time.deltaTime * 12);
                if (myAnimation["AAA"].normalizedTime > 0.7f && myAnimation["AAA"].normalizedTime < 0.9f)
                {
                    // Picks the effect by facing relative to the camera's right. A positive dot
                    // uses frames 2, 6 or 10 by tier, otherwise 3, 7 or 11.
                    if (Vector3.Dot(myCamera.right, thisTransform.forward) > 0.0)
                    {
                        if (hitNum == 0)
                            Magic.DoAnim(2);
                        else if (hitNum == 1)
                            Magic.DoAnim(6);
                        else if (hitNum == 2)
                            Magic.DoAnim(10);
                    }
                    else
                    {
                        if (hitNum == 0)
                            Magic.DoAnim(3);
                        else if (hitNum == 1)
                            Magic.DoAnim(7);
                        else if (hitNum == 2)
                            Magic.DoAnim(11);
                    }
                    ifMagicHit = false;
                }
                if (myAnimation["AAA"].normalizedTime > 0.7f && ifbox1)
                {
                    g_battle.setHurtTimes(1.5f);
                    heaveHitManSound.Play();
                    profressBarMagicScript.Value = profressBarMagicScript.Value - skillSp2[3];
                    var boxPos3 = new Vector3(thisTransform.position.x, thisTransform.position.y + 1.5f, thisTransform.position.z) + thisTransform.forward * 1.5f;
                    var boxPos3Dir = thisTransform.forward;
                    var playerHitBox3 = playerHitBoxGamePoolScript.SpawnGameObject(boxPos3, boxPos3Dir, 11, new Vector3(2, 2, 1), new Vector3(0, 0, 0.6f), 0);
                    playerHitBoxScript = (PlayerHitBox)(playerHitBox3.GetComponent("PlayerHitBox"));
                    playerHitBoxScript.SetID(13);
                    ifbox1 = false;
                }
                if (aimEnery)
                    AimAtEnemy();
            }
            else if (myAnimation.IsPlaying("AAA") && myAnimation["AAA"].normalizedTime >= 1)
            {
                joystickScript.enabled = true;
                ifbox1 = true;
                buttonList.Clear();
                myAnimation.Play("idle");
                reset();
            }
            else if (myAnimation.IsPlaying("B") && myAnimation["B"].normalizedTime < 1)
            {
                actionOver = false;
                joystickScript.enabled = false;
                if (myAnimation["B"].normalizedTime < 0.6f && myAnimation["B"].normalizedTime > 0.5f)
                    character.Move(thisTransform.forward * Time.deltaTime * 10);
                if (myAnimation["B"].normalizedTime > 0.5f && myAnimation["B"].normalizedTime < 0.6f)
                {
                    if (Vector3.Dot(myCamera.right, thisTransform.forward) > 0.0)
                    {
                        if (hitNum == 0)
                            Magic.DoAnim(2);
                        else if (hitNum == 1)
                            Magic.DoAnim(6);
                        else if (hitNum == 2)
                            Magic.DoAnim(10);
                    }
                    else
                    {
                        if (hitNum == 0)
                            Magic.DoAnim(3);
                        else if (hitNum == 1)
                            Magic.DoAnim(7);
                        else if (hitNum == 2)
                            Magic.DoAnim(11);
                    }
                }
                if (myAnimation["B"].normalizedTime > 0.5f && ifbox1)
                {
                    g_battle.setHurtTimes(1.2f);
                    heaveHitManSound.Play();
                    profressBarMagicScript.Value = profressBarMagicScript.Value - skillSp2[2];
                    var boxPos4 = new Vector3(thisTransform.position.x, thisTransform.position.y + 1.5f, thisTransform.position.z);
                    var boxPos4Dir = thisTransform.up + thisTransform.forward;
                    // The B hitbox is 1.5 times longbox long, so 3 for tier 0 or 1 and 4.5 for
                    // tier 2.
                    var playerHitBox4 = playerHitBoxGamePoolScript.SpawnGameObject(boxPos4, boxPos4Dir, 17, new Vector3(1, 0.2f, longbox * 1.5f), new Vector3(0, 0, 0.9f), 0);
                    playerHitBoxScript = (PlayerHitBox)(playerHitBox4.GetComponent("PlayerHitBox"));
                    playerHitBoxScript.SetID(17);
                    ifbox1 = false;
                }
                if (aimEnery)
                    AimAtEnemy();
            }
            else if (myAnimation.IsPlaying("B") && myAnimation["B"].normalizedTime >= 1)
            {
                ifbox1 = true;
                joystickScript.enabled = true;
                buttonList.Clear();
                myAnimation.Play("idle");
                reset();
            }
            else if (myAnimation.IsPlaying("AB") && myAnimation["AB"].normalizedTime < 1)
            {
                actionOver = false;
                joystickScript.enabled = false;
                ABMagic.SetActive(true);
                if (myAnimation["AB"].normalizedTime < 0.7f && myAnimation["AB"].normalizedTime > 0.4f)
                {
                    // Alpha rises at 4 per second. At 60 fps (dt about 0.0167) that is about 0.067
                    // per frame, while the effect spins at 700 degrees per second.
                    var magic_alpha = ABMagic.GetComponent<Renderer>().material.color.a + Time.deltaTime * 4;
                    var magic_col = ABMagic.GetComponent<Renderer>().material.color;
                    magic_col.a = magic_alpha;
                    ABMagic.GetComponent<Renderer>().material.color = magic_col;
                    ABMagic.transform.Rotate(0, 0, Time.deltaTime * 700);
                }
                else if (myAnimation["AB"].normalizedTime > 0.7f)
                {
                    var magic_alpha2 = ABMagic.GetComponent<Renderer>().material.color.a - Time.deltaTime * 4;
                    var magic_col2 = ABMagic.GetComponent<Renderer>().material.color;
                    magic_col2.a = magic_alpha2;
                    ABMagic.GetComponent<Renderer>().material.color = magic_col2;
                    ABMagic.transform.Rotate(0, 0, Time.deltaTime * 700);
                }
                if (myAnimation["AB"].normalizedTime > 0.4f && ifbox1)
                {
                    SomersaultSound.Play();
                    g_battle.setHurtTimes(2.0f);
                    profressBarMagicScript.Value = profressBarMagicScript.Value - skillSp2[4];
                    var boxPos5 = new Vector3(thisTransform.position.x, thisTransform.position.y + 1.5f, thisTransform.position.z);
                    var boxPos5Dir = thisTransform.right;
                    var playerHitBox5 = playerHitBoxGamePoolScript.SpawnGameObject(boxPos5, boxPos5Dir, 14, new Vector3(0.1f, 2, longbox), new Vector3(0, 0, 0.8f), 0);
                    playerHitBoxScript = (PlayerHitBox)(playerHitBox5.GetComponent("PlayerHitBox"));
                    playerHitBoxScript.SetID(14);
                    ifbox1 = false;
                }
                if (aimEnery)
                    AimAtEnemy();
            }
            else if (myAnimation.IsPlaying("AB") && myAnimation["AB"].normalizedTime >= 1)
            {
                var magic_col3 = ABMagic.GetComponent<Renderer>().material.color;
                magic_col3.a = 0;
                ABMagic.GetComponent<Renderer>().material.color = magic_col3;
                ABMagic.SetActive(false);
                ifbox1 = true;
                buttonList.Clear();
                myAnimation.Play("idle");
                reset();
            }
            else if (!(speed <= 0))
            {
                joystickScript.enabled = true;
                buttonList.Clear();
                // Projects velocity onto the player's axes, so the larger component picks forward,
                // back or side clips.
                var front = Vector3.Dot(thisTransform.forward, horizontalVelocity);
                var right = Vector3.Dot(thisTransform.right, horizontalVelocity);
                var animationSpeedPercent = 0.0f;
                if (!walkSound.isPlaying)
                    walkSound.Play();
                if (Mathf.Abs(front) > Mathf.Abs(right))
                {
                    if (front > 0)
                    {
                        // Lerp clamps its factor to [0,1]. Speed 3 at a maximum of 6 gives 0.5 and
                        // a playback speed of 0.625, and full speed gives 1.
                        animationSpeedPercent = Mathf.Clamp(Mathf.Abs(speed / maxForwardSpeed), 0, maxForwardSpeed);
                        myAnimation["run"].speed = Mathf.Lerp(0.25f, 1, animationSpeedPercent);
                        if (!myAnimation.IsPlaying("run"))
                        {
                            // Plays run directly when no clip is playing, otherwise cross-fades
                            // into it to blend.
                            if (!myAnimation.isPlaying)
                                myAnimation.Play("run");
                            else
                                myAnimation.CrossFade("run");
                        }
                    }
                    else
                    {
                        animationSpeedPercent = Mathf.Clamp(Mathf.Abs(speed / maxBackwardSpeed), 0, maxBackwardSpeed);
                        myAnimation["backrun"].speed = Mathf.Lerp(0.25f, 1, animationSpeedPercent);
                        myAnimation.CrossFade("backrun");
                    }
                }
                else
                {
                    animationSpeedPercent = Mathf.Clamp(Mathf.Abs(speed / maxSidestepSpeed), 0, maxSidestepSpeed);
                    if (right > 0)
                    {
                        myAnimation["rightrun"].speed = Mathf.Lerp(0.25f, 1, animationSpeedPercent);
                        myAnimation.CrossFade("rightrun");
                    }
                    else
                    {
                        myAnimation["leftrun"].speed = Mathf.Lerp(0.25f, 1, animationSpeedPercent);
                        myAnimation.CrossFade("leftrun");
                    }
                }
            }
            else
            {
                ifStarFront = true;
                reset();
                joystickScript.enabled = true;
                myAnimation.CrossFade("idle");
                ifbox1 = true;
            }
        }
    }

    /// <summary>
    /// Rotates only about the vertical axis by flattening both positions to y = 0. The Slerp factor
    /// is deltaTime * 10, about 0.167 per frame at 60 fps, so the turn eases in over several
    /// frames.
    /// </summary>
    public virtual void AimAtEnemy()
    {
        var enemyDirForYDir0 = nearNPCPosition;
        enemyDirForYDir0.y = 0;
        var thisPos = thisTransform.position;
        thisPos.y = 0;
        var targetRotation = Quaternion.LookRotation(enemyDirForYDir0 - thisPos, Vector3.up);
        thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, targetRotation, Time.deltaTime * 10.0f);
    }

    /// <summary>
    /// Spawns a pooled hit effect 3 units up and 1 unit along world z from the player, facing along
    /// the camera's forward, prepares it through setMagicByHit and plays animation num.
    /// </summary>
    public virtual void ShowMagicByHit(int num)
    {
        Vector3 byHitPosition = new Vector3(0, 3, 1);
        var boxPos1 = thisTransform.position + byHitPosition;
        Magic_ByHit = Magic_ByHitGamePool.MagicByHitGameObject(boxPos1, myCamera.forward);
        magicByHitDisapperScript = (MagicByHitDisapper)(Magic_ByHit.GetComponent("MagicByHitDisapper"));
        magicByHitDisapperScript.setMagicByHit();
        MagicScript = (SuperSprite)(Magic_ByHit.GetComponent("SuperSprite"));
        MagicScript.DoAnim(num);
    }

    // 取得武易裝飾
    public virtual void InitPlayerOneWeaponAndSuit()
    {
        // Derives attack clip speeds from the equipped item's attack speed, hides every weapon and
        // suit, then shows one of each and sets the weapon tier and hitbox length.
        var midBox = 2.5f;
        var friAtkSpeedPer = 0.0f;
        var im = ItemManager.getItemManager();
        var eq0 = im.getEquip(0);
        // Equip ids are offset to small indices. For example, an equip id of 10107 gives wp 7.
        var wp = im.getEquip(0) - 10100;
        var su = im.getEquip(1) - 10200;
        // With no slot-0 equipment, attack speed adds nothing.
        if (eq0 > 0)
        {
            myItem = im.GetItem(eq0);
            friAtkSpeedPer = myItem.getAtkSpeed();
        }
        // For example, an attack speed of 0.5 gives A and AA 2.1, Aend and AAend 1.6, and B and AB
        // 2.0.
        myAnimation["A"].speed = 1.5f + 1.2f * friAtkSpeedPer;
        myAnimation["Aend"].speed = 1.1f + friAtkSpeedPer;
        myAnimation["AA"].speed = 1.5f + 1.2f * friAtkSpeedPer;
        myAnimation["AAend"].speed = 1.1f + friAtkSpeedPer;
        myAnimation["B"].speed = 1.5f + friAtkSpeedPer;
        myAnimation["AB"].speed = 1.5f + friAtkSpeedPer;
        // Everything is hidden first, so only the weapon and suit chosen below end up visible.
        playerOneWeapon0.SetActive(false);
        playerOneWeapon1.SetActive(false);
        playerOneWeapon2.SetActive(false);
        playerOneWeapon3.SetActive(false);
        playerOneWeapon4.SetActive(false);
        playerOneWeapon5.SetActive(false);
        playerOneWeapon6.SetActive(false);
        playerOneWeapon7.SetActive(false);
        playerOneWeapon8.SetActive(false);
        playerOneWeapon9.SetActive(false);
        playerOneWeapon10.SetActive(false);
        playerOneWeapon11.SetActive(false);
        playerOneWeapon12.SetActive(false);
        playerOneWeapon13.SetActive(false);
        playerOneWeapon14.SetActive(false);
        playerOneWeapon15.SetActive(false);
        playerOneWeapon16.SetActive(false);
        playerOneWeapon17.SetActive(false);
        playerOneWeapon18.SetActive(false);
        playerOneWeapon19.SetActive(false);
        playerOneWeapon20.SetActive(false);
        suit1.SetActive(false);
        suit2.SetActive(false);
        suit3.SetActive(false);
        suit4.SetActive(false);
        // Tiers: wp 1 to 4 is tier 0 with length 2, wp 5 to 14 is tier 1, and 15 or more is tier 2
        // with length 3. The int cast truncates midBox 2.5 to 2.
        if (wp <= 0)
            hitNum = -1;
        else if (wp < 5)
        {
            hitNum = 0;
            longbox = 2;
        }
        else if (wp < 15)
        {
            hitNum = 1;
            longbox = (int)midBox;
        }
        else
        {
            hitNum = 2;
            longbox = 3;
        }
        // wp 1 to 20 shows its own weapon object. Any other value, including 0 or negative, shows
        // playerOneWeapon0.
        if (wp == 1)
            playerOneWeapon1.SetActive(true);
        else if (wp == 2)
            playerOneWeapon2.SetActive(true);
        else if (wp == 3)
            playerOneWeapon3.SetActive(true);
        else if (wp == 4)
            playerOneWeapon4.SetActive(true);
        else if (wp == 5)
            playerOneWeapon5.SetActive(true);
        else if (wp == 6)
            playerOneWeapon6.SetActive(true);
        else if (wp == 7)
            playerOneWeapon7.SetActive(true);
        else if (wp == 8)
            playerOneWeapon8.SetActive(true);
        else if (wp == 9)
            playerOneWeapon9.SetActive(true);
        else if (wp == 10)
            playerOneWeapon10.SetActive(true);
        else if (wp == 11)
            playerOneWeapon11.SetActive(true);
        else if (wp == 12)
            playerOneWeapon12.SetActive(true);
        else if (wp == 13)
            playerOneWeapon13.SetActive(true);
        else if (wp == 14)
            playerOneWeapon14.SetActive(true);
        else if (wp == 15)
            playerOneWeapon15.SetActive(true);
        else if (wp == 16)
            playerOneWeapon16.SetActive(true);
        else if (wp == 17)
            playerOneWeapon17.SetActive(true);
        else if (wp == 18)
            playerOneWeapon18.SetActive(true);
        else if (wp == 19)
            playerOneWeapon19.SetActive(true);
        else if (wp == 20)
            playerOneWeapon20.SetActive(true);
        else
            playerOneWeapon0.SetActive(true);
        // Body and matching suit get the same texture. su values other than 13, 14 and 15 use
        // gangsterTexture with suit1.
        if (su == 14)
        {
            bodysuit.GetComponent<Renderer>().material.mainTexture = haidaoTexture;
            suit3.SetActive(true);
            suit3.GetComponent<Renderer>().material.mainTexture = haidaoTexture;
        }
        else if (su == 15)
        {
            bodysuit.GetComponent<Renderer>().material.mainTexture = luomaTexture;
            suit4.SetActive(true);
            suit4.GetComponent<Renderer>().material.mainTexture = luomaTexture;
        }
        else if (su == 13)
        {
            bodysuit.GetComponent<Renderer>().material.mainTexture = shengdanTexture;
            suit2.SetActive(true);
            suit2.GetComponent<Renderer>().material.mainTexture = shengdanTexture;
        }
        else
        {
            bodysuit.GetComponent<Renderer>().material.mainTexture = gangsterTexture;
            suit1.SetActive(true);
            suit1.GetComponent<Renderer>().material.mainTexture = gangsterTexture;
        }
    }

    /// <summary>
    /// Update then plays win on each frame. AnimationControl keeps the joystick off during it, and
    /// clears nowWin and plays idle once the win clip finishes.
    /// </summary>
    public virtual void SetWin()
    {
        nowWin = true;
    }

    public virtual void Main()
    {
    }
}
