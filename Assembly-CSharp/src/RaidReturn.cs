/*
 * Runs one room of a raid at a time. It loads the room from the server, lays out the friend and
 * enemy art, and replays timed attacks that lower the two health sliders. Start calls
 * GetDataFromServer, which fills the UI and builds a battle timer. Each frame, Update polls that
 * timer for the next attack and checks whether a side has reached zero health. An enemy defeat
 * shows a chest for three seconds and then loads the next room through the same GetDataFromServer
 * path. A friend defeat shows the game-over bar and stops the room cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using HQClient;

public class RaidReturn : MonoBehaviour
{
    public Animator Shake;
    public Image HitAlpha;
    public int RoundSeconds;
    public Text GoldAmount;
    public ParticleSystem HeroBlood;
    public ParticleSystem EnemyBlood;
    public GameObject HB_Ob;
    public GameObject EB_Ob;

    public Text F1_Lvl, F2_Lvl, F3_Lvl, F4_Lvl; 
    public Text E1_Lvl, E2_Lvl, E3_Lvl, E4_Lvl;

    //friends
    public GameObject F1_Pos, F2_1Pos, F2_2Pos, F3_1Pos, F4_3Pos, F4_4Pos;
    public GameObject F1_Art, F2_Art, F3_Art, F4_Art;
    public Sprite F1_ArtSprite, F2_ArtSprite, F3_ArtSprite, F4_ArtSprite;
    public GameObject StarF1, StarF2, StarF3, StarF4;

    //enemies
    public GameObject E1_Pos,E2_1Pos, E2_2Pos, E3_1Pos, E4_3Pos, E4_4Pos;
    public GameObject E1_Art, E2_Art, E3_Art, E4_Art;
    public Sprite E1_ArtSprite, E2_ArtSprite, E3_ArtSprite, E4_ArtSprite;
    public GameObject StarE1, StarE2, StarE3, StarE4;

    public Text RoomNumber;
    public AudioSource AttkSound;
    public AudioSource AttkSoundFriend;

    public GameObject TxtToBeFloated, TxtToBeFloated2;
    public Text FriendDmgValue, FriendSftValue, FriendAmrValue;
    public Slider FriendHealth;
    public Text EnemyDmgValue, EnemySftValue, EnemyAmrValue;
    public Slider EnemyHealth;
    public GameObject GameOverBar;
    public GameObject Chest;
    public GameObject ChestPosReference;

    public TextMesh GoldValue;
    /// <summary>
    /// Gold shown in GoldAmount is animated toward _targetGold; _curGold is the value currently
    /// displayed and is stepped in Update.
    /// </summary>
    private long _targetGold = 0;
    private long _curGold = 0;
    
    /// <summary>
    /// Static, so it outlives this component and scene loads; Start clears it before the first
    /// request.
    /// </summary>
    public static RoomInfo CurrentInfo;
    /// <summary>
    /// Rebuilt for every room in GetDataFromServer; Update does nothing with it while it is null.
    /// </summary>
    private static HQBattleTimer battleTimer;

    /// <summary>
    /// World position used to hide an art object; every slot not used by the current room is parked
    /// here.
    /// </summary>
    private Vector3 offScreenPosition = new Vector3(-315.8f, 72.0f, 0.0f);
    /// <summary>
    /// Guards the defeat and victory checks in Update so each fires once per room; only
    /// GetDataFromServer clears it again.
    /// </summary>
    private bool roundOver;
    private HQRequest hqReq;
    public bool dead = false;

    public GameObject Background;
    public bool WhitchClip;
    Sprite[] Backgrounds;
    /// <summary>
    /// Incremented before use, so the first room shows Backgrounds[1], not Backgrounds[0].
    /// </summary>
    int backgroundIndex;

    void Start()
    {
        // Keeps the screen awake during the fight; the friend-defeat branch in Update restores the
        // system setting.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        hqReq = new HQRequest(Application.persistentDataPath + "/");

        CurrentInfo = null;
        GetDataFromServer();
        // The callback is empty, so the result of reporting this achievement is ignored.
        Social.ReportProgress("ACHIEVEMENT_ID_1", 100.0f, (bool success) =>
        {

        }
        );
    }

    /// <summary>
    /// Hides all eight art objects so slots that the new room does not fill don't keep last room's
    /// positions; UpdateFriends and UpdateEnemies then move only the slots they use.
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
    void Update()
    {
        if (!roundOver)
        {
            // Unity's Slider clamps its value to its range, so repeated hits stop at minValue and
            // this check relies on that minimum being zero.
            if (FriendHealth.value <= 0)
            {
                // Only friend art is hidden here and no chest or reload is started, so the run
                // stays on the game-over bar.
                dead = true;
                GameOverBar.SetActive(true);
                roundOver = true;
                F1_Art.transform.position = offScreenPosition;
                F2_Art.transform.position = offScreenPosition;
                F3_Art.transform.position = offScreenPosition;
                F4_Art.transform.position = offScreenPosition;
                
                Screen.sleepTimeout = SleepTimeout.SystemSetting;
            }
            // This check is not an else branch: if both sliders reach zero in the same frame, both
            // the defeat and the victory branches run.
            if (EnemyHealth.value <= 0)
            {
                roundOver = true;
                // The chest coroutine later calls GetDataFromServer, which loads the next room and
                // clears roundOver.
                StartCoroutine(InitChest());
                E1_Art.transform.position = offScreenPosition;
                E2_Art.transform.position = offScreenPosition;
                E3_Art.transform.position = offScreenPosition;
                E4_Art.transform.position = offScreenPosition;
            }
        }

        if (battleTimer != null)
        {
            // A non-null result names the attacking side in Item1 and the damage in Item2; a null
            // result means no attack is due this frame.
            var readyForAttack = battleTimer.ReadyForAttack();
            if (readyForAttack != null)
            {
                // "F" means a friend attack: enemy blood plays and FriendHit lowers EnemyHealth.
                // "E" is the reverse, with the screen shake and hero blood.
                if (readyForAttack.Item1 == "F")
                {
                    StartCoroutine(EnemyVFX());
                    FriendHit(readyForAttack.Item2);
                }
                else if (readyForAttack.Item1 == "E")
                {
                    StartCoroutine(FriendVFX());
                    EnemyHit(readyForAttack.Item2);
                }
            }
        }

        if (battleTimer != null)
        {
            // Re-sent every frame so a change of Time.timeScale takes effect mid-round; for
            // example, RoundSeconds 30 at timeScale 2 gives 30000 / 2 = 15000 ms.
            battleTimer.SetRoundDuration((int)(RoundSeconds * 1000 / Time.timeScale));
        }

        if (_targetGold != _curGold)
        {
            // Eases the counter up by a tenth of the remaining gap each frame, then by one once
            // the gap is under ten. For example, from 0 toward 1000 the steps go 100, 190, 271 and
            // so on.
            if ((_targetGold - _curGold) / 10 > 0)
            {
                _curGold += (_targetGold - _curGold) / 10;
            }
            else
            {
                _curGold++;
            }
            // Only written while the values differ, so the label stays unchanged once the counter
            // has caught up.
            GoldAmount.text = HQTextifier.Textify(_curGold) + "g";
        }
    }

    /// <summary>
    /// Loads the next room and resets the whole scene for it: the flags, background, art layout,
    /// battle timer, stat labels, health sliders and gold target. It runs from Start and again
    /// after each victory chest.
    /// </summary>
    private void GetDataFromServer()
    {
        roundOver = false;
        CurrentInfo = hqReq.GetRoomInfo();

        // SceneManager.LoadScene takes effect on a later frame, so the rest of this method still
        // runs for a room with no friends.
        if (CurrentInfo.Friend1 == null && CurrentInfo.Friend2 == null && CurrentInfo.Friend3 == null && CurrentInfo.Friend4 == null)
        {
            SceneManager.LoadScene("Reception");
        }

        ResetSprites();

        if (Backgrounds == null)
        {
            // Loaded once and cached; later rooms only cycle through the array.
            Backgrounds = Resources.LoadAll<Sprite>("Backgrounds");
        }
        // With three backgrounds, successive rooms use indices 1, 2, 0, 1 and so on.
        if (++backgroundIndex == Backgrounds.Length)
        { backgroundIndex = 0; }
        Background.GetComponent<SpriteRenderer>().sprite = Backgrounds[backgroundIndex];

        // Both layout methods read HQRequest.CurrentRoom rather than CurrentInfo.
        UpdateFriends();
        UpdateEnemies();
        // The round length uses the same scaled formula that Update later re-sends each frame.
        battleTimer = new HQBattleTimer(CurrentInfo.AttacksPerRound, (int)(RoundSeconds * 1000 / Time.timeScale), CurrentInfo.BattleSequence);

        FriendDmgValue.text = HQTextifier.Textify(CurrentInfo.FriendDmg);
        FriendSftValue.text = HQTextifier.Textify(CurrentInfo.FriendSft);
        FriendAmrValue.text = HQTextifier.Textify(CurrentInfo.FriendArm);
        FriendHealth.maxValue = CurrentInfo.FriendsHealth;
        // Max is set before value so the slider can hold the full health without clamping.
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
            Social.ReportProgress("ACHIEVEMENT_ID_2", 100.0f, (bool success) =>
            {

            }
            );
        }
        
        // Only the target changes here; Update animates the displayed gold toward it over the
        // following frames.
        _targetGold = CurrentInfo.RunGold;

        // Level labels are set only for filled slots, so labels for empty slots keep whatever text
        // they had before.
        if (CurrentInfo.Friend1 != null)
            F1_Lvl.text = "" + CurrentInfo.Friend1.Level;
        if (CurrentInfo.Friend2 != null)
            F2_Lvl.text = "" + CurrentInfo.Friend2.Level;
        if (CurrentInfo.Friend3 != null)
            F3_Lvl.text = "" + CurrentInfo.Friend3.Level;
        if (CurrentInfo.Friend4 != null)
            F4_Lvl.text = "" + CurrentInfo.Friend4.Level;

        if (CurrentInfo.Enemy1 != null)
            E1_Lvl.text = "" + CurrentInfo.Enemy1.Level;
        if (CurrentInfo.Enemy2 != null)
            E2_Lvl.text = "" + CurrentInfo.Enemy2.Level;
        if (CurrentInfo.Enemy3 != null)
            E3_Lvl.text = "" + CurrentInfo.Enemy3.Level;
        if (CurrentInfo.Enemy4 != null)
            E4_Lvl.text = "" + CurrentInfo.Enemy4.Level;
    }

    /// <summary>
    /// Called when the enemy side attacks: it plays the hit sound, floats the damage text and takes
    /// the damage off the friend health slider. Update then sees the slider reach zero.
    /// </summary>
    public void EnemyHit(float dmg)
    {
        AttkSound.Play();
        // A float concatenated with "" uses its default string form, so 12.5 becomes "12.5" and is
        // shown as "-12.5".
        InitFloatTxt(dmg + "");
        FriendHealth.value -= dmg;
    }

    void InitFloatTxt(string dmgtxt)
    {
        // The copy is parented beside the template so it appears at the template's spot without
        // copying the texts still floating. It is destroyed after 2 seconds, so hits can stack
        // without piling up.
        GameObject dmgText = Instantiate(TxtToBeFloated, TxtToBeFloated.transform.parent);
        dmgText.GetComponent<Text>().text = "-" + dmgtxt;
        Destroy(dmgText, 2f);
    }

    /// <summary>
    /// Mirror of EnemyHit for a friend attack: it uses the friend sound, the second floating text,
    /// and the enemy health slider.
    /// </summary>
    public void FriendHit(float dmg)
    {
        AttkSoundFriend.Play();
        InitFloatTxt2(dmg + "");
        EnemyHealth.value -= dmg;
    }

    /// <summary>
    /// Same copy-and-destroy pattern as InitFloatTxt, using the enemy-side template and its parent.
    /// </summary>
    void InitFloatTxt2(string dmgtxt)
    {
        GameObject dmgText = Instantiate(TxtToBeFloated2, TxtToBeFloated2.transform.parent);
        dmgText.GetComponent<Text>().text = "-" + dmgtxt;
        Destroy(dmgText, 2f);
    }
    
    /// <summary>
    /// Shows a fresh chest copy at the reference position, then after three seconds of scaled time
    /// removes it and loads the next room. Because WaitForSeconds uses scaled time, a higher
    /// Time.timeScale shortens the pause.
    /// </summary>
    IEnumerator InitChest()
    {
        GameObject chest = Instantiate(Chest);
        chest.transform.position = ChestPosReference.transform.position;
        // SetActive is called because the copy takes the template's active state.
        chest.SetActive(true);
        yield return new WaitForSeconds(3);
        Destroy(chest);
        GetDataFromServer();
    }

    /// <summary>
    /// fblood and eblood mark a blood effect that is still showing, so overlapping hits don't
    /// restart or cut short the running one.
    /// </summary>
    bool fblood;
    bool eblood;
    /// <summary>
    /// Starts the shake on every friend-side hit, but turns on the hero blood object only when it
    /// is not already showing. It keeps the blood active for the particle duration plus one second.
    /// </summary>
    IEnumerator FriendVFX()
    {
        StartCoroutine(Shaker());
        if (!fblood)
        {
            fblood = true;
            HB_Ob.SetActive(true);
            yield return new WaitForSeconds(HeroBlood.main.duration + 1f);
            HB_Ob.SetActive(false);
            fblood = false;
        }
    }
    /// <summary>
    /// Same guard and timing as FriendVFX for the enemy blood object, without a shake.
    /// </summary>
    IEnumerator EnemyVFX()
    {
        if (!eblood)
        {
            eblood = true;
            EB_Ob.SetActive(true);
            yield return new WaitForSeconds(EnemyBlood.main.duration + 1f);
            EB_Ob.SetActive(false);
            eblood = false;
        }
    }
    IEnumerator Shaker()
    {
        // The shake runs only when hqReq.ShakeOff() returns false; the animator bool is held true
        // for 0.4 seconds.
        if(!hqReq.ShakeOff())
        {
            Shake.SetBool("IdleToWobble", true);
            yield return new WaitForSeconds(0.4f);
            Shake.SetBool("IdleToWobble", false);
        }
    }

    /// <summary>
    /// Counts the non-null friends and picks a layout for that count: one friend uses F1_Pos; two
    /// use F2_1Pos and F2_2Pos; three add F3_1Pos; four use F2_1Pos, F2_2Pos, F4_3Pos and F4_4Pos.
    /// A count of zero matches no case and changes nothing.
    /// </summary>
    private void UpdateFriends()
    {
        int totalFriends = (HQRequest.CurrentRoom.Friend1 == null ? 0 : 1) + (HQRequest.CurrentRoom.Friend2 == null ? 0 : 1)
            + (HQRequest.CurrentRoom.Friend3 == null ? 0 : 1) + (HQRequest.CurrentRoom.Friend4 == null ? 0 : 1);

        Sprite artSprite = null;
        Sprite starSprite = null;

        // Each case reads Friend1 up to FriendN by position, so it expects the filled slots to run
        // in order from Friend1. A gap, such as an empty Friend2 with Friend3 set, would make a
        // case read a null friend.
        switch (totalFriends)
        {
            case 1:
                // Star sprites are loaded by rank text, so a Star of 3 loads "Stars/3 Star"; art
                // is loaded from "Friends/" plus the friend's Name.
                starSprite = Resources.Load<Sprite>("Stars/" + HQRequest.CurrentRoom.Friend1.Star + " Star");
                StarF1.GetComponent<SpriteRenderer>().sprite = starSprite;
                // Only x and y are copied from the anchor; z is forced to 0.
                F1_Art.transform.position = new Vector3(F1_Pos.transform.position.x
                    , F1_Pos.transform.position.y
                    , 0);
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
                F1_Art.transform.position = new Vector3(F2_1Pos.transform.position.x
                , F2_1Pos.transform.position.y
                , 0);
                artSprite = Resources.Load<Sprite>("Friends/" + HQRequest.CurrentRoom.Friend2.Name);
                F2_Art.GetComponent<Image>().sprite = artSprite;
                F2_Art.transform.position = new Vector3(F2_2Pos.transform.position.x
                , F2_2Pos.transform.position.y
                , 0);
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
                F1_Art.transform.position = new Vector3(F2_1Pos.transform.position.x
                , F2_1Pos.transform.position.y
                , 0);
                artSprite = Resources.Load<Sprite>("Friends/" + HQRequest.CurrentRoom.Friend2.Name);
                F2_Art.GetComponent<Image>().sprite = artSprite;
                F2_Art.transform.position = new Vector3(F2_2Pos.transform.position.x
                , F2_2Pos.transform.position.y
                , 0);
                artSprite = Resources.Load<Sprite>("Friends/" + HQRequest.CurrentRoom.Friend3.Name);
                F3_Art.GetComponent<Image>().sprite = artSprite;
                F3_Art.transform.position = new Vector3(F3_1Pos.transform.position.x
                , F3_1Pos.transform.position.y
                , 0);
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
                F1_Art.transform.position = new Vector3(F2_1Pos.transform.position.x
                , F2_1Pos.transform.position.y
                , 0);
                artSprite = Resources.Load<Sprite>("Friends/" + HQRequest.CurrentRoom.Friend2.Name);
                F2_Art.GetComponent<Image>().sprite = artSprite;
                F2_Art.transform.position = new Vector3(F2_2Pos.transform.position.x
                , F2_2Pos.transform.position.y
                , 0);
                artSprite = Resources.Load<Sprite>("Friends/" + HQRequest.CurrentRoom.Friend3.Name);
                F3_Art.GetComponent<Image>().sprite = artSprite;
                F3_Art.transform.position = new Vector3(F4_3Pos.transform.position.x
                , F4_3Pos.transform.position.y
                , 0);
                artSprite = Resources.Load<Sprite>("Friends/" + HQRequest.CurrentRoom.Friend4.Name);
                F4_Art.GetComponent<Image>().sprite = artSprite;
                F4_Art.transform.position = new Vector3(F4_4Pos.transform.position.x
                , F4_4Pos.transform.position.y
                , 0);
                break;
        }
    }

    /// <summary>
    /// Same count-based layout as UpdateFriends, but for the enemy side. It uses the E anchors and
    /// star objects and loads art from "Enemies/" plus each enemy's Name.
    /// </summary>
    private void UpdateEnemies()
    {
        Sprite starSprite = null;
        Sprite artSprite = null;
        int totalEnemies = (HQRequest.CurrentRoom.Enemy1 == null ? 0 : 1) + (HQRequest.CurrentRoom.Enemy2 == null ? 0 : 1)
            + (HQRequest.CurrentRoom.Enemy3 == null ? 0 : 1) + (HQRequest.CurrentRoom.Enemy4 == null ? 0 : 1);

        // Like the friend switch, this reads Enemy1 up to EnemyN, so the filled enemy slots must
        // also run in order from Enemy1.
        switch (totalEnemies)
        {
            case 1:
                starSprite = Resources.Load<Sprite>("Stars/" + HQRequest.CurrentRoom.Enemy1.Star + " Star");
                StarE1.GetComponent<SpriteRenderer>().sprite = starSprite;
                E1_Art.transform.position = new Vector3(E1_Pos.transform.position.x
                    , E1_Pos.transform.position.y
                    , 0);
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
                E1_Art.transform.position = new Vector3(E2_1Pos.transform.position.x
                , E2_1Pos.transform.position.y
                , 0);
                artSprite = Resources.Load<Sprite>("Enemies/" + HQRequest.CurrentRoom.Enemy2.Name);
                E2_Art.GetComponent<Image>().sprite = artSprite;
                E2_Art.transform.position = new Vector3(E2_2Pos.transform.position.x
                , E2_2Pos.transform.position.y
                , 0);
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
                E1_Art.transform.position = new Vector3(E2_1Pos.transform.position.x
                , E2_1Pos.transform.position.y
                , 0);
                artSprite = Resources.Load<Sprite>("Enemies/" + HQRequest.CurrentRoom.Enemy2.Name);
                E2_Art.GetComponent<Image>().sprite = artSprite;
                E2_Art.transform.position = new Vector3(E2_2Pos.transform.position.x
                , E2_2Pos.transform.position.y
                , 0);
                artSprite = Resources.Load<Sprite>("Enemies/" + HQRequest.CurrentRoom.Enemy3.Name);
                E3_Art.GetComponent<Image>().sprite = artSprite;
                E3_Art.transform.position = new Vector3(E3_1Pos.transform.position.x
                , E3_1Pos.transform.position.y
                , 0);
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
                E1_Art.transform.position = new Vector3(E2_1Pos.transform.position.x
                , E2_1Pos.transform.position.y
                , 0);
                artSprite = Resources.Load<Sprite>("Enemies/" + HQRequest.CurrentRoom.Enemy2.Name);
                E2_Art.GetComponent<Image>().sprite = artSprite;
                E2_Art.transform.position = new Vector3(E2_2Pos.transform.position.x
                , E2_2Pos.transform.position.y
                , 0);
                artSprite = Resources.Load<Sprite>("Enemies/" + HQRequest.CurrentRoom.Enemy3.Name);
                E3_Art.GetComponent<Image>().sprite = artSprite;
                // With four enemies, the third slot moves to E4_3Pos instead of E3_1Pos, matching
                // the four-friend layout.
                E3_Art.transform.position = new Vector3(E4_3Pos.transform.position.x
                , E4_3Pos.transform.position.y
                , 0);
                artSprite = Resources.Load<Sprite>("Enemies/" + HQRequest.CurrentRoom.Enemy4.Name);
                E4_Art.GetComponent<Image>().sprite = artSprite;
                E4_Art.transform.position = new Vector3(E4_4Pos.transform.position.x
                , E4_4Pos.transform.position.y
                , 0);
                break;
        }
    }
}
