/*
 * Runs a battle screen: it fetches a room through HQRequest, places up to four friend and four
 * enemy portraits with star and level labels, and fills the stat texts and two health sliders.
 * Each frame, Update asks the static battle timer for an attack and applies the damage to the
 * opposing slider, with sound, floating text, blood and shake effects. It also steps the shown run
 * gold toward its target. When the enemy slider reaches zero, a chest shows for three seconds and
 * GetDataFromServer loads the next room, which clears roundOver and builds a new timer. When the
 * friend slider reaches zero, the game-over bar appears and the health checks stop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HQClient;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds the inspector references for both sides of the battle; all state is per instance except
/// CurrentInfo and battleTimer, which are static.
/// </summary>
public class StatReturn : MonoBehaviour
{
    public Animator Shake;

    public Image HitAlpha;
    /// <summary>
    /// Base round length in seconds; it is turned into milliseconds and divided by Time.timeScale
    /// when the timer is built and again every frame, so 3 seconds at timeScale 2 gives 1500 ms.
    /// </summary>
    public int RoundSeconds;

    public Text GoldAmount;

    public ParticleSystem HeroBlood;
    public ParticleSystem EnemyBlood;
    public GameObject HB_Ob;
    public GameObject EB_Ob;

    public Text F1_Lvl;
    public Text F2_Lvl;
    public Text F3_Lvl;
    public Text F4_Lvl;

    public Text E1_Lvl;
    public Text E2_Lvl;
    public Text E3_Lvl;
    public Text E4_Lvl;

    public GameObject F1_Pos;
    public GameObject F2_1Pos;
    public GameObject F2_2Pos;
    public GameObject F3_1Pos;
    public GameObject F4_3Pos;
    public GameObject F4_4Pos;

    public GameObject F1_Art;
    public GameObject F2_Art;
    public GameObject F3_Art;
    public GameObject F4_Art;

    public Sprite F1_ArtSprite;
    public Sprite F2_ArtSprite;
    public Sprite F3_ArtSprite;
    public Sprite F4_ArtSprite;

    public GameObject StarF1;
    public GameObject StarF2;
    public GameObject StarF3;
    public GameObject StarF4;

    public GameObject E1_Pos;
    public GameObject E2_1Pos;
    public GameObject E2_2Pos;
    public GameObject E3_1Pos;
    public GameObject E4_3Pos;
    public GameObject E4_4Pos;

    public GameObject E1_Art;
    public GameObject E2_Art;
    public GameObject E3_Art;
    public GameObject E4_Art;

    public Sprite E1_ArtSprite;
    public Sprite E2_ArtSprite;
    public Sprite E3_ArtSprite;
    public Sprite E4_ArtSprite;

    public GameObject StarE1;
    public GameObject StarE2;
    public GameObject StarE3;
    public GameObject StarE4;

    public Text RoomNumber;

    public AudioSource AttkSound;
    public AudioSource AttkSoundFriend;

    public GameObject TxtToBeFloated;
    public GameObject TxtToBeFloated2;

    public Text FriendDmgValue;
    public Text FriendSftValue;
    public Text FriendAmrValue;
    public Slider FriendHealth;

    public Text EnemyDmgValue;
    public Text EnemySftValue;
    public Text EnemyAmrValue;
    public Slider EnemyHealth;

    public GameObject GameOverBar;

    public GameObject Chest;
    public GameObject ChestPosReference;

    public TextMesh GoldValue;

    /// <summary>
    /// _curGold is the value shown in GoldAmount and is stepped toward _targetGold in Update;
    /// _targetGold is set from the room's run gold on each load.
    /// </summary>
    private long _targetGold;
    private long _curGold;

    /// <summary>
    /// Static, so it is shared across instances and outlives this component; Start clears it before
    /// the first fetch.
    /// </summary>
    public static RoomInfo CurrentInfo;
    /// <summary>
    /// Replaced on each GetDataFromServer and null until the first load, which Update checks before
    /// every use.
    /// </summary>
    private static HQBattleTimer battleTimer;
    /// <summary>
    /// Gates the health checks in Update so the defeat or victory branch runs once per room;
    /// GetDataFromServer clears it.
    /// </summary>
    private bool roundOver = false;

    private HQRequest hqReq;
    /// <summary>
    /// Set when the friend slider reaches zero; nothing in this class clears it again.
    /// </summary>
    public bool dead = false;

    public GameObject Background;
    public bool WhitchClip;
    /// <summary>
    /// Loaded from Resources on first use only; backgroundIndex advances by one on each room load.
    /// </summary>
    Sprite[] Backgrounds;
    int backgroundIndex;
    /// <summary>
    /// World position used to hide portrait art; the art is moved here rather than deactivated.
    /// </summary>
    private Vector3 offScreenPosition = new Vector3(-315.8f, 72f, 0f);

    void Start()
    {
        // Keeps the display awake during battle; it is restored to the system setting only when
        // the friends are defeated.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        hqReq = new HQRequest(Application.persistentDataPath + "/");
        // Clears any room left in the static field by an earlier instance before the first fetch.
        CurrentInfo = null;
        GetDataFromServer();
        // Reports full progress for an achievement each time the scene starts; the callback
        // ignores the result.
        Social.ReportProgress("YOUR_ACHIEVEMENT_ID_1", 100, (bool success) => { });
    }

    /// <summary>
    /// Moves all eight portraits off screen so that slots the next room leaves empty stay hidden;
    /// UpdateFriends and UpdateEnemies then bring back only the occupied ones.
    /// </summary>
    void ResetSprites()
    {
        F1_Art.transform.position = offScreenPosition;
        F2_Art.transform.position = offScreenPosition;
        F3_Art.transform.position = offScreenPosition;
        F4_Art.transform.position = offScreenPosition;

        E1_Art.transform.position = offScreenPosition;
        E2_Art.transform.position = offScreenPosition;
        E3_Art.transform.position = offScreenPosition;
        E4_Art.transform.position = offScreenPosition;
    }

    /// <summary>
    /// Per-side guards so only one blood effect plays at a time; hits that land while one is
    /// playing do not restart it.
    /// </summary>
    bool fblood = false;
    bool eblood = false;
    void Update()
    {
        // roundOver is read once here, so if both sliders reach zero in the same frame, both
        // branches below run; attacks further down are still read from the timer whatever
        // roundOver holds.
        if (roundOver == false)
        {
            // Friends defeated: the game-over bar shows, friend art is hidden and the device may
            // sleep again; no new room is fetched.
            if (FriendHealth.value <= 0)
            {
                dead = true;
                GameOverBar.SetActive(true);
                roundOver = true;
                F1_Art.transform.position = offScreenPosition;
                F2_Art.transform.position = offScreenPosition;
                F3_Art.transform.position = offScreenPosition;
                F4_Art.transform.position = offScreenPosition;
                Screen.sleepTimeout = SleepTimeout.SystemSetting;
            }
            // Enemies defeated: the chest coroutine waits three seconds and then loads the next
            // room, which sets roundOver back to false.
            if (EnemyHealth.value <= 0)
            {
                roundOver = true;
                StartCoroutine(InitChest());
                E1_Art.transform.position = offScreenPosition;
                E2_Art.transform.position = offScreenPosition;
                E3_Art.transform.position = offScreenPosition;
                E4_Art.transform.position = offScreenPosition;
            }
        }

        if (battleTimer != null)
        {
            // A null result means no attack this frame. With Item1 "F", the enemy slider drops and
            // the enemy blood plays; with "E", the friend slider drops, the hero blood plays and
            // the screen may shake. Any other value does nothing.
            var atk = battleTimer.ReadyForAttack();
            if (atk != null)
            {
                if (atk.Item1 == "F")
                {
                    StartCoroutine(EnemyVFX());
                    FriendHit(atk.Item2);
                }
                if (atk.Item1 == "E")
                {
                    StartCoroutine(FriendVFX());
                    EnemyHit(atk.Item2);
                }
            }
        }

        if (battleTimer != null)
        {
            // Recomputed every frame so that a change to Time.timeScale reaches the timer;
            // RoundSeconds 2 at timeScale 0.5 gives 4000 ms.
            battleTimer.SetRoundDuration((int)(RoundSeconds * 1000 / Time.timeScale));
        }

        // While the gap is 10 or more, a tenth of it (integer division) is added, otherwise 1;
        // from 0 toward 1000 the shown values run 100, 190, 271 and so on, ending in single steps.
        if (_targetGold != _curGold)
        {
            if ((_targetGold - _curGold) / 10 > 0)
                _curGold += (_targetGold - _curGold) / 10;
            else
                _curGold += 1;
            GoldAmount.text = HQTextifier.Textify(_curGold) + "g";
        }
    }
    /// <summary>
    /// Loads a room and rebuilds the whole screen; it is called from Start and after each enemy
    /// defeat. The art is reset before the Update calls place the occupied slots, and the timer is
    /// built from the new room's attack count and battle sequence.
    /// </summary>
    void GetDataFromServer()
    {
        roundOver = false;
        CurrentInfo = hqReq.GetRoomInfo();

        // A room with no friends sends the scene back to reception; LoadScene takes effect after
        // the current frame, so the rest of this method still runs.
        if (CurrentInfo.Friend1 == null && CurrentInfo.Friend2 == null && CurrentInfo.Friend3 == null && CurrentInfo.Friend4 == null)
        {
            SceneManager.LoadScene("Reception");
        }

        ResetSprites();

        if (Backgrounds == null)
        {
            Backgrounds = Resources.LoadAll<Sprite>("Backgrounds");
        }
        // Because of the pre-increment, the first room shows index 1; with three backgrounds the
        // order is 1, 2, 0, 1 and so on.
        if (++backgroundIndex == Backgrounds.Length)
        {
            backgroundIndex = 0;
        }
        Background.GetComponent<SpriteRenderer>().sprite = Backgrounds[backgroundIndex];

        UpdateFriends();
        UpdateEnemies();
        battleTimer = new HQBattleTimer(CurrentInfo.AttacksPerRound, (int)(RoundSeconds * 1000 / Time.timeScale), CurrentInfo.BattleSequence);

        FriendDmgValue.text = HQTextifier.Textify(CurrentInfo.FriendDmg);
        FriendSftValue.text = HQTextifier.Textify(CurrentInfo.FriendSft);
        FriendAmrValue.text = HQTextifier.Textify(CurrentInfo.FriendArm);
        // maxValue is set before value because a Slider clamps value to its range; in the reverse
        // order a higher health would be cut to the old maximum.
        FriendHealth.maxValue = CurrentInfo.FriendsHealth;
        FriendHealth.value = CurrentInfo.FriendsHealth;

        EnemyDmgValue.text = HQTextifier.Textify(CurrentInfo.EnemyDmg);
        EnemySftValue.text = HQTextifier.Textify(CurrentInfo.EnemySft);
        EnemyAmrValue.text = HQTextifier.Textify(CurrentInfo.EnemyArm);
        EnemyHealth.maxValue = CurrentInfo.EnemyHealth;
        EnemyHealth.value = CurrentInfo.EnemyHealth;

        GoldValue.text = HQTextifier.Textify(CurrentInfo.GoldFromRoom) + "g";

        RoomNumber.text = "Room: " + CurrentInfo.Room;
        if (CurrentInfo.Room == 1001)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_2", 100, (bool success) => { });
        }
        // Only the target is set here; Update moves GoldAmount toward it over the following
        // frames.
        _targetGold = CurrentInfo.RunGold;

        // Level texts are written for occupied slots only; an empty slot keeps its old text while
        // its art stays off screen.
        if (CurrentInfo.Friend1 != null)
        {
            F1_Lvl.text = "" + CurrentInfo.Friend1.Level;
        }
        if (CurrentInfo.Friend2 != null)
        {
            F2_Lvl.text = "" + CurrentInfo.Friend2.Level;
        }
        if (CurrentInfo.Friend3 != null)
        {
            F3_Lvl.text = "" + CurrentInfo.Friend3.Level;
        }
        if (CurrentInfo.Friend4 != null)
        {
            F4_Lvl.text = "" + CurrentInfo.Friend4.Level;
        }

        if (CurrentInfo.Enemy1 != null)
        {
            E1_Lvl.text = "" + CurrentInfo.Enemy1.Level;
        }
        if (CurrentInfo.Enemy2 != null)
        {
            E2_Lvl.text = "" + CurrentInfo.Enemy2.Level;
        }
        if (CurrentInfo.Enemy3 != null)
        {
            E3_Lvl.text = "" + CurrentInfo.Enemy3.Level;
        }
        if (CurrentInfo.Enemy4 != null)
        {
            E4_Lvl.text = "" + CurrentInfo.Enemy4.Level;
        }
    }
    /// <summary>
    /// Handles an "E" attack: the friend slider drops by dmg and the damage floats from the first
    /// template.
    /// </summary>
    public void EnemyHit(float dmg)
    {
        AttkSound.Play();
        InitFloatTxt("" + dmg);
        FriendHealth.value -= dmg;
    }
    void InitFloatTxt(string dmgtxt)
    {
        // The copy is parented beside the template, so it takes the template's place without
        // copying the texts still floating. It is removed after 2 seconds.
        GameObject dmgText = Instantiate<GameObject>(TxtToBeFloated, TxtToBeFloated.transform.parent);
        dmgText.GetComponent<Text>().text = "-" + dmgtxt;
        Destroy(dmgText, 2f);
    }
    /// <summary>
    /// Handles an "F" attack: the enemy slider drops by dmg and the damage floats from the second
    /// template.
    /// </summary>
    public void FriendHit(float dmg)
    {
        AttkSoundFriend.Play();
        InitFloatTxt2("" + dmg);
        EnemyHealth.value -= dmg;
    }
    /// <summary>
    /// Works like InitFloatTxt but copies TxtToBeFloated2, so each side's numbers float in their
    /// own place.
    /// </summary>
    void InitFloatTxt2(string dmgtxt)
    {
        GameObject dmgText = Instantiate<GameObject>(TxtToBeFloated2, TxtToBeFloated2.transform.parent);
        dmgText.GetComponent<Text>().text = "-" + dmgtxt;
        Destroy(dmgText, 2f);
    }

    /// <summary>
    /// Shows a copy of the chest template at the reference point for three seconds, then destroys
    /// it and fetches the next room.
    /// </summary>
    IEnumerator InitChest()
    {
        GameObject chest = Instantiate<GameObject>(Chest);
        chest.transform.position = ChestPosReference.transform.position;
        chest.SetActive(true);

        yield return new WaitForSeconds(3f);

        Destroy(chest);
        GetDataFromServer();
    }

    /// <summary>
    /// The shake starts on every call, but the hero blood object is shown only if it is not already
    /// showing; it stays on for the particle duration plus one second.
    /// </summary>
    IEnumerator FriendVFX()
    {
        StartCoroutine(Shaker());
        if (fblood == false)
        {
            fblood = true;
            HB_Ob.SetActive(true);
            yield return new WaitForSeconds(HeroBlood.main.duration + 1);
            HB_Ob.SetActive(false);
            fblood = false;
        }

    }

    /// <summary>
    /// Uses the same guard as FriendVFX for the enemy blood object, with no screen shake.
    /// </summary>
    IEnumerator EnemyVFX()
    {
        if (eblood == false)
        {
            eblood = true;
            EB_Ob.SetActive(true);
            yield return new WaitForSeconds(EnemyBlood.main.duration + 1);
            EB_Ob.SetActive(false);
            eblood = false;
        }

    }

    IEnumerator Shaker()
    {
        // The animator bool is held true for 0.4 seconds, and only when ShakeOff returns false.
        if (hqReq.ShakeOff() == false)
        {
            Shake.SetBool("IdleToWobble", true);
            yield return new WaitForSeconds(0.4f);
            Shake.SetBool("IdleToWobble", false);
        }
    }
    /// <summary>
    /// Counts the occupied friend slots in HQRequest.CurrentRoom and picks a layout from the count
    /// alone, reading Friend1 up to FriendN in order; three friends, for example, take F2_1Pos,
    /// F2_2Pos and F3_1Pos. A count of 0 matches no case and leaves all art hidden.
    /// </summary>
    void UpdateFriends()
    {
        int totalFriends = (HQRequest.CurrentRoom.Friend1 != null ? 1 : 0) + (HQRequest.CurrentRoom.Friend2 != null ? 1 : 0) + (HQRequest.CurrentRoom.Friend3 != null ? 1 : 0) + (HQRequest.CurrentRoom.Friend4 != null ? 1 : 0);
        Sprite artSprite = null, starSprite = null;
        switch (totalFriends)
        {
            case 1:
                // Sprites are loaded from Resources by path, so a Star of 3 loads "Stars/3 Star"
                // and the portrait comes from "Friends/" plus the Name.
                starSprite = Resources.Load<Sprite>("Stars/" + HQRequest.CurrentRoom.Friend1.Star + " Star");
                StarF1.GetComponent<SpriteRenderer>().sprite = starSprite;
                // A single friend uses its own anchor, while layouts of two or more put the first
                // two slots on F2_1Pos and F2_2Pos.
                F1_Art.transform.position = new Vector3(F1_Pos.transform.position.x, F1_Pos.transform.position.y, 0f);
                artSprite = Resources.Load<Sprite>("Friends/" + HQRequest.CurrentRoom.Friend1.Name);
                F1_Art.GetComponent<Image>().sprite = artSprite;
                break;
            case 2:
                starSprite = Resources.Load<Sprite>("Stars/" + HQRequest.CurrentRoom.Friend1.Star + " Star");
                StarF1.GetComponent<SpriteRenderer>().sprite = starSprite;
                starSprite = Resources.Load<Sprite>("Stars/" + HQRequest.CurrentRoom.Friend2.Star + " Star");
                StarF2.GetComponent<SpriteRenderer>().sprite = starSprite;
                artSprite = Resources.Load<Sprite>("Friends/" + HQRequest.CurrentRoom.Friend1.Name);
                F1_Art.GetComponent<Image>().sprite = artSprite;
                F1_Art.transform.position = new Vector3(F2_1Pos.transform.position.x, F2_1Pos.transform.position.y, 0);
                artSprite = Resources.Load<Sprite>("Friends/" + HQRequest.CurrentRoom.Friend2.Name);
                F2_Art.GetComponent<Image>().sprite = artSprite;
                F2_Art.transform.position = new Vector3(F2_2Pos.transform.position.x, F2_2Pos.transform.position.y, 0);
                break;
            case 3:
                starSprite = Resources.Load<Sprite>("Stars/" + HQRequest.CurrentRoom.Friend1.Star + " Star");
                StarF1.GetComponent<SpriteRenderer>().sprite = starSprite;
                starSprite = Resources.Load<Sprite>("Stars/" + HQRequest.CurrentRoom.Friend2.Star + " Star");
                StarF2.GetComponent<SpriteRenderer>().sprite = starSprite;
                starSprite = Resources.Load<Sprite>("Stars/" + HQRequest.CurrentRoom.Friend3.Star + " Star");
                StarF3.GetComponent<SpriteRenderer>().sprite = starSprite;
                artSprite = Resources.Load<Sprite>("Friends/" + HQRequest.CurrentRoom.Friend1.Name);
                F1_Art.GetComponent<Image>().sprite = artSprite;
                F1_Art.transform.position = new Vector3(F2_1Pos.transform.position.x, F2_1Pos.transform.position.y, 0);
                artSprite = Resources.Load<Sprite>("Friends/" + HQRequest.CurrentRoom.Friend2.Name);
                F2_Art.GetComponent<Image>().sprite = artSprite;
                F2_Art.transform.position = new Vector3(F2_2Pos.transform.position.x, F2_2Pos.transform.position.y, 0);
                artSprite = Resources.Load<Sprite>("Friends/" + HQRequest.CurrentRoom.Friend3.Name);
                F3_Art.GetComponent<Image>().sprite = artSprite;
                F3_Art.transform.position = new Vector3(F3_1Pos.transform.position.x, F3_1Pos.transform.position.y, 0);
                break;
            case 4:
                starSprite = Resources.Load<Sprite>("Stars/" + HQRequest.CurrentRoom.Friend1.Star + " Star");
                StarF1.GetComponent<SpriteRenderer>().sprite = starSprite;
                starSprite = Resources.Load<Sprite>("Stars/" + HQRequest.CurrentRoom.Friend2.Star + " Star");
                StarF2.GetComponent<SpriteRenderer>().sprite = starSprite;
                starSprite = Resources.Load<Sprite>("Stars/" + HQRequest.CurrentRoom.Friend3.Star + " Star");
                StarF3.GetComponent<SpriteRenderer>().sprite = starSprite;
                starSprite = Resources.Load<Sprite>("Stars/" + HQRequest.CurrentRoom.Friend4.Star + " Star");
                StarF4.GetComponent<SpriteRenderer>().sprite = starSprite;
                artSprite = Resources.Load<Sprite>("Friends/" + HQRequest.CurrentRoom.Friend1.Name);
                F1_Art.GetComponent<Image>().sprite = artSprite;
                F1_Art.transform.position = new Vector3(F2_1Pos.transform.position.x, F2_1Pos.transform.position.y, 0);
                artSprite = Resources.Load<Sprite>("Friends/" + HQRequest.CurrentRoom.Friend2.Name);
                F2_Art.GetComponent<Image>().sprite = artSprite;
                F2_Art.transform.position = new Vector3(F2_2Pos.transform.position.x, F2_2Pos.transform.position.y, 0);
                artSprite = Resources.Load<Sprite>("Friends/" + HQRequest.CurrentRoom.Friend3.Name);
                F3_Art.GetComponent<Image>().sprite = artSprite;
                // With four friends, the third slot moves from F3_1Pos to F4_3Pos so that the four
                // anchors replace the three-unit layout.
                F3_Art.transform.position = new Vector3(F4_3Pos.transform.position.x, F4_3Pos.transform.position.y, 0);
                artSprite = Resources.Load<Sprite>("Friends/" + HQRequest.CurrentRoom.Friend4.Name);
                F4_Art.GetComponent<Image>().sprite = artSprite;
                F4_Art.transform.position = new Vector3(F4_4Pos.transform.position.x, F4_4Pos.transform.position.y, 0);
                break;
        }
    }
    /// <summary>
    /// Mirrors UpdateFriends for the enemy slots, taking portraits from "Enemies/" and using the E
    /// anchors with the same layout for each count.
    /// </summary>
    void UpdateEnemies()
    {
        Sprite artSprite = null, starSprite = null;
        int totalEnemies = (HQRequest.CurrentRoom.Enemy1 != null ? 1 : 0) + (HQRequest.CurrentRoom.Enemy2 != null ? 1 : 0) + (HQRequest.CurrentRoom.Enemy3 != null ? 1 : 0) + (HQRequest.CurrentRoom.Enemy4 != null ? 1 : 0);
        switch (totalEnemies)
        {
            case 1:
                starSprite = Resources.Load<Sprite>("Stars/" + HQRequest.CurrentRoom.Enemy1.Star + " Star");
                StarE1.GetComponent<SpriteRenderer>().sprite = starSprite;
                E1_Art.transform.position = new Vector3(E1_Pos.transform.position.x, E1_Pos.transform.position.y, 0);
                artSprite = Resources.Load<Sprite>("Enemies/" + HQRequest.CurrentRoom.Enemy1.Name);
                E1_Art.GetComponent<Image>().sprite = artSprite;
                break;
            case 2:
                starSprite = Resources.Load<Sprite>("Stars/" + HQRequest.CurrentRoom.Enemy1.Star + " Star");
                StarE1.GetComponent<SpriteRenderer>().sprite = starSprite;
                starSprite = Resources.Load<Sprite>("Stars/" + HQRequest.CurrentRoom.Enemy2.Star + " Star");
                StarE2.GetComponent<SpriteRenderer>().sprite = starSprite;
                artSprite = Resources.Load<Sprite>("Enemies/" + HQRequest.CurrentRoom.Enemy1.Name);
                E1_Art.GetComponent<Image>().sprite = artSprite;
                E1_Art.transform.position = new Vector3(E2_1Pos.transform.position.x, E2_1Pos.transform.position.y, 0);
                artSprite = Resources.Load<Sprite>("Enemies/" + HQRequest.CurrentRoom.Enemy2.Name);
                E2_Art.GetComponent<Image>().sprite = artSprite;
                E2_Art.transform.position = new Vector3(E2_2Pos.transform.position.x, E2_2Pos.transform.position.y, 0);
                break;
            case 3:
                starSprite = Resources.Load<Sprite>("Stars/" + HQRequest.CurrentRoom.Enemy1.Star + " Star");
                StarE1.GetComponent<SpriteRenderer>().sprite = starSprite;
                starSprite = Resources.Load<Sprite>("Stars/" + HQRequest.CurrentRoom.Enemy2.Star + " Star");
                StarE2.GetComponent<SpriteRenderer>().sprite = starSprite;
                starSprite = Resources.Load<Sprite>("Stars/" + HQRequest.CurrentRoom.Enemy3.Star + " Star");
                StarE3.GetComponent<SpriteRenderer>().sprite = starSprite;
                artSprite = Resources.Load<Sprite>("Enemies/" + HQRequest.CurrentRoom.Enemy1.Name);
                E1_Art.GetComponent<Image>().sprite = artSprite;
                E1_Art.transform.position = new Vector3(E2_1Pos.transform.position.x, E2_1Pos.transform.position.y, 0);
                artSprite = Resources.Load<Sprite>("Enemies/" + HQRequest.CurrentRoom.Enemy2.Name);
                E2_Art.GetComponent<Image>().sprite = artSprite;
                E2_Art.transform.position = new Vector3(E2_2Pos.transform.position.x, E2_2Pos.transform.position.y, 0);
                artSprite = Resources.Load<Sprite>("Enemies/" + HQRequest.CurrentRoom.Enemy3.Name);
                E3_Art.GetComponent<Image>().sprite = artSprite;
                E3_Art.transform.position = new Vector3(E3_1Pos.transform.position.x, E3_1Pos.transform.position.y, 0);
                break;
            case 4:
                starSprite = Resources.Load<Sprite>("Stars/" + HQRequest.CurrentRoom.Enemy1.Star + " Star");
                StarE1.GetComponent<SpriteRenderer>().sprite = starSprite;
                starSprite = Resources.Load<Sprite>("Stars/" + HQRequest.CurrentRoom.Enemy2.Star + " Star");
                StarE2.GetComponent<SpriteRenderer>().sprite = starSprite;
                starSprite = Resources.Load<Sprite>("Stars/" + HQRequest.CurrentRoom.Enemy3.Star + " Star");
                StarE3.GetComponent<SpriteRenderer>().sprite = starSprite;
                starSprite = Resources.Load<Sprite>("Stars/" + HQRequest.CurrentRoom.Enemy4.Star + " Star");
                StarE4.GetComponent<SpriteRenderer>().sprite = starSprite;
                artSprite = Resources.Load<Sprite>("Enemies/" + HQRequest.CurrentRoom.Enemy1.Name);
                E1_Art.GetComponent<Image>().sprite = artSprite;
                E1_Art.transform.position = new Vector3(E2_1Pos.transform.position.x, E2_1Pos.transform.position.y, 0);
                artSprite = Resources.Load<Sprite>("Enemies/" + HQRequest.CurrentRoom.Enemy2.Name);
                E2_Art.GetComponent<Image>().sprite = artSprite;
                E2_Art.transform.position = new Vector3(E2_2Pos.transform.position.x, E2_2Pos.transform.position.y, 0);
                artSprite = Resources.Load<Sprite>("Enemies/" + HQRequest.CurrentRoom.Enemy3.Name);
                E3_Art.GetComponent<Image>().sprite = artSprite;
                E3_Art.transform.position = new Vector3(E4_3Pos.transform.position.x, E4_3Pos.transform.position.y, 0);
                artSprite = Resources.Load<Sprite>("Enemies/" + HQRequest.CurrentRoom.Enemy4.Name);
                E4_Art.GetComponent<Image>().sprite = artSprite;
                E4_Art.transform.position = new Vector3(E4_4Pos.transform.position.x, E4_4Pos.transform.position.y, 0);
                break;
        }
    }
}
