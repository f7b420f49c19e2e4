/*
 * Runs a menu scene that fills in default PlayerPrefs values, shows text for 27 numbered entries
 * when their icons are tapped, and hides a camera jump between two fixed points behind a fading
 * cube. Awake runs first. The first time, it saves a device id and a checksum; it also writes a
 * default for each key it checks that is missing, reads the 27 PocketFighter counters into fields,
 * and shifts the marker object of each entry whose counter is at its target. TapIcon receives a
 * tapped GameObject and writes into the three SpriteText labels, keeping lastDatu between calls to
 * move "d" objects. ToHonu and ToMain pick a camera target and set toHonu. Update then runs a
 * fade-in, camera move and fade-out sequence through the shared color field.
 */
using UnityEngine;

public class BeginControl : MonoBehaviour
{
    /// <summary>
    /// Each field holds the PlayerPrefs key with the same number, read in Awake. A field stays at 0
    /// when Awake had to create its key, which matches the 0 it writes. Awake compares entries 16
    /// to 18 with 300 and the rest with 1.
    /// </summary>
    private int PocketFighter01Num;
    private int PocketFighter02Num;
    private int PocketFighter03Num;
    private int PocketFighter04Num;
    private int PocketFighter05Num;
    private int PocketFighter06Num;
    private int PocketFighter07Num;
    private int PocketFighter08Num;
    private int PocketFighter09Num;
    private int PocketFighter10Num;
    private int PocketFighter11Num;
    private int PocketFighter12Num;
    private int PocketFighter13Num;
    private int PocketFighter14Num;
    private int PocketFighter15Num;
    private int PocketFighter16Num;
    private int PocketFighter17Num;
    private int PocketFighter18Num;
    private int PocketFighter19Num;
    private int PocketFighter20Num;
    private int PocketFighter21Num;
    private int PocketFighter22Num;
    private int PocketFighter23Num;
    private int PocketFighter24Num;
    private int PocketFighter25Num;
    private int PocketFighter26Num;
    private int PocketFighter27Num;

    /// <summary>
    /// Offset added to the world position of a "wenhaoN" marker in Awake when entry N has reached
    /// its target. Only z changes, by 2 units, and it is added to wherever the scene placed the
    /// marker.
    /// </summary>
    private Vector3 xiaowenhaoPosition = new Vector3(0, 0, 2f);
    /// <summary>
    /// Assigned in Awake from GetComponent on this object, so other scripts can reach the instance
    /// through the class. When several instances run Awake, the last one wins.
    /// </summary>
    public static BeginControl BeginControlScript;

    /// <summary>
    /// Target for the camera jump. ToHonu and ToMain copy one of the two fixed positions below into
    /// it before the fade starts, and Update applies it once the cube is opaque.
    /// </summary>
    private Vector3 cameraNowposition = new Vector3(0f, 0f, 0f);
    private Vector3 camera1position = new Vector3(118.5f, 1, -63.6f);
    private Vector3 camera2position = new Vector3(0f, 1, -63.6f);
    /// <summary>
    /// Local positions for the "d" objects. TapIcon moves the tapped one to dposition2, 1.8 units
    /// further along negative z, and puts the previously tapped one back at dposition1.
    /// </summary>
    private Vector3 dposition1 = new Vector3(-0.2f, 0.8f, -0.4f);
    private Vector3 dposition2 = new Vector3(-0.2f, 0.8f, -2.2f);
    /// <summary>
    /// Awake places houor at houorPosition1 on every load, whatever the saved state.
    /// </summary>
    private Vector3 houorPosition1 = new Vector3(-21.3f, 15.5f, 14.2f);
    private Vector3 houorPosition2 = new Vector3(-18.2f, 15.5f, 14.2f);
    private Md5Hasher thismd5;
    /// <summary>
    /// uuid and the two uuidzenroren strings are filled only in the Awake blocks that create the
    /// "uuid" and "checksum" keys. The checksum is whatever Md5Sum returns for uuid with a fixed
    /// suffix appended.
    /// </summary>
    private string uuid;
    private string uuidzenroren;
    private string uuidzenrorenMD5;
    private string device_type;
    private string username;
    private string url;


    //************UI**************
    private GameObject lastDatu;

    /// <summary>
    /// Labels filled by TapIcon. A long-named icon puts status text in name1 and splits the
    /// requirement over name2 and name3. A short-named icon puts a title in name1 and empties name2
    /// and name3.
    /// </summary>
    public SpriteText name1;
    public SpriteText name2;
    public SpriteText name3;
    public GameObject fadeCube2;
    /// <summary>
    /// Working copy of fadeCube2's material color. Color is a struct, so changing the alpha of the
    /// value the material returns would not change the material; Awake and Update edit this copy
    /// and assign the whole color back.
    /// </summary>
    private Color color;
    public Transform cameraTranform;
    public Transform houor;
    /// <summary>
    /// toHonu is true while a fade sequence runs. toHonu2 marks its second half, after the camera
    /// has moved, when the cube fades out again.
    /// </summary>
    private bool toHonu = false;
    private bool toHonu2 = false;
    public GUITexture Loading;
    /// <summary>
    /// Requirement text chosen by the latest tap on a long-named icon, kept in a field between
    /// calls.
    /// </summary>
    private string requirement;

    /// <summary>
    /// Called with the tapped icon object. The length of its name after the first character picks
    /// one of two branches. Both branches restore the previously raised "d" object before showing
    /// new text.
    /// </summary>
    public void TapIcon(GameObject theIcon)
    {
        string iconName1 = theIcon.name;
        // Example: a name such as "abcdef16" gives "bcdef16", seven characters, and takes the
        // first branch. A name such as "d12" gives "12", two characters, and takes the second
        // branch, which parses "12" directly.
        string iconName = iconName1.Substring(1);
        if (iconName.Length >= 3)
        {
            // Returns the previously raised "d" object to its resting place. This branch does not
            // change lastDatu, so a later tap resets the same object again, which leaves it where
            // it is.
            if (lastDatu)
            {
                lastDatu.transform.localPosition = dposition1;
            }

            // Parses again from the original name. The characters from index 6 on must form a
            // whole number for int.Parse, so "abcdef16" gives 16 and selects case 16.
            iconName = iconName1.Substring(6);
            int index = int.Parse(iconName);
            if (index == 1)
            {
                // Every requirement case sets the same status text. Only the requirement differs.
                name1.Text = "已完成";
                requirement = "Occupation of the second blocks.";
            }
            else if (index == 2)
            {
                name1.Text = "已完成";
                requirement = "Occupation of the fourth blocks.";
            }
            else if (index == 3)
            {
                name1.Text = "已完成";
                requirement = "Occupation of the fifth blocks";
            }
            else if (index == 4)
            {
                name1.Text = "已完成";
                requirement = "Occupation of the seventh blocks.";
            }
            else if (index == 5)
            {
                name1.Text = "已完成";
                requirement = "Occupation of the tenth blocks.";
            }
            else if (index == 6)
            {
                name1.Text = "已完成";
                requirement = "Occupation of the twelfth blocks.";
            }
            else if (index == 7)
            {
                name1.Text = "已完成";
                requirement = "Occupation of the fourteenth blocks.";
            }
            else if (index == 8)
            {
                name1.Text = "已完成";
                requirement = "Occupation of the sixteenth blocks.";
            }
            else if (index == 9)
            {
                name1.Text = "已完成";
                requirement = "Occupation of the eighteenth blocks.";
            }
            else if (index == 10)
            {
                name1.Text = "已完成";
                requirement = "Occupation twenty blocks.        ";
            }
            else if (index == 11)
            {
                name1.Text = "已完成";
                requirement = "Buy a Viking Suit.     ";
            }
            else if (index == 12)
            {
                name1.Text = "已完成";
                requirement = "Hold for 10 minutes in the eighth blocks.";
            }
            else if (index == 13)
            {
                name1.Text = "已完成";
                requirement = "Hold for 30 minutes in the eighth blocks.";
            }
            else if (index == 14)
            {
                name1.Text = "已完成";
                requirement = "Hold for 60 minutes in the eighth blocks.";
            }
            else if (index == 15)
            {
                name1.Text = "已完成";
                requirement = "Earn 1 million               ";
            }
            else if (index == 16)
            {
                name1.Text = "已完成";
                requirement = "Kill three hundred civilians.";
            }
            else if (index == 17)
            {
                name1.Text = "已完成";
                requirement = "Kill three hundred polices.";
            }
            else if (index == 18)
            {
                name1.Text = "已完成";
                requirement = "Kill three hundred gangster.";
            }
            else if (index == 19)
            {
                name1.Text = "已完成";
                requirement = "Collect all of the equipment.";
            }
            else if (index == 20)
            {
                name1.Text = "已完成";
                requirement = "Buy a Christmas package.";
            }
            else if (index == 21)
            {
                name1.Text = "已完成";
                requirement = "Unlock Bruce Lee          ";
            }
            else if (index == 22)
            {
                name1.Text = "已完成";
                requirement = "Unlock all skills.        ";
            }
            else if (index == 23)
            {
                name1.Text = "已完成";
                requirement = "Value of the Speed ??????above 500.  ";
            }            
            else if (index == 24)
            {
                name1.Text = "已完成";
                requirement = "Learning shock          ";
            }
            else if (index == 25)
            {
                name1.Text = "已完成";
                requirement = "Bruce Lee defeated 500 enemy    ";
            }
            else if (index == 26)
            {
                name1.Text = "已完成";
                requirement = "Value of Attack is above 500.    ";
            }
            else if (index == 27)
            {
                name1.Text = "已完成";
                requirement = "Lee reached 100 level.         ";
            }
            // Splits at a fixed 17 characters, ignoring word breaks. "Occupation of the second
            // blocks." puts "Occupation of the" on name2 and " second blocks." on name3. Each
            // requirement above is longer than 17 characters, which Substring(0, 17) needs.
            name2.Text = requirement.Substring(0, 17);
            name3.Text = requirement.Substring(17);
        }
        else
        {
            // Short names carry only the number after the first character, so "d7" gives 7. The
            // same number then builds the "d" name looked up below.
            int index = int.Parse(iconName);
            if (lastDatu)
            {
                lastDatu.transform.localPosition = dposition1;
            }
            // The result is used without a null check, so a "d" object with this number must
            // exist in the scene.
            GameObject obj = GameObject.Find("d" + index);
            // The found object is raised to dposition2 and stored in lastDatu, so the next tap in
            // either branch can put it back at dposition1.
            obj.transform.localPosition = dposition2;
            lastDatu = obj;
            name3.Text = "";

            if (index == 1)
            {
                name1.Text = "Man at work";
                // The second line is cleared here, and the third above, so that no requirement text
                // from an earlier tap stays under a title.
                name2.Text = "";
            }
            else if (index == 2)
            {
                name1.Text = "You are the ringleader";
                name2.Text = "";
            }
            else if (index == 3)
            {
                name1.Text = "Underboss";
                name2.Text = "";
            }
            else if (index == 4)
            {
                name1.Text = "Boss";
                name2.Text = "";
            }
            else if (index == 5)
            {
                name1.Text = "God father";
                name2.Text = "";
            }
            else if (index == 6)
            {
                name1.Text = "Wandering Warrior";
                name2.Text = "";
            }
            else if (index == 7)
            {
                name1.Text = "Renowned Warrior";
                name2.Text = "";
            }
            else if (index == 8)
            {
                name1.Text = "Legend of the brave";
                name2.Text = "";
            }
            else if (index == 9)
            {
                name1.Text = "God of war";
                name2.Text = "";
            }
            else if (index == 10)
            {
                name1.Text = "Chasing the dragon";
                name2.Text = "";
            }
            else if (index == 11)
            {
                name1.Text = "Viking Suit";
                name2.Text = "";
            }
            else if (index == 12)
            {
                name1.Text = "Hard to kill";
                name2.Text = "";
            }
            else if (index == 13)
            {
                name1.Text = "Tough nut";
                name2.Text = "";
            }
            else if (index == 14)
            {
                name1.Text = "Last Respects";
                name2.Text = "";
            }
            else if (index == 15)
            {
                name1.Text = "Millionaire";
                name2.Text = "";
            }
            else if (index == 16)
            {
                name1.Text = "Massacre";
                name2.Text = "";
            }
            else if (index == 17)
            {
                name1.Text = " Police killer";
                name2.Text = "";
            }
            else if (index == 18)
            {
                name1.Text = "Big brother";
                name2.Text = "";
            }
            else if (index == 19)
            {
                name1.Text = "Weapon aficionado";
                name2.Text = "";
            }
            else if (index == 20)
            {
                name1.Text = "Merry Christmas";
                name2.Text = "";
            }
            else if (index == 21)
            {
                name1.Text = "Bruce Lee";
                name2.Text = "";
            }
            else if (index == 22)
            {
                name1.Text = "Kung Fu Master";
                name2.Text = "";
            }
            else if (index == 23)
            {
                name1.Text = "Fastest Warrior";
                name2.Text = "";
            }
            else if (index == 24)
            {
                name1.Text = "Panda Stumble Warrior";
                name2.Text = "";
            }
            else if (index == 25)
            {
                name1.Text = "Awesomely Awesome";
                name2.Text = "";
            }
            else if (index == 26)
            {
                name1.Text = "Strongest Warrior";
                name2.Text = "";
            }
            else if (index == 27)
            {
                name1.Text = "Dragon Warrior";
                name2.Text = "";
            }

        }

    }

    /// <summary>
    /// Prepares saved data and the scene before any tap. It writes defaults only for keys that are
    /// absent, so existing progress is never overwritten and later code can read these keys without
    /// checking for them. It then reads the counters and moves the markers of entries that are
    /// done.
    /// </summary>
    void Awake()
    {


        if (!PlayerPrefs.HasKey("uuid"))//uuid
        {
            uuid = SystemInfo.deviceUniqueIdentifier;
            PlayerPrefs.SetString("uuid", uuid);
        }
        // Like the id above, the checksum is written only on a run that finds its key missing.
        // Once stored, neither value is recomputed on later loads.
        if (!PlayerPrefs.HasKey("checksum"))
        {
            thismd5 = Md5Hasher.getmd5();
            uuidzenroren = uuid + "CHECKSUM_SALT_PLACEHOLDER";
            uuidzenrorenMD5 = thismd5.Md5Sum(uuidzenroren);
            PlayerPrefs.SetString("checksum", uuidzenrorenMD5);
        }
        if (!PlayerPrefs.HasKey("device_type"))
        {
            PlayerPrefs.SetString("device_type", device_type);
        }


        houor.position = houorPosition1;

        BeginControlScript = this.GetComponent<BeginControl>();

        // Starts the fade cube fully transparent and keeps the edited copy in color. Update later
        // raises and lowers the alpha from this copy.
        color = fadeCube2.renderer.material.color;
        color.a = 0f;
        fadeCube2.renderer.material.color = color;




        //圖示判斷

        if (!PlayerPrefs.HasKey("PocketFighter01"))
        {

            // The same create-or-read pattern repeats for all 27 counters. On first run the field
            // keeps its default 0, and on later runs it receives the stored number.
            PlayerPrefs.SetInt("PocketFighter01", 0);

        }
        else
        {
            PocketFighter01Num = PlayerPrefs.GetInt("PocketFighter01");
        }


        if (!PlayerPrefs.HasKey("PocketFighter02"))
        {

            PlayerPrefs.SetInt("PocketFighter02", 0);

        }
        else
        {
            PocketFighter02Num = PlayerPrefs.GetInt("PocketFighter02");

        }

        if (!PlayerPrefs.HasKey("ifbuydao"))
        {
            PlayerPrefs.SetInt("ifbuydao", 0);
        }

        if (!PlayerPrefs.HasKey("PocketFighter03"))
        {

            PlayerPrefs.SetInt("PocketFighter03", 0);

        }
        else
        {
            PocketFighter03Num = PlayerPrefs.GetInt("PocketFighter03");

        }
        if (!PlayerPrefs.HasKey("PocketFighter04"))
        {

            PlayerPrefs.SetInt("PocketFighter04", 0);

        }
        else
        {
            PocketFighter04Num = PlayerPrefs.GetInt("PocketFighter04");

        }
        if (!PlayerPrefs.HasKey("PocketFighter05"))
        {

            PlayerPrefs.SetInt("PocketFighter05", 0);

        }
        else
        {
            PocketFighter05Num = PlayerPrefs.GetInt("PocketFighter05");

        }
        if (!PlayerPrefs.HasKey("PocketFighter06"))
        {

            PlayerPrefs.SetInt("PocketFighter06", 0);

        }
        else
        {
            PocketFighter06Num = PlayerPrefs.GetInt("PocketFighter06");

        }
        if (!PlayerPrefs.HasKey("PocketFighter07"))
        {

            PlayerPrefs.SetInt("PocketFighter07", 0);

        }
        else
        {
            PocketFighter07Num = PlayerPrefs.GetInt("PocketFighter07");

        }
        if (!PlayerPrefs.HasKey("PocketFighter08"))
        {

            PlayerPrefs.SetInt("PocketFighter08", 0);

        }
        else
        {
            PocketFighter08Num = PlayerPrefs.GetInt("PocketFighter08");

        }
        if (!PlayerPrefs.HasKey("PocketFighter09"))
        {

            PlayerPrefs.SetInt("PocketFighter09", 0);

        }
        else
        {
            PocketFighter09Num = PlayerPrefs.GetInt("PocketFighter09");

        }
        if (!PlayerPrefs.HasKey("PocketFighter10"))
        {

            PlayerPrefs.SetInt("PocketFighter10", 0);

        }
        else
        {
            PocketFighter10Num = PlayerPrefs.GetInt("PocketFighter10");

        }
        if (!PlayerPrefs.HasKey("PocketFighter11"))
        {

            PlayerPrefs.SetInt("PocketFighter11", 0);

        }
        else
        {
            PocketFighter11Num = PlayerPrefs.GetInt("PocketFighter11");

        }
        if (!PlayerPrefs.HasKey("PocketFighter12"))
        {

            PlayerPrefs.SetInt("PocketFighter12", 0);

        }
        else
        {
            PocketFighter12Num = PlayerPrefs.GetInt("PocketFighter12");

        }
        if (!PlayerPrefs.HasKey("PocketFighter13"))
        {

            PlayerPrefs.SetInt("PocketFighter13", 0);

        }
        else
        {
            PocketFighter13Num = PlayerPrefs.GetInt("PocketFighter13");

        }
        if (!PlayerPrefs.HasKey("PocketFighter14"))
        {

            PlayerPrefs.SetInt("PocketFighter14", 0);

        }
        else
        {
            PocketFighter14Num = PlayerPrefs.GetInt("PocketFighter14");

        }
        if (!PlayerPrefs.HasKey("PocketFighter15"))
        {

            PlayerPrefs.SetInt("PocketFighter15", 0);

        }
        else
        {
            PocketFighter15Num = PlayerPrefs.GetInt("PocketFighter15");

        }
        if (!PlayerPrefs.HasKey("PocketFighter16"))
        {

            PlayerPrefs.SetInt("PocketFighter16", 0);

        }
        else
        {
            PocketFighter16Num = PlayerPrefs.GetInt("PocketFighter16");

        }
        if (!PlayerPrefs.HasKey("PocketFighter17"))
        {

            PlayerPrefs.SetInt("PocketFighter17", 0);

        }
        else
        {
            PocketFighter17Num = PlayerPrefs.GetInt("PocketFighter17");

        }
        if (!PlayerPrefs.HasKey("PocketFighter18"))
        {

            PlayerPrefs.SetInt("PocketFighter18", 0);

        }
        else
        {
            PocketFighter18Num = PlayerPrefs.GetInt("PocketFighter18");

        }
        if (!PlayerPrefs.HasKey("PocketFighter19"))
        {

            PlayerPrefs.SetInt("PocketFighter19", 0);

        }
        else
        {
            PocketFighter19Num = PlayerPrefs.GetInt("PocketFighter19");

        }
        if (!PlayerPrefs.HasKey("PocketFighter20"))
        {

            PlayerPrefs.SetInt("PocketFighter20", 0);

        }
        else
        {
            PocketFighter20Num = PlayerPrefs.GetInt("PocketFighter20");

        }
        if (!PlayerPrefs.HasKey("PocketFighter21"))
        {

            PlayerPrefs.SetInt("PocketFighter21", 0);

        }
        else
        {
            PocketFighter21Num = PlayerPrefs.GetInt("PocketFighter21");

        }
        if (!PlayerPrefs.HasKey("PocketFighter22"))
        {

            PlayerPrefs.SetInt("PocketFighter22", 0);

        }
        else
        {
            PocketFighter22Num = PlayerPrefs.GetInt("PocketFighter22");

        }
        if (!PlayerPrefs.HasKey("PocketFighter23"))
        {

            PlayerPrefs.SetInt("PocketFighter23", 0);

        }
        else
        {
            PocketFighter23Num = PlayerPrefs.GetInt("PocketFighter23");

        }
        if (!PlayerPrefs.HasKey("PocketFighter24"))
        {

            PlayerPrefs.SetInt("PocketFighter24", 0);

        }
        else
        {
            PocketFighter24Num = PlayerPrefs.GetInt("PocketFighter24");

        }
        if (!PlayerPrefs.HasKey("PocketFighter25"))
        {

            PlayerPrefs.SetInt("PocketFighter25", 0);

        }
        else
        {
            PocketFighter25Num = PlayerPrefs.GetInt("PocketFighter25");

        }
        if (!PlayerPrefs.HasKey("PocketFighter26"))
        {

            PlayerPrefs.SetInt("PocketFighter26", 0);

        }
        else
        {
            PocketFighter26Num = PlayerPrefs.GetInt("PocketFighter26");

        }
        if (!PlayerPrefs.HasKey("PocketFighter27"))
        {

            PlayerPrefs.SetInt("PocketFighter27", 0);

        }
        else
        {
            PocketFighter27Num = PlayerPrefs.GetInt("PocketFighter27");

        }
        //檢視教學有沒有完成
        if (!PlayerPrefs.HasKey("ifTeach1"))
        {
            PlayerPrefs.SetInt("ifTeach1", 0);
        }

        // Unlike ifTeach1 and the other flags created here, ifTeach2 starts at -1 rather than 0.
        if (!PlayerPrefs.HasKey("ifTeach2"))
        {
            PlayerPrefs.SetInt("ifTeach2", -1);
        }

        //購買其他角色
        if (!PlayerPrefs.HasKey("ifBuyPlayerTwo"))
        {
            PlayerPrefs.SetInt("ifBuyPlayerTwo", 0);
        }

        if (!PlayerPrefs.HasKey("ifBuyPlayerThree"))
        {
            PlayerPrefs.SetInt("ifBuyPlayerThree", 0);
        }

        // lastPlayerID starts at 1, not 0, while the purchase flags for the second and third
        // player start at 0.
        if (!PlayerPrefs.HasKey("lastPlayerID"))
        {
            PlayerPrefs.SetInt("lastPlayerID", 1);
        }

        // Skill flags default to 0: three keys for player one, and six for player two below.
        if (!PlayerPrefs.HasKey("PlayerOneSkill1"))
        {
            PlayerPrefs.SetInt("PlayerOneSkill1", 0);
        }

        if (!PlayerPrefs.HasKey("PlayerOneSkill2"))
        {
            PlayerPrefs.SetInt("PlayerOneSkill2", 0);
        }

        if (!PlayerPrefs.HasKey("PlayerOneSkill3"))
        {
            PlayerPrefs.SetInt("PlayerOneSkill3", 0);
        }

        if (!PlayerPrefs.HasKey("PlayerTwoSkill1"))
        {
            PlayerPrefs.SetInt("PlayerTwoSkill1", 0);
        }

        if (!PlayerPrefs.HasKey("PlayerTwoSkill2"))
        {
            PlayerPrefs.SetInt("PlayerTwoSkill2", 0);
        }

        if (!PlayerPrefs.HasKey("PlayerTwoSkill3"))
        {
            PlayerPrefs.SetInt("PlayerTwoSkill3", 0);
        }

        if (!PlayerPrefs.HasKey("PlayerTwoSkill4"))
        {
            PlayerPrefs.SetInt("PlayerTwoSkill4", 0);
        }

        if (!PlayerPrefs.HasKey("PlayerTwoSkill5"))
        {
            PlayerPrefs.SetInt("PlayerTwoSkill5", 0);
        }

        if (!PlayerPrefs.HasKey("PlayerTwoSkill6"))
        {
            PlayerPrefs.SetInt("PlayerTwoSkill6", 0);
        }

        // Twenty SceneStar keys start at 0. Only scenes 5 and 10 also get a SceneCont key, each
        // created right after its SceneStar key.
        if (!PlayerPrefs.HasKey("SceneStar_1"))
        {
            PlayerPrefs.SetInt("SceneStar_1", 0);
        }

        if (!PlayerPrefs.HasKey("SceneStar_2"))
        {
            PlayerPrefs.SetInt("SceneStar_2", 0);
        }

        if (!PlayerPrefs.HasKey("SceneStar_3"))
        {
            PlayerPrefs.SetInt("SceneStar_3", 0);
        }

        if (!PlayerPrefs.HasKey("SceneStar_4"))
        {
            PlayerPrefs.SetInt("SceneStar_4", 0);
        }

        if (!PlayerPrefs.HasKey("SceneStar_5"))
        {
            PlayerPrefs.SetInt("SceneStar_5", 0);
        }
        if (!PlayerPrefs.HasKey("SceneCont_5"))
        {
            PlayerPrefs.SetInt("SceneCont_5", 0);
        }

        if (!PlayerPrefs.HasKey("SceneStar_6"))
        {
            PlayerPrefs.SetInt("SceneStar_6", 0);
        }

        if (!PlayerPrefs.HasKey("SceneStar_7"))
        {
            PlayerPrefs.SetInt("SceneStar_7", 0);
        }

        if (!PlayerPrefs.HasKey("SceneStar_8"))
        {
            PlayerPrefs.SetInt("SceneStar_8", 0);
        }

        if (!PlayerPrefs.HasKey("SceneStar_9"))
        {
            PlayerPrefs.SetInt("SceneStar_9", 0);
        }

        if (!PlayerPrefs.HasKey("SceneStar_10"))
        {
            PlayerPrefs.SetInt("SceneStar_10", 0);
        }
        if (!PlayerPrefs.HasKey("SceneCont_10"))
        {
            PlayerPrefs.SetInt("SceneCont_10", 0);
        }

        if (!PlayerPrefs.HasKey("SceneStar_11"))
        {
            PlayerPrefs.SetInt("SceneStar_11", 0);
        }

        if (!PlayerPrefs.HasKey("SceneStar_12"))
        {
            PlayerPrefs.SetInt("SceneStar_12", 0);
        }

        if (!PlayerPrefs.HasKey("SceneStar_13"))
        {
            PlayerPrefs.SetInt("SceneStar_13", 0);
        }

        if (!PlayerPrefs.HasKey("SceneStar_14"))
        {
            PlayerPrefs.SetInt("SceneStar_14", 0);
        }

        if (!PlayerPrefs.HasKey("SceneStar_15"))
        {
            PlayerPrefs.SetInt("SceneStar_15", 0);
        }

        if (!PlayerPrefs.HasKey("SceneStar_16"))
        {
            PlayerPrefs.SetInt("SceneStar_16", 0);
        }

        if (!PlayerPrefs.HasKey("SceneStar_17"))
        {
            PlayerPrefs.SetInt("SceneStar_17", 0);
        }

        if (!PlayerPrefs.HasKey("SceneStar_18"))
        {
            PlayerPrefs.SetInt("SceneStar_18", 0);
        }

        if (!PlayerPrefs.HasKey("SceneStar_19"))
        {
            PlayerPrefs.SetInt("SceneStar_19", 0);
        }

        if (!PlayerPrefs.HasKey("SceneStar_20"))
        {
            PlayerPrefs.SetInt("SceneStar_20", 0);
        }
        // For flag entries the marker moves only when the counter is exactly 1. GameObject.Find
        // returns null when no active object has the name, and the check then skips the move.
        // Because the offset is added to the position the scene loads with, each load shifts a
        // marker once.
        if (PocketFighter01Num == 1)//xiaoicon
        {

            //坐標位置改變
            GameObject wenhao1 = GameObject.Find("wenhao1");
            if (wenhao1)
            {
                wenhao1.transform.position = wenhao1.transform.position + xiaowenhaoPosition;
            }

        }


        if (PocketFighter02Num == 1)//xiaoicon
        {
            GameObject wenhao2 = GameObject.Find("wenhao2");
            if (wenhao2)
            {
                wenhao2.transform.position = wenhao2.transform.position + xiaowenhaoPosition;
            }

        }
        if (PocketFighter03Num == 1)//xiaoicon
        {
            GameObject wenhao3 = GameObject.Find("wenhao3");
            if (wenhao3)
            {
                wenhao3.transform.position = wenhao3.transform.position + xiaowenhaoPosition;
            }

        }
        if (PocketFighter04Num == 1)//xiaoicon
        {
            GameObject wenhao4 = GameObject.Find("wenhao4");
            if (wenhao4)
            {
                wenhao4.transform.position = wenhao4.transform.position + xiaowenhaoPosition;
            }

        }
        if (PocketFighter05Num == 1)//xiaoicon
        {
            GameObject wenhao5 = GameObject.Find("wenhao5");
            if (wenhao5)
            {
                wenhao5.transform.position = wenhao5.transform.position + xiaowenhaoPosition;
            }

        }
        if (PocketFighter06Num == 1)//xiaoicon
        {
            GameObject wenhao6 = GameObject.Find("wenhao6");
            if (wenhao6)
            {
                wenhao6.transform.position = wenhao6.transform.position + xiaowenhaoPosition;
            }

        }

        if (PocketFighter07Num == 1)//xiaoicon
        {

            GameObject wenhao7 = GameObject.Find("wenhao7");
            if (wenhao7)
            {
                wenhao7.transform.position = wenhao7.transform.position + xiaowenhaoPosition;
            }

        }


        if (PocketFighter08Num == 1)//xiaoicon
        {
            GameObject wenhao8 = GameObject.Find("wenhao8");
            if (wenhao8)
            {
                wenhao8.transform.position = wenhao8.transform.position + xiaowenhaoPosition;
            }

        }
        if (PocketFighter09Num == 1)//xiaoicon
        {
            GameObject wenhao9 = GameObject.Find("wenhao9");
            if (wenhao9)
            {
                wenhao9.transform.position = wenhao9.transform.position + xiaowenhaoPosition;
            }

        }
        if (PocketFighter10Num == 1)//xiaoicon
        {
            GameObject wenhao10 = GameObject.Find("wenhao10");
            if (wenhao10)
            {
                wenhao10.transform.position = wenhao10.transform.position + xiaowenhaoPosition;
            }

        }
        if (PocketFighter11Num == 1)//xiaoicon
        {
            GameObject wenhao11 = GameObject.Find("wenhao11");
            if (wenhao11)
            {
                wenhao11.transform.position = wenhao11.transform.position + xiaowenhaoPosition;
            }

        }
        if (PocketFighter12Num == 1)//xiaoicon
        {
            GameObject wenhao12 = GameObject.Find("wenhao12");
            if (wenhao12)
            {
                wenhao12.transform.position = wenhao12.transform.position + xiaowenhaoPosition;
            }

        }
        if (PocketFighter13Num == 1)//xiaoicon
        {
            GameObject wenhao13 = GameObject.Find("wenhao13");
            if (wenhao13)
            {
                wenhao13.transform.position = wenhao13.transform.position + xiaowenhaoPosition;
            }

        }

        if (PocketFighter14Num == 1)//xiaoicon
        {
            GameObject wenhao14 = GameObject.Find("wenhao14");
            if (wenhao14)
            {
                wenhao14.transform.position = wenhao14.transform.position + xiaowenhaoPosition;
            }

        }


        // Achievement 15 is a 0/1 flag, which the shop sets to 1 once the money reaches
        // 10,000,000. Achievements 16 to 18 store a running count; their marker moves only when
        // the stored value equals 300 exactly.
        if (PocketFighter15Num == 1)//xiaoicon
        {
            GameObject wenhao15 = GameObject.Find("wenhao15");
            if (wenhao15)
            {
                wenhao15.transform.position = wenhao15.transform.position + xiaowenhaoPosition;
            }

        }
        if (PocketFighter16Num == 300)//xiaoicon
        {
            GameObject wenhao16 = GameObject.Find("wenhao16");
            if (wenhao16)
            {
                wenhao16.transform.position = wenhao16.transform.position + xiaowenhaoPosition;
            }

        }
        if (PocketFighter17Num == 300)//xiaoicon
        {
            GameObject wenhao17 = GameObject.Find("wenhao17");
            if (wenhao17)
            {
                wenhao17.transform.position = wenhao17.transform.position + xiaowenhaoPosition;
            }

        }
        if (PocketFighter18Num == 300)//xiaoicon
        {
            GameObject wenhao18 = GameObject.Find("wenhao18");
            if (wenhao18)
            {
                wenhao18.transform.position = wenhao18.transform.position + xiaowenhaoPosition;
            }

        }
        if (PocketFighter19Num == 1)//xiaoicon
        {
            GameObject wenhao19 = GameObject.Find("wenhao19");
            if (wenhao19)
            {
                wenhao19.transform.position = wenhao19.transform.position + xiaowenhaoPosition;
            }

        }
        if (PocketFighter20Num == 1)//xiaoicon
        {
            GameObject wenhao20 = GameObject.Find("wenhao20");
            if (wenhao20)
            {
                wenhao20.transform.position = wenhao20.transform.position + xiaowenhaoPosition;
            }

        }
        if (PocketFighter21Num == 1)//xiaoicon
        {
            GameObject wenhao21 = GameObject.Find("wenhao21");
            if (wenhao21)
            {
                wenhao21.transform.position = wenhao21.transform.position + xiaowenhaoPosition;
            }

        }

        if (PocketFighter22Num == 1)//xiaoicon
        {
            GameObject wenhao22 = GameObject.Find("wenhao22");
            if (wenhao22)
            {
                wenhao22.transform.position = wenhao22.transform.position + xiaowenhaoPosition;
            }

        }
        if (PocketFighter23Num == 1)//xiaoicon
        {
            GameObject wenhao23 = GameObject.Find("wenhao23");
            if (wenhao23)
            {
                wenhao23.transform.position = wenhao23.transform.position + xiaowenhaoPosition;
            }

        }
        if (PocketFighter24Num == 1)//xiaoicon
        {
            GameObject wenhao24 = GameObject.Find("wenhao24");
            if (wenhao24)
            {
                wenhao24.transform.position = wenhao24.transform.position + xiaowenhaoPosition;
            }

        }
        if (PocketFighter25Num == 1)//xiaoicon
        {
            GameObject wenhao25 = GameObject.Find("wenhao25");
            if (wenhao25)
            {
                wenhao25.transform.position = wenhao25.transform.position + xiaowenhaoPosition;
            }

        }
        if (PocketFighter26Num == 1)//xiaoicon
        {
            GameObject wenhao26 = GameObject.Find("wenhao26");
            if (wenhao26)
            {
                wenhao26.transform.position = wenhao26.transform.position + xiaowenhaoPosition;
            }

        }
        if (PocketFighter27Num == 1)//xiaoicon
        {
            GameObject wenhao27 = GameObject.Find("wenhao27");
            if (wenhao27)
            {
                wenhao27.transform.position = wenhao27.transform.position + xiaowenhaoPosition;
            }
        }

    }

    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {
        // One step per frame while toHonu is set. The first half raises alpha by 6 per second
        // until the cube is opaque, then jumps the camera. The second half lowers alpha back to 0
        // and clears both flags. At 60 frames per second each step adds about 0.1, so each half
        // lasts about ten frames, roughly 1/6 second.
        if (toHonu)
        {
            if (toHonu2 == false)
            {
                if (fadeCube2.renderer.material.color.a < 1)
                {
                    color.a += Time.deltaTime * 6f;
                    fadeCube2.renderer.material.color = color;

                }
                else if (fadeCube2.renderer.material.color.a >= 1)
                {
                    // The camera moves only while the cube is fully opaque, which hides the jump.
                    // Alpha can pass 1 by up to one step, and the fade-out starts from that value.
                    cameraTranform.position = cameraNowposition;
                    toHonu2 = true;
                }
            }
            // This is not an else. On the frame toHonu2 becomes true, this block also runs and
            // takes the first step of the fade-out.
            if (toHonu2 == true)
            {
                if (fadeCube2.renderer.material.color.a > 0)
                {
                    color.a -= Time.deltaTime * 6f;
                    fadeCube2.renderer.material.color = color;

                }
                else if (fadeCube2.renderer.material.color.a <= 0)
                {
                    // Clearing both flags ends the sequence. Alpha is now at 0 or up to one step
                    // below it, and the next ToHonu or ToMain fades in from there.
                    toHonu2 = false;
                    toHonu = false;
                }
            }
        }
    }

    /// <summary>
    /// Sets the target to camera1position and starts the sequence; ToMain does the same with
    /// camera2position. A call during a running sequence only changes the target: before the jump
    /// the new target is used, and after it the sequence finishes without moving the camera again.
    /// </summary>
    public void ToHonu()
    {
        cameraNowposition = camera1position;
        toHonu = true;
    }
    public void ToMain()
    {
        cameraNowposition = camera2position;
        toHonu = true;
    }
    public void Facebook()
    {
    }
}
